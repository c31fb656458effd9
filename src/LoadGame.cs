/*
 * Runs one-time startup on the first Start: it loads player data, keeps the EventSystem across
 * scenes, shows the loading panel, and saves if ZeroUpdateData returns true. A static flag makes
 * later LoadGame instances skip this work. At runtime, Escape asks SystemCaller whether to quit.
 * Losing focus mutes audio and saves an offline timestamp, and quitting saves the timestamp too.
 */
using UnityEngine;
using System;

public class LoadGame : MonoBehaviour
{
    /// <summary>
    /// Static, so the value outlives any single instance. It is cleared at the end of the first
    /// Start.
    /// </summary>
    private static bool m_bIsInit = true;
    private static LoadGame mInstance;
    public static LoadGame Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Found lazily in the scene. It stays null if no LoadGame exists.
                mInstance = FindObjectOfType(typeof(LoadGame)) as LoadGame;
            }
            return mInstance;
        }
    }
    // Use this for initialization
    void Start()
    {
        if (m_bIsInit)
        {
            // 加载游戏数据
            PlayerData.Instance.Load();

            // 创建全局更新器
            GameObject updateCal = new GameObject("RefreshUpdateData");

            // 加载事件系统
            GameObject es = GameObject.Find("EventSystem");
            // Keeps the scene's EventSystem alive across scene loads.
            DontDestroyOnLoad(es);

            // 显示loadpanel
            UIManage.Instance.GetPanel("LoadingPanel").Show();

            // 开始更新数据
            if (PlayerData.Instance.ZeroUpdateData())
            {
                // 将数据存储
                PlayerData.Instance.Save();
            }

            m_bIsInit = false;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Quits only when QuitGameCtr returns 1.
            if (SingletonNoMono<SystemCaller>.Instance.QuitGameCtr() == 1)
            {
                SingletonNoMono<SystemCaller>.Instance.QuitGame();
            }
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        // Mutes audio when focus is lost and unmutes it when focus returns.
        SEHAudioManager.Instance.MuteAllAudio(!focusStatus);

        if (!focusStatus)
        {
            // Stores the local time as a string in the current culture's format.
            PlayerData.Instance.pOffLineTime = DateTime.Now.ToString();
            PlayerData.Instance.Save();
        }
    }

    void OnApplicationQuit()
    {
        PlayerData.Instance.pOffLineTime = DateTime.Now.ToString();
        PlayerData.Instance.Save();
    }
}
