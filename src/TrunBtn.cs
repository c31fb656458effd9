/*
 * Turns a UI steering wheel as the pointer drags around it. Each frame compares the pointer with
 * last frame's point: the cross product gives the direction and the angle gives the amount. That
 * amount is added to m_RoundValue, kept near ±270. On release, the wheel spins back toward zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TrunBtn : MonoBehaviour {
   
    //主界面canvas
    public Canvas CanvasRoot;
    //主界面canvas下一个child的相对坐标
    private RectTransform m_RectTransform;
    /// <summary>
    /// 当前位置
    /// m_CurrentPos是上一帧的触点坐标，
    /// 计算出夹角
    /// </summary>
    private Vector3 m_CurrentPos;
    /// <summary>
    /// 顺时针
    /// </summary>
    private bool m_IsClockwise;
    /// <summary>
    /// 滚动量
    /// </summary>
    private float m_RoundValue;

    private bool m_IsTuringSteeringWheel;
    bool m_IsFirst = true;
    // Use this for initialization
    void Start () {
        CanvasRoot = GameObject.Find("Canvas").GetComponent<Canvas>();
        m_RectTransform = CanvasRoot.transform as RectTransform;
    }
    /// <summary>
    /// Update mousePos change
    /// </summary>
    void  Update()
    {
        if(Input.GetMouseButton(0))
        {
            m_IsTuringSteeringWheel = true;
            Vector2 mBtnPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_RectTransform,               
                Input.mousePosition, CanvasRoot.worldCamera, out mBtnPos))
            {
                // Shifts the canvas-local point by half the screen size, which uses integer
                // division, so a width of 1081 adds 540. It then subtracts the wheel's position,
                // so the point is measured from the wheel.
                mBtnPos.x = mBtnPos.x + Screen.width / 2 - GetComponent<RectTransform>().position.x;
                mBtnPos.y = mBtnPos.y + Screen.height / 2 - GetComponent<RectTransform>().position.y;
                Debug.Log(mBtnPos);
                Vector3 m_BtnPos = new Vector3(mBtnPos.x, mBtnPos.y, 0);
              
                // On the first frame of a drag, the previous point equals the current one, so the
                // angle is 0 and the wheel does not jump.
                if (m_IsFirst)
                {
                    m_CurrentPos = m_BtnPos;
                    m_IsFirst = false;
                }
                // A positive z means clockwise: previous (0,100) and current (100,0) give z =
                // 100*100 - 0*0 = 10000, a 90 degree clockwise step. A z of zero keeps the last
                // direction.
                Vector3 v3 = Vector3.Cross(m_BtnPos, m_CurrentPos);
                if(v3.z>0)
                {
                    m_IsClockwise = true;
                }
                else if (v3.z<0)
                {
                    m_IsClockwise = false;
                }

                if (m_CurrentPos != m_BtnPos)
                {
                    if(m_IsClockwise)
                    {
                        // The limit is checked before adding, so one step can overshoot it, for
                        // example 260 + 30 = 290.
                        if (m_RoundValue <= 270)
                        {
                            m_RoundValue += Vector3.Angle(m_CurrentPos, m_BtnPos);
                            transform.Rotate(new Vector3(0, 0, -Vector3.Angle(m_CurrentPos, m_BtnPos)));
                        }
                    }
                    else
                    {
                        if (m_RoundValue >= -270)
                        {
                            m_RoundValue -= Vector3.Angle(m_CurrentPos, m_BtnPos);
                            transform.Rotate(new Vector3(0, 0, Vector3.Angle(m_CurrentPos, m_BtnPos)));
                        }
                    }
                      
                }
                //记录上一帧的坐标，与当前坐标计算夹角
                m_CurrentPos = m_BtnPos;
            }

        }
        if(Input.GetMouseButtonUp(0))
        {
            m_IsFirst = true;
            m_IsTuringSteeringWheel = false;
        }
        // The wheel returns 8 degrees per frame, stops at zero, and sets an absolute rotation, so
        // 20 becomes 12, then 4, then 0.
        if(!m_IsTuringSteeringWheel &&m_RoundValue!=0)
        {
            if(m_RoundValue>=0)
            {
                m_RoundValue -= 8;
                if(m_RoundValue<0)
                {
                    m_RoundValue = 0;  
                }
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -m_RoundValue));
            }
            else
            {
                m_RoundValue += 8;
                if (m_RoundValue > 0)
                {
                    m_RoundValue = 0;
                }
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -m_RoundValue));
            }
        }
     
       
    }   
}
