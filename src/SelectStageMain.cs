using UnityEngine;

public class SelectStageMain : MonoBehaviour
{
	/// <summary>
	/// Flashes the "mushroom" object's hit material for 0.1s whenever the pressed pointer moves.
	/// </summary>
	GameObject	m_pObject		= null;
	Material	m_pMatHit		= null;
	Material	m_pMatSrc		= null;
	bool		m_flagHit		= false;
	float		m_fCurHitTime	= 0.0f;		//Time
	Vector3     m_vPosMouse     = Vector3.zero;//Mouse 위치

	// Use this for initialization
	void Start ()
	{
		m_pObject				= GameObject.Find("mushroom");
		m_pMatSrc				= m_pObject.renderer.material;
		m_pMatHit				= (Material)Resources.Load("Effect/Hit/Materials/Object_Hit", typeof(Material));
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKey(KeyCode.Mouse0))//마우스 포즈가 변경되지 않았어도 움직임 가능함
		{
			// Holding the button still does not retrigger the flash. Only a change of position
			// does.
			if(m_vPosMouse != Input.mousePosition)//마우스 포지션이 달라질 때 까지 호출되지 않는다.
			{
				m_vPosMouse = Input.mousePosition;
			
				//Click Effect 시작
				OnHit();
			}
		}
		
		if(m_flagHit == true)
		{
			m_fCurHitTime += Time.deltaTime;
			
			if(m_fCurHitTime > 0.1f)
			{
				OnHitEnd();
			}
        }
	}

	//------------------------------
	//히트 이펙트 함수
	//------------------------------
	void OnHit()
	{
		m_fCurHitTime 	= 0.0f;
		m_flagHit 		= true;
		
		// The hit material takes the source texture, so the flash keeps the object's look.
		m_pMatHit.mainTexture = m_pMatSrc.mainTexture;
		m_pObject.renderer.material = m_pMatHit;
	}
	void OnHitEnd()
	{
		m_fCurHitTime 	= 0.0f;
		m_flagHit 		= false;
		
		// The texture is copied back before restoring, so the two materials stay in step.
		m_pMatSrc.mainTexture = m_pMatHit.mainTexture;
		m_pObject.renderer.material = m_pMatSrc;
	}
}
