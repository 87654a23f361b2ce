/*
 * Checks that a saved gold count shows on the game scene's gold label once the scene loads.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void GameSceneShowsTheSavedGold()
    {
        PlayerPrefs.SetInt("金币", 123);
        Load("game");
        Assert.Equal("123", Text("UI/game/gold/gold_num"));
    }
}
