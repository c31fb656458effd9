/*
 * Shows one level entry in the level select list and starts that level when tapped. Awake finds
 * the child widgets and binds the click, and initPass then fills them from PlayerData for one
 * level index, so Awake has to run first. A tap starts the level at once, or, when AD() returns 1
 * and a level of index 2 or above has not been opened before, shows an ad notice and hands the
 * start steps to PassSelectPanel as a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassItem : MonoBehaviour {

    private Image LockImg;
    private int Levelid;
    private Text LevelTXT;
    private GameObject StarList;
    private GameObject StarBGList;

    private UIButton PassBtn;

    private void Awake()
    {
        LockImg = transform.Find("Lock").GetComponent<Image>();
        LevelTXT = transform.Find("LevelNum").GetComponent<Text>();
        StarList = transform.Find("StarList").gameObject;
        StarBGList = transform.Find("StarListBG").gameObject;

        PassBtn = transform.Find("Image").GetComponent<UIButton>();
        PassBtn.OnBindEventClick(buttonClick);
    }

    public void initPass(int id)
    {
        Levelid = id;
        // A LevelPass value of 0 means locked: the lock shows and both star rows hide.
        if (PlayerData.Instance.LevelPass[Levelid] == 0)
        {
            LockImg.gameObject.SetActive(true);
            StarBGList.SetActive(false);
            StarList.SetActive(false);

        }
        else
        {
            LockImg.gameObject.SetActive(false);
            StarBGList.SetActive(true);
            StarList.SetActive(true);
            
        }
        // Indices are zero-based, so level 0 is labelled "1".
        LevelTXT.text = (Levelid + 1).ToString();
        StarShow(PlayerData.Instance.LevelStarNum[Levelid]);
    }

    private void buttonClick(GameObject go)
    {
        Debug.Log(SingletonNoMono<SystemCaller>.Instance.AD());
        if (SingletonNoMono<SystemCaller>.Instance.AD() == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.DisplayScreenNotify("101");
        }
        // The callback replaces any earlier one on PassSelectPanel and only runs when its
        // ADCallBack is called; it also marks the level as opened, so later taps on it skip the
        // ad.
        if (SingletonNoMono<SystemCaller>.Instance.AD() == 1 && PlayerData.Instance.LevelFirstOpen[Levelid] == 0&&Levelid>=2)
        {
            SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("1");

            PassSelectPanel pass = (PassSelectPanel)UIManage.Instance.GetPanel("PassSelectPanel") as PassSelectPanel;
            pass.GetCallBack(()=>{

                PlayerData.Instance.LevelFirstOpen[Levelid] = 1;

                SEHAudioManager.Instance.StopAudio("bgm1");
                LevelManager.Instance.InitLevel(Levelid);
                PlayerData.Instance.curLevelId = Levelid;

                PassSelectPanel p = (PassSelectPanel)UIManage.Instance.GetPanel("PassSelectPanel") as PassSelectPanel;
                if (p != null)
                {
                    p.Hide();
                }
                TipPanel tp = (TipPanel)UIManage.Instance.GetPanel("TipPanel") as TipPanel;
                if (tp != null)
                {
                    tp.Show();
                    // curLevelId was just set to Levelid, so the tip matches the level being
                    // started.
                    tp.SetTip(levelStringData.TipString[PlayerData.Instance.curLevelId]);
                }

                PlayerData.Instance.Save();
            
            });
        }
        else
        {
            // Same start sequence as the callback, without marking the level as opened.
            SEHAudioManager.Instance.StopAudio("bgm1");
            LevelManager.Instance.InitLevel(Levelid);
            PlayerData.Instance.curLevelId = Levelid;

            PassSelectPanel p = (PassSelectPanel)UIManage.Instance.GetPanel("PassSelectPanel") as PassSelectPanel;
            if (p != null)
            {
                p.Hide();
            }
            TipPanel tp = (TipPanel)UIManage.Instance.GetPanel("TipPanel") as TipPanel;
            if (tp != null)
            {
                tp.Show();
                tp.SetTip(levelStringData.TipString[PlayerData.Instance.curLevelId]);
            }

            PlayerData.Instance.Save();
        }
    }

    private void StarShow(int starNum)
    {
        // Child i is shown when i < starNum: 2 stars shows children 0 and 1 and hides child 2; the
        // row needs at least three children.
        for (var i = 0; i < 3; i++)
        {
            if (starNum - 1 >= i)
            {
                StarList.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                StarList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

}
