/*
 * Pause menu over the game. Show asks the Android activity for "showChap", stops scaled time and
 * hides ShowTrun, and Hide sets timeScale back to 1. Each button ends with Hide, so leaving the
 * menu any way resumes time. Replay and Back both recycle every pooled object and call
 * CarMove.CarReset; Replay restarts the current level while Back returns to the level select
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : UIBase {

    private UIButton RePlayBtn;
    private UIButton BackBtn;
    private UIButton GoOnBtn;
    private GamePanel gamepanel;

    private void Awake()
    {
        // GamePanel is fetched once here, so it has to be registered with UIManage before this
        // panel wakes.
        gamepanel = UIManage.Instance.GetPanel("GamePanel") as GamePanel;
        RePlayBtn = transform.Find("BG/Bg/RePlay").GetComponent<UIButton>();
        RePlayBtn.OnBindEventClick(ButtonClick);
        BackBtn = transform.Find("BG/Bg/Back").GetComponent<UIButton>();
        BackBtn.OnBindEventClick(ButtonClick);
        GoOnBtn = transform.Find("BG/Bg/GoOn").GetComponent<UIButton>();
        GoOnBtn.OnBindEventClick(ButtonClick);
    }

    private void ButtonClick(GameObject go)
    {
        if (go == RePlayBtn.gameObject)
        {
            // Calls a Java method by name on UnityPlayer's currentActivity; Back and Show use the
            // same pattern.
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call<string>("showBanner", 0);
            ObjectPool.GetInstance().RecycleAllObj();
            LevelManager.Instance.rePlay(PlayerData.Instance.curLevelId);

            ShowTrun.ShowIt(true);
            // 关卡速度复原
            CarMove.CarReset();
            
            
            Hide();
        }
        else if (go == BackBtn.gameObject)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call<string>("showChap", 0);

            ObjectPool.GetInstance().RecycleAllObj();
            gamepanel.Hide();
            UIManage.Instance.GetPanel("PassSelectPanel").Show();

            ShowTrun.ShowIt(false);
            // 关卡速度复原
            CarMove.CarReset();
            
            Hide();
        }
        else if (go == GoOnBtn.gameObject)
        {
            ShowTrun.ShowIt(true);
            Hide();
        }
    }

    public override void Show()
    {
        AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call<string>("showChap", 0);

        base.Show();
        // A timeScale of 0 halts physics and anything scaled by deltaTime until Hide restores it.
        Time.timeScale = 0;

        ShowTrun.ShowIt(false);
    }

    public override void Hide()
    {
        base.Hide();
        Time.timeScale = 1;
    }

}
