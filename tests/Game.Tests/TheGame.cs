using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one started game that the tests share (LoadGame starts once a process), saving to a fresh
/// folder; each test leaves it at level select.
/// </summary>
public static class TheGame
{
    public const string Tiles = "UICamera/Canvas/PassSelectPanel/Bg/ChooseLevel/";
    public const string Tip = "UICamera/Canvas/TipPanel";
    public const string TipButton = Tip + "/BG/Bg/Btn";
    public const string Game = "UICamera/Canvas/GamePanel/";
    public const string Pause = "UICamera/Canvas/PausePanel/BG/Bg/";
    public const string Victory = "UICamera/Canvas/victoryPanel";
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    static TheGame()
    {
        Player.SetDataPath(DataPath);
        Program.LoadStartScene();
        Player.Frame(60);
    }

    public static void Start() { }

    /// <summary>Where each test begins, even after one that failed midway; no script has thrown.</summary>
    public static void AtLevelSelect()
    {
        Assert.Empty(Player.pErrors);
        if (!Active(Tiles + "Item0"))
        {
            BackToSelect();
        }
    }

    public static bool Active(string path) { return GameObject.Find(path) != null; }

    public static PlayerData Saved()
    {
        return LitJson.JsonMapper.ToObject<PlayerData>(File.ReadAllText(Path.Combine(DataPath, "PlayerData.json")));
    }

    /// <summary>Clicks the tile (answering the ad gate as the activity would) and closes the tip.</summary>
    public static GameObject Play(int level)
    {
        Start();
        Player.Press(Tiles + "Item" + level + "/Image");
        if (!Active(Tip))
        {
            Player.SendMessage("UICommunicator", "GetAD", "1");
        }
        Player.Press(TipButton);
        return GameObject.Find("PoolGetParent").transform.GetChild(1).gameObject;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Through the pause menu's Back, the result panel closed first.</summary>
    public static void BackToSelect()
    {
        UIManage.Instance.GetPanel("victoryPanel").Hide();
        if (Active(Game + "Pause"))
        {
            Player.Press(Game + "Pause");
            Player.Press(Pause + "Back");
        }
        Player.Frame();
        Assert.True(Active(Tiles + "Item0"));
    }
}
