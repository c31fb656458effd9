/*
 * Tip popup: Init binds btn and finds the text, Show hides ShowTrun, SetTip fills the text, and a
 * click on btn shows ShowTrun again and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : UIBase {

    /// <summary>
    /// Not looked up in Init, so it has to be assigned before Init runs.
    /// </summary>
    public UIButton btn;
    private Text TipText;

    public override void Init()
    {
        base.Init();
        TipText = transform.Find("BG/Bg/Text").GetComponent<Text>();
        btn.OnBindEventClick(ClickButton);
    }

    public void SetTip(string str)
    {
        TipText.text = str;
    }

    private void ClickButton(GameObject go)
    {
        if (go == btn.gameObject)
        {
            ShowTrun.ShowIt(true);
            Hide();
            
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        ShowTrun.ShowIt(false);
    }
}
