/*
 * Owns the UI camera, its canvas and a dictionary of panel components keyed by name. Panels come
 * from Resources under "UI/" in one of two ways. A batch coroutine loads them asynchronously and
 * leaves them hidden; GetPanel loads one on first request and caches it. Each panel's GameObject
 * is renamed to its key so that UIBase.Show can find it again for ResetParent. ClearUI destroys
 * every panel and empties the cache, so the next request loads afresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 面板的显示和加载管理类
/// </summary>
public class UIManage
{
    #region Instance
    private static UIManage mInstance = null;
    public static UIManage Instance
    {
        get {
            // Created on first access with no locking. The constructor instantiates scene objects,
            // so first access must happen on Unity's main thread.
            if (mInstance == null)
                mInstance = new UIManage();
            return mInstance;
        }
    }

    #endregion

    public UIManage()
    {
        //初始化相机
        GameObject gameobj = GameObject.Instantiate(Resources.Load("UI/UICamera")) as GameObject;
        mUICamera = gameobj.GetComponent<Camera>();
        gameobj.name = "UICamera";
        gameobj.transform.position = new Vector3(0, 100, 0);
        // This is the same component as mUICamera, so both fields refer to one camera.
        m_camera2D = gameobj.GetComponent<Camera>();
        Object.DontDestroyOnLoad(m_camera2D.gameObject);
        m_dicUIBase = new Dictionary<string, UIBase>();
        //得到父类Canvas
        m_canvas = m_camera2D.transform.GetChild(0).GetComponent<Canvas>();
        m_canvasRT = m_canvas.GetComponent<RectTransform>();
        GameObject eventsys = GameObject.Instantiate(Resources.Load("UI/EventSystem")) as GameObject;
        Object.DontDestroyOnLoad(eventsys);
    }

	private Camera mUICamera = null;
    public Camera pUICamera
    {
        get
        {
            return mUICamera;
        }
    }

    private Camera m_camera2D = null;
    public Camera pCamera2D
    {
        get {
            return m_camera2D;
        }
    }

    private Canvas m_canvas = null;
    public Canvas pCanvas
    {
        get {
            return m_canvas;
        }
    }

    private RectTransform m_canvasRT = null;
    public RectTransform pCanvasRT
    {
        get
        {
            return m_canvasRT;
        }
    }
	//存储面板信息的结构体
	private Dictionary<string,UIBase> m_dicUIBase = null;
	//面板的根路径
	private string m_strPath = "UI/";

	public IEnumerator ILoadResPanel(List<string> _lstUIName)
    {
        int iFinsihCount = 0;
        // Each panel adds an equal share of 50 to the loading bar, so five panels add 10 each. An
        // empty list divides to infinity but finishes at the first check without touching the bar.
        float fFillAmount = 50f / _lstUIName.Count;
        List<ResourceRequest> lstResourceRequest = new List<ResourceRequest>();
        for (int i = 0;i < _lstUIName.Count;i++)
        {
            lstResourceRequest.Add(Resources.LoadAsync(m_strPath + _lstUIName[i]));
        }
        // Polls every frame until every request reports done, then builds all panels in list
        // order.
        while (true)
        {
            iFinsihCount = 0;
            for (int i = 0; i < lstResourceRequest.Count; i++)
            {
                if (lstResourceRequest[i].isDone)
                {
                    iFinsihCount++;
                }
            }
            if (iFinsihCount >= lstResourceRequest.Count)
            {
                for (int i = 0; i < lstResourceRequest.Count; i++)
                {
                    GameObject gameObj = GameObject.Instantiate(lstResourceRequest[i].asset) as GameObject;
                    gameObj.name = _lstUIName[i];
                    gameObj.transform.SetParent(m_canvas.transform);
                    RectTransform rt = gameObj.GetComponent<RectTransform>();
                    rt.anchoredPosition3D = Vector3.zero;
                    // A zero sizeDelta makes the panel's size equal its anchor span, so with
                    // stretched anchors it fills the canvas.
                    rt.sizeDelta = new Vector2(0,0);
                    gameObj.transform.localScale = Vector3.one;
                    UIBase uib = gameObj.GetComponent<UIBase>();
                    uib.Init();
                    // Batch-loaded panels start hidden, whereas GetPanel leaves a newly loaded
                    // panel in the active state of its prefab.
                    uib.Hide();
                    // Dictionary.Add throws on a name that is already cached, so the list must not
                    // repeat names or include panels that are already loaded.
                    m_dicUIBase.Add(_lstUIName[i],uib);
                    // Waits one frame per panel, then advances the loading bar. GetPanel loads
                    // LoadingPanel itself if it is not cached yet.
                    yield return 0;
                    (GetPanel("LoadingPanel") as LoadingPanel).AddFillAmount(fFillAmount);
                }
                yield break;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// 根据面板名称获取该面板
    /// </summary>
    /// <param name="_uiName"></param>
    /// <returns></returns>
	public UIBase GetPanel(string _uiName)
	{
        //初始化一个面板类型
        if (!m_dicUIBase.ContainsKey(_uiName))
        {
            Object tempObj = Resources.Load(m_strPath + _uiName);
            // A name with no resource returns null and caches nothing, so the next call tries the
            // load again.
            if (tempObj == null)
                return null;
            // Unity's null check is also true for a destroyed camera; in that case the camera is
            // found again by its object name.
            if (m_camera2D == null)
                m_camera2D = GameObject.Find("UICamera").GetComponent<Camera>();
            GameObject gameObj = GameObject.Instantiate(tempObj) as GameObject;
            gameObj.name = _uiName;
            gameObj.transform.SetParent(m_canvas.transform);
            RectTransform rt = gameObj.GetComponent<RectTransform>();
            rt.anchoredPosition3D = Vector3.zero;
            rt.sizeDelta = new Vector2(0, 0);
            gameObj.transform.localScale = Vector3.one;
            UIBase uib = gameObj.GetComponent<UIBase>();
            uib.Init();
            m_dicUIBase.Add(_uiName,uib);
            return uib;
        }
        return m_dicUIBase[_uiName];
	}

    /// <summary>
    /// 根据泛型获取面板类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_uiName"></param>
    /// <returns></returns>
    public T Get<T>(string _uiName)
    {
        // Yields default(T) both when the panel cannot be loaded and when its component is not a
        // T.
        return GetPanel(_uiName) is T panel ? panel : default(T);
    }

    /// <summary>
    /// 面板重设父类，每个界面的位置都在第一位，防止出现求被遮挡的面板
    /// </summary>
    /// <param name="_uiName"></param>
    public void ResetParent(string _uiName)
    {
        // Detaching and reattaching makes the panel the canvas's last child, which draws on top of
        // its siblings. The name must already be cached, or the indexer throws.
        m_dicUIBase[_uiName].transform.SetParent(null);
        m_dicUIBase[_uiName].transform.SetParent(m_camera2D.transform.GetChild(0));
        RectTransform rt = m_dicUIBase[_uiName].GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.sizeDelta = new Vector2(0,0);
    }

    public void ClearUI()
    {
        foreach (var v in m_dicUIBase.Values)
        {
            GameObject.Destroy(v.gameObject);
        }
        // After clearing, GetPanel reloads any panel from Resources on its next request.
        m_dicUIBase.Clear();
    }
}
