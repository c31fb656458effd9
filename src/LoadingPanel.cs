using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading bar: the panels bring it to 50, the pool and the sounds to 100, then level select shows.
/// </summary>
public class LoadingPanel : UIBase {

    private Image FillImg;
    private float mFillAmount = 0;

    public override void Init()
    {
        base.Init();
        FillImg = transform.Find("Fill").GetComponent<Image>();
    }

    public override void Show()
    {
        base.Show();
        StartCoroutine(Loading());
    }

    private IEnumerator Loading()
    {
        // PausePanel and victoryPanel ask for GamePanel in their Awake, so it loads first.
        yield return StartCoroutine(UIManage.Instance.ILoadResPanel(new List<string>() { "GamePanel", "PausePanel", "TipPanel", "victoryPanel", "PassSelectPanel" }));
        // The cars ask for GamePanel and PausePanel in their Awake, so the pool comes after the panels.
        ObjectPool.GetInstance().PrestrainObj();
        SEHAudioManager.Instance.AdvanceResLoad();
        AddFillAmount(50);
    }

    /// <summary>
    /// Adds to the total shown on the bar; at 100 the panel hides and level select shows.
    /// </summary>
    public void AddFillAmount(float num)
    {
        mFillAmount += num;
        FillImg.fillAmount = mFillAmount / 100;
        if (mFillAmount >= 100)
        {
            Hide();
            UIManage.Instance.GetPanel("PassSelectPanel").Show();
        }
    }
}
