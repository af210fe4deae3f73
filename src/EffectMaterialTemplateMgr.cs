/*
 * Keeps the effect material templates by ref ID: the first lookup reads Data/EffectMaterial into
 * the map, and every later lookup reuses it.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The effect materials of Data/EffectMaterial, read when first asked for.
/// </summary>
public class EffectMaterialTemplateMgr
{
	private Dictionary<ushort, EffectMaterialTemplate> m_mapData;

	public EffectMaterialTemplateMgr()
	{
		m_mapData = new Dictionary<ushort, EffectMaterialTemplate>();
	}

	void OnLoadData()
	{
		// An empty data file leaves the map empty, so each lookup reads the file again.
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/EffectMaterial");
		for (int i = 0; i < list.Count; i++)
		{
			EffectMaterialTemplate pTemplate = new EffectMaterialTemplate((Hashtable)list[i]);
			// A repeated ID keeps its last row.
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	public EffectMaterialTemplate GetEffectMaterialTemplate(ushort wRefID)
	{
		OnLoadData();
		if (m_mapData.ContainsKey(wRefID) == false)
			return null;
		return m_mapData[wRefID];
	}
}
