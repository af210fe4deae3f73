using System.Collections;
using UnityEngine;

/// <summary>
/// Data of one unit or resource kind (Data/Character, Data/Mob, Data/Defence, Data/Resource): its
/// stats, its prefab and its sprite list. The prefab and the sprite atlases load on demand:
/// OnStandLoad for a preview that only stands, OnDataLoad for play.
/// </summary>
public class ObjectTemplate
{
	// the object type, the same values as ObjectType
	public enum OBJECTTYPE : byte
	{
		CHARACTER = 1,
		MONSTER = 2,
		DEFENCE = 3,
		RESOURCE = 4,
	}

	// character kinds: workers first, fighters above them
	public enum KIND_CHARACTER : byte
	{
		WORKER = 1,
	}

	public ushort		m_wRefID;
	public byte			m_bObjectType;
	public byte			m_bObjectKind;
	public byte			m_bGrade;						// 1 to 3
	public string		m_szName;						// the GameObject name
	public string[]		m_szDescription;				// [0] English, [1] Korean

	// stats (BaseInfo)
	public float		m_fHP;
	public float		m_fAP;
	public float		m_fAttackTime;
	public float		m_fCoolTime;
	public float		m_fMoveSpeed;					// 1 is the normal speed

	public ushort		m_wNeedResource;				// resource paid to build it
	public ushort		m_wAttackType;
	public ushort		m_wHitEffectID;
	public ushort		m_wAttackEffectID;
	public ushort		m_wIdleEffectID;

	public Rect			m_Rect;							// hit box in world units
	public Vector3		m_vCenterOffset;

	public bool			m_flagPreview = false;			// set while built as the placement preview
	public bool			m_flagOnStand = false;			// only the stand sprite is loaded

	public string		m_szResource;					// prefab path
	public Object		m_pResourceObject = null;
	public string		m_szSpriteSet;					// sprite set of Data/Sprite
	public SpriteTemplateMgr m_pSpriteTemplateMgr;

	protected bool		m_flagDataLoad = false;			// every sprite is loaded

	public ObjectTemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_bObjectKind = TemplateMgr.GetByte(hash, "m_bObjectKind");
		m_bGrade = TemplateMgr.GetByte(hash, "m_bGrade");
		m_szName = TemplateMgr.GetString(hash, "m_szName");

		ArrayList listDesc = TemplateMgr.GetList(hash, "m_szDescription");
		m_szDescription = new string[2];
		for (int i = 0; i < 2; i++)
		{
			m_szDescription[i] = (i < listDesc.Count) ? listDesc[i].ToString() : string.Empty;
		}

		m_fHP = TemplateMgr.GetFloat(hash, "m_fHP");
		m_fAP = TemplateMgr.GetFloat(hash, "m_fAP");
		m_fAttackTime = TemplateMgr.GetFloat(hash, "m_fAttackTime");
		m_fCoolTime = TemplateMgr.GetFloat(hash, "m_fCoolTime");
		m_fMoveSpeed = TemplateMgr.GetFloat(hash, "m_fMoveSpeed");

		m_wNeedResource = TemplateMgr.GetUShort(hash, "m_wNeedResource");
		m_wAttackType = TemplateMgr.GetUShort(hash, "m_wAttackType");
		m_wHitEffectID = TemplateMgr.GetUShort(hash, "m_wHitEffectID");
		m_wAttackEffectID = TemplateMgr.GetUShort(hash, "m_wAttackEffectID");
		m_wIdleEffectID = TemplateMgr.GetUShort(hash, "m_wIdleEffectID");

		// [x, y, width, height] and [x, y, z]
		ArrayList listRect = TemplateMgr.GetList(hash, "m_Rect");
		if (listRect.Count == 4)
		{
			m_Rect = new Rect(ToFloat(listRect[0]), ToFloat(listRect[1]), ToFloat(listRect[2]), ToFloat(listRect[3]));
		}
		ArrayList listOffset = TemplateMgr.GetList(hash, "m_vCenterOffset");
		if (listOffset.Count == 3)
		{
			m_vCenterOffset = new Vector3(ToFloat(listOffset[0]), ToFloat(listOffset[1]), ToFloat(listOffset[2]));
		}

		m_szResource = TemplateMgr.GetString(hash, "m_szResource");
		m_szSpriteSet = TemplateMgr.GetString(hash, "m_szSpriteSet");
		m_pSpriteTemplateMgr = new SpriteTemplateMgr();
	}

	protected static float ToFloat(object pValue)
	{
		return float.Parse(pValue.ToString(), System.Globalization.CultureInfo.InvariantCulture);
	}

	// 348 to 350: the statues that turn an obstacle back into a unit
	public bool IsStatueType()
	{
		switch (m_wRefID)
		{
			case 348:
			case 349:
			case 350:
				return true;
		}
		return false;
	}

	// Loads the prefab, once. The load calls take a prefab name, but every caller passes
	// string.Empty: the template's own m_szResource.
	protected void OnLoadResource()
	{
		if (m_pResourceObject == null)
		{
			m_pResourceObject = Resources.Load(m_szResource);
		}
	}

	public void OnStandLoad()
	{
		OnStandLoad(string.Empty);
	}

	/// <summary>
	/// Loads what a standing preview needs. Kinds whose units use every sprite load them all.
	/// </summary>
	public virtual void OnStandLoad(string szResource)
	{
		OnDataLoad(szResource);
	}

	/// <summary>
	/// Loads only the stand sprite, unless every sprite is already in; m_flagOnStand then tells the
	/// unit to make that one sprite.
	/// </summary>
	protected void OnStandLoad(string szResource, ushort wStandSpriteID)
	{
		OnLoadResource();
		if (m_flagDataLoad == true)
			return;

		m_pSpriteTemplateMgr.OnLoadSprite(wStandSpriteID);
		m_flagOnStand = true;
	}

	/// <summary>
	/// Loads the prefab and every sprite of the unit.
	/// </summary>
	public virtual void OnDataLoad(string szResource)
	{
		OnLoadResource();
		if (m_flagDataLoad == true)
			return;

		m_pSpriteTemplateMgr.OnLoad();
		m_flagOnStand = false;
		m_flagDataLoad = true;
	}

	/// <summary>
	/// Releases the sprite atlases; the next OnDataLoad loads them again.
	/// </summary>
	public virtual void UnloadUnusedAsset()
	{
		m_pSpriteTemplateMgr.OnUnload();
		m_flagDataLoad = false;
		m_flagOnStand = false;
	}

	/// <summary>
	/// Builds the unit's object from its prefab at vPos, named szName.
	/// </summary>
	public GameObject CreateGameObject(string szName, Vector3 vPos)
	{
		OnLoadResource();
		if (m_pResourceObject == null)
			return null;

		GameObject pGameObject = (GameObject)Object.Instantiate(m_pResourceObject, vPos, Quaternion.identity);
		pGameObject.name = szName;
		return pGameObject;
	}
}
