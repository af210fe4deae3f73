using System.Collections;
using UnityEngine;

/// <summary>
/// One animation of a unit (Data/Sprite). Atlas sprites take their frames from a TextureManager
/// atlas named m_szResource, frames m_szSprite + "01".. + ".png"; texture sprites (m_flagTexture)
/// play a list of textures instead.
/// </summary>
public class SpriteTemplate
{
	public ushort		m_wRefID;						// sprite ID: animation base + facing
	public bool			m_flagLoop;
	public bool			m_flagTexture;					// a texture list instead of an atlas
	public byte			m_bType;						// > 0: a one-shot texture sprite held for m_fDisplayTime
	public float		m_fDisplayTime;

	public string		m_szResource;					// atlas path
	public string		m_szSprite;						// frame base name
	public string[]		m_listTextureName;				// texture paths of a texture sprite

	public TextureManager	m_pTextureManager = null;
	private ArrayList		m_listTexture = null;

	public SpriteTemplate(Hashtable hash, string szResource, string szSprite)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_flagLoop = TemplateMgr.GetBool(hash, "m_flagLoop");
		m_flagTexture = TemplateMgr.GetBool(hash, "m_flagTexture");
		m_bType = TemplateMgr.GetByte(hash, "m_bType");
		m_fDisplayTime = TemplateMgr.GetFloat(hash, "m_fDisplayTime");
		m_szResource = szResource;
		m_szSprite = szSprite;
		m_listTextureName = TemplateMgr.GetStringArray(hash, "m_listTextureName");
	}

	public string GetTextureSpriteResource()
	{
		return m_szSprite;
	}

	public ArrayList GetListTexure()
	{
		return m_listTexture;
	}

	public bool IsLoad()
	{
		if (m_flagTexture)
			return m_listTexture != null;
		return m_pTextureManager != null;
	}

	/// <summary>
	/// Takes the unit's atlas, or loads the textures of a texture sprite.
	/// </summary>
	public void OnLoad(TextureManager pTextureManager)
	{
		if (m_flagTexture == false)
		{
			m_pTextureManager = pTextureManager;
			return;
		}

		m_listTexture = new ArrayList();
		for (int i = 0; i < m_listTextureName.Length; i++)
		{
			Texture2D pTexture = (Texture2D)Resources.Load(m_listTextureName[i], typeof(Texture2D));
			if (pTexture != null)
			{
				m_listTexture.Add(pTexture);
			}
		}
	}

	public void OnUnload()
	{
		m_pTextureManager = null;
		m_listTexture = null;
	}
}
