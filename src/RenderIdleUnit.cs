/*
 * Shows a model prefab inside a RawImage. Init gets a RenderTexObj sized to the image's rect from
 * RenderTextureManager, makes its camera orthographic with size 0.7 and puts its texture on the
 * image. ClearIdles builds a fresh "Idles" root beside that camera, and ShowCar and AddIdle load a
 * prefab from Prefabs/Car, place it under that root and remember it as pIdleTrans. ReleaseSourse
 * hands the render object back and destroys the root.
 */
using UnityEngine;

public class RenderIdleUnit
{
    private const string IDLE_PATH = "Prefabs/Car/{0}";
    private const string arms_PATH = "Prefabs/Weapon/{0}";
    private UnityEngine.UI.RawImage rawImg;
    private Transform camRoot;
    private Transform IdleRoot;
    private Transform IdleTrans;

    public RenderTexObj pRenderTexObj { get; set; }
    public RenderTexture pTexture { get; set; }

    public Transform pIdleTrans
    {
        get { return IdleTrans; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public RenderIdleUnit(UnityEngine.UI.RawImage rImg)
    {
        rawImg = rImg;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The rect size is truncated to whole pixels, e.g. a width of 200.7 gives 200.
        int width = (int)rawImg.rectTransform.rect.width;
        int heigth = (int)rawImg.rectTransform.rect.height;
        pRenderTexObj = RenderTextureManager.Instance.CreateRenderTexObjectForUI(width, heigth);
        pRenderTexObj.pCameraOrthographic = true;
        pRenderTexObj.pCameraOrthographicSize = 0.7f;//视野大小
        rawImg.texture = pRenderTexObj.pRenderTexture;
        camRoot = pRenderTexObj.pCamera.transform;
        pTexture = pRenderTexObj.pRenderTexture;

        ClearIdles(-0.5f);
    }

    public void setRenderCamera(Vector3 pos)
    {
        // The pos argument becomes the camera's Euler angles; its local position is always (10, 0,
        // 0).
        camRoot.localPosition = new Vector3(10, 0, 0);	// 相机距离物体的距离
        camRoot.localEulerAngles = pos;	// 相机许转角度
    }

    /// <summary>
    /// 清除
    /// </summary>
    /// <param name="idleYoffset"></param>
    public void ClearIdles(float idleYoffset = -0.5f)
    {
        // Destroying the old root removes every model shown before; a new empty root takes its
        // place.
        if (IdleRoot != null)
            GameObject.Destroy(IdleRoot.gameObject);
        IdleRoot = new GameObject("Idles").transform;
        IdleRoot.parent = camRoot.parent;
        // idleYoffset lowers the models, by 0.5 with the default, and z is 10 in the camera
        // parent's space.
        IdleRoot.localPosition = new Vector3(0f, idleYoffset, 10f);//原始位置<>实例UI位置
        IdleRoot.localRotation = Quaternion.identity;
    }

    public void ShowCar(string CarName, Vector3 CarPos, Vector3 CarScalePos)
    {
        // The ResGameObject wrapper is destroyed right after instantiating, so only the instance
        // stays.
        ResGameObject objRes = ObjectLoader.LoadGameObject(string.Format(IDLE_PATH, CarName),true);
        GameObject obj = null;
        if (objRes != null)
        {
            obj = GameObject.Instantiate(objRes.pPrefab) as GameObject;
            if (null != obj)
            {
                obj.name = CarName;
            }
            objRes.Destroy();
        }

        obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        obj.transform.SetParent(IdleRoot);
        obj.transform.localPosition = CarPos;
        // The scale is set on IdleRoot, so it applies to every model under it, not only this car.
        IdleRoot.transform.localScale = CarScalePos;
        IdleTrans = obj.transform;
    }

    public Animator AddIdle(int id, Vector3 posFix)
    {
        // Uses the same car folder, naming the prefab by its numeric id.
        ResGameObject objRes = ObjectLoader.LoadGameObject(string.Format(IDLE_PATH, id));
        GameObject obj = null;
        if (objRes != null)
        {
            obj = GameObject.Instantiate(objRes.pPrefab) as GameObject;
            if (null != obj)
            {
                obj.name = id.ToString();
            }
            objRes.Destroy();
        }
        else
        {
            return null;
        }

        obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        obj.transform.SetParent(IdleRoot);
        obj.transform.localPosition = posFix;
        // Returns the Animator on the model's first child; null when the prefab could not be
        // loaded.
        Animator an = obj.transform.GetChild(0).GetComponent<Animator>();
        IdleTrans = obj.transform;
        return an;
    }

    public void CreateEffect(int id, Vector3 posFix)
    {
    }
    
    /// <summary>
    /// 控制slot相机显示隐藏
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowHideRenderIdle(bool isShow)
    {
        if (pRenderTexObj == null)
        {
            return;
        }
        if (pRenderTexObj.pCamera == null)
        {
            return;
        }
        // Hides or shows the whole camera object; nothing happens when the render object or its
        // camera is missing.
        pRenderTexObj.pCamera.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 获得Idle名字
    /// </summary>
    /// <returns></returns>
    public string GetIdleName()
    {
        string name = null;
        if (IdleRoot != null)
        {
            // Name of the first child under IdleRoot, the earliest model added since the last
            // ClearIdles; null when there is no root.
            name = IdleRoot.transform.GetChild(0).name;
        }
        return name;
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void ReleaseSourse()
    {
        RenderTextureManager.Instance.DestroyRenderObj(pRenderTexObj.pId);
        if (IdleRoot != null)
            GameObject.Destroy(IdleRoot.gameObject);
    }
}
