/*
 * Unity component with no state or behaviour beyond empty Start and Update hooks.
 */
using UnityEngine;

public class MapItemObject : MonoBehaviour 
{
	//-----------------------------------------------
	public MapItemObject()
	{		
	}
	//-----------------------------------------------
	void Start () 
	{
	}
	//-----------------------------------------------
	void Update () 
	{
	}
}
