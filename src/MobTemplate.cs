using System.Collections;
using UnityEngine;

/// <summary>
/// A dinosaur (100 to 120: seven kinds, plain, rare and king), the wild boar (121) or an obstacle
/// (122 to 129: stump, rocks, crater and its spawns).
/// </summary>
public class MobTemplate : ObjectTemplate
{
	public Texture		m_pBurnningTexture = null;		// shown while it burns
	public string		m_szBurnningTexture;

	public MobTemplate(Hashtable hash) : base(hash)
	{
		m_bObjectType = (byte)OBJECTTYPE.MONSTER;
		m_szBurnningTexture = TemplateMgr.GetString(hash, "m_szBurnningTexture");
	}

	public override void OnDataLoad(string szResource)
	{
		base.OnDataLoad(szResource);
		if (m_pBurnningTexture == null && m_szBurnningTexture != string.Empty)
		{
			m_pBurnningTexture = (Texture)Resources.Load(m_szBurnningTexture, typeof(Texture));
		}
	}

	public override void UnloadUnusedAsset()
	{
		base.UnloadUnusedAsset();
		if (m_pBurnningTexture != null)
		{
			Resources.UnloadAsset(m_pBurnningTexture);
			m_pBurnningTexture = null;
		}
	}
}
