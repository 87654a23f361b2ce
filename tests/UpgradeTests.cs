/*
 * Tests upgrades and earnings while away. _ident picks "command" or an island by its suffix such
 * as "1_3" and fills the panel with sprite, price and text. up_island then pays and raises the
 * chosen level up to a cap. A confirmed exit sets the offline flag, which the next load of the
 * game scene turns into an offer on the offline panel. one_off collects that offer, and two_off
 * collects it doubled only when an ad is ready and watched to the end.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class UpgradeTests : Play
{
    const string panel = "UI/game/up_island/ind_island";

    /// <summary>
    /// Level 1 costs 101 and level 2 costs 208, as shown for the warlock at the default level 1 and
    /// for island1_3 saved at 2.
    /// </summary>
    [Fact]
    public void TheUpgradePanelShowsThePriceAndTheWords()
    {
        PlayerPrefs.SetInt("island1_3", 2);
        Load("game");
        ui._ident("command");
        Assert.Equal(("command", "101"), (Sprite(panel), Text(panel + "/need")));
        Assert.StartsWith("白·钰", Text(panel + "/details"));
        ui._ident("1_3");
        Assert.Equal(("island1_3", "208"), (Sprite(panel), Text(panel + "/need")));
        Assert.StartsWith("在整个驼峰半岛", Text(panel + "/details"));
    }

    /// <summary>
    /// From 1000 gold, the warlock's 101 leaves 899 and lowers m_ship.speed from the base 100 to
    /// 99. Island1_5's 101 leaves 798, and its next price of 208 is refused with 207 gold.
    /// </summary>
    [Fact]
    public void UpgradingTakesTheGoldAndRaisesTheLevel()
    {
        PlayerPrefs.SetInt("金币", 1000);
        Load("game");
        ui._ident("command");
        ui.up_island();
        Assert.Equal(("2", "899", 99f), (Text("UI/game/command/Lv"), Text(gold), m_ship.speed));
        ui._ident("1_5");
        ui.up_island();
        Assert.Equal(("2", "798"), (Text("UI/game/sea/island_ship/island/island1_5/Lv"), Text(gold)));
        PlayerPrefs.SetInt("金币", 207);
        ui.up_island();
        Assert.Equal("匿数量不足", Text("UI/tips"));
        Assert.Equal(2, PlayerPrefs.GetInt("island1_5"));
    }

    /// <summary>
    /// The warlock stops at 99 and islands at 30; both refusals give a tip and take no gold.
    /// </summary>
    [Fact]
    public void NothingRisesPastTheTop()
    {
        PlayerPrefs.SetInt("金币", 1000000);
        PlayerPrefs.SetInt("command", 99);
        PlayerPrefs.SetInt("island1_1", 30);
        Load("game");
        ui._ident("command");
        ui.up_island();
        Assert.Equal("你已经是最高级的术士", Text("UI/tips"));
        ui._ident("1_1");
        ui.up_island();
        Assert.Equal("这片区域已经到达最大等级", Text("UI/tips"));
        Assert.Equal((99, 30, "1000000"), (PlayerPrefs.GetInt("command"), PlayerPrefs.GetInt("island1_1"), Text(gold)));
    }

    [Fact]
    public void AGameLeftEarnsWhileAway()
    {
        PlayerPrefs.SetInt("command", 2);
        Load("game");
        Input.keyDown = KeyCode.Escape;
        Wait(0.02f);
        Assert.True(At("UI/Exitgame").gameObject.activeSelf);
        // The exit time is then moved back 5500 s before the reload, so the offer counts the time
        // away at warlock level 2.
        ui.comfirm_exit();
        Assert.Equal(1, PlayerPrefs.GetInt("离线"));
        PlayerPrefs.SetString("退出游戏的时间", DateTime.Now.AddSeconds(-5500).ToString("yyyy-MM-dd HH:mm:ss"));
        Load("game");
        Assert.Equal(Vector3.zero, At("UI/game/offline").localPosition);
        Assert.Equal("212", Text("UI/game/offline/T_G"));  // (5 + 1) x 2 + 200
        ui.one_off();
        Assert.Equal(("212", 0), (Text(gold), PlayerPrefs.GetInt("离线")));
    }

    /// <summary>
    /// 30 days away at the default warlock level 1 gives 649 × 1 + 200 = 849.
    /// </summary>
    [Fact]
    public void TimeAwayCountsUpTo649Periods()
    {
        PlayerPrefs.SetInt("离线", 1);
        PlayerPrefs.SetString("退出游戏的时间", DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss"));
        Load("game");
        Assert.Equal("849", Text("UI/game/offline/T_G"));
    }

    /// <summary>
    /// With no time away the offer is 201. A watched ad pays 402. The second call has no ad, so it
    /// shows the network tip and pays 201 to reach 603. A skipped ad also pays 201, reaching 804,
    /// and the offline flag ends at 0.
    /// </summary>
    [Fact]
    public void DoubleEarningsNeedAnAd()
    {
        PlayerPrefs.SetInt("离线", 1);
        PlayerPrefs.SetString("退出游戏的时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        Load("game");
        Advertisement.Load("video");
        ui.two_off();
        Assert.Equal("402", Text(gold));
        ui.two_off();
        Assert.Equal("603", Text(gold));
        Assert.Equal("未能连接到前方的思念，请确认网络状态", Text("UI/tips"));
        Advertisement.Load("video");
        Advertisement.result = ShowResult.Skipped;
        ui.two_off();
        Assert.Equal("804", Text(gold));  // a skipped ad doubles nothing
        Assert.Equal(0, PlayerPrefs.GetInt("离线"));
    }

    [Fact]
    public void LeavingForTheMenuAndClearingSaves()
    {
        PlayerPrefs.SetInt("金币", 5);
        PlayerPrefs.SetInt("ship1", 2);
        Load("game");
        // dele_key removes just ship1, while dele removes the gold save as well.
        ui.dele_key("ship1");
        Assert.Equal((-1, 5), (PlayerPrefs.GetInt("ship1", -1), PlayerPrefs.GetInt("金币")));
        ui.dele();
        Assert.Equal(-1, PlayerPrefs.GetInt("金币", -1));
        // to_scence switches the active scene at once. LoadSceneByName from the game's Ui also
        // brings back a scene whose UI has MainMenu.
        ui.to_scence("main");
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        menu.to_scence("game");
        ui.LoadSceneByName("main");
        Assert.NotNull(menu);
    }

    [Fact]
    public void PanelsMusicAndTheRain()
    {
        Load("game");
        GameObject _offline = At("UI/game/offline").gameObject, _rain = At("UI/game/rain").gameObject;
        // Panels in the game scene move to the origin and to x = 2000 as in the menu. chang_music
        // swaps the camera's clip by name.
        ui.moveto_in(_offline);
        Assert.Equal(Vector3.zero, _offline.transform.localPosition);
        ui.moveto_out(_offline);
        Assert.Equal(new Vector3(2000, 0, 0), _offline.transform.localPosition);
        ui.chang_music("bg2");
        Assert.Equal("bg2", Camera.main.GetComponent<AudioSource>().clip.name);
        // Here the rain stays off for 60 s: still hidden at 59.9 s and shown again at 60.1 s.
        ui.stop_rain(_rain);
        Wait(59.9f);
        Assert.False(_rain.activeSelf);
        Wait(0.2f);
        Assert.True(_rain.activeSelf);
    }
}
