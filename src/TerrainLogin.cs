/*
 * Exposes the most recently awakened instance through Instance, which stays null before Awake.
 * ShowKeng(true) activates keng2 and hides keng1, and false does the reverse.
 */
using UnityEngine;
using DG.Tweening;
/// <summary> 
/// 装载和地面切换
/// </summary>
public class TerrainLogin : MonoBehaviour
{
    public GameObject keng1;
    public GameObject keng2;
    //自身引用
    private static TerrainLogin mInstance = null;
    public static TerrainLogin Instance
    {
        get { return mInstance; }
    }


    void Awake()
    {
        mInstance = this;
    }

    public void ShowKeng(bool show)
    {
        keng1.SetActive(!show);
        keng2.SetActive(show);
    }
}
