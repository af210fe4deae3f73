using UnityEngine;

/// <summary>
/// One effect of an effect template: its prefab placed in the world and kept for its play time
/// (a play time of 0 keeps it until it is stopped). It also ends when the object it belongs to is
/// gone.
/// </summary>
public class RSEffect
{
	public GameObject		m_pEffectObject;
	public GameObject		m_pTargetObject;		// the object the effect belongs to
	public float			m_fPlayTime;
	public float			m_fCurPlayTime;
	public bool				m_flagPlay;
	public bool				m_flagEnd;

	public RSEffect(GameObject pTargetObject, EffectTemplate pEffectTemplate)
	{
		m_pTargetObject = pTargetObject;
		m_flagPlay = false;
		m_flagEnd = false;

		pEffectTemplate.OnLoadResource();
		GameObject pPrefab = (GameObject)pEffectTemplate.m_pResourceObject;
		if (pPrefab != null)
		{
			m_pEffectObject = (GameObject)Object.Instantiate(pPrefab);
			m_pEffectObject.name = pPrefab.name;
		}
	}

	public void OnPlay(Vector3 vPos, float fPlayTime)
	{
		m_pEffectObject.transform.position = vPos;
		m_fPlayTime = fPlayTime;
		m_fCurPlayTime = 0.0f;
		m_flagPlay = true;
		m_flagEnd = false;
	}

	public void OnUpdate(float fDeltaTime)
	{
		if (!m_flagPlay || m_flagEnd)
		{
			return;
		}
		m_fCurPlayTime += fDeltaTime;
		if (m_fPlayTime > 0.0f && m_fCurPlayTime >= m_fPlayTime)
		{
			m_flagEnd = true;
		}
		// gone with the object it belongs to (or it is parented to)
		if (m_pEffectObject == null || ((object)m_pTargetObject != null && m_pTargetObject == null))
		{
			m_flagEnd = true;
		}
	}

	/// <summary>
	/// Removes the effect at once.
	/// </summary>
	public void OnStop()
	{
		m_flagPlay = false;
		m_flagEnd = true;
		if (m_pEffectObject != null)
		{
			Object.Destroy(m_pEffectObject);
		}
		m_pEffectObject = null;
	}
}
