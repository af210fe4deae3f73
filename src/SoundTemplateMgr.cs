using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sound templates of Data/Sound by ID.
/// </summary>
public class SoundTemplateMgr
{
	private Dictionary<int, SoundTemplate> m_mapData;

	public SoundTemplateMgr()
	{
		m_mapData = new Dictionary<int, SoundTemplate>();
	}

	public void LoadSoundTemplateData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/Sound");
		for (int i = 0; i < list.Count; i++)
		{
			SoundTemplate pTemplate = new SoundTemplate((Hashtable)list[i]);
			m_mapData[pTemplate.m_wRefID] = pTemplate;
		}
	}

	// the scenes that open without the title (prologue, epilogue) read the data here
	public SoundTemplate GetSoundTemplate(int nRefID)
	{
		LoadSoundTemplateData();
		if (m_mapData.ContainsKey(nRefID) == false)
			return null;
		return m_mapData[nRefID];
	}
}
