/*
 * Drives the whole game through TheGame and Player, one scenario per test. Each test starts from
 * the level-select screen set up in the constructor. It then acts through presses, held keys,
 * mouse drags, messages and frame steps. It checks the results by scene path, component state,
 * sound names, captured output and the saved player data that TheGame.Saved reads back. Paths are
 * built from TheGame's prefixes (Tiles, Tip, Game, Victory, Pause) joined to child names. Several
 * tests end with TheGame.BackToSelect, since singletons such as PlayerData.Instance and CarMove's
 * static values carry over between tests.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, run as a player would: clicks, keys, drags and frames.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this puts the game back at level select before
    /// each one, whatever the previous test left.
    /// </summary>
    public JobTests() { TheGame.AtLevelSelect(); }

    [Fact]
    public void StartLoadsDataFillsTheBarAndShowsLevelSelect()
    {
        // Start is expected to have written the save file under TheGame.DataPath, hidden the
        // loading panel with its Fill bar at 1, and registered the LoadGame object as
        // LoadGame.Instance.
        Assert.True(File.Exists(Path.Combine(TheGame.DataPath, "PlayerData.json")));
        UIBase loading = UIManage.Instance.GetPanel("LoadingPanel");
        Assert.False(loading.gameObject.activeSelf);
        Assert.Equal(1f, loading.transform.Find("Fill").GetComponent<Image>().fillAmount);
        Assert.True(TheGame.Active(TheGame.Tiles + "Item15"));
        Assert.False(TheGame.Active(TheGame.Tiles + "Item16"));
        Assert.Same(GameObject.Find("LoadGame").GetComponent<LoadGame>(), LoadGame.Instance);
    }

    [Fact]
    public void ChoosingALevelBuildsItAndShowsItsTip()
    {
        // Tile Item1 is labelled 2 but selects curLevelId 1 and TipString[1], so a tile's label is
        // one more than its zero-based level index.
        Assert.Equal("2", GameObject.Find(TheGame.Tiles + "Item1/LevelNum").GetComponent<Text>().text);
        Player.Press(TheGame.Tiles + "Item1/Image");
        Assert.Equal(levelStringData.TipString[1], GameObject.Find(TheGame.Tip + "/BG/Bg/Text").GetComponent<Text>().text);
        Assert.Equal(1, PlayerData.Instance.curLevelId);
        // Level 1 uses the Trucks car type with its target under PoolGetParent/Trucks, its car
        // Car3 starts at the origin, and the tile grid is hidden while the level plays.
        Assert.Equal(CarType.Trucks, PlayerData.Instance.CarType);
        Assert.True(TheGame.Active("PoolGetParent/Trucks/target"));
        Assert.Equal(Vector3.zero, GameObject.Find("PoolGetParent/Car3").transform.position);
        Assert.False(TheGame.Active(TheGame.Tiles + "Item1"));
        // The tip is closed before going back, as in the other level tests.
        Player.Press(TheGame.TipButton);
        TheGame.BackToSelect();
    }

    [Fact]
    public void FirstOpenOfLevelThreeWaitsForTheAd()
    {
        // Clearing LevelFirstOpen[2] makes the press on Item2 (level index 2) a first open, which
        // writes DisplayADNotify(1) to output instead of building the level.
        PlayerData.Instance.LevelFirstOpen[2] = 0;
        string asked = TheGame.Output(() => Player.Press(TheGame.Tiles + "Item2/Image"));
        Assert.Contains("DisplayADNotify(1)", asked);
        // Thirty frames with no answer must leave the tip hidden and PoolGetParent empty: nothing
        // is built until the reply arrives.
        Player.Frame(30);
        Assert.False(TheGame.Active(TheGame.Tip));
        Assert.Equal(0, GameObject.Find("PoolGetParent").transform.childCount);
        // The reply is a GetAD message carrying 1, sent to the UICommunicator object; only then do
        // the tip and the Transport objects appear, and the saved first-open flag becomes 1.
        Player.SendMessage("UICommunicator", "GetAD", "1");
        Assert.True(TheGame.Active(TheGame.Tip));
        Assert.True(TheGame.Active("PoolGetParent/Transport"));
        Assert.Equal(1, TheGame.Saved().LevelFirstOpen[2]);
        Player.Press(TheGame.TipButton);
        TheGame.BackToSelect();
    }

    [Fact]
    public void ClosingTheTipShowsTheSteeringWheel()
    {
        Player.Press(TheGame.Tiles + "Item0/Image");
        Assert.Equal(levelStringData.TipString[0], GameObject.Find(TheGame.Tip + "/BG/Bg/Text").GetComponent<Text>().text);
        // The steering overlay stays hidden while the tip is up and shows its Wheel only after the
        // tip button closes the tip.
        Assert.False(TheGame.Active("UICamera/Canvas/TrunCanvas"));
        Player.Press(TheGame.TipButton);
        Assert.False(TheGame.Active(TheGame.Tip));
        Assert.True(TheGame.Active("UICamera/Canvas/TrunCanvas/Wheel"));
        TheGame.BackToSelect();
    }

    [Fact]
    public void DrivingSpeedsUpCoastsBrakesAndReverses()
    {
        // Play(0) returns level 0's car; five frames let sound qiche1 start before any input.
        GameObject car = TheGame.Play(0);
        Player.Frame(5);
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("qiche1"));
        UIButton go = GameObject.Find(TheGame.Game + "Go").GetComponent<UIButton>();
        // Holding Go for 240 frames must give SpeedTime exactly 3, so the speed rises to a cap and
        // stays there, and the sound has switched to qiche2.
        go.OnPointerDown(null);
        Player.Frame(240);
        Assert.Equal(3f, CarMove.SpeedTime);
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("qiche2"));
        go.OnPointerUp(null);
        Player.Frame(30);
        // 3 less half a second of coasting at 1 a second gives 2.5, with 30 frames counted as half
        // a second; the range allows for frame timing.
        Assert.InRange(CarMove.SpeedTime, 2.4f, 2.6f);
        UIButton stop = GameObject.Find(TheGame.Game + "Stop").GetComponent<UIButton>();
        // While braking, GamePanel.IsStop is set and the Dust under wheel lun1 and the car's Fog
        // are switched on.
        stop.OnPointerDown(null);
        Player.Frame(30);
        Assert.True(GamePanel.IsStop);
        Assert.True(car.transform.Find("lun1/Dust").gameObject.activeSelf);
        Assert.True(car.transform.Find("Fog").gameObject.activeSelf);
        // Braking takes 2 a second on top of the coasting 1.
        Assert.InRange(CarMove.SpeedTime, 0.9f, 1.1f);
        stop.OnPointerUp(null);
        // After release, 120 frames bring SpeedTime to exactly 0 and turn the dust off, so the
        // speed stops at zero and does not go negative.
        Player.Frame(120);
        Assert.False(car.transform.Find("lun1/Dust").gameObject.activeSelf);
        Assert.Equal(0f, CarMove.SpeedTime);
        float z = car.transform.position.z;
        // Holding Back for 60 frames sets direction to -1 and moves the car toward lower z; z was
        // recorded first as the baseline.
        Player.Press(TheGame.Game + "Back", 60);
        Assert.Equal(-1, CarMove.direction);
        Assert.True(car.transform.position.z < z);
        TheGame.BackToSelect();
    }

    [Fact]
    public void DraggingTheWheelTurnsTheCarAndTheWheelSpringsBack()
    {
        GameObject car = TheGame.Play(0);
        Transform wheel = GameObject.Find("UICamera/Canvas/TrunCanvas/Wheel").transform;
        // Driving forward for 180 frames first gives the car speed, so the turn shows as a change
        // of heading and position.
        Player.Key(KeyCode.W, 180);
        // The drag starts at x 100, then the held mouse moves right 6 pixels a frame for 31
        // frames, ending at x 280 (100 + 30 × 6) on y 300.
        Player.Drag(new Vector3(100, 300, 0), new Vector3(300, 300, 0), 1);
        for (int i = 0; i <= 30; i++)
        {
            Player.SetMouse(true, new Vector3(100 + i * 6, 300, 0));
            Player.Frame();
        }
        Assert.True(SteeringWheel.isTrun);
        // While held, RotationNum is 80 to 95 and the wheel's z angle is 265 to 280, that is,
        // about -90 degrees read in the 0 to 360 range.
        Assert.InRange(CarMove.RotationNum, 80f, 95f);
        Assert.InRange(wheel.eulerAngles.z, 265f, 280f);
        // After release, 20 frames spring the wheel and RotationNum back to exactly 0, while the
        // car keeps the heading it gained: y 3 to 30 degrees and x moved positive.
        Player.SetMouse(false, new Vector3(280, 300, 0));
        Player.Frame(20);
        Assert.False(SteeringWheel.isTrun);
        Assert.Equal(0f, CarMove.RotationNum);
        Assert.Equal(0f, wheel.eulerAngles.z, 3);
        Assert.InRange(car.transform.eulerAngles.y, 3f, 30f);
        Assert.True(car.transform.position.x > 0);
        TheGame.BackToSelect();
    }

    [Fact]
    public void TheCameraFollowsBehindAndInFrontWhileReversing()
    {
        GameObject car = TheGame.Play(0);
        // The follow camera is reached through SmoothFollow.Instance, not by name, and must carry
        // a Camera.
        Transform camera = SmoothFollow.Instance.transform;
        Assert.NotNull(camera.GetComponent<Camera>());
        // Driving forward puts the camera more than 5 units behind the car on z; after 200 frames,
        // reversing for 60 frames must put it more than 5 units in front.
        Player.Key(KeyCode.W, 60);
        Assert.True(camera.position.z < car.transform.position.z - 5);
        Player.Frame(200);
        Player.Key(KeyCode.S, 60);
        Assert.True(camera.position.z > car.transform.position.z + 5);
        TheGame.BackToSelect();
    }

    [Fact]
    public void ReachingTheTargetWinsWithStarsAndSavesThem()
    {
        TheGame.Play(0);
        // 480 frames of W reach level 0's target; Star3's light and LevelStarNum 3 mean a
        // full-star win, and the pass and stars are checked in the saved data, not only in memory.
        Player.Key(KeyCode.W, 480);
        Assert.True(TheGame.Active(TheGame.Victory + "/Vic/StarList/Star3/Light"));
        Assert.False(TheGame.Active(TheGame.Victory + "/Fail"));
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("tongguan"));
        Assert.Equal(1, TheGame.Saved().LevelPass[0]);
        Assert.Equal(3, TheGame.Saved().LevelStarNum[0]);
        TheGame.BackToSelect();
        // Back at level select, tile Item0 has lost its Lock and shows Star3, so the grid reflects
        // the result.
        Assert.False(TheGame.Active(TheGame.Tiles + "Item0/Lock"));
        Assert.True(TheGame.Active(TheGame.Tiles + "Item0/StarList/Star3"));
    }

    [Fact]
    public void ReversingTheCargoOffTheEdgeLoses()
    {
        TheGame.Play(1);
        // Level 1 is lost by reversing for 150 frames; a loss shows Fail instead of Vic and offers
        // only RePlay, with Back and Next hidden.
        Player.Key(KeyCode.S, 150);
        Assert.True(TheGame.Active(TheGame.Victory + "/Fail"));
        Assert.False(TheGame.Active(TheGame.Victory + "/Vic"));
        Assert.True(TheGame.Active(TheGame.Victory + "/BtnList/RePlay"));
        Assert.False(TheGame.Active(TheGame.Victory + "/BtnList/Back"));
        Assert.False(TheGame.Active(TheGame.Victory + "/BtnList/Next"));
        // RePlay closes the result panel and puts Car3 back at the origin.
        Player.Press(TheGame.Victory + "/BtnList/RePlay");
        Assert.False(TheGame.Active(TheGame.Victory));
        Assert.Equal(Vector3.zero, GameObject.Find("PoolGetParent/Car3").transform.position);
        TheGame.BackToSelect();
    }

    [Fact]
    public void TheCraneHooksAndPlacesTwoPillarsToWin()
    {
        // Level 5 uses the crane Car2; holding W alone carries it through hooking and placing.
        GameObject crane = TheGame.Play(5);
        Assert.Equal("Car2", crane.name);
        Player.SetKey(KeyCode.W, true);
        Player.Frame(250);
        // By frame 250 the hook holds shizhuang; by frame 600 soil1 and soil2 have lost their soil
        // child, two zhuzi pillars stand under PoolGetParent, and Vic shows.
        Assert.True(crane.transform.Find("Hook/shizhuang").gameObject.activeSelf);
        Player.Frame(350);
        Player.SetKey(KeyCode.W, false);
        Assert.False(TheGame.Active("PoolGetParent/Crane/soil1/soil"));
        Assert.False(TheGame.Active("PoolGetParent/Crane/soil2/soil"));
        // Player.Screen lists objects under a root as lines, and the pillars are counted by lines
        // starting with PoolGetParent/zhuzi at.
        Assert.Equal(2, Array.FindAll(Player.Screen("PoolGetParent").ToArray(), l => l.StartsWith("PoolGetParent/zhuzi at")).Length);
        Assert.True(TheGame.Active(TheGame.Victory + "/Vic"));
        // RePlay brings the soil back so the level can be done again.
        Player.Press(TheGame.Victory + "/BtnList/RePlay");
        Assert.True(TheGame.Active("PoolGetParent/Crane/soil1/soil"));
        TheGame.BackToSelect();
    }

    [Fact]
    public void ThePauseMenuStopsTimeReplaysGoesBackAndGoesOn()
    {
        GameObject car = TheGame.Play(0);
        Player.Key(KeyCode.W, 60);
        Player.Press(TheGame.Game + "Pause");
        // Pause sets timeScale to 0, so 30 frames leave the car where it was; GoOn restores 1,
        // shows the steering overlay again, and the car moves on.
        Assert.Equal(0f, Time.timeScale);
        Vector3 paused = car.transform.position;
        Player.Frame(30);
        Assert.Equal(paused, car.transform.position);
        Player.Press(TheGame.Pause + "GoOn");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(TheGame.Active("UICamera/Canvas/TrunCanvas"));
        Player.Frame(30);
        Assert.NotEqual(paused, car.transform.position);
        Player.Press(TheGame.Game + "Pause");
        // RePlay from the pause menu puts the car at the origin and SpeedTime at 0; Back returns
        // to level select and hides the game and pause panels, so no BackToSelect follows.
        Player.Press(TheGame.Pause + "RePlay");
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Equal(0f, CarMove.SpeedTime);
        Player.Press(TheGame.Game + "Pause");
        Player.Press(TheGame.Pause + "Back");
        Assert.True(TheGame.Active(TheGame.Tiles + "Item0"));
        Assert.False(TheGame.Active("UICamera/Canvas/GamePanel"));
        Assert.False(TheGame.Active("UICamera/Canvas/PausePanel"));
    }

    [Fact]
    public void TheResultPanelReplaysGoesBackAndGoesToTheNextLevel()
    {
        TheGame.Play(0);
        Player.Key(KeyCode.W, 480);
        // After a win, RePlay restarts level 0 with Car1 at the origin; Next after the second win
        // moves to level 1, replacing Car1 with Car3 and showing level 1's tip.
        Player.Press(TheGame.Victory + "/BtnList/RePlay");
        Assert.False(TheGame.Active(TheGame.Victory));
        Assert.Equal(Vector3.zero, GameObject.Find("PoolGetParent/Car1").transform.position);
        Player.Key(KeyCode.W, 480);
        Player.Press(TheGame.Victory + "/BtnList/Next");
        Assert.Equal(1, PlayerData.Instance.curLevelId);
        Assert.Equal(levelStringData.TipString[1], GameObject.Find(TheGame.Tip + "/BG/Bg/Text").GetComponent<Text>().text);
        Assert.True(TheGame.Active("PoolGetParent/Car3"));
        Assert.False(TheGame.Active("PoolGetParent/Car1"));
        Player.Press(TheGame.TipButton);
        Player.Key(KeyCode.W, 480);
        // Back on the result panel after winning level 1 returns to level select with the game
        // panel hidden.
        Player.Press(TheGame.Victory + "/BtnList/Back");
        Assert.True(TheGame.Active(TheGame.Tiles + "Item0"));
        Assert.False(TheGame.Active("UICamera/Canvas/GamePanel"));
    }

    [Fact]
    public void LosingFocusMutesAndSavesTheTimeAndEscapeQuits()
    {
        // Losing focus keeps bgm1 playing but muted and saves the current time as pOffLineTime,
        // checked as under a minute old; regaining focus unmutes it.
        Player.Focus(false);
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("bgm1"));
        Assert.True(GameObject.Find("SEHAudioManager/Audio_bgm1").GetComponent<AudioSource>().mute);
        Assert.True((DateTime.Now - DateTime.Parse(TheGame.Saved().pOffLineTime)).TotalMinutes < 1);
        Player.Focus(true);
        Assert.False(GameObject.Find("SEHAudioManager/Audio_bgm1").GetComponent<AudioSource>().mute);
        // Escape held for one frame writes QuitGameCtr() to output and sets Player.pHasQuit.
        string asked = TheGame.Output(() => Player.Key(KeyCode.Escape, 1));
        Assert.Contains("QuitGameCtr()", asked);
        Assert.True(Player.pHasQuit);
    }
}
