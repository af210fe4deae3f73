/*
 * Scrolls a camera along the x axis only, keeping it between 0 and m_vLimitPos.x. Input handlers
 * turn mouse or touch positions into a target and call SetTarget, which arms a move. OnUpdate then
 * steps the camera toward that target each frame at a rising speed, snaps it onto the target once
 * it passes it, and sends a one-time message if SetNotify registered one. OnTouchCameraMove
 * instead sets the position at once. The caller must assign m_pMapObject, and m_pPlayGameUI for
 * touch drags, before those methods run.
 */
using UnityEngine;

///<summary>
/// CLASS    : CameraObject
/// DETAIL    : 카메라 이동 클래스
///</summary> 
public class CameraObject
{
	public Vector3			m_vPosCamera;
	
	public	bool			m_flagCameraMove;
	public	float			m_fCameraMoveTime;
	public	float			m_fCurCameraMoveTime;
	
	public Camera			m_pCameraObject;
	public Transform			m_pCameraTrans;
	public MapObject		m_pMapObject;
	public PlayGameUI		m_pPlayGameUI;
	
	public bool				m_flagLeft;
	public bool				m_flagCanMove;
	public bool				m_flagResetMove;
	public float				m_fSpeed;
	public float				m_fCurSpeed;
	
	public Vector3			m_vPosTarget;
	
	public string				m_szCallFunction = string.Empty;
	public bool					m_flagNotify;
	public GameObject			m_pCallBackObject;
	
	/// <summary>
	/// The world x of screen point 1052, computed in SetUp; every input path clamps the camera to
	/// the range 0 to this value.
	/// </summary>
	public Vector3				m_vLimitPos;
	
	public bool				m_flagCameraFixed;
	
	public void SetFixed(bool flagFixed)
	{
		m_flagCameraFixed = flagFixed;	
	}
	
	public void SetSpeed(float fSpeed)
	{
		m_fSpeed = fSpeed;
		m_fCurSpeed = m_fSpeed;
	}
	
	public CameraObject()
	{
		m_pCameraObject = null;
		m_flagCameraMove = false;
		m_flagLeft = false;
		m_flagCanMove = false;
		m_flagResetMove = true;
		m_fSpeed = 20.0f;
		m_fCurSpeed = m_fSpeed;
		SetUp(Camera.mainCamera);
	}
	
	/// <summary>
	/// Unlike the default constructor, this leaves m_fSpeed and m_fCurSpeed at zero, so armed moves
	/// start from rest and gain speed only through OnUpdate's acceleration until SetSpeed is
	/// called.
	/// </summary>
	public CameraObject(Camera pCameraObject)
	{
		m_flagCameraMove = false;
		m_flagLeft = false;
		m_flagResetMove = true;
		SetUp(pCameraObject);
	}
	
	
	public void SetUp(Camera pCameraObject)
	{
		m_pCameraObject = pCameraObject;
		m_pCameraTrans = m_pCameraObject.transform;
		m_vPosCamera = m_pCameraObject.transform.position;
		m_vPosTarget = m_vPosCamera;
		m_vLimitPos = SizeControl.WorldPoint( new Vector3(1052.0f, 0.0f, 0.0f) );
	}
	
	public void SetNotify( GameObject pCallBackObject, string szCallFunction )
	{
		m_flagNotify = true;
		m_pCallBackObject = pCallBackObject;
		m_szCallFunction = szCallFunction;
	}
	
	/// <summary>
	/// fRate is the mouse x as a share of g_fWidth. With the check on, the middle band between 0.25
	/// and 0.75 returns false; otherwise m_flagLeft is set when fRate is 0.25 or less. For a width
	/// of 1000 and a mouse x of 200, fRate is 0.2, so the method sets m_flagLeft and returns true.
	/// </summary>
	public bool IsCanMove(bool flagRatioCheck = true)
	{
	    Vector3 pos = Input.mousePosition;		
		float fRate = pos.x / GlobalData.g_fWidth;
	
		if(flagRatioCheck == true)
		{
			if( fRate > 0.25f && fRate < 0.75f )
			{
				return false;
			}
		}
		
		m_flagLeft = false;
		if( fRate <= 0.25f )
		{
			m_flagLeft = true;
		}
		return true;
	}
	
