/*
 * Keeps one unit kind's sprites by ref ID, in the order they were added, and loads them on demand.
 * Atlas sprites with the same m_szResource share one TextureManager, made on first load; texture
 * sprites load their own textures. OnUnload releases every manager and resets each sprite, so a
 * later load builds new managers.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sprites of one unit kind. Sprites on the same atlas share one TextureManager.
/// </summary>
public class SpriteTemplateMgr
{
	private ArrayList m_listData;
	private Dictionary<ushort, SpriteTemplate> m_mapData;
	private Dictionary<string, TextureManager> m_mapTextureManager;

	public SpriteTemplateMgr()
	{
		m_listData = new ArrayList();
		m_mapData = new Dictionary<ushort, SpriteTemplate>();
		m_mapTextureManager = new Dictionary<string, TextureManager>();
	}

	public void AddSpriteTemplate(SpriteTemplate pTemplate)
	{
		// A duplicate ref ID is ignored, so the first sprite added keeps that ID.
		if (m_mapData.ContainsKey(pTemplate.m_wRefID))
			return;
		m_mapData.Add(pTemplate.m_wRefID, pTemplate);
		m_listData.Add(pTemplate);
	}

	public ArrayList GetList()
	{
		// A copy, so callers cannot change the stored order.
		return new ArrayList(m_listData);
	}

	public SpriteTemplate GetSpriteTemplate(ushort wRefID)
	{
		if (m_mapData.ContainsKey(wRefID) == false)
			return null;
		return m_mapData[wRefID];
	}

	public void OnLoad()
	{
		for (int i = 0; i < m_listData.Count; i++)
		{
			OnLoadSprite((SpriteTemplate)m_listData[i]);
		}
	}

	public void OnLoadSprite(ushort wRefID)
	{
		SpriteTemplate pTemplate = GetSpriteTemplate(wRefID);
		if (pTemplate != null)
		{
			OnLoadSprite(pTemplate);
		}
	}

	void OnLoadSprite(SpriteTemplate pTemplate)
	{
		// Loaded sprites are skipped, so repeat calls load nothing twice.
		if (pTemplate.IsLoad())
			return;

		TextureManager pTextureManager = null;
		if (pTemplate.m_flagTexture == false)
		{
			if (m_mapTextureManager.ContainsKey(pTemplate.m_szResource) == false)
			{
				m_mapTextureManager.Add(pTemplate.m_szResource, new TextureManager(pTemplate.m_szResource));
			}
			pTextureManager = m_mapTextureManager[pTemplate.m_szResource];
		}
		// Texture sprites get null here and load their own list.
		pTemplate.OnLoad(pTextureManager);
	}

	/// <summary>
	/// Releases the atlases; sprites already made keep the texture they hold.
	/// </summary>
	public void OnUnload()
	{
		foreach (KeyValuePair<string, TextureManager> item in m_mapTextureManager)
		{
			item.Value.UnloadUnusedAssets();
		}
		// Cleared so the next load makes new managers instead of reusing released ones.
		m_mapTextureManager.Clear();

		for (int i = 0; i < m_listData.Count; i++)
		{
			((SpriteTemplate)m_listData[i]).OnUnload();
		}
	}
}
