using UnityEngine;

/// <summary>
/// 游戏场景
/// </summary>
public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// UI的相机
    /// </summary>
    public Camera mUICamera;
    
    /// <summary>
    /// 主相机
    /// </summary>
    public Camera mCamera;
    
    /// <summary>
    /// Created with new instead of being added to a GameObject, so this instance has no GameObject
    /// and its camera fields stay unassigned.
    /// </summary>
    static SceneManager mInstance = null;
    public static SceneManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SceneManager();
            }

            return mInstance;
        }
    }
}
