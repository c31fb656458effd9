/*
 * Turns a UI steering wheel while the mouse is dragged and springs it back to centre when the
 * button is released. Each frame compares the pointer's direction from the wheel with the previous
 * frame's direction. The unsigned angle between them is added to or subtracted from m_RoundValue,
 * depending on the sign of their cross product, and the wheel is rotated by the same amount. After
 * release, m_RoundValue moves 8 degrees per frame toward 0. The drag state and accumulated angle
 * are published every frame through isTrun and CarMove.RotationNum.
 */
using UnityEngine;
using UnityEngine.UI;   
public class SteeringWheel : MonoBehaviour {

	/// <summary>
	/// True while the wheel is being turned; CarMove keeps its heading base while it is.
	/// </summary>
	public static bool isTrun;
	public Canvas CanvasRoot;
	private RectTransform m_RectTransform;
	private Vector3 m_CurrentPos;
	private bool m_IsClockwise;
	private float m_RoundValue;
	private bool m_IsTuringSteeringWheel = false;
	public Camera uiCamera;
	bool m_IsFirst = true;
	// Use this for initialization
	void Start () {
		m_RectTransform = CanvasRoot.transform as RectTransform;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0))
		{
			m_IsTuringSteeringWheel = true;
			Vector2 pos;
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_RectTransform, Input.mousePosition, CanvasRoot.worldCamera, out pos))
			{
				//pos.x就是局部坐标
				//pos.y就是局部坐标
		
				pos.x = pos.x + (Screen.width / 2)  - GetComponent<RectTransform>().position.x ;
				pos.y = pos.y + (Screen.height / 2) - GetComponent<RectTransform>().position.y ;

				Vector3 newDir = new Vector3(pos.x,pos.y, 0);
				if (m_IsFirst)
				{
					// On the first frame of a drag only the reference direction is set, so no turn
					// is counted against where the last drag ended.
					m_CurrentPos = newDir;
					m_IsFirst = false;
				}
				Vector3 cross = Vector3.Cross(newDir,m_CurrentPos);
				// Example: moving from (0,1) to (1,0) gives a cross z of 1, so the move counts as
				// clockwise and m_RoundValue grows. A z of 0 keeps the previous direction.
				if (cross.z>0)
				{
					m_IsClockwise = true;
				}
				else if (cross.z<0)
				{
					m_IsClockwise = false;
				}
				if (m_CurrentPos != newDir)
				{
					if (m_IsClockwise)
					{
						// The limit is checked before adding, so a single frame's step can carry
						// the value past 270.
						if (m_RoundValue <= 270)
						{
							m_RoundValue+=Vector3.Angle(m_CurrentPos, newDir);
							transform.Rotate(new Vector3(0, 0, -Vector3.Angle(m_CurrentPos, newDir)));
						}						
					}
					else
					{

						if (m_RoundValue >= -270)
						{
							m_RoundValue-=Vector3.Angle(m_CurrentPos, newDir);
							transform.Rotate(new Vector3(0, 0, Vector3.Angle(m_CurrentPos, newDir)));
						}						
					}
				}
				m_CurrentPos = newDir;
			}						
		}

		if (Input.GetMouseButtonUp (0))
		{
			m_IsFirst = true;
			m_IsTuringSteeringWheel = false;
		}
		if (!m_IsTuringSteeringWheel && m_RoundValue != 0)
		{	
		
			// Example: 20 becomes 12, then 4, then 0 over three frames, and the rotation is set
			// absolutely from the value each time.
			if (m_RoundValue >= 0)
			{
				m_RoundValue -= 8;
				if (m_RoundValue < 0)
				{
					m_RoundValue = 0;
				}
				transform.rotation = Quaternion.Euler(new Vector3(0,0,-m_RoundValue));
			}
			else
			{
				m_RoundValue += 8;
				if (m_RoundValue > 0)
				{
					m_RoundValue = 0;
				}
				transform.rotation = Quaternion.Euler(new Vector3(0,0,-m_RoundValue));
			}
		}

		isTrun = m_IsTuringSteeringWheel;
		CarMove.RotationNum = m_RoundValue;
	}

}
