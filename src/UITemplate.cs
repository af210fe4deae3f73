using System.Collections;
using UnityEngine;

/// <summary>
/// A set of UI prefabs (Data/UI): a scene background (m_pResourceObject) and the objects the
/// screens clone, object 0 being the plain textured quad.
/// </summary>
public class UITemplate
{
	public ushort		m_wRefID;
	public string		m_szResource;					// background prefab path
	public Object		m_pResourceObject = null;

	private string[]	m_listObjectName;
	private Object[]	m_listObject = null;

	public UITemplate(Hashtable hash)
	{
		m_wRefID = TemplateMgr.GetUShort(hash, "m_wRefID");
		m_szResource = TemplateMgr.GetString(hash, "m_szResource");

		m_listObjectName = TemplateMgr.GetStringArray(hash, "m_listObject");
	}

	/// <summary>
	/// Loads the background and the objects, once.
	/// </summary>
	public void OnLoadResource()
	{
		if (m_listObject != null)
			return;

		if (m_szResource != string.Empty)
		{
			m_pResourceObject = Resources.Load(m_szResource);
		}

		m_listObject = new Object[m_listObjectName.Length];
		for (int i = 0; i < m_listObjectName.Length; i++)
		{
			m_listObject[i] = Resources.Load(m_listObjectName[i]);
		}
	}

	public Object GetGameObject(int nIndex)
	{
		OnLoadResource();
		if (nIndex < 0 || nIndex >= m_listObject.Length)
			return null;
		return m_listObject[nIndex];
	}
}
