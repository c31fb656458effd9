/*
 * Pairs a Camera on its own GameObject with the RenderTexture it draws into. Init creates both and
 * names them after the id; the camera only gets the texture as its target when the texture's
 * Create succeeds. The camera properties read and write mCamera directly, so they need Init first.
 * SetParent spaces cameras apart by id, SetCameraDefaultParam sets a transparent clear and the
 * "Character" layer, and Destroy frees both objects.
 */
using UnityEngine;

public class RenderTexObj
{
    private const string RENDER_CAMERA_NAME = "RenderCamera_{0}";

    uint mId;
    RenderTexture mRenderTexture;
    Camera mCamera;


    public RenderTexObj()
    {

    }

    public uint pId
    {
        get { return mId; }
        set { mId = value; }
    }

    public RenderTexture pRenderTexture
    {
        get { return mRenderTexture; }
        set { mRenderTexture = value; }
    }

    public Camera pCamera
    {
        get { return mCamera; }
        set { mCamera = value; }
    }

    /// <summary>
    /// This and the following properties forward to mCamera and its transform, which Init creates.
    /// </summary>
    public CameraClearFlags pClearFlags
    {
        get { return mCamera.clearFlags; }
        set { mCamera.clearFlags = value; }
    }

    public Color pCameraColor
    {
        get { return mCamera.backgroundColor; }
        set { mCamera.backgroundColor = value; }
    }

    public int pCullingMask
    {
        get { return mCamera.cullingMask; }
        set { mCamera.cullingMask = value; }
    }

    public bool pCameraOrthographic
    {
        get { return mCamera.orthographic; }
        set { mCamera.orthographic = value; }
    }

    public float pCameraOrthographicSize
    {
        get { return mCamera.orthographicSize; }
        set { mCamera.orthographicSize = value; }
    }

    public float pCameraNear
    {
        get { return mCamera.nearClipPlane; }
        set { mCamera.nearClipPlane = value; }
    }

    public float pCameraFar
    {
        get { return mCamera.farClipPlane; }
        set { mCamera.farClipPlane = value; }
    }

    public Vector3 pCameraPosition
    {
        get { return mCamera.transform.position; }
        set { mCamera.transform.position = value; }
    }

    public Vector3 pCameraEulerAngles
    {
        get { return mCamera.transform.eulerAngles; }
        set { mCamera.transform.eulerAngles = value; }
    }

    /// <summary>
    /// 初始化ID，创建Camera跟RenderTexture
    /// </summary>
    /// <param name="texWidth"></param>
    /// <param name="texHeight"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool Init(int texWidth, int texHeight, uint id)
    {
        mId = id;
        string cameraName = string.Format(RENDER_CAMERA_NAME, mId);
        GameObject go = new GameObject(cameraName);
        mCamera = go.AddComponent<Camera>();
        // 24-bit depth buffer and 8 bits per channel ARGB.
        mRenderTexture = new RenderTexture(texWidth, texHeight, 24, RenderTextureFormat.ARGB32);
        // On failure Init returns false with the camera already built but not drawing into the
        // texture.
        if (mRenderTexture.Create())
        {
            mRenderTexture.name = "RenderTexture_" + mId;
            mCamera.targetTexture = mRenderTexture;
            return true;
        }
        return false;
    }


    /// <summary>
    /// 设置Camera的层级
    /// </summary>
    public void SetParent(Transform parent)
    {
        mCamera.transform.SetParent(parent, false);
        mCamera.transform.localScale = Vector3.one;
        // Cameras sit 10 units apart along x by id, e.g. id 3 goes to x 30.
        mCamera.transform.localPosition = new Vector3(mId * 10, 0, 0);
        mCamera.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 设置Camera参数成默认参数
    /// </summary>
    public void SetCameraDefaultParam()
    {
        mCamera.clearFlags = CameraClearFlags.Color;
        // Clears to black with zero alpha, so only rendered models cover the texture.
        mCamera.backgroundColor = new Color(0, 0, 0, 0);
        // Bit mask holding only the "Character" layer.
        mCamera.cullingMask = 1 << LayerMask.NameToLayer("Character");
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // Null checks and nulled fields make a second Destroy call do nothing.
        if (null != mCamera)
        {
            mCamera.enabled = false;
            GameObject.Destroy(mCamera.gameObject);
            mCamera = null;
        }
        if (null != mRenderTexture)
        {
            // Release frees the texture's GPU memory before the asset object itself is destroyed.
            mRenderTexture.Release();
            GameObject.Destroy(mRenderTexture);
            mRenderTexture = null;
        }
    }
}
