using UnityEngine;

/// <summary>
/// CoolTimeObject
/// </summary>
public class CoolTimeObject : MonoBehaviour
{
	/// <summary>
	/// 일반능력:9  특수능력:10~12
	/// </summary>
	public byte m_bType;
	/// <summary>
	/// 지속 시간
	/// </summary>
	public float m_fLifeTime;
	/// <summary>
	/// 현재 시간
	/// </summary>
	public float m_fCurTime;
	/// <summary>
	/// 컨트롤 오브젝트
	/// </summary>
	public GameObject m_pControlObject;

	private Transform pTransform;
	// The scale as the marker starts, under the parent its caller gives it.
	private Vector3 m_vScaleSrc;

	public bool m_flagEnd;

	public void Setup(GameObject pControlObject, byte bType, float fLifeTime)
	{
		m_pControlObject = pControlObject;
		pTransform = gameObject.transform;
		
		m_bType = bType;
		
		m_fLifeTime = fLifeTime;
		
		// Types above BUILD start as a small square and shrink on x and z. Lower types start
		// wider, shrink on z only and slide down. A type equal to BUILD only shrinks on z.
		if(m_bType > (byte)Define.ABILITY.BUILD)
		{
			pTransform.localScale = new Vector3(0.2f,1.0f,0.2f);
		}
		else
		{
			pTransform.localScale = new Vector3(0.775f, 1.0f, 0.475f);
		}
		
		// A zero lifetime ends on the first Update, before any division by m_fLifeTime.
		if(fLifeTime == 0.0f)
		{
			m_flagEnd = true;
		}
	}
	
	private void Start()
	{
		m_vScaleSrc = pTransform.localScale;
	}

	private void Update()
	{
		if(m_flagEnd == true)
		{
			ControlNotify();

			Destroy(gameObject, 0.01f);
		}
		else
		{
			m_fCurTime += Time.deltaTime;
			
			if(m_fLifeTime < m_fCurTime)
			{
				m_flagEnd = true;
			}
			else
			{
				Vector3 vScale = pTransform.localScale;
				
				if(m_bType > (byte)Define.ABILITY.BUILD)
				{
					vScale.x -= m_vScaleSrc.x*(Time.deltaTime/m_fLifeTime);
				}
				
				// Shrinks from the start scale to zero over m_fLifeTime.
				vScale.z -= m_vScaleSrc.z*(Time.deltaTime/m_fLifeTime);
				
				pTransform.localScale = vScale;
				
				
				if(m_bType < (int)Define.ABILITY.BUILD)
				{
					Vector3 vPos = pTransform.position;
					vPos.y	-= (2.0f)*m_vScaleSrc.z*(Time.deltaTime/m_fLifeTime);
					pTransform.position = vPos;
				}
					
				// The marker ends on whichever comes first: elapsed time passing m_fLifeTime, or z
				// dropping below zero.
				if(vScale.z < 0.0f)
				{
					m_flagEnd = true;
				}
			}
		}
	}
	
	/// <summary>
	/// 능력 쿨타임이 끝났다는 콜백 메서드
	/// </summary>
	private void ControlNotify()
	{
		// Nothing is reported when the control object has no PlayGameUI.
		PlayGameUI pPlayGameUI = m_pControlObject.GetComponent<PlayGameUI>();
		if (pPlayGameUI != null)
			pPlayGameUI.OnCoolTimeEndSkill(m_bType);
	}
	   	
}
