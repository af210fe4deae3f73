using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds every template manager of the game. The data are JSON text assets under Resources/Data,
/// read with MiniJSON as TextureManager reads its atlases (objects as Hashtable, arrays as ArrayList).
/// Each OnLoad... reads its file once; the Load...Template calls also load the assets of the unit.
/// </summary>
public class TemplateMgr
{
	public ItemTemplateMgr				m_ItemTemplateMgr;
	public StageTemplateMgr				m_StageTemplateMgr;
	public MapTemplateMgr				m_MapTemplateMgr;
	public MobTemplateMgr				m_MobTemplateMgr;
	public UITemplateMgr				m_UITemplateMgr;
	public EffectTemplateMgr			m_EffectTemplateMgr;
	public EffectMaterialTemplateMgr	m_EffectMaterialTemplateMgr;

	// characters, mobs, defences and resources by object ID
	private Dictionary<ushort, ObjectTemplate> m_mapObjectTemplate;
	private bool m_flagObjectLoad = false;
	private bool m_flagSpriteLoad = false;

	public TemplateMgr()
	{
		m_ItemTemplateMgr = new ItemTemplateMgr();
		m_StageTemplateMgr = new StageTemplateMgr();
		m_MapTemplateMgr = new MapTemplateMgr();
		m_MobTemplateMgr = new MobTemplateMgr();
		m_UITemplateMgr = new UITemplateMgr();
		m_EffectTemplateMgr = new EffectTemplateMgr();
		m_EffectMaterialTemplateMgr = new EffectMaterialTemplateMgr();
		m_mapObjectTemplate = new Dictionary<ushort, ObjectTemplate>();
	}

	//------------------------------------------------------------------
	// loading
	//------------------------------------------------------------------
	public void OnLoadItemTemplateMgr()
	{
		m_ItemTemplateMgr.OnLoadData();
	}

	public void OnLoadUITemplateMgr()
	{
		m_UITemplateMgr.OnLoadData();
	}

	public void OnLoadDataMapTemplateMgr()
	{
		m_MapTemplateMgr.OnLoadData();
	}

	public void OnLoadDataStageTemplateMgr()
	{
		m_StageTemplateMgr.OnLoadData();
	}

	/// <summary>
	/// Reads the characters, mobs, defences and resources once. Their assets load later, per unit.
	/// </summary>
	public void OnLoadDataObjectTemplate()
	{
		if (m_flagObjectLoad == true)
			return;

		ArrayList list = (ArrayList)LoadData("Data/Character");
		for (int i = 0; i < list.Count; i++)
			AddObjectTemplate(new CharacterTemplate((Hashtable)list[i]));

		m_MobTemplateMgr.OnLoadData();
		ArrayList listMob = m_MobTemplateMgr.GetList();
		for (int i = 0; i < listMob.Count; i++)
			AddObjectTemplate((ObjectTemplate)listMob[i]);

		list = (ArrayList)LoadData("Data/Defence");
		for (int i = 0; i < list.Count; i++)
			AddObjectTemplate(new DefenceTemplate((Hashtable)list[i]));

		list = (ArrayList)LoadData("Data/Resource");
		for (int i = 0; i < list.Count; i++)
			AddObjectTemplate(new ResourceTemplate((Hashtable)list[i]));

		m_flagObjectLoad = true;
	}

	void AddObjectTemplate(ObjectTemplate pTemplate)
	{
		m_mapObjectTemplate[pTemplate.m_wRefID] = pTemplate;
	}

	/// <summary>
	/// Gives each unit its sprite list from the sprite sets (Data/Sprite), by the set its data names.
	/// Runs after OnLoadDataObjectTemplate, once.
	/// </summary>
	public void OnLoadDataSpriteTemplate()
	{
		if (m_flagSpriteLoad == true || m_flagObjectLoad == false)
			return;

		Hashtable hashSets = (Hashtable)((Hashtable)LoadData("Data/Sprite"))["Sets"];
		foreach (KeyValuePair<ushort, ObjectTemplate> item in m_mapObjectTemplate)
		{
			ObjectTemplate pTemplate = item.Value;
			if (pTemplate.m_szSpriteSet == string.Empty || hashSets.ContainsKey(pTemplate.m_szSpriteSet) == false)
				continue;

			Hashtable hashSet = (Hashtable)hashSets[pTemplate.m_szSpriteSet];
			string szResource = GetString(hashSet, "m_szResource");
			string szSprite = GetString(hashSet, "m_szSprite");
			ArrayList listSprite = (ArrayList)hashSet["Sprites"];
			for (int i = 0; i < listSprite.Count; i++)
			{
				pTemplate.m_pSpriteTemplateMgr.AddSpriteTemplate(new SpriteTemplate((Hashtable)listSprite[i], szResource, szSprite));
			}
		}

		m_flagSpriteLoad = true;
	}

