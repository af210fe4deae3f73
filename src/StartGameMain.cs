using UnityEngine;

public class StartGameMain : MonoBehaviour
{
	GameObject pDragTest;

	// Use this for initialization
	void Start ()
	{
		pDragTest = (GameObject)Resources.Load("UI/Prefab/Btn_Stop");
		
		// This is a test button that can be dragged only within y 100 to 500.
		GameObject go = (GameObject)GameObject.Instantiate(pDragTest);
		go.AddComponent<DragGameObjectY>();
		go.GetComponent<DragGameObjectY>().SetMinMaxY(100, 500);
	}

	void FixedUpdate ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}
}
