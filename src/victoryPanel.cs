/*
 * End-of-level panel. Awake caches child objects, binds one Click handler to the replay, back and
 * next buttons, and fetches GamePanel through UIManage. setData switches between the victory view,
 * with up to three stars, and the failure view. Show triggers an ad notice, resets the car speed
 * value and hides the turn display; Hide restores the normal time scale. Click dispatches on which
 * button's GameObject sent the event, and moving to the next level goes through ADCallBack.
 */
using UnityEngine;

public class victoryPanel : UIBase
{
    private GameObject VicObj;
    private GameObject Faile;
    private UIButton RePlayBtn;
    private UIButton BackBtn;
    private UIButton NextBtn;
    private GamePanel gamepanel;
    private GameObject StarList;
    /// <summary>
    /// 初始化数据
    /// </summary>
    void Awake()
    {
        //退回，下一关，重新挑战btn
        VicObj = transform.Find("Vic").gameObject;
        // Both result views start hidden until setData picks one.
        VicObj.SetActive(false);
        Faile = transform.Find("Fail").gameObject;
        Faile.SetActive(false);
        RePlayBtn = transform.Find("BtnList/RePlay").GetComponent<UIButton>();
        RePlayBtn.OnBindEventClick(new UIButton.VoidDelegate(Click));
        BackBtn = transform.Find("BtnList/Back").GetComponent<UIButton>();
        BackBtn.OnBindEventClick(new UIButton.VoidDelegate(Click));
        NextBtn = transform.Find("BtnList/Next").GetComponent<UIButton>();
        NextBtn.OnBindEventClick(new UIButton.VoidDelegate(Click));
        // GetPanel loads and caches GamePanel here if it is not loaded yet.
        gamepanel = (UIManage.Instance.GetPanel("GamePanel") as GamePanel);
        StarList = transform.Find("Vic/StarList").gameObject;
    }
    /// <summary>
    /// 点击按钮后调用的方法，判断点击的按钮
    /// </summary>
    /// <param name="go"></param>
    void Click(GameObject go)
    {
        // All three buttons share this handler, so the sender is compared with each cached
        // button's GameObject.
        if (go == RePlayBtn.gameObject)
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Calls a Java method on the current Android activity through Unity's JNI bridge,
            // passing 0 as its single argument.
            jo.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("showBanner", new object[1] { 0 });
            //回收所有的对象
            ObjectPool.GetInstance().RecycleAllObj();
            //重新读关
            LevelManager.Instance.rePlay(PlayerData.Instance.curLevelId);
            ShowTrun.ShowIt(true);

            // A time scale of 1 resumes scaled time in case the level ended paused or slowed.
            Time.timeScale = 1;
            CarMove.SpeedTime = 0;

            ShowTrun.ShowIt(true);
            //隐藏当前界面，显示游戏界面
            Hide();
        }
        else if (go == BackBtn.gameObject)
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("showChap", new object[1] { 0 });
            //回收所有的对象
            ObjectPool.GetInstance().RecycleAllObj();
            //显示关卡选择界面
            gamepanel.Hide();
            UIManage.Instance.GetPanel("PassSelectPanel").Show();
            Hide();
        }
        else if (go == NextBtn.gameObject)
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("showBanner", new object[1] { 0 });
            //回收所有的对象
            ObjectPool.GetInstance().RecycleAllObj();
            //加载下一关

            if (SingletonNoMono<SystemCaller>.Instance.AD() == 1)
            {
                // Example with an ad setting of 1: at level 1 the next level is 2, which has a
                // zero flag and is at least 2, so the notice is shown and the method returns
                // without advancing. From level 0 the next level is 1, which is below 2, so
                // ADCallBack runs.
                if (PlayerData.Instance.LevelFirstOpen[PlayerData.Instance.curLevelId + 1] == 0 && PlayerData.Instance.curLevelId + 1 >= 2)   
                {
                    SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("2");
                    return;
                }
            }

            ADCallBack();
        }
    }

    public void ADCallBack()
    {
        // Loads the next level before incrementing, so both steps refer to the same level: from
        // level 3, level 4 loads and curLevelId becomes 4.
        LevelManager.Instance.InitLevel(PlayerData.Instance.curLevelId + 1);
        PlayerData.Instance.curLevelId++;
        TipPanel tip = UIManage.Instance.GetPanel("TipPanel") as TipPanel;
        // GetPanel returns null when no TipPanel resource exists, and the as-cast gives null for
        // another type; either way the tip is skipped.
        if (tip != null)
        {
            tip.Show();
            // The tip text is indexed by the incremented id, which is the level just loaded.
            tip.SetTip(levelStringData.TipString[PlayerData.Instance.curLevelId]);
        }
        Hide();
    }

    /// <summary>
    /// 设置胜利还是失败界面
    /// </summary>
    /// <param name="isVic">if set to <c>true</c> [is vic].</param>
    /// /// <param name="starNum">满足几关</param>
    public void setData(bool isVic,int starNum)
    {
        if (isVic)//胜利
        {
            SEHAudioManager.Instance.PlayAudio("tongguan", false);
            VicObj.SetActive(true);//设置胜利界面
            Faile.SetActive(false);
            RePlayBtn.gameObject.SetActive(true);
            BackBtn.gameObject.SetActive(true);
            NextBtn.gameObject.SetActive(true);

            //设置五角星显示
            for (int i = 0; i < 3; i++)
            {
                //把满足条件的那几个星星设置为显示
                if (i <= starNum - 1)
                {
                    // The first child of each star slot is the part that gets toggled.
                    StarList.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else//不满足条件设置为不显示
                {
                    StarList.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            SEHAudioManager.Instance.PlayAudio("lose", false);
            Faile.SetActive(true);//设置失败界面
            VicObj.SetActive(false);
            RePlayBtn.gameObject.SetActive(true);
            // On failure only the replay button stays available.
            BackBtn.gameObject.SetActive(false);
            NextBtn.gameObject.SetActive(false);
        }
    }


    public override void Show()
    {
        //游戏结束的时候显示banner广告和nativeAda广告
        Debug.Log("youxi jiesu ");
        if (SingletonNoMono<SystemCaller>.Instance.AD() == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.DisplayScreenNotify("102");
        }
        
        // base.Show reparents the panel to the top of the canvas and activates it.
        base.Show();
        CarMove.SpeedTime = 0;
        ShowTrun.ShowIt(false);
    }

    public override void Hide()
    {
        base.Hide();
        // Hiding always restores Time.timeScale to 1, whichever button closed the panel.
        Time.timeScale = 1;
    }

}
