using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The item templates of Data/Item and the item icon atlas.
/// </summary>
public class ItemTemplateMgr
{
	public TextureManager m_pTextureManager = null;

	private ArrayList m_listData;
	private Dictionary<ushort, ItemTemplate> m_mapData;

	public ItemTemplateMgr()
	{
		m_listData = new ArrayList();
		m_mapData = new Dictionary<ushort, ItemTemplate>();
	}

	public void OnLoadData()
	{
		if (m_mapData.Count > 0)
			return;

		ArrayList list = (ArrayList)TemplateMgr.LoadData("Data/Item");
		for (int i = 0; i < list.Count; i++)
		{
			ItemTemplate pTemplate = new ItemTemplate((Hashtable)list[i]);
			m_mapData[pTemplate.m_wRefID] = pTemplate;
			m_listData.Add(pTemplate);
		}

		m_pTextureManager = new TextureManager("Item/Item");
	}

	public ItemTemplate GetItemTemplate(ushort wRefID)
	{
		if (m_mapData.ContainsKey(wRefID) == false)
			return null;
		return m_mapData[wRefID];
	}

	// every item, in the order of the data
	public ArrayList GetList()
	{
		return new ArrayList(m_listData);
	}
}
