using System.Collections;

/// <summary>
/// A stage (Data/Stage): its map, play time, hearts, stone lines, obstacles, reward and the mob
/// timeline. Spawning runs for m_wPlayTime seconds; the timeline's rows lie before that.
/// </summary>
public class StageTemplate
{
	public ushort		m_wRefID;
	public ushort		m_wMapID;
	public byte			m_bPlayType;					// 1: the normal play
	public ushort		m_wPlayTime;					// seconds of spawning
	public ushort		m_wHeart;
	public byte			m_bStoneLineOption;				// bit i builds line i; 0 builds all five
	public byte			m_bStumpCount;
	public byte			m_bRockCount;
	public byte			m_bCraterCount;
	public ushort		m_MobRefID;						// item given on the first clear, 0 none
	public ushort		m_NoticeRefID;					// item shown after the clear, 0 none
	public bool			m_flagLastStage;				// the last stage of its map

	public StageMobTemplate m_pStageMobTemplate;

	private ArrayList	m_listUseRefItemID;				// boxed ushort base item IDs of the slot bar

	public StageTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_wMapID = TemplateMgr.GetUShort(hash, "m_wMapID");
		m_bPlayType = TemplateMgr.GetByte(hash, "m_bPlayType");
		m_wPlayTime = TemplateMgr.GetUShort(hash, "m_wPlayTime");
		m_wHeart = TemplateMgr.GetUShort(hash, "m_wHeart");
		m_bStoneLineOption = TemplateMgr.GetByte(hash, "m_bStoneLineOption");
		m_bStumpCount = TemplateMgr.GetByte(hash, "m_bStumpCount");
		m_bRockCount = TemplateMgr.GetByte(hash, "m_bRockCount");
		m_bCraterCount = TemplateMgr.GetByte(hash, "m_bCraterCount");
		m_MobRefID = TemplateMgr.GetUShort(hash, "m_MobRefID");
		m_NoticeRefID = TemplateMgr.GetUShort(hash, "m_NoticeRefID");
		m_flagLastStage = TemplateMgr.GetBool(hash, "m_flagLastStage");

		m_listUseRefItemID = new ArrayList();
		ArrayList list = TemplateMgr.GetList(hash, "m_listUseRefItemID");
		for (int i = 0; i < list.Count; i++)
		{
			m_listUseRefItemID.Add(TemplateMgr.ToUShort(list[i]));
		}

		m_pStageMobTemplate = new StageMobTemplate(TemplateMgr.GetList(hash, "m_listMobCount"));
	}

	// the rows of that second, or null
	public ArrayList GetListMobCount(ushort wSecond)
	{
		return m_pStageMobTemplate.GetListMobCount(wSecond);
	}

	// a new list each call, so the caller may add to it
	public ArrayList GetListUseRefItemID()
	{
		return new ArrayList(m_listUseRefItemID);
	}

	public bool IsGetListUseRefItemID(ushort wRefItemID)
	{
		return m_listUseRefItemID.Contains(wRefItemID);
	}

	// seconds of spawning; the caller passes the stage's own ID
	public ushort GetPlayTime(ushort wStageID)
	{
		return m_wPlayTime;
	}
}
