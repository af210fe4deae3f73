using System.Collections;

/// <summary>
/// The buffs on one unit. OnUpdate runs their time and lists the ones that ended; the owner
/// undoes their effect, then OnRefresh drops them.
/// </summary>
public class BuffInfoMgr
{
	private ArrayList	m_listBuff;
	private ArrayList	m_listEndBuff;

	public BuffInfoMgr()
	{
		m_listBuff		= new ArrayList();
		m_listEndBuff	= new ArrayList();
	}

	public void OnUpdate(float fDeltaTime)
	{
		for (int i = 0; i < m_listBuff.Count; i++)
		{
			BuffInfo pBuffInfo = (BuffInfo)m_listBuff[i];
			if (pBuffInfo.OnUpdate(fDeltaTime))
			{
				m_listEndBuff.Add(pBuffInfo);
			}
		}
	}

	// The buffs that ended since the last OnRefresh.
	public ArrayList GetListEndBuff()
	{
		return m_listEndBuff;
	}

	// Drops the ended buffs.
	public void OnRefresh()
	{
		for (int i = 0; i < m_listEndBuff.Count; i++)
		{
			m_listBuff.Remove(m_listEndBuff[i]);
		}
		m_listEndBuff.Clear();
	}

	// The running buff of that type, or null.
	public BuffInfo GetBuffInfo(byte bType)
	{
		for (int i = 0; i < m_listBuff.Count; i++)
		{
			BuffInfo pBuffInfo = (BuffInfo)m_listBuff[i];
			if (pBuffInfo.m_bType == bType && pBuffInfo.m_flagEnd == false)
			{
				return pBuffInfo;
			}
		}
		return null;
	}

	public void AddBuffInfo(BuffInfo pBuffInfo)
	{
		m_listBuff.Add(pBuffInfo);
	}

	public ArrayList GetList()
	{
		return m_listBuff;
	}
}
