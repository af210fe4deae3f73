using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The effect templates of Data/Effect. A scene resets the loaded prefabs and loads the effects it
/// names; an effect asked for later loads then.
/// </summary>
public class EffectTemplateMgr
{
	private Dictionary<ushort, EffectTemplate> m_mapData;
	private ArrayList m_listLoad;					// effects whose prefab is held

	public EffectTemplateMgr()
	{
		m_mapData = new Dictionary<ushort, EffectTemplate>();
		m_listLoad = new ArrayList();
	}

	void OnLoadData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/Effect");
		for (int i = 0; i < list.Count; i++)
		{
			EffectTemplate pTemplate = new EffectTemplate((Hashtable)list[i]);
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	public void OnReset()
	{
		for (int i = 0; i < m_listLoad.Count; i++)
		{
			((EffectTemplate)m_listLoad[i]).OnUnload();
		}
		m_listLoad.Clear();
	}

	public void OnLoad(ushort[] aEffectID)
	{
		for (int i = 0; i < aEffectID.Length; i++)
		{
			GetEffectTemplate(aEffectID[i]);
		}
	}

	/// <summary>
	/// The template with its prefab loaded, or null for an ID the data lacks.
	/// </summary>
	public EffectTemplate GetEffectTemplate(ushort wRefID)
	{
		OnLoadData();
		if (m_mapData.ContainsKey(wRefID) == false)
			return null;

		EffectTemplate pTemplate = m_mapData[wRefID];
		if (m_listLoad.Contains(pTemplate) == false)
		{
			pTemplate.OnLoadResource();
			m_listLoad.Add(pTemplate);
		}
		return pTemplate;
	}
}
