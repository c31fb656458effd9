/*
 * Drives the one shared running game through TheGame and Player: every test starts at level
 * select, since xUnit builds a new RuleTests per test and the constructor also asserts that no
 * script has thrown. Each test presses paths, sends keys and frames, then checks the result by
 * whether a scene path is found, by captured console output, or by the saved JSON. Each test ends
 * with BackToSelect so the next one starts from the same screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: stars, the daily reset, the ad gate, saved progress, the crane.
/// </summary>
public class RuleTests
{
    public RuleTests() { TheGame.AtLevelSelect(); }

    /// <summary>
    /// Plays tile 0, waits the given frames before the winning W input, and returns how many of the
    /// three victory stars are lit.
    /// </summary>
    static int WinLevelOneAfter(int waitFrames)
    {
        TheGame.Play(0);
        Player.Frame(waitFrames);
        Player.Key(KeyCode.W, 480);
        int stars = 0;
        for (int i = 1; i <= 3; i++)
        {
            // GameObject.Find only finds active objects, so a star counts only when its Light
            // child is shown.
            stars += TheGame.Active(TheGame.Victory + "/Vic/StarList/Star" + i + "/Light") ? 1 : 0;
        }
        TheGame.BackToSelect();
        return stars;
    }

    [Fact]
    public void StarsGoByTimeAndTheBestIsKept()
    {
        PlayerData.Instance.LevelStarNum[0] = 0;
        // Waiting 1500 frames gives 2 stars, waiting 3300 gives 1, and no wait gives 3.
        Assert.Equal(2, WinLevelOneAfter(25 * 60));
        Assert.Equal(2, TheGame.Saved().LevelStarNum[0]);
        Assert.Equal(1, WinLevelOneAfter(55 * 60));
        // The worse 1-star run does not lower the saved 2 stars.
        Assert.Equal(2, TheGame.Saved().LevelStarNum[0]);
        Assert.Equal(3, WinLevelOneAfter(0));
        Assert.Equal(3, TheGame.Saved().LevelStarNum[0]);
    }

    [Fact]
    public void TheFreeTurntableCountResetsOnANewDayOnly()
    {
        PlayerData pd = PlayerData.Instance;
        pd.pFreeTurnTableTimes = 1;
        pd.pOffLineTime = DateTime.Now.ToString();
        // An offline time of today is not a new day, so the count of 1 stays.
        Assert.False(pd.ZeroUpdateData());
        Assert.Equal(1, pd.pFreeTurnTableTimes);
        pd.pOffLineTime = DateTime.Now.AddDays(-1).ToString();
        // A time one day back counts as a new day and refills the count to the maximum.
        Assert.True(pd.ZeroUpdateData());
        Assert.Equal(GlobalInitData.maxFreeTurnTableTimes, pd.pFreeTurnTableTimes);
        pd.pFreeTurnTableTimes = 1;
        pd.pOffLineTime = "";
        Assert.True(pd.ZeroUpdateData());
        Assert.Equal(GlobalInitData.maxFreeTurnTableTimes, pd.pFreeTurnTableTimes);
    }

    [Fact]
    public void TilesStartWithoutTheAdBelowLevelThreeOrOnceOpened()
    {
        // Tile 1 is marked not yet opened and tile 3 already opened; neither press may print an ad
        // request.
        PlayerData.Instance.LevelFirstOpen[1] = 0;
        PlayerData.Instance.LevelFirstOpen[3] = 1;
        foreach (int level in new[] { 1, 3 })
        {
            string asked = TheGame.Output(() => Player.Press(TheGame.Tiles + "Item" + level + "/Image"));
            Assert.DoesNotContain("DisplayADNotify", asked);
            Assert.True(TheGame.Active(TheGame.Tip));
            Assert.Equal(level, PlayerData.Instance.curLevelId);
            Player.Press(TheGame.TipButton);
            TheGame.BackToSelect();
        }
    }

    [Fact]
    public void NextWaitsForTheAdOnTheFirstOpenOfLevelThreeOnly()
    {
        PlayerData.Instance.LevelFirstOpen[2] = 0;
        TheGame.Play(1);
        Player.Key(KeyCode.W, 480);
        // Console output is captured to see that the first open of index 2 asks for an ad.
        string asked = TheGame.Output(() => Player.Press(TheGame.Victory + "/BtnList/Next"));
        Assert.Contains("DisplayADNotify(2)", asked);
        Assert.False(TheGame.Active(TheGame.Tip));
        Assert.Equal(1, PlayerData.Instance.curLevelId);
        // Until B is sent the tip stays closed and curLevelId stays 1.
        Player.Key(KeyCode.B, 1);
        Assert.True(TheGame.Active(TheGame.Tip));
        Assert.Equal(2, PlayerData.Instance.curLevelId);
        Player.Press(TheGame.TipButton);
        TheGame.BackToSelect();

        // Once index 2 is marked opened, Next goes straight to its tip.
        PlayerData.Instance.LevelFirstOpen[2] = 1;
        TheGame.Play(1);
        Player.Key(KeyCode.W, 480);
        Player.Press(TheGame.Victory + "/BtnList/Next");
        Assert.True(TheGame.Active(TheGame.Tip));
        Assert.Equal(2, PlayerData.Instance.curLevelId);
        Player.Press(TheGame.TipButton);
        TheGame.BackToSelect();
    }

    [Fact]
    public void SavedPassAndStarsShowOnTheTilesAfterAReload()
    {
        PlayerData pd = PlayerData.Instance;
        pd.LevelPass[7] = 1;
        pd.LevelStarNum[7] = 2;
        pd.Save();
        // Clearing the in-memory values first means the tile can only show what Load read back.
        pd.LevelPass[7] = 0;
        pd.LevelStarNum[7] = 0;
        pd.Load();
        UIManage.Instance.GetPanel("PassSelectPanel").Show();
        string tile = TheGame.Tiles + "Item7/";
        Assert.False(TheGame.Active(tile + "Lock"));
        Assert.True(TheGame.Active(tile + "StarList/Star2"));
        Assert.False(TheGame.Active(tile + "StarList/Star3"));
        Assert.True(TheGame.Active(TheGame.Tiles + "Item8/Lock"));
        Assert.False(TheGame.Active(TheGame.Tiles + "Item8/StarList"));
    }

    [Theory]
    [InlineData(7, "PoolGetParent/diban at (0.0, 1.0, ")]
    [InlineData(9, "PoolGetParent/diban at (0.0, 1.4, ")]
    [InlineData(11, "PoolGetParent/Crane/soil")]
    [InlineData(15, "PoolGetParent/diban at (0.0, 2.0, ")]
    public void TheCraneLaysTwoFloorBoardsOnItsOtherLevels(int level, string placed)
    {
        GameObject crane = TheGame.Play(level);
        Player.SetKey(KeyCode.W, true);
        Player.Frame(250);
        Assert.True(crane.transform.Find("Hook/diban").gameObject.activeSelf);
        Player.Key(KeyCode.W, 350);
        Assert.False(crane.transform.Find("Hook/diban").gameObject.activeSelf);
        // Exactly two placed boards must print lines with this prefix and "diban at"; the level 11
        // row needs both.
        Assert.Equal(2, Array.FindAll(Player.Screen().ToArray(), l => l.StartsWith(placed) && l.Contains("diban at")).Length);
        Assert.True(TheGame.Active(TheGame.Victory + "/Vic"));
        TheGame.BackToSelect();
    }
}
