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
    /// The scene's SceneManager, found on first access, so its cameras are the ones set there.
    /// </summary>
    static SceneManager mInstance = null;
    public static SceneManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(SceneManager)) as SceneManager;
            }

            return mInstance;
        }
    }
}
