using System.Collections;
using UnityEngine;

/// <summary>
/// A map (Data/Map): its background prefab and the stone prefabs its grid picks from.
/// </summary>
public class MapTemplate
{
	public ushort		m_wRefID;
	public string		m_szName;						// name of the map's object
	public string		m_szResource;					// background prefab path
	public Object		m_pResourceObject = null;

	private string[]	m_listStoneResourceName;
	private ArrayList	m_listStoneResource = null;		// loaded stone prefabs

	public MapTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_szName = TemplateMgr.GetString(hash, "m_szName");
		m_szResource = TemplateMgr.GetString(hash, "m_szResource");

		m_listStoneResourceName = TemplateMgr.GetStringArray(hash, "m_listStoneResource");
	}

	/// <summary>
	/// Loads the background prefab of m_szResource (null when it is missing) and the stones.
	/// </summary>
	public void OnLoadResource()
	{
		m_pResourceObject = Resources.Load(m_szResource);

		if (m_listStoneResource == null)
		{
			m_listStoneResource = new ArrayList();
			for (int i = 0; i < m_listStoneResourceName.Length; i++)
			{
				Object pStone = Resources.Load(m_listStoneResourceName[i]);
				if (pStone != null)
				{
					m_listStoneResource.Add(pStone);
				}
			}
		}
	}

	public ArrayList GetListStoneResource()
	{
		if (m_listStoneResource == null)
			return new ArrayList();
		return m_listStoneResource;
	}
}
