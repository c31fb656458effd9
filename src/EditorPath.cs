/*
 * Draws a path through this object's descendants in the Scene view. Each call rebuilds path_objs
 * in hierarchy order, leaving out the object itself, then links consecutive points with lines and
 * wire spheres; the first point gets no sphere.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorPath : MonoBehaviour {
	
	private Transform[] theArray;
	public Color rayColor=Color.white;
	public List<Transform> path_objs = new List<Transform> ();
	
	void OnDrawGizmos()
	{
		Gizmos.color=rayColor;
		
		theArray=GetComponentsInChildren<Transform>();        
		path_objs.Clear ();
		foreach (Transform path_obj in theArray) 
		{
			if (path_obj != this.transform) 
			{
				path_objs.Add (path_obj);
			}
		}
		
		for(int i=0;i<path_objs.Count;i++)
		{
			Vector3 position=path_objs[i].position;
			if(i>0)
			{
				Vector3 previous=path_objs[i-1].position;
				Gizmos.DrawLine(previous,position);
				Gizmos.DrawWireSphere(position,0.3f);
			}
		}
	}
	
}
