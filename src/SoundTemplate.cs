using System.Collections;

/// <summary>
/// A sound (Data/Sound): music (10000 and up) or an effect sound, by the Resources path of its
/// clip, which RSSound loads.
/// </summary>
public class SoundTemplate
{
	public ushort		m_wRefID;
	public string		m_szFileName;					// clip path

	public SoundTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_szFileName = TemplateMgr.GetString(hash, "m_szFileName");
	}
}
