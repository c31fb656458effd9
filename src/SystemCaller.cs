using UnityEngine;

/// <summary>
/// Bridge to the Android activity (ads, quit control), used as SingletonNoMono&lt;SystemCaller&gt;.Instance.
/// </summary>
public class SystemCaller
{
    private AndroidJavaObject mActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

    /// <summary>
    /// 1 when ads are on.
    /// </summary>
    public int AD()
    {
        return mActivity.Call<int>("AD");
    }

    /// <summary>
    /// 1 when the game may quit.
    /// </summary>
    public int QuitGameCtr()
    {
        return mActivity.Call<int>("QuitGameCtr");
    }

    public void DisplayScreenNotify(string id)
    {
        mActivity.Call<string>("DisplayScreenNotify", id);
    }

    /// <summary>
    /// Asks for the ad; the activity answers later through UICommunicator.GetAD(id).
    /// </summary>
    public void DisplayADNotify(string id)
    {
        mActivity.Call<string>("DisplayADNotify", id);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
