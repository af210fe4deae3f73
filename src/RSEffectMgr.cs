using UnityEngine;
using System.Collections;

/// <summary>
/// The effects of a scene: made from effect templates, followed each frame and removed when their
/// time is over or something ends them.
/// </summary>
public class RSEffectMgr
{
	public GameObject	m_pGameObject;		// the owner; effects made for no object belong to it
	private ArrayList	m_listEffect = new ArrayList();

	public RSEffectMgr(GameObject pGameObject)
	{
		m_pGameObject = pGameObject;
	}

	/// <summary>
	/// An effect for pGameObject; null when the template has no prefab.
	/// </summary>
	public RSEffect CreateRSEffect(GameObject pGameObject, EffectTemplate pEffectTemplate)
	{
		RSEffect pEffect = new RSEffect(pGameObject, pEffectTemplate);
		if (pEffect.m_pEffectObject == null)
		{
			return null;
		}
		m_listEffect.Add(pEffect);
		return pEffect;
	}

	public RSEffect CreateRSEffect(EffectTemplate pEffectTemplate)
	{
		return CreateRSEffect(m_pGameObject, pEffectTemplate);
	}

	public void OnUpdate(float fDeltaTime)
	{
		for (int i = m_listEffect.Count - 1; i >= 0; i--)
		{
			RSEffect pEffect = (RSEffect)m_listEffect[i];
			pEffect.OnUpdate(fDeltaTime);
			if (pEffect.m_flagEnd)
			{
				pEffect.OnStop();
				m_listEffect.RemoveAt(i);
			}
		}
	}
}
