using UnityEngine;
using System.Collections;

/// <summary>
/// The sounds of one object (a unit, or the scene's music): made on that object, followed each
/// frame, and dropped when they are over.
/// </summary>
public class RSSoundMgr
{
	public GameObject	m_pGameObject;
	private ArrayList	m_listSound = new ArrayList();

	public RSSoundMgr(GameObject pGameObject)
	{
		m_pGameObject = pGameObject;
	}

	public RSSound CreateRSSound(SoundTemplate pSoundTemplate)
	{
		RSSound pSound = new RSSound(m_pGameObject, pSoundTemplate);
		m_listSound.Add(pSound);
		return pSound;
	}

	public void OnUpdate(float fDeltaTime)
	{
		for (int i = m_listSound.Count - 1; i >= 0; i--)
		{
			RSSound pSound = (RSSound)m_listSound[i];
			pSound.OnUpdate(fDeltaTime);
			if (pSound.m_flagEnd)
			{
				m_listSound.RemoveAt(i);
			}
		}
	}

	public void AllStop()
	{
		foreach (RSSound pSound in m_listSound)
		{
			pSound.OnStop();
		}
	}

	// drops the sounds; every caller stops them first with AllStop
	public void RemoveAll()
	{
		m_listSound.Clear();
	}

	/// <summary>
	/// Sounds not over yet; 0 tells a scene to start its music again.
	/// </summary>
	public int GetCount()
	{
		return m_listSound.Count;
	}
}