	public void OnMove()
	{
		if(m_flagCameraFixed == true)
		{
			return;	
		}
		
		Vector3 vScreenPoint = Input.mousePosition;
	    // Converts through the main camera rather than m_pCameraObject, then clamps the result to
	    // the scroll range and keeps only its x.
	    Vector3 vWorldPos = UnityEngine.Camera.mainCamera.ScreenToWorldPoint(vScreenPoint);
		
		if(vWorldPos.x < 0.0f)
		{
			vWorldPos.x = 0.0f;
		}
		else if(vWorldPos.x > m_vLimitPos.x)
		{
			vWorldPos.x = m_vLimitPos.x;
		}
		
		Vector3 vPos = GetPosition();
		vPos.x = vWorldPos.x;
		SetTarget(vPos);

	}

	public void OnTouchCameraMove(Vector2 vDeltaPos)
	{
	    if(m_flagCameraFixed == true)
		{
			return;
		}
		
		if(m_pPlayGameUI.m_flagQuitPopup == true)
		{
			return;
		}
		
		Vector3 vMovePos = m_pCameraTrans.position;
		
		// The drag delta is divided by 21 and subtracted, so dragging right moves the camera left;
		// a delta of 42 moves it 2 units. This skips SetTarget and OnUpdate.
		float fChangeX = vDeltaPos.x/21.0f;
		
		vMovePos.x -= fChangeX;
	
		if(vMovePos.x < 0.0f)
		{
			vMovePos.x = 0.0f;
		}
		else if(vMovePos.x > m_vLimitPos.x)
		{
			vMovePos.x = m_vLimitPos.x;
		}
	
		m_pCameraTrans.position = vMovePos;
	}
	
	public void OnTouchMove(float fChangeX, Vector2 vDeltaPos)
	{
	    if(m_flagCameraFixed == true)
		{
			return;
		}
		
		Vector3 vPos = GetPosition();

		float fMove = Mathf.Abs(fChangeX);
		
		// A step of 5 units, pointed against the sign of fChangeX and scaled by its size over 10;
		// an fChangeX of 20 gives a step of -10.
		Vector3 pos = new Vector3(5.0f, 0.0f,0.0f);
		if(fChangeX > 0.0f )
		{
			pos.x = -pos.x;
		}
		
		pos *= fMove/10.0f;
		
		Vector3 vTargetPos = vPos + pos;
		
		if(vTargetPos.x < 0)
		{
			vTargetPos.x = 0;
		}
		else if(vTargetPos.x > m_vLimitPos.x)
		{
			vTargetPos.x = m_vLimitPos.x;
		}
		
		if(vPos.x == vTargetPos.x)
		{
			return;
		}
		
		float fDistance = Mathf.Abs(vTargetPos.x - vPos.x);
		float fSpeed = m_fSpeed;
		// Moves shorter than 3 units use speed × distance × deltaTime, and longer moves add a
		// factor of 1.2.
		if( fDistance < 3.0f)
		{
			// m_fSpeed is scaled in place before SetTarget copies it into m_fCurSpeed, then
			// given back, so the factor does not carry into later calls.
			m_fSpeed = m_fSpeed* fDistance * Time.deltaTime;
		}
		else
		{
			m_fSpeed = m_fSpeed* fDistance *  (Time.deltaTime * 1.2f);
		}
		
		SetTarget(vTargetPos);
		m_fSpeed = fSpeed;
	}
	
