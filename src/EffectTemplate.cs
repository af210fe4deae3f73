using System.Collections;
using UnityEngine;

/// <summary>
/// An effect (Data/Effect): a prefab played for m_fPlayTime seconds.
/// </summary>
public class EffectTemplate
{
	public ushort		m_wRefID;
	public string		m_szResource;					// prefab path
	public float		m_fPlayTime;						// 0: plays until it is stopped
	public Object		m_pResourceObject = null;

	public EffectTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_szResource = TemplateMgr.GetString(hash, "m_szResource");
		m_fPlayTime = TemplateMgr.GetFloat(hash, "m_fPlayTime");
	}

	// loads the effect's prefab into m_pResourceObject, once
	public void OnLoadResource()
	{
		if (m_pResourceObject == null)
		{
			m_pResourceObject = Resources.Load(m_szResource, typeof(GameObject));
		}
	}

	public void OnUnload()
	{
		m_pResourceObject = null;
	}
}
