using System.Collections;

/// <summary>
/// A gatherable node of the map (400) or the mushroom that flies to the resource count (401).
/// </summary>
public class ResourceTemplate : ObjectTemplate
{
	public uint			m_dwResourceAmount;				// amount of a new node
	public string[]		m_listStatusTextureName;		// textures below 60% and 30% left

	private uint		m_dwDataAmount;

	public ResourceTemplate(Hashtable hash) : base(hash)
	{
		m_bObjectType = (byte)OBJECTTYPE.RESOURCE;
		m_dwDataAmount = TemplateMgr.GetUInt(hash, "m_dwResourceAmount");
		m_dwResourceAmount = m_dwDataAmount;
		m_listStatusTextureName = TemplateMgr.GetStringArray(hash, "m_listStatusTextureName");
	}

	/// <summary>
	/// Sets the amount back to the full amount of the data.
	/// </summary>
	public void OnLoadResourceAmount()
	{
		m_dwResourceAmount = m_dwDataAmount;
	}
}
