/// <summary>
/// One row of a stage's timeline: at second m_wTime, m_wCount copies of mob m_wRefID. Ref 0 is an
/// alert (count 1 the final wave, 2 the warning). m_wItemID names the unit of a new-dinosaur notice.
/// </summary>
public class MobCount
{
	public ushort		m_wTime;
	public ushort		m_wRefID;
	public ushort		m_wCount;
	public ushort		m_wItemID;

	public MobCount(ushort wTime, ushort wRefID, ushort wCount, ushort wItemID)
	{
		m_wTime = wTime;
		m_wRefID = wRefID;
		m_wCount = wCount;
		m_wItemID = wItemID;
	}
}
