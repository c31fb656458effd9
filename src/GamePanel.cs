/*
 * Links the four child buttons to the car. Go, Back and Stop set a flag when pressed and clear it
 * when released, and Update calls the matching CarMove method every frame while its flag is set.
 * Releasing Go or Back also zeroes CarMove.onward or CarMove.back. Init must run before any press,
 * because the handlers compare the sender with the buttons it looks up.
 */
using UnityEngine;

/// <summary>
/// Driving buttons: Go, Back and Stop act each frame while held, Pause opens the pause menu.
/// </summary>
public class GamePanel : UIBase {

    /// <summary>
    /// True while Stop is held; CarMove shows the brake dust then.
    /// </summary>
    public static bool IsStop;

    private UIButton GoBtn;
    private UIButton BackBtn;
    private UIButton StopBtn;
    private UIButton PauseBtn;
    private bool mIsGo;
    private bool mIsBack;

    public override void Init()
    {
        base.Init();
        GoBtn = transform.Find("Go").GetComponent<UIButton>();
        BackBtn = transform.Find("Back").GetComponent<UIButton>();
        StopBtn = transform.Find("Stop").GetComponent<UIButton>();
        PauseBtn = transform.Find("Pause").GetComponent<UIButton>();
        GoBtn.OnBindEventDown(ButtonDown);
        GoBtn.OnBindEventUp(ButtonUp);
        BackBtn.OnBindEventDown(ButtonDown);
        BackBtn.OnBindEventUp(ButtonUp);
        StopBtn.OnBindEventDown(ButtonDown);
        StopBtn.OnBindEventUp(ButtonUp);
        PauseBtn.OnBindEventClick(ButtonClick);
    }

    void Update()
    {
        if (mIsGo)
        {
            CarMove.Aadvance();
        }
        if (mIsBack)
        {
            CarMove.BackBtn();
        }
        // Flags are not exclusive. Holding Go and Stop together calls Aadvance and then StopCar in
        // the same frame.
        if (IsStop)
        {
            CarMove.StopCar();
        }
    }

    /// <summary>
    /// One handler serves three buttons and picks by sender. A sender that matches none of them
    /// changes nothing.
    /// </summary>
    private void ButtonDown(GameObject go)
    {
        if (go == GoBtn.gameObject)
        {
            mIsGo = true;
        }
        else if (go == BackBtn.gameObject)
        {
            mIsBack = true;
        }
        else if (go == StopBtn.gameObject)
        {
            IsStop = true;
        }
    }

    private void ButtonUp(GameObject go)
    {
        if (go == GoBtn.gameObject)
        {
            mIsGo = false;
            CarMove.onward = 0;
        }
        else if (go == BackBtn.gameObject)
        {
            mIsBack = false;
            CarMove.back = 0;
        }
        else if (go == StopBtn.gameObject)
        {
            IsStop = false;
        }
    }

    /// <summary>
    /// The sender is not checked, so any button bound here opens PausePanel.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        UIManage.Instance.GetPanel("PausePanel").Show();
    }
}
