/*
 * Plays the sea side of the game scene: the evil spirit that comes at 20 s and is tapped to death
 * for a reward, the drift bottles that come from 60 s and give gold or a handbook picture, the
 * handbook that opens found pictures, and the aide's timed chatter. Time moves only through Wait,
 * in 0.02 s frames, so each check before and after a deadline brackets it by 0.1 to 0.2 s.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SeaTests : Play
{
    /// <summary>
    /// evil is the instance made from the Frefab/evil prefab, found under the sea's evil holder.
    /// </summary>
    const string sea = "UI/game/sea/island_ship", evil = sea + "/evil/evil(Clone)", say = "UI/game/command/say";

    /// <summary>
    /// With the warlock at level 4, nothing is there at 19.9 s. At 20.1 s a spirit of level 4 to 9
    /// shows its level, a warning appears under command, the aide says the alert line and ifsay
    /// turns false.
    /// </summary>
    [Fact]
    public void AnEvilSpiritComesTwentySecondsIn()
    {
        PlayerPrefs.SetInt("command", 4);
        Load("game");
        Wait(19.9f);
        Assert.Equal(0, At(sea + "/evil").childCount);
        Wait(0.2f);
        int lv = At(evil).GetComponent<EvilSpirit>().level;
        Assert.InRange(lv, 4, 9);
        Assert.Equal("Lv." + lv, Text(evil + "/Lv"));
        Assert.NotNull(At("UI/game/command/warning"));
        Assert.Equal("感知到恶灵的存在，目标需要被消灭！", Text(say));
        Assert.False(command.ifsay);
    }

    [Fact]
    public void TappingAnEvilSpiritToDeathEarnsItsReward()
    {
        PlayerPrefs.SetInt("command", 2);
        Load("game");
        Wait(20.1f);
        EvilSpirit _evil = At(evil).GetComponent<EvilSpirit>();
        // The reward is 2 × level² + 200, so a level 3 spirit gives 2 × 9 + 200 = 218.
        int reward = 2 * _evil.level * _evil.level + 200;
        _evil._attack();
        // The third argument compares to 3 decimal places, and the third tap brings the slider to
        // 0.
        Assert.Equal(60, At(evil + "/blood").GetComponent<Slider>().value, 3);  // 50 blood, 20 a tap
        _evil._attack();
        _evil._attack();
        Assert.Equal(0, At(evil + "/blood").GetComponent<Slider>().value);
        Assert.NotNull(At(evil + "/booo(Clone)"));
        // The offline panel comes in between 0.9 s and 1.1 s after the kill, with the thanks line
        // and the reward. The warning is then gone, ifsay is back to true and the evil holder is
        // empty.
        Wait(0.9f);
        Assert.Equal(new Vector3(2000, 0, 0), At("UI/game/offline").localPosition);
        Wait(0.2f);
        Assert.Equal(Vector3.zero, At("UI/game/offline").localPosition);
        Assert.Equal(("谢谢你帮我消灭了恶灵在它释放的思念中收集到了：", reward.ToString()), (Text("UI/game/offline/say"), Text("UI/game/offline/T_G")));
        Assert.Null(At("UI/game/command/warning"));
        Assert.Equal(("恶灵已被消灭城市的安宁得以维护，感谢您。", true), (Text(say), command.ifsay));
        Assert.Equal(0, At(sea + "/evil").childCount);
        // Gold rises only when one_off collects the offered amount.
        ui.one_off();
        Assert.Equal(reward.ToString(), Text(gold));
    }

    [Fact]
    public void ADriftBottleGivesGoldOrAPicture()
    {
        Load("game");
        Wait(60.1f);
        bool _gold = false, _picture = false;
        // the first bottle comes 60 s in; more are made as the game makes them, until both kinds were picked up
        for (int i = 0; i < 50 && !(_gold && _picture); i++)
        {
            if (i > 0)
            {
                At("UI").gameObject.SendMessage("_drift");
                Wait(0.02f);
            }
            drifter _d = At(sea + "/drif_p(Clone)").GetComponent<drifter>();
            _d._click();
            // illus above 27 pays 202 gold through the offline panel. Any lower value opens
            // show_ka with that picture and saves it as 30. Either way the bottle is gone 2.1 s
            // later.
            if (_d.illus > 27)
            {
                _gold = true;
                Assert.Equal("202", Text("UI/game/offline/T_G"));
                int before = int.Parse(Text(gold));
                ui.one_off();
                Assert.Equal(before + 202, int.Parse(Text(gold)));
            }
            else
            {
                _picture = true;
                Assert.True(At("UI/game/show_ka").gameObject.activeSelf);
                Assert.Equal("island1_" + _d.illus, Sprite("UI/game/show_ka/show_illus"));
                Assert.Equal(30, PlayerPrefs.GetInt("island1_" + _d.illus + "图鉴"));
            }
            Wait(2.1f);
            Assert.Null(At(sea + "/drif_p(Clone)"));
        }
        Assert.True(_gold && _picture);
    }

    [Fact]
    public void ABottleLeftAloneDriftsAway()
    {
        Load("game");
        // The first bottle comes at 60 s and is still there at 89.9 s, but gone by 90.1 s.
        Wait(60.1f);
        Wait(29.8f);
        Assert.NotNull(At(sea + "/drif_p(Clone)"));
        Wait(0.2f);
        Assert.Null(At(sea + "/drif_p(Clone)"));
    }

    [Fact]
    public void TheHandbookOpensOnlyWhatWasFound()
    {
        PlayerPrefs.SetInt("island1_15图鉴", 30);
        PlayerPrefs.SetInt("island1_32图鉴", 30);
        Load("game");
        // Only pictures saved as 30 get interactable buttons, and show_tujian opens the one asked
        // for.
        ui.open_viod(At("UI/game/illus"));
        Assert.True(At("UI/game/illus/illus_15").GetComponent<Button>().interactable);
        Assert.True(At("UI/game/illus/illus_32").GetComponent<Button>().interactable);
        Assert.False(At("UI/game/illus/illus_16").GetComponent<Button>().interactable);
        ui.show_tujian(15);
        Assert.True(At("UI/game/show_ka").gameObject.activeSelf);
        Assert.Equal("island1_15", Sprite("UI/game/show_ka/show_illus"));
    }

    [Fact]
    public void TheAideChattersEveryFiveSecondsButNotWithAnEvilSpiritAbout()
    {
        Load("game");
        // The first line is printed between 2.9 s and 3.1 s, and the second by 8.1 s, 5 s later.
        Wait(2.9f);
        Assert.Equal("", printed.ToString());
        Wait(0.2f);
        Assert.Single(printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
        Wait(5);
        Assert.Equal(2, printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
        HashSet<string> said = new HashSet<string>();
        // Calling change_say 100 times must give more than 10 different texts, one of them empty.
        for (int i = 0; i < 100; i++)
        {
            At("UI/game/command").gameObject.SendMessage("change_say");
            said.Add(Text(say));
        }
        Assert.Contains("", said);
        Assert.True(said.Count > 10);  // of 17 tips
        // By now 20.1 s have passed, so the evil spirit has come; nothing is printed over the next
        // 10 s and the say label keeps the alert line.
        Wait(12);
        string before = printed.ToString();
        Wait(10);
        Assert.Equal(before, printed.ToString());
        Assert.Equal("感知到恶灵的存在，目标需要被消灭！", Text(say));
    }
}
