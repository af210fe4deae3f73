using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The UI templates of Data/UI by ID.
/// </summary>
public class UITemplateMgr
{
	private Dictionary<int, UITemplate> m_mapData;

	public UITemplateMgr()
	{
		m_mapData = new Dictionary<int, UITemplate>();
	}

	public void OnLoadData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/UI");
		for (int i = 0; i < list.Count; i++)
		{
			UITemplate pTemplate = new UITemplate((Hashtable)list[i]);
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	// the scenes that open without the title (prologue, epilogue, almanac) read the data here
	public UITemplate GetUITemplate(int nRefID)
	{
		OnLoadData();
		if (m_mapData.ContainsKey(nRefID) == false)
			return null;
		return m_mapData[nRefID];
	}
}
