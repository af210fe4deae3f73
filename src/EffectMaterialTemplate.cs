using System.Collections;
using UnityEngine;

/// <summary>
/// A material that effects lay over a unit (Data/EffectMaterial); 1 is the hit flash.
/// </summary>
public class EffectMaterialTemplate
{
	public ushort		m_wRefID;
	public string		m_szResource;					// material path
	private Material	m_pMaterial = null;

	public EffectMaterialTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_szResource = TemplateMgr.GetString(hash, "m_szResource");
	}

	public Material OnLoad()
	{
		if (m_pMaterial == null)
		{
			m_pMaterial = (Material)Resources.Load(m_szResource, typeof(Material));
		}
		return m_pMaterial;
	}
}
