using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The stage templates of Data/Stage by stage ID.
/// </summary>
public class StageTemplateMgr
{
	private Dictionary<ushort, StageTemplate> m_mapData;

	public StageTemplateMgr()
	{
		m_mapData = new Dictionary<ushort, StageTemplate>();
	}

	public void OnLoadData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/Stage");
		for (int i = 0; i < list.Count; i++)
		{
			StageTemplate pTemplate = new StageTemplate((Hashtable)list[i]);
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	/// <summary>
	/// The stage of that play type (1 the normal play), or null.
	/// </summary>
	public StageTemplate GetStageTemplate(ushort wStageID, byte bPlayType = 1)
	{
		if (m_mapData.ContainsKey(wStageID) == false)
			return null;

		StageTemplate pTemplate = m_mapData[wStageID];
		if (pTemplate.m_bPlayType != bPlayType)
			return null;
		return pTemplate;
	}
}
