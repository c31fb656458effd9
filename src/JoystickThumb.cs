/*
 * Turns a touch-dragged joystick thumb into a direction. While OnPress has set the pressed state,
 * Update moves the thumb to each held touch, clamps it to m_fRadius around m_center and stores the
 * offset in pDir. Releasing snaps the thumb back and zeroes pDir. Touches over objects tagged
 * "Button" are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickThumb : MonoBehaviour {
    /// <summary>
    /// Largest distance, in parent-local units, the thumb may sit from m_center; farther positions
    /// are pulled back onto this circle.
    /// </summary>
    public float m_fRadius = 100f;

    private Color m_thumbColor = new Color(255f / 255f, 109f / 255f, 15f / 255f);
    public Vector3 pDir
    {
        get { return m_dir; }
    }
    public int pClickGestureID { get; set; }

    /// <summary>
    /// Thumb offset with local y moved into z, e.g. local (30, 40, 0) gives (30, 0, 40); zero while
    /// released.
    /// </summary>
    private Vector3 m_dir = Vector3.zero;        // virtual joystick direction
    private Vector3 m_center;                   // the center of joystick
    private bool m_bIsPressed;

    private Image m_thumbSprite;
    private Camera m_uiCamera;

    void Start()
    {

        m_thumbSprite = transform.GetChild(0).GetComponent<Image>();
        // Needs a scene object named "UICamera" with a Camera; Update uses it to map touches onto
        // the thumb's plane.
        m_uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();

    }

    public Color ThumbColor
    {
        get { return m_thumbColor; }
        set { m_thumbColor = value; }
    }

    public void OnPress(bool pressed)
    {
        if (enabled && gameObject.activeInHierarchy)
        {
            m_bIsPressed = pressed;

            if (m_bIsPressed)
            {
                // The center is the local origin on every press, which the ClampMagnitude call in
                // Update depends on.
                m_center = Vector2.zero;
            }
            else
            {
                transform.localPosition = m_center;
                m_dir = Vector2.zero;
            }

        }

    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Each qualifying touch moves the thumb in turn, so with several fingers down the last
            // one listed sets the frame's position and pDir.
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                {
                    if (m_bIsPressed)
                    {
                        //　是按钮
                        Ray ray = UIManage.Instance.pCamera2D.ScreenPointToRay(touch.position);
                        RaycastHit hit;
                        // A touch whose ray from the UIManage 2D camera hits a "Button" object
                        // goes on to the next touch without moving the thumb.
                        if (Physics.Raycast(ray, out hit, float.MaxValue) && (hit.transform.tag == "Button"))
                        {
                            continue;
                        }

                        // The thumb's screen depth is copied onto the touch so ScreenToWorldPoint
                        // lands the point on the thumb's own plane.
                        Vector3 point = m_uiCamera.WorldToScreenPoint(transform.position);
                        Vector3 pos = touch.position;
                        pos.z = point.z;
                        Vector3 m_newPos = m_uiCamera.ScreenToWorldPoint(pos);
                        transform.position = m_newPos;

                        //答，超出圆的范围！
                        if (Vector3.Distance(m_center, transform.localPosition) > m_fRadius)
                        {
                            // Example with radius 100: local (120, 160, 0) is 200 away and is
                            // scaled to (60, 80, 0).
                            Vector3 newPos = Vector3.ClampMagnitude(transform.localPosition, m_fRadius);
                            transform.localPosition = newPos;
                        }

                        //答，计算坐标
                        Vector3 m_speedPos = transform.localPosition - m_center;
                        //答，Z轴方向时刻变化，所以我们使用X,Z轴方向
                        m_dir = new Vector3(m_speedPos.x, 0f, m_speedPos.y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when a ray from the UI camera through the screen point hits a collider tagged
    /// "RadialJoy".
    /// </summary>
    bool RayCheck(Vector3 _pos)
    {
        Ray ray = m_uiCamera.ScreenPointToRay(_pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.MaxValue) && (hit.transform.tag == "RadialJoy"))
        {
            return true;
        }


        return false;
    }
}
