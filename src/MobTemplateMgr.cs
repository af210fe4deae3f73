/*
 * Builds one MobTemplate per row of Data/Mob on the first OnLoadData; later calls do nothing once
 * any mob is stored.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The mob templates of Data/Mob by ref ID.
/// </summary>
public class MobTemplateMgr
{
	private Dictionary<ushort, MobTemplate> m_mapData;

	public MobTemplateMgr()
	{
		m_mapData = new Dictionary<ushort, MobTemplate>();
	}

	public void OnLoadData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/Mob");
		for (int i = 0; i < list.Count; i++)
		{
			MobTemplate pTemplate = new MobTemplate((Hashtable)list[i]);
			// A duplicate m_wRefID keeps only the last row.
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	public MobTemplate GetMobTemplate(ushort wRefID)
	{
		if (m_mapData.ContainsKey(wRefID) == false)
			return null;
		return m_mapData[wRefID];
	}

	/// <summary>
	/// Each call returns a new list, so callers may change it freely; its order is the
	/// dictionary's, not necessarily the data's.
	/// </summary>
	public ArrayList GetList()
	{
		ArrayList list = new ArrayList();
		foreach (KeyValuePair<ushort, MobTemplate> item in m_mapData)
		{
			list.Add(item.Value);
		}
		return list;
	}
}
