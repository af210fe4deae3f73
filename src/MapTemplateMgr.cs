/*
 * Builds one MapTemplate per row of Data/Map on the first OnLoadData and serves them by ID, so
 * GetMapTemplate returns null before that load or for an unknown ID.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The map templates of Data/Map by map ID.
/// </summary>
public class MapTemplateMgr
{
	private Dictionary<ushort, MapTemplate> m_mapData;

	public MapTemplateMgr()
	{
		m_mapData = new Dictionary<ushort, MapTemplate>();
	}

	public void OnLoadData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/Map");
		for (int i = 0; i < list.Count; i++)
		{
			MapTemplate pTemplate = new MapTemplate((Hashtable)list[i]);
			// A later row with the same m_wRefID replaces the earlier one.
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	public MapTemplate GetMapTemplate(ushort wMapID)
	{
		if (m_mapData.ContainsKey(wMapID) == false)
			return null;
		return m_mapData[wMapID];
	}
}
