/*
 * GetAD routes "1" to the PassSelectPanel's ADCallBack and "2" to the victoryPanel's, and ignores
 * any other value; pause and continue set the global time scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// UI管理器
/// </summary>
public class UICommunicator : MonoSingleton<UICommunicator>
{
    public void GetAD(string Str)
    {
        Debug.Log("GetAd   : " + Str);

        if (Str == "1")
        {
            PassSelectPanel passSelect = (PassSelectPanel)UIManage.Instance.GetPanel("PassSelectPanel");
            passSelect.ADCallBack();
        }
        else if (Str == "2")
        {
            victoryPanel victoryPanel = (victoryPanel)UIManage.Instance.GetPanel("victoryPanel");
            victoryPanel.ADCallBack();
        }
    }

    //游戏暂停
    public void GamePause()
    {
        // A scale of 0 stops time-driven updates, including ObjRecycle's WaitForSeconds timers,
        // until GameContinue restores it to 1.
        Time.timeScale = 0;
    }

    //游戏继续
    public  void GameContinue()
    {
        Time.timeScale = 1;
    }
}
