/*
 * Drives the main menu through the MainMenu component on UI, which the base class exposes as
 * `menu`. The tests cover starting the game, paging the help, clearing saves, praying for sun with
 * and without an ad, the Escape prompt, and moving panels. Each test begins with empty saves, and
 * Wait runs 0.02 s frames, so Wait(2.1f) is 105 frames. The ad stub is ready only after
 * Advertisement.Load, and its result field picks how the ad ends.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartingLoadsTheGame()
    {
        PlayerPrefs.SetInt("金币", 7);
        Load("main");
        Assert.Equal(1, At("UI").GetComponent<CanvasScaler>().matchWidthOrHeight);
        // The scene change is checked after one frame, and the saved gold must carry over to the
        // game scene's label.
        menu.LoadScene("game");
        Wait(0.02f);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Equal("7", Text(gold));
    }

    [Fact]
    public void HelpPagesTurnRoundBothWays()
    {
        Load("main");
        menu.next_page();
        Assert.Equal("explain_2", Sprite("UI/main/set/show_say"));
        // There are four help pages that wrap both ways: three nexts from explain_2 go 3, 4, then
        // back to 1, and front_page from explain_1 goes to explain_4.
        menu.next_page();
        menu.next_page();
        menu.next_page();
        Assert.Equal("explain_1", Sprite("UI/main/set/show_say"));
        menu.front_page();
        Assert.Equal("explain_4", Sprite("UI/main/set/show_say"));
        menu.front_page();
        Assert.Equal("explain_3", Sprite("UI/main/set/show_say"));
    }

    [Fact]
    public void ClearingSavesStartsTheGameAnew()
    {
        PlayerPrefs.SetInt("金币", 50);
        PlayerPrefs.SetInt("ship1", 3);
        Load("main");
        // dele_key removes only the named key, so the ship1 save survives until ClearAllSaves.
        menu.dele_key("金币");
        Assert.Equal(-1, PlayerPrefs.GetInt("金币", -1));
        Assert.Equal(3, PlayerPrefs.GetInt("ship1"));
        menu.ClearAllSaves();
        Load("game");
        Assert.Equal("0", Text(gold));
        Assert.Equal(0, At("UI/game/ship/ship1").childCount);
    }

    [Fact]
    public void PrayingWithNoAdReadyOnlyTellsSo()
    {
        Load("main");
        // With no ad loaded the prayer fails: the tip moves in to (0, 312, 0), the rain stays, and
        // the tip is back at x = 2000 after 2.1 s.
        menu.stop_rain(At("UI/main/rain").gameObject);
        Assert.Equal("思念不够强烈无法祈祷晴天", Text("UI/tips"));
        Assert.Equal(new Vector3(0, 312, 0), At("UI/tips").localPosition);
        Assert.True(At("UI/main/rain").gameObject.activeSelf);
        Wait(2.1f);
        Assert.Equal(new Vector3(2000, 0, 0), At("UI/tips").localPosition);
    }

    [Fact]
    public void PrayingWithAnAdBringsASunnyDay()
    {
        Load("main");
        Advertisement.Load("video");
        // A skipped ad changes nothing, and picture 32 stays unsaved at 0.
        Advertisement.result = ShowResult.Skipped;
        menu.stop_rain(At("UI/main/rain").gameObject);
        Assert.True(At("UI/main/rain").gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("island1_32图鉴"));
        Advertisement.Load("video");
        // A finished ad uses up the loaded ad, hides wawa and the rain, plays bg3 and saves
        // picture 32 as 30. At 44.9 s the rain is still off, and at 45.1 s wawa, the rain and bg1
        // are back.
        Advertisement.result = ShowResult.Finished;
        menu.stop_rain(At("UI/main/rain").gameObject);
        Assert.False(Advertisement.IsReady());
        Assert.False(At("UI/main/wawa").gameObject.activeSelf);
        Assert.False(At("UI/main/rain").gameObject.activeSelf);
        Assert.Equal("bg3", Camera.main.GetComponent<AudioSource>().clip.name);
        Assert.Equal(30, PlayerPrefs.GetInt("island1_32图鉴"));
        Wait(44.9f);
        Assert.False(At("UI/main/rain").gameObject.activeSelf);
        Wait(0.2f);
        Assert.True(At("UI/main/wawa").gameObject.activeSelf);
        Assert.True(At("UI/main/rain").gameObject.activeSelf);
        Assert.Equal("bg1", Camera.main.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void EscapeAsksAndConfirmingQuits()
    {
        bool quit = false;
        Action quitting = () => quit = true;
        Load("main");
        // Setting Input.keyDown and running one frame is enough for the menu to open the exit
        // prompt.
        Input.keyDown = KeyCode.Escape;
        Wait(0.02f);
        Assert.True(At("UI/Exitgame").gameObject.activeSelf);
        // The handler is attached only around comfirm_exit, which must raise Application.quitting
        // and save the offline flag and a parsable exit time within 5 s of now.
        Application.quitting += quitting;
        menu.comfirm_exit();
        Application.quitting -= quitting;
        Assert.True(quit);
        Assert.Equal(1, PlayerPrefs.GetInt("离线"));
        Assert.InRange((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("退出游戏的时间"))).TotalSeconds, 0, 5);
    }

    [Fact]
    public void PanelsMoveOnAndOffScreen()
    {
        Load("main");
        GameObject _g = At("UI/tips").gameObject;
        // moveto_in puts the panel at the origin, and moveto_out sends it to (2000, 0, 0).
        menu.moveto_in(_g);
        Assert.Equal(Vector3.zero, _g.transform.localPosition);
        menu.moveto_out(_g);
        Assert.Equal(new Vector3(2000, 0, 0), _g.transform.localPosition);
    }
}