	/// <summary>
	/// Loads the weapon prefab and texture of every shooting defence.
	/// </summary>
	public void OnLoadDefenceWeaponTemplateMgr()
	{
		foreach (KeyValuePair<ushort, ObjectTemplate> item in m_mapObjectTemplate)
		{
			DefenceTemplate pTemplate = item.Value as DefenceTemplate;
			if (pTemplate != null)
			{
				pTemplate.OnLoadWeapon();
			}
		}
	}

	/// <summary>
	/// Drops the effect prefabs held so far, so no effect of the last scene is kept.
	/// </summary>
	public void OnResetEffectTemplateMgr()
	{
		m_EffectTemplateMgr.OnReset();
	}

	public void OnLoadEffectTemplateMgr(ushort[] aEffectID)
	{
		m_EffectTemplateMgr.OnLoad(aEffectID);
	}

	//------------------------------------------------------------------
	// lookup
	//------------------------------------------------------------------
	public ItemTemplate GetItemTemplate(ushort wRefID)
	{
		return m_ItemTemplateMgr.GetItemTemplate(wRefID);
	}

	public StageTemplate GetStageTemplate(ushort wStageID, byte bPlayType)
	{
		return m_StageTemplateMgr.GetStageTemplate(wStageID, bPlayType);
	}

	public ObjectTemplate GetObjectTemplate(ushort wRefID)
	{
		if (m_mapObjectTemplate.ContainsKey(wRefID) == false)
			return null;
		return m_mapObjectTemplate[wRefID];
	}

	// The Load... calls return the template with its prefab and sprites loaded, ready to build;
	// null for an ID of another kind.
	public ResourceTemplate LoadResourceTemplate(ushort wRefID)
	{
		return LoadObjectTemplate<ResourceTemplate>(wRefID);
	}

	public DefenceTemplate LoadDefenceTemplate(ushort wRefID)
	{
		return LoadObjectTemplate<DefenceTemplate>(wRefID);
	}

	public MobTemplate LoadMobTemplate(ushort wRefID)
	{
		return LoadObjectTemplate<MobTemplate>(wRefID);
	}

	public CharacterTemplate LoadCharacterTemplate(ushort wRefID)
	{
		return LoadObjectTemplate<CharacterTemplate>(wRefID);
	}

	T LoadObjectTemplate<T>(ushort wRefID) where T : ObjectTemplate
	{
		T pTemplate = GetObjectTemplate(wRefID) as T;
		if (pTemplate != null)
			pTemplate.OnDataLoad(string.Empty);
		return pTemplate;
	}

	//------------------------------------------------------------------
	// JSON reading, shared by the template classes
	//------------------------------------------------------------------
	public static object LoadData(string szPath)
	{
		TextAsset pData = Resources.Load(szPath, typeof(TextAsset)) as TextAsset;
		if (pData == null)
		{
			Debug.Log("[Error] no template data " + szPath);
			return null;
		}
		return MiniJSON.JsonDecode(pData.text);
	}

	// a missing field reads as 0, false or an empty string
	public static string GetString(Hashtable hash, string szKey)
	{
		if (hash.ContainsKey(szKey) == false || hash[szKey] == null)
			return string.Empty;
		return hash[szKey].ToString();
	}

	public static float GetFloat(Hashtable hash, string szKey)
	{
		string szValue = GetString(hash, szKey);
		if (szValue == string.Empty)
			return 0.0f;
		return float.Parse(szValue, CultureInfo.InvariantCulture);
	}

	public static ushort GetUShort(Hashtable hash, string szKey)
	{
		return (ushort)GetUInt(hash, szKey);
	}

	public static byte GetByte(Hashtable hash, string szKey)
	{
		return (byte)GetUInt(hash, szKey);
	}

	public static uint GetUInt(Hashtable hash, string szKey)
	{
		string szValue = GetString(hash, szKey);
		if (szValue == string.Empty)
			return 0;
		return (uint)double.Parse(szValue, CultureInfo.InvariantCulture);
	}

	public static bool GetBool(Hashtable hash, string szKey)
	{
		string szValue = GetString(hash, szKey);
		if (szValue == string.Empty)
			return false;
		return Convert.ToBoolean(szValue, CultureInfo.InvariantCulture);
	}

	public static ArrayList GetList(Hashtable hash, string szKey)
	{
		if (hash.ContainsKey(szKey) == false || hash[szKey] == null)
			return new ArrayList();
		return (ArrayList)hash[szKey];
	}

	// a list of strings (paths, names) as an array
	public static string[] GetStringArray(Hashtable hash, string szKey)
	{
		ArrayList list = GetList(hash, szKey);
		string[] szArray = new string[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			szArray[i] = list[i].ToString();
		}
		return szArray;
	}

	// a number of a JSON array
	public static ushort ToUShort(object pValue)
	{
		return (ushort)double.Parse(pValue.ToString(), CultureInfo.InvariantCulture);
	}
}
