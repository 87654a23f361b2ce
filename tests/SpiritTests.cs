/*
 * Tests the spirits on the berths: summoning for gold into the first empty berth, the shop frames
 * that open with the warlock's level, merging two spirits of a level, the random legend made from
 * two of level 35, recycling, island earnings and loading saved berths. A berth's spirit is its
 * Image child with a touch_drag level. Each berth spirit is matched by an m_ship under the sea's
 * ship holder, carrying the berth name as sign. Drag aims the mouse at the target's screen point
 * and sends OnMouseDrag and OnMouseUp to the dragged spirit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpiritTests : Play
{
    const string berths = "UI/game/ship/", ships = "UI/game/sea/island_ship/ship";

    /// <summary>
    /// Reads the merge level of the spirit in a berth; the berth must hold one, or At returns null.
    /// </summary>
    static int Level(string berth) => At(berths + berth + "/Image").GetComponent<touch_drag>().level;

    /// <summary>
    /// The first _isempty(1) fills ship1 for free, and the two _isempty(2) calls take ship2 and
    /// ship3 for 8 and then 9 gold. The third m_ship child therefore belongs to ship3, with level
    /// 2, and the ship3 save holds 2.
    /// </summary>
    [Fact]
    public void SummoningPutsASpiritInTheFirstEmptyBerthForItsPrice()
    {
        PlayerPrefs.SetInt("金币", 100);
        Load("game");
        ui._isempty(1);
        ui._isempty(2);
        ui._isempty(2);
        Wait(0.02f);
        Assert.Equal("air1", Sprite(berths + "ship1/Image"));
        Assert.Equal("air2", Sprite(berths + "ship3/Image"));
        Assert.Equal(2, PlayerPrefs.GetInt("ship3"));
        m_ship _ship = At(ships).GetChild(2).GetComponent<m_ship>();
        Assert.Equal(("ship3", 2, "air2"), (_ship.sign, _ship.level, _ship.transform.Find("form").GetComponent<Image>().sprite.name));
        Assert.Equal("83", Text(gold));  // Lv 1 free, then 8 and 9 for Lv 2
    }

    /// <summary>
    /// A failed buy places nothing and shows the tip. After the Lv 2 buy, 17 free Lv 1 summons fill
    /// the other berths, so the 19th call is refused and 18 ships exist.
    /// </summary>
    [Fact]
    public void SummoningNeedsTheGoldAndAnEmptyBerth()
    {
        Load("game");
        ui._isempty(2);
        Assert.Equal("匿数量不足", Text("UI/tips"));
        Assert.Equal(0, At(berths + "ship1").childCount);
        PlayerPrefs.SetInt("金币", 8);
        ui._isempty(2);
        Assert.Equal(("0", "air2"), (Text(gold), Sprite(berths + "ship1/Image")));  // the try without gold raised no price
        for (int i = 0; i < 17; i++)
            ui._isempty(1);
        ui._isempty(1);
        Assert.Equal("符阵已满，可清理掉不需要的灵", Text("UI/tips"));
        Assert.Equal(18, At(ships).childCount);
    }

    /// <summary>
    /// At warlock level 3, frame2 (needs 3) is open with its price shown and the lock hidden, while
    /// frame3 (needs 5) stays disabled with its lock showing. After one Lv 2 buy, ship_clock shows
    /// the next price.
    /// </summary>
    [Fact]
    public void TheShopOpensWhatTheWarlocksLevelReaches()
    {
        PlayerPrefs.SetInt("command", 3);
        PlayerPrefs.SetInt("金币", 8);
        Load("game");
        ui.ship_clock();
        Transform _open = At("UI/game/shop/shop_g/groud/frame2"), _shut = At("UI/game/shop/shop_g/groud/frame3");
        Assert.True(_open.Find("Button").GetComponent<Button>().interactable);
        Assert.True(_open.Find("Button/gold").gameObject.activeSelf);
        Assert.False(_open.Find("clock").gameObject.activeSelf);
        Assert.Equal("8", _open.Find("Button/gold/Text").GetComponent<Text>().text);
        Assert.False(_shut.Find("Button").GetComponent<Button>().interactable);
        Assert.True(_shut.Find("clock").gameObject.activeSelf);
        ui._isempty(2);
        ui.ship_clock();
        Assert.Equal("9", _open.Find("Button/gold/Text").GetComponent<Text>().text);  // what the next one takes
    }

    /// <summary>
    /// The merged spirit stays in the target berth one level up, and the dragged berth is emptied
    /// with its save set to 0. Merging again leaves a single m_ship at the new level.
    /// </summary>
    [Fact]
    public void TwoOfALevelMergeIntoOneOfTheNextEitherWay()
    {
        PlayerPrefs.SetInt("ship1", 3);
        PlayerPrefs.SetInt("ship2", 3);
        PlayerPrefs.SetInt("ship5", 4);
        Load("game");
        Drag(berths + "ship1/Image", berths + "ship2/Image");
        Assert.Equal(0, At(berths + "ship1").childCount);
        Assert.Equal((4, "air4", 0, 4), (Level("ship2"), Sprite(berths + "ship2/Image"), PlayerPrefs.GetInt("ship1"), PlayerPrefs.GetInt("ship2")));
        Drag(berths + "ship5/Image", berths + "ship2/Image");
        Assert.Equal(0, At(berths + "ship5").childCount);
        Assert.Equal(5, Level("ship2"));
        Assert.Equal(5, At(ships).GetChild(0).GetComponent<m_ship>().level);
        Assert.Equal(1, At(ships).childCount);
    }

    /// <summary>
    /// Two level 35 spirits become a random level from 36 to 39 and unlock picture lv − 8. For
    /// example, level 37 saves island1_29 as 30.
    /// </summary>
    [Fact]
    public void TwoOfLevel35MakeALegend()
    {
        PlayerPrefs.SetInt("ship1", 35);
        PlayerPrefs.SetInt("ship2", 35);
        Load("game");
        Drag(berths + "ship1/Image", berths + "ship2/Image");
        int lv = Level("ship2");
        Assert.InRange(lv, 36, 39);
        Assert.Equal(("air" + lv, lv, 0), (Sprite(berths + "ship2/Image"), PlayerPrefs.GetInt("ship2"), At(berths + "ship1").childCount));
        Assert.Equal(30, PlayerPrefs.GetInt("island1_" + (lv - 8) + "图鉴"));
    }

    [Fact]
    public void OtherLevelsAndSpiritsPast35DoNotMerge()
    {
        PlayerPrefs.SetInt("ship1", 3);
        PlayerPrefs.SetInt("ship2", 4);
        PlayerPrefs.SetInt("ship3", 35);
        Load("game");
        // With unequal levels nothing merges, and the dragged spirit goes back to its own berth's
        // position.
        Drag(berths + "ship1/Image", berths + "ship2/Image");
        Assert.Equal((3, 4), (Level("ship1"), Level("ship2")));
        Assert.Equal(At(berths + "ship1").position, At(berths + "ship1/Image").position);
        // Level 35 cannot merge upward this way: the tip says so and both levels stay.
        Drag(berths + "ship3/Image", berths + "ship2/Image");
        Assert.Equal("该等级的灵无法再通过融合提升", Text("UI/tips"));
        Assert.Equal((35, 4), (Level("ship3"), Level("ship2")));
        // Dropping on an empty berth prints the miss message and removes nothing, so three ships
        // remain.
        Drag(berths + "ship1/Image", berths + "ship10");
        Assert.Contains("没有对准", printed.ToString());
        Assert.Equal(3, At(ships).childCount);
    }

    /// <summary>
    /// Recycling removes both the berth's spirit and its m_ship. The save is set to 0, not deleted,
    /// since the -1 default never comes back.
    /// </summary>
    [Fact]
    public void RecyclingDeletesASpiritAndItsShip()
    {
        PlayerPrefs.SetInt("ship1", 5);
        Load("game");
        Drag(berths + "ship1/Image", "UI/game/recycle");
        Assert.Equal(0, At(berths + "ship1").childCount);
        Assert.Equal(0, At(ships).childCount);
        Assert.Equal(0, PlayerPrefs.GetInt("ship1", -1));
    }

    /// <summary>
    /// All nine islands are at level 3 and one ship is at level 5; after 30 s the gold must be 5
    /// plus a whole number of 11s, such as 27.
    /// </summary>
    [Fact]
    public void ShipsEarnAtEachIsland()
    {
        for (int i = 1; i <= 9; i++)
            PlayerPrefs.SetInt("island1_" + i, 3);
        PlayerPrefs.SetInt("ship1", 5);
        Load("game");
        Wait(30);
        int _gold = int.Parse(Text(gold));
        Assert.True(_gold > 5);
        Assert.Equal(0, (_gold - 5) % 11);  // the first stop is no island: 5; then 2 x 3 + 5 an island
    }

    /// <summary>
    /// Unsaved islands show level 1. The ship saved in berth 7 comes back both as the berth spirit
    /// and as an m_ship signed ship7.
    /// </summary>
    [Fact]
    public void AGameResumesFromItsSaves()
    {
        PlayerPrefs.SetInt("金币", 42);
        PlayerPrefs.SetInt("command", 4);
        PlayerPrefs.SetInt("island1_2", 6);
        PlayerPrefs.SetInt("ship7", 9);
        Load("game");
        Assert.Equal(("42", "4", "6", "1"), (Text(gold), Text("UI/game/command/Lv"), Text("UI/game/sea/island_ship/island/island1_2/Lv"), Text("UI/game/sea/island_ship/island/island1_1/Lv")));
        Assert.Equal((9, "air9"), (Level("ship7"), Sprite(berths + "ship7/Image")));
        Assert.Equal(("ship7", 9), (At(ships).GetChild(0).GetComponent<m_ship>().sign, At(ships).GetChild(0).GetComponent<m_ship>().level));
    }
}
