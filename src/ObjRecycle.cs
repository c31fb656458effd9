/*
 * Returns its GameObject to the shared ObjectPool recycleTime seconds after each enable, so every
 * reuse from the pool restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class ObjRecycle : MonoBehaviour
{
	public float recycleTime;
	void OnEnable()
	{
		StartCoroutine(Recycle(recycleTime));
	}
	IEnumerator Recycle(float Timer)
	{
		yield return new WaitForSeconds(Timer);
		ObjectPool.GetInstance().RecycleObj(this.gameObject);
	}
}
