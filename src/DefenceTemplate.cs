using System.Collections;
using UnityEngine;

/// <summary>
/// A defence unit (300 and up): shooters with their weapon, melee and trap units, barricades and
/// statues. Units without an attack show damage through two status textures.
/// </summary>
public class DefenceTemplate : ObjectTemplate
{
	public byte			m_bShotType;					// DefenceShotType of a shooter
	public string		m_szWeaponPrefab;
	public string		m_szWeaponTexture;
	public GameObject	m_pWeaponPrefab = null;
	public Texture		m_pWeaponTexture = null;

	public string		m_szStatusTexture;				// the damage textures, by grade: <path><grade>_1 and _2
	public Texture[]	m_listStatusTextureName = null;	// loaded by SetBarricade
	private byte		m_bStatusGrade = 0;

	public DefenceTemplate(Hashtable hash) : base(hash)
	{
		m_bObjectType = (byte)OBJECTTYPE.DEFENCE;
		m_bShotType = TemplateMgr.GetByte(hash, "m_bShotType");
		m_szWeaponPrefab = TemplateMgr.GetString(hash, "m_szWeaponPrefab");
		m_szWeaponTexture = TemplateMgr.GetString(hash, "m_szWeaponTexture");
		m_szStatusTexture = TemplateMgr.GetString(hash, "m_szStatusTexture");
	}

	// a standing preview makes only stand sprite 1
	public override void OnStandLoad(string szResource)
	{
		OnStandLoad(szResource, AIStatusType.STAND_1);
	}

	public byte GetShotType()
	{
		return m_bShotType;
	}

	/// <summary>
	/// Loads the missile prefab and its texture; units without a weapon keep null.
	/// </summary>
	public void OnLoadWeapon()
	{
		if (m_szWeaponPrefab == string.Empty)
			return;

		if (m_pWeaponPrefab == null)
		{
			m_pWeaponPrefab = (GameObject)Resources.Load(m_szWeaponPrefab, typeof(GameObject));
		}
		if (m_pWeaponTexture == null && m_szWeaponTexture != string.Empty)
		{
			m_pWeaponTexture = (Texture)Resources.Load(m_szWeaponTexture, typeof(Texture));
		}
	}

	public GameObject GetWeaponPrefab()
	{
		OnLoadWeapon();
		return m_pWeaponPrefab;
	}

	/// <summary>
	/// Loads the two damage textures of that grade into m_listStatusTextureName.
	/// </summary>
	public void SetBarricade(byte bGrade)
	{
		if (m_listStatusTextureName != null && m_bStatusGrade == bGrade)
			return;

		m_listStatusTextureName = new Texture[2];
		for (int i = 0; i < 2; i++)
		{
			string szTexture = m_szStatusTexture + bGrade + "_" + (i + 1);
			m_listStatusTextureName[i] = (Texture)Resources.Load(szTexture, typeof(Texture));
		}
		m_bStatusGrade = bGrade;
	}
}
