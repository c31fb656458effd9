using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 玩家数据：以JSON存在Application.persistentDataPath下，首次启动为默认值
/// </summary>
public class PlayerData : SingletonNoMono<PlayerData>
{
    private const string SAVE_FILE = "PlayerData.json";

    private string mOffLineTime = "";
    private bool mIsMusic = true;
    private int mFreeTurnTableTimes = GlobalInitData.maxFreeTurnTableTimes;

    //主关卡数量
    public int levelMainNum = 16;
    //当前关卡
    public int curLevelId = 0;
    //当前关卡的车辆
    public CarType CarType = CarType.Excavator;
    /// <summary>
    /// One entry per level: LevelPass 1 once passed, LevelStarNum the best stars, LevelFirstOpen 1
    /// once the level has been opened through its ad.
    /// </summary>
    public int[] LevelPass;
    public int[] LevelStarNum;
    public int[] LevelFirstOpen;

    public PlayerData()
    {
        LevelPass = new int[levelMainNum];
        LevelStarNum = new int[levelMainNum];
        LevelFirstOpen = new int[levelMainNum];
    }

    /// <summary>
    /// Written as DateTime.Now.ToString() when the game loses focus or quits.
    /// </summary>
    public string pOffLineTime
    {
        get { return mOffLineTime; }
        set { mOffLineTime = value; }
    }

    public bool pIsMusic
    {
        get { return mIsMusic; }
        set { mIsMusic = value; }
    }

    public int pFreeTurnTableTimes
    {
        get { return mFreeTurnTableTimes; }
        set { mFreeTurnTableTimes = value; }
    }

    /// <summary>
    /// The level being played.
    /// </summary>
    public int pLevel
    {
        get { return curLevelId; }
    }

    /// <summary>
    /// Reads the save file, or takes the defaults when there is none.
    /// </summary>
    public void Load()
    {
        string path = Path.Combine(Application.persistentDataPath, SAVE_FILE);
        PlayerData saved = File.Exists(path) ? JsonMapper.ToObject<PlayerData>(File.ReadAllText(path)) : new PlayerData();
        mOffLineTime = saved.mOffLineTime;
        mIsMusic = saved.mIsMusic;
        mFreeTurnTableTimes = saved.mFreeTurnTableTimes;
        curLevelId = saved.curLevelId;
        CarType = saved.CarType;
        LevelPass = saved.LevelPass;
        LevelStarNum = saved.LevelStarNum;
        LevelFirstOpen = saved.LevelFirstOpen;
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, SAVE_FILE), JsonMapper.ToJson(this));
    }

    /// <summary>
    /// 每日刷新：离线时间为空或在今天之前时，免费转盘次数恢复为上限，返回true
    /// </summary>
    public bool ZeroUpdateData()
    {
        DateTime offLineTime;
        if (DateTime.TryParse(mOffLineTime, out offLineTime) && offLineTime.Date >= DateTime.Now.Date)
        {
            return false;
        }
        mFreeTurnTableTimes = GlobalInitData.maxFreeTurnTableTimes;
        return true;
    }
}
