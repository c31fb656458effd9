/*
 * Level select panel: Awake clones one PassItem per level from a hidden template, Show plays
 * "bgm1" and refreshes every item, and a single stored callback lets PassItem defer a level start
 * until ADCallBack runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassSelectPanel : UIBase {

    private GameObject PassItem;
    private Transform Pos;

    private List<PassItem> PassItemList = new List<PassItem>();

    private callBack cb;
    public delegate void callBack();

    private void Awake()
    {
        PassItem = transform.Find("Bg/ChooseLevel/Image").gameObject;
        // Hiding the template makes clones start inactive; SetActive(true) in InitLevel then runs
        // their Awake before initPass uses the child widgets.
        PassItem.SetActive(false);
        Pos = transform.Find("Bg/ChooseLevel").transform;
        InitLevel();
    }

    public override void Show()
    {
        base.Show();
        SEHAudioManager.Instance.PlayAudio("bgm1", true, true, AudioType.Sound);
        for (var i = 0; i < PassItemList.Count; i++)
        {
            // List order matches creation order, so index i is the level id.
            PassItemList[i].initPass(i);
        }
        
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void ADCallBack()
    {
        // Runs the callback last given to GetCallBack, which has to be set before this is called.
        cb();
    }
    public virtual void GetCallBack(callBack vb)
    {
        cb = vb;
    }

    private void InitLevel()
    {

        GameObject obj = null;
        PassItem updata = null;
        for (var i = 0; i < PlayerData.Instance.levelMainNum; i++)
        {
            obj = GameObject.Instantiate(PassItem, Pos);
            obj.name = "Item" + i;
            updata = RCUILogic.AddGetComponent<PassItem>(obj.transform);
            PassItemList.Add(updata);
            obj.SetActive(true);
            
            updata.initPass(i);



        }
    }
}
