/*
 * Keeps one lazily created manager that hands out RenderTexObj instances and tracks them in a
 * list, so they can be destroyed one at a time by id or all together when the system is destroyed.
 * Each object gets a rising uint id. OnSystemInit builds a shared root GameObject, placed far from
 * the origin and kept across scene loads. The UI variant parents its object under that root and
 * builds the root on demand if init has not run.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderTextureManager : SystemBase
{
	#region Single
	private static object mLock = new object();
	private static RenderTextureManager mInstance = null;  
	public static RenderTextureManager Instance
	{
		get
		{
			// The lock makes concurrent first reads create only one instance. The getter only
			// constructs it and calls no init step itself.
			lock (mLock)
			{
				if (mInstance == null)
				{
					mInstance = new RenderTextureManager();
				}
				return mInstance;
			}
		}
	}
	#endregion

    #region System Events
    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        if (null == mRenderTextureRoot)
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
            mRenderTextureRoot.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
            Object.DontDestroyOnLoad(mRenderTextureRoot);
        }
    }
    #endregion

    #region Field
    private const string RENDERTEXTURE_ROOT = "RenderTextureRoot";
    /// <summary>
    /// It is pre-incremented before use, so the first object gets id 1 and later ids keep rising; a
    /// destroyed id is not handed out again.
    /// </summary>
    private uint mIdCount = 0;
    private GameObject mRenderTextureRoot = null;
	private List<RenderTexObj> mRenderTexObjList = new List<RenderTexObj>();
	#endregion

	#region Method
    /// <summary>
    /// 创建相机渲染图，显示到UI上
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public RenderTexObj CreateRenderTexObjectForUI(int width, int height)
    {
        RenderTexObj renderTexObj = new RenderTexObj();
        renderTexObj.Init(width, height, ++mIdCount);
        // If the root is missing at this point, it is rebuilt at the same position but without the
        // rotation or the DontDestroyOnLoad that OnSystemInit applies.
        if (null == mRenderTextureRoot)
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
        }
        renderTexObj.SetParent(mRenderTextureRoot.transform);
        renderTexObj.SetCameraDefaultParam();

        mRenderTexObjList.Add(renderTexObj);
        return renderTexObj;
    }

    /// <summary>
    /// 创建相机渲染图
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public RenderTexObj CreateRenderTexObject(int width, int height)
    {
        RenderTexObj renderTexObj = new RenderTexObj();
        // No parent is set and SetCameraDefaultParam is not called here. The object is still
        // tracked for DestroyRenderObj and for system teardown.
        renderTexObj.Init(width, height, ++mIdCount);

        mRenderTexObjList.Add(renderTexObj);
        return renderTexObj;
    }

    /// <summary>
    /// 删除相机渲染图
    /// </summary>
    public void DestroyRenderObj(uint id)
    {
        for (int i = 0; i < mRenderTexObjList.Count; ++i)
        {
            // An id with no match in the list does nothing.
            if (mRenderTexObjList[i].pId == id)
            {
                mRenderTexObjList[i].Destroy();
                mRenderTexObjList.RemoveAt(i);
            }
        }
    }
    #endregion

    #region System Events
    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();

        for (int i = 0; i < mRenderTexObjList.Count; ++i)
        {
            mRenderTexObjList[i].Destroy();
        }

        // Empties the list after every tracked object has had Destroy called.
        mRenderTexObjList.Clear();
    }
    #endregion
}
