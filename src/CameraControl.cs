/*
 * Pans a camera along x. Touch drags are divided by 21 and clamped between 0 and a limit taken
 * from screen point 1056, and they are ignored while the camera is fixed. OnCameraMove adds its
 * delta directly and does neither of these.
 */
using UnityEngine;

public class CameraControl  
{
	public Vector3  m_vCameraPos;
	public PlayGameMain  m_pPlayGameMain;
	public Camera  m_pCameraObject;
	public float  m_fLimit;
	public Vector3 m_vLimitPos;
	public float  m_fSpeed;
	public float  m_fCurSpeed;
	public bool   m_flagCameraFixed;
	public Transform m_pCameraTrans;
	
	public CameraControl (Camera pCamera) {

		m_pCameraObject			= pCamera;		
		m_pCameraTrans			= m_pCameraObject.transform;
		m_vCameraPos = pCamera.transform.position;
		
		m_vLimitPos = SizeControl.WorldPoint(1056, 0, 0.0f);
	}

	public void OnCameraMove(float fDelta)
	{
		m_vCameraPos 				= m_pCameraObject.transform.position;
		m_vCameraPos.x 			   += fDelta;
		m_pCameraObject.transform.position = m_vCameraPos;
	}

	public void SetFixed(bool flagFixed)
	{
		m_flagCameraFixed = flagFixed;
	}

	public void OnTouchCameraMove(Vector2 vDeltaPos)
	{
		if(m_flagCameraFixed)
			return;
		
		Vector3 vCameraPos		= m_pCameraTrans.position;
		float fDivide = 21;
		// Example: a drag of 42 moves the camera 2 units the other way, because the delta is
		// subtracted.
		float fDeltaX = (vDeltaPos.x/fDivide);
		
		vCameraPos.x -= fDeltaX;
		if(vCameraPos.x < 0)
		{
			vCameraPos.x = 0;
		}
		else if(vCameraPos.x > m_vLimitPos.x)
		{
			vCameraPos.x = m_vLimitPos.x;
		}

		m_pCameraTrans.position = vCameraPos;
	}

	void Start () 
	{
		
	}
	void FixedUpdate()
	{
		
	}
	void Update () 
	{
		
	}
}
