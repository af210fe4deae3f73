/*
 * Blinks a pointer by moving m_pGameObject 10 units toward negative z after 0.8 s and back after
 * 0.4 s, then destroys it once blinking ends.
 */
using UnityEngine;

public class PointerObject : MonoBehaviour {
	float m_fDelayTime;//연기 시간
	float m_fShowTime;//알려줄 시간
	float m_fDisableTime;//꺼질 시간
	byte m_bWaveType;// 나오는 타입
	bool m_flagOnStart;
	byte m_bBlankCount;
	public GameObject m_pParentObject;
	public GameObject m_pGameObject;
	public PointerObject(){
	}
	void Start () {
	}
	
	/// <summary>
	/// Update does nothing until this call sets m_flagOnStart.
	/// </summary>
	public bool InitPointer(byte bLine, GameObject pGameObject){
		m_fDelayTime = 0;
		m_fShowTime = 0.8f;
		m_fDisableTime = 0.4f;
		m_flagOnStart = true;
		m_bWaveType = 1;
		m_pGameObject = pGameObject;
		return true;
	}
	// Update is called once per frame
	void Update () {
		OnPlayPointer(Time.deltaTime);
	}
	
	///알려주는 표시 작동
	public void OnPlayPointer(float fDeltaTime){
		if(!m_flagOnStart){
			return;	
		}
		m_fDelayTime += fDeltaTime;
		switch(m_bWaveType){
		case 1:///나온다.
			if(m_fDelayTime >= m_fShowTime){
				Vector3 vPos = m_pGameObject.transform.position;
				vPos.z += -10;
				m_pGameObject.transform.position = vPos;
				m_bWaveType = 2;
				
				m_bBlankCount++;
				m_fDelayTime = 0;
			}
			break;
		case 2:///사라진다.
			if(m_fDelayTime >= m_fDisableTime){
				Vector3 vPos = m_pGameObject.transform.position;
				vPos.z -= -10;
				m_pGameObject.transform.position = vPos;
				m_bWaveType = 1;
				m_fDelayTime = 0;
			}
			// The count is checked on every phase-2 frame: after the third move forward it reads
			// 3, so the state becomes 3 at once and the object is destroyed next frame without
			// moving back.
			if(m_bBlankCount > 2){
				m_bWaveType = 3;
			}
			break;
		case 3:
			m_flagOnStart = false;
			DestroyImmediate(m_pGameObject);
			break;
		}
	}
}
