using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A stage's mob timeline: the rows of each second, in the order of the data.
/// </summary>
public class StageMobTemplate
{
	private Dictionary<ushort, ArrayList> m_mapMobCount;
	private ArrayList m_listMobRefID;				// boxed UInt16, each mob once

	/// <summary>
	/// Each row of the data is [second, mob ref, count, item ID].
	/// </summary>
	public StageMobTemplate(ArrayList listRow)
	{
		m_mapMobCount = new Dictionary<ushort, ArrayList>();
		m_listMobRefID = new ArrayList();

		for (int i = 0; i < listRow.Count; i++)
		{
			ArrayList row = (ArrayList)listRow[i];
			MobCount pMobCount = new MobCount(TemplateMgr.ToUShort(row[0]), TemplateMgr.ToUShort(row[1]), TemplateMgr.ToUShort(row[2]), TemplateMgr.ToUShort(row[3]));

			if (m_mapMobCount.ContainsKey(pMobCount.m_wTime) == false)
			{
				m_mapMobCount.Add(pMobCount.m_wTime, new ArrayList());
			}
			m_mapMobCount[pMobCount.m_wTime].Add(pMobCount);

			if (pMobCount.m_wRefID != 0 && m_listMobRefID.Contains(pMobCount.m_wRefID) == false)
			{
				m_listMobRefID.Add(pMobCount.m_wRefID);
			}
		}
	}

	// null when nothing happens at that second
	public ArrayList GetListMobCount(ushort wSecond)
	{
		if (m_mapMobCount.ContainsKey(wSecond) == false)
			return null;
		return m_mapMobCount[wSecond];
	}

	public ArrayList GetListMobRefID()
	{
		return new ArrayList(m_listMobRefID);
	}
}
