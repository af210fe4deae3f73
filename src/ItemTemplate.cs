using System.Collections;
using UnityEngine;

/// <summary>
/// An item of the sack (1000 to 1199: units in three grades, base IDs 1000, 1003, ...; 1060 to
/// 1064 single items) or of the dinosaur inventory (1200 to 1220). m_wRefObjectID names the unit
/// it builds.
/// </summary>
public class ItemTemplate
{
	public ushort		m_wRefID;
	public ushort		m_wBaseRefID;					// the first grade of the same unit
	public ushort		m_wRefObjectID;					// object template of the unit
	public byte			m_bGrade;
	public byte			m_bType;						// 1 unit, 2 bought with money, 3 dinosaur
	public byte			m_bKind;						// the unit's object type
	public string		m_szName;
	public ushort		m_wNeedResource;				// resource shown on the slot
	public uint			m_dwCost;						// money: the price of a bought item, else the upgrade
	public float		m_fCoolTime;					// slot cool time after a use
	public string		m_szIcon;						// icon frame of the item atlas

	public Texture		m_IconTexture = null;

	public ItemTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_wBaseRefID = TemplateMgr.GetUShort(hash, "m_wBaseRefID");
		m_wRefObjectID = TemplateMgr.GetUShort(hash, "m_wRefObjectID");
		m_bGrade = TemplateMgr.GetByte(hash, "m_bGrade");
		m_bType = TemplateMgr.GetByte(hash, "m_bType");
		m_bKind = TemplateMgr.GetByte(hash, "m_bKind");
		m_szName = TemplateMgr.GetString(hash, "m_szName");
		m_wNeedResource = TemplateMgr.GetUShort(hash, "m_wNeedResource");
		m_dwCost = TemplateMgr.GetUInt(hash, "m_dwCost");
		m_fCoolTime = TemplateMgr.GetFloat(hash, "m_fCoolTime");
		m_szIcon = TemplateMgr.GetString(hash, "m_szIcon");
	}

	public ushort GetRefObjectID()
	{
		return m_wRefObjectID;
	}

	public bool IsBuyItem()
	{
		return m_bType == 2;
	}

	public float GetCoolTime()
	{
		return m_fCoolTime;
	}

	/// <summary>
	/// Cuts the icon from the item atlas; without one, loads the icon's own texture
	/// ("Item/Icon/" + frame name). Loaded once.
	/// </summary>
	public void OnIconLoad(TextureManager pTextureManager)
	{
		if (m_IconTexture != null)
			return;

		if (pTextureManager != null)
		{
			m_IconTexture = pTextureManager.GetTexture2D(m_szIcon);
		}
		else
		{
			m_IconTexture = (Texture)Resources.Load("Item/Icon/" + m_szIcon.Replace(".png", string.Empty), typeof(Texture));
		}
	}
}