	public void OnTouchMove(float fTouchDelta)
	{
		Vector3 vPos = GetPosition();
		Vector3 vPoint = SizeControl.WorldPoint(new Vector3(fTouchDelta * 12.0f, 0, 0));
		// Forces vPoint.x to share the sign of fTouchDelta and damps negative values to 40%, so
		// after the subtraction the camera moves left at full scale and right at 0.4 of it.
		if ((fTouchDelta < 0 && vPoint.x > 0) || (fTouchDelta > 0 && vPoint.x < 0))
			vPoint.x = -vPoint.x;
		if (vPoint.x < 0.0f)
			vPoint.x *= 0.4f;
		
		vPos.x -= vPoint.x;
		if (vPos.x == 0.0f || vPos.x < 0)
		{
			vPos.x = 0;
		}
		else if(vPos.x > m_vLimitPos.x)
		{
			vPos.x = m_vLimitPos.x;
		}
		SetTarget(vPos);
	}
	
	public Vector3 GetPosition()
	{
		return m_pCameraObject.transform.position;
	}
	
	public void SetTarget(Vector3 vPosTarget)
	{
		// Returns without touching the move state when the camera already sits at the target x.
		if(m_pCameraObject.transform.position.x == vPosTarget.x)
		{
			return;
		}
		
		m_vPosTarget = vPosTarget;
		
		m_flagCameraMove = true;
		m_fCurCameraMoveTime = 0.0f;
		
		m_fCurSpeed = m_fSpeed;
		
		if(m_pCameraObject.transform.position.x < m_vPosTarget.x)
		{
		    m_flagLeft = false;
		}
		else
		{
			m_flagLeft = true;
		}
	}
	
	public void OnUpdate(float fDelaTime)
	{
		// Nothing moves outside the GAME status, so a move armed earlier waits until that status
		// returns.
		if(m_pMapObject.m_pPlayGameMain.m_bStatus != (byte)Define.PLAYGAME.GAME)
		{
			return;
		}
		
		// 카메라 이동
		if(m_flagCameraMove == true)
		{
			Vector3 vPos = m_pCameraObject.transform.position;
			
			if(m_flagLeft == true)
			{
				vPos.x -= (fDelaTime * m_fCurSpeed);
				// Passing the target on this frame stops the move and snaps the camera to the
				// target x.
				if(m_vPosTarget.x > vPos.x)
				{
					m_flagCameraMove = false;
					vPos.x = m_vPosTarget.x;
				}
			}
			else
			{
				vPos.x += (fDelaTime * m_fCurSpeed);
				if(m_vPosTarget.x < vPos.x)
				{
					m_flagCameraMove = false;
					vPos.x = m_vPosTarget.x;
				}
			}
			
			m_pCameraObject.transform.position = vPos;
			
			// Speed rises by 50 units for each second of movement; starting from 20, it reaches 45
			// half a second later.
			m_fCurSpeed += fDelaTime*50.0f;
			
			if(m_flagCameraMove == false)
			{
				if(m_flagNotify == true)
				{
					// The flag is cleared before SendMessage, so the callback fires once per
					// SetNotify.
					m_flagNotify = false;
					if(m_pCallBackObject != null && m_szCallFunction != string.Empty)
					{
						m_pCallBackObject.SendMessage( m_szCallFunction );
					}
				}
			}
		}
	}
	
	public void ResetPosition()
	{
		// m_flagResetMove is true after construction and after this method, and only
		// SetTargetPosition clears it, so each SetTargetPosition allows one reset. This reverses
		// the current direction without setting a new target, and OnUpdate stops when the camera
		// passes m_vPosTarget.
		if(m_flagResetMove == true)
		{
			return;
		}

		if(m_pCameraObject.transform.position.x == 0.0f)
		{
			return;
		}

		m_flagCanMove = false;
		m_flagCameraMove = true;
		m_fCurCameraMoveTime = 0.0f;
		
		m_flagLeft = !m_flagLeft;
		
		m_flagResetMove = true;
		
	}
	
	public void SetTargetPosition(bool flagLeft)
	{
		// While m_flagCanMove is false, starts a move in the given direction toward the existing
		// m_vPosTarget.
		if(m_flagCanMove == false)
		{
		    m_flagCameraMove = true;
			m_flagLeft = flagLeft;
			m_flagResetMove = false;
			
			m_fCurSpeed = m_fSpeed;
		}
	}
	
	public bool IsMoving()
	{
		return m_flagCameraMove;
	}
}
