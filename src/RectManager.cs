/*
 * Keeps a name-keyed table of CRect objects for one GameObject, seeded from a JSON text resource
 * named after that object and scaled from the resolution recorded in the file to the current
 * screen. Awake creates the table, so Init, which parents this object under its owner and loads
 * the file, must run after Awake. Callers then register, look up or remove rects by name. Names
 * are unique across all groups, so registering a name again returns the rect already stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RectManager : MonoBehaviour {	
	private string		m_strDataFileName;

	private int				screenWidth;
	private int				screenHeight;
	
	public GameObject		m_pOnwer;
						
	private Dictionary<string, CRect> m_DataList = null;

	void Awake() {
		m_DataList = new Dictionary<string, CRect>();
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
		
	public void Init(GameObject pOwner)
	{
		m_pOnwer = pOwner;
		this.transform.parent = pOwner.transform;
		
		// Resources.Load takes a path without extension, so an object named "Hud" reads
		// "TextData/RectManagerData - Hud".
		m_strDataFileName = "TextData/RectManagerData - " + this.gameObject.name;
		
		LoadData();
	}
	
	void Update()
	{
		// Calls the virtual hook once per frame so a subclass can override it without redefining
		// Update.
		UpdateRectManager();
	}
	
	protected virtual void UpdateRectManager()
	{
	}

	void OnApplicationQuit()
	{
		SaveData();
	}
	
	private void SaveData()
	{
	}

	private void LoadData()
	{
		string fileData = "";
		
		TextAsset fp = Resources.Load(m_strDataFileName, typeof(TextAsset)) as TextAsset;
		// When the file is missing, the error is logged and the table stays empty, but rects can
		// still be registered at runtime.
		if (fp == null)
		{
			Debug.LogError("RectManager::LoadData() not exist file: " + m_strDataFileName);
			return;
		}

		fileData = fp.text;
		fp = null;
		Resources.UnloadUnusedAssets();
		
		Hashtable dic = (Hashtable)MiniJSON.JsonDecode(fileData);

		// ScreenInfo W and H give the resolution the values were authored at. Each coordinate is
		// scaled by the current screen size, so X=100 authored at W=1280 becomes 1920*100/1280 =
		// 150 on a 1920-wide screen.
		int nJSONScreenWidth = int.Parse(((Hashtable)dic["ScreenInfo"])["W"].ToString());
		int nJSONScreenHeight = int.Parse(((Hashtable)dic["ScreenInfo"])["H"].ToString());

		Hashtable ParentInfo = (Hashtable)dic["ParentInfo"];

		// Without ParentInfo, RectInfo is read as one flat table under the "All" group. With
		// ParentInfo, each entry's value is its own table of rects.
		if (ParentInfo == null)
		{
			Hashtable RectInfo = (Hashtable)dic["RectInfo"];

			foreach (DictionaryEntry RectName_pair in RectInfo)
			{
				AddRect("RectGroup(" + this.gameObject.name + ") - All", (string)RectName_pair.Key,
				        (Screen.width * float.Parse(((Hashtable)RectName_pair.Value)["X"].ToString())) / nJSONScreenWidth,
				        (Screen.height * float.Parse(((Hashtable)RectName_pair.Value)["Y"].ToString())) / nJSONScreenHeight,
				        (Screen.width * float.Parse(((Hashtable)RectName_pair.Value)["W"].ToString())) / nJSONScreenWidth,
				        (Screen.height * float.Parse(((Hashtable)RectName_pair.Value)["H"].ToString())) / nJSONScreenHeight);
			}
		}
		else
		{
			foreach (DictionaryEntry ParentName_pair in ParentInfo)
			{
				Hashtable RectInfo = (Hashtable)ParentName_pair.Value;

				foreach (DictionaryEntry RectName_pair in RectInfo)
				{
					AddRect((string)ParentName_pair.Key, (string)RectName_pair.Key,
					        (Screen.width * float.Parse(((Hashtable)RectName_pair.Value)["X"].ToString())) / nJSONScreenWidth,
					        (Screen.height * float.Parse(((Hashtable)RectName_pair.Value)["Y"].ToString())) / nJSONScreenHeight,
					        (Screen.width * float.Parse(((Hashtable)RectName_pair.Value)["W"].ToString())) / nJSONScreenWidth,
					        (Screen.height * float.Parse(((Hashtable)RectName_pair.Value)["H"].ToString())) / nJSONScreenHeight);
				}
			}
		}
	}
	
	private void SetRectParentName(string strParentName, string strName) {
		CRect pRect = GetRect(strName);
		if (pRect == null)
		{
			return;
		}
	}
	
	// Public
	public CRect RegisterRect(string strName, float x = 0, float y = 0, float width = 0, float height = 0)
	{
		return RegisterRect("All", strName, x, y, width, height);
	}
		
    public CRect RegisterRect(string strParent, string strName, float x = 0, float y = 0, float width = 0, float height = 0)
	{
		// The lookup is by name only, so for a name already present the passed coordinates are
		// ignored and the stored rect is returned unchanged.
		CRect pRect = GetRect(strName);
		if (pRect != null)
		{
			return pRect;
		}
		
		return AddRect("RectGroup(" + this.gameObject.name + ") - " + strParent, strName, x, y, width, height);
	}
	
	// Public
	public CRect GetRect(string strName)
	{
		// Returns null for an unknown name instead of letting the indexer throw
		// KeyNotFoundException.
		if (m_DataList.ContainsKey(strName) == false)
		{
			return null;
		}

		return m_DataList[strName];
	}
		
	/// <summary>
	/// An existing entry is updated in place rather than replaced, so references callers already
	/// hold see the new coordinates.
	/// </summary>
	private CRect AddRect(string strParent, string strName, float x, float y, float width, float height)
	{
		CRect pRect = GetRect(strName);
		if (pRect == null)
		{
			pRect = new CRect();
            pRect.Init(x, y, width, height);
            m_DataList.Add(strName, pRect);
		}

	    pRect.rect.x = x;
		pRect.rect.y = y;
	    pRect.rect.width = width;
	    pRect.rect.height = height;
		
		return pRect;
	}
	
	private CRect AddRect(string strName, float x, float y, float width, float height)
	{
		CRect pRect = GetRect(strName);
		if (pRect == null)
		{
			pRect = new CRect();
            pRect.Init(x, y, width, height);
			
            m_DataList.Add(strName, pRect);
		}
		
	    pRect.rect.x = x;
	    pRect.rect.y = y;
	    pRect.rect.width = width;
	    pRect.rect.height = height;
		
		return pRect;
	}
	
    // Public
	public CRect RemoveRect(string strName)
	{
		CRect pRect = GetRect(strName);
		// Removing an unknown name changes nothing and returns null.
		if (pRect != null)
		{
			m_DataList.Remove(strName);
		}
		
		return (pRect);
	}

	// Public
	public void RemoveAll()
	{
		m_DataList.Clear();
	}
	
	// Public
	public int GetCount()
	{
		return m_DataList.Count;
	}
}
