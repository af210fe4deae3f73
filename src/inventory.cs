/*
 * Holds the items of one inventory in two collections kept side by side: m_mapData maps a grid
 * position to an item, and m_listMapData keeps the same items in display order. The add and remove
 * paths update both and set m_flagChange, which IsChange reports once and then clears. The layout
 * is saved under "inven" plus the type as "pos/id" pairs. Each item's own data is stored by Item
 * under its ID, so loading reads the layout first and then each item record.
 */
using System.Collections.Generic;
using System.Collections;
public class Inventory
{
    public byte m_bType;
	public byte m_bKind;
    public uint m_dwID;
    public byte m_bWidth;	// 인벤토리 넓이
    public byte m_bHiehgt;	// 인벤토리 높이
	public byte m_bStatus;
	/// <summary>
	/// Width times height; GetEmptyPos, GetItemPos and GetEmptyPosCount only look at positions
	/// below this value.
	/// </summary>
	public byte m_bTotalSize;
    private uint m_dwOwnerObjectID;
    private Dictionary<byte, Item> m_mapData;
    private ArrayList m_listMapData;
	
	/// <summary>
	/// Starts true, so the first IsChange call reports a change.
	/// </summary>
	public bool m_flagChange = true;

    public  Inventory()
    {
        m_dwOwnerObjectID = 0;
        m_mapData = new Dictionary<byte, Item>();
        m_listMapData = new ArrayList();
    }
    public Inventory(byte bType, byte bKind, uint dwID)
    {
        m_bType = bType;
		m_bKind = bKind;
        m_dwID = dwID;
        m_dwOwnerObjectID = 0;
        m_mapData = new Dictionary<byte, Item>();
        m_listMapData = new ArrayList();

		m_bWidth = 6;
		m_bHiehgt = 6;
		m_bTotalSize = (byte)(m_bWidth * m_bHiehgt);
    }

	public void SetSize( byte bWidth , byte bHeight )
	{
		m_bWidth = bWidth;
		m_bHiehgt = bHeight;
		// The product is truncated to a byte, so 16 by 16 = 256 becomes 0 and leaves no usable
		// positions.
		m_bTotalSize = (byte)(m_bWidth * m_bHiehgt);
	}

	public uint dwOwnerID
	{
		get
		{
			return m_dwOwnerObjectID;
		}

		set
		{
			m_dwOwnerObjectID = value;
		}
	}
    /// <summary>
    /// For the sack, each item's stored record is deleted before clearing. Both collections are
    /// then emptied and the empty layout is saved, so the key holds an empty string.
    /// </summary>
    public void    RemoveAll()
    {
        if (m_bType == (byte)InventoryType.SACK)
        {
            foreach (KeyValuePair<byte, Item> itemEntry in m_mapData)
            {
                Item pItem = itemEntry.Value;
                pItem.OnDeleteLocalData();
            }
        }
        m_mapData.Clear();
        m_listMapData.Clear();
        OnSaveLocalData();
		m_flagChange = true;
    }
    public int GetCount()
    {
        return m_mapData.Count;
    }
    /// <summary>
    /// Returns the internal list itself, not a copy, so changes made through it affect this
    /// inventory.
    /// </summary>
    public ArrayList    GetList()
    {
        return m_listMapData;
    }

	/// <summary>
	/// An empty filter returns the whole internal list. Otherwise each entry must be a boxed ushort
	/// base reference ID, and for each one the first item with that base reference is added. A
	/// reference listed twice adds its item twice, and one with no match adds nothing.
	/// </summary>
	public ArrayList GetUseItemList( ArrayList listItem )
	{
		if( listItem.Count == 0 )
		{
			return GetList();
		}

		ArrayList listRet = new ArrayList();

		for( byte i = 0; i < listItem.Count ; i++)
		{
			ushort wRef = (ushort)listItem[i];
			Item pItem = GetBaseRefItem(wRef);
			if (pItem != null)
			{
				listRet.Add(pItem);
			}
		}
		return listRet;
	}

	public ArrayList GetPaidItemList()
	{
		ArrayList listRet = new ArrayList();
		
		Item pItem = null;
		foreach (KeyValuePair<byte,Item> itemEntry  in m_mapData)
		{
			pItem = itemEntry.Value;
			if( pItem.IsBuyItem() )
			{
				listRet.Add( pItem );
			}
		}
		
		return listRet;
	}

    public Item GetItem(byte bPos)
    {
        if (m_mapData.ContainsKey(bPos)==false)
        {
            return null;
        }
        return m_mapData[bPos];        
    }

	/// <summary>
	/// Gives the item at list index 0, which is first in display order and not necessarily at
	/// position 0.
	/// </summary>
	public Item GetFirstItem()
	{
		if (m_listMapData.Count == 0)
		{
			return null;
		}
        System.Collections.IEnumerator pIEnum = m_listMapData.GetEnumerator(0, 1);
		if (pIEnum == null || !pIEnum.MoveNext())
		{
			return null;
		}

		Item pItem = (Item) pIEnum.Current;
		
		if( pItem != null ) 
		{
			return pItem;
		}
        return null;
	}

    public Item GetItem(uint dwItemID)
    {
        Item pItem = null;
        foreach (KeyValuePair<byte, Item> itemEntry in m_mapData)
        {
            pItem = itemEntry.Value;
            if (pItem.m_dwID == dwItemID)
            {
                return pItem;
            }
        }
        return null;
    }

	public bool GetItem(Item pItem)
	{
		return m_listMapData.Contains(pItem);
	}
    public Item GetRefItem(ushort wRefID)
    {
        Item pItem = null;
        foreach (KeyValuePair<byte, Item> itemEntry in m_mapData)
        {
            pItem = itemEntry.Value;
            if (pItem.m_wRefID == wRefID)
            {
                return pItem;
            }
        }
        return null;
    }

    /// <summary>
    /// The ordered list is searched first, so the earliest item in display order wins. The later
    /// map scan can only find an item that is in the map but not in the list.
    /// </summary>
    public Item GetBaseRefItem(ushort wRefID)
    {
        Item pItem = null;
        for (int i = 0; i < m_listMapData.Count; i++)
        {
            pItem = (Item)m_listMapData[i];
            if (pItem.m_pItemTemplate.m_wBaseRefID == wRefID)
            {
                return pItem;
            }
        }
        foreach (KeyValuePair<byte, Item> itemEntry in m_mapData)
        {
            pItem = itemEntry.Value;
            if (pItem.m_pItemTemplate.m_wBaseRefID == wRefID)
            {
                return pItem;
            }
        }
        return null;
    }
    /// <summary>
    /// Used when restoring saved positions. It fails only when the position is taken; it applies
    /// neither the eight-item limit nor the grid size, so a saved position at or beyond
    /// m_bTotalSize is still accepted.
    /// </summary>
    public bool AddItem(byte bPos, Item pItem)
    {
        if (m_mapData.ContainsKey(bPos))
        {
            return false;
        }
        m_mapData.Add(bPos, pItem);
        m_listMapData.Add(pItem);
		m_flagChange = true;
        return true;
    }

    /// <summary>
    /// Rejects the item once the list already holds 8 items or no position is free. The default
    /// index 8 appends, and any other index inserts into display order and must not exceed the
    /// current count. The position is chosen separately as the lowest free one: with 0 and 1 taken
    /// and index 0, the item shows first but sits at position 2.
    /// </summary>
    public bool AddItem(Item pItem, byte bIndex= 8)
    {
        if (m_listMapData.Count > 7 || GetEmptyPos() == 0xff)
        {
            return false;
        }
        if (bIndex == 8)
        {
            m_listMapData.Add(pItem);
        }
        else
        {
            m_listMapData.Insert(bIndex, pItem);
        }
        
        // Gives the same result as the check above, since nothing was added to the map in between.
        byte bPos = GetEmptyPos();
        m_mapData.Add(bPos, pItem);
		m_flagChange = true;
        return true;
    }
    /// <summary>
    /// For the sack, the item's own record is also deleted. The layout is saved and the flag set
    /// even when no item sits at the position.
    /// </summary>
    public Item RemoveItem(byte bPos)
    {
        Item pItem = GetItem(bPos);
        if (pItem != null)
        {
            if (m_bType == (byte)InventoryType.SACK)
            {
                pItem.OnDeleteLocalData();
            }
            m_mapData.Remove(bPos);
            m_listMapData.Remove(pItem);
        }
        OnSaveLocalData();
		m_flagChange = true;
        return pItem;
    }
    public Item RemoveItem(uint dwItemID)
    {
        // After the loop, pItem is non-null only if the break fired, and bPos then holds that
        // item's position. Each non-match resets pItem, so a full scan ends with null.
        byte bPos = 255;
        Item pItem = null;
        foreach(KeyValuePair<byte, Item> itemEntry in m_mapData)
        {
            bPos = itemEntry.Key;
            pItem = itemEntry.Value;
            if (pItem.m_dwID == dwItemID)
            {
                break;
            }
            pItem = null;
        }
        if (pItem == null)
        {
            return null;
        }
        m_flagChange = true;
        return RemoveItem(bPos);
    }
    /// <summary>
    /// Gives the lowest free position below m_bTotalSize, or 0xff when all are taken; with 0 and 2
    /// used it returns 1.
    /// </summary>
    public byte GetEmptyPos()
    {
        Item pItem = null;
        for (byte i = 0; i < m_bTotalSize; i++)
        {
            pItem = GetItem(i);
            if (pItem == null)
            {
                return i;
            }
        }
        
        return 0xff;
    }
    public byte GetItemPos(uint dwItemID)
    {
        Item pItem = null;
        for (byte i = 0; i < m_bTotalSize; i++)
        {
            pItem = GetItem(i);
            if (pItem != null && pItem.m_dwID == dwItemID)
            {
                return i;
            }
        }

        return 0xff;
    }
    public byte GetInventoryType()
    {
        return m_bType;
    }
    public byte GetEmptyPosCount()
    {
        byte bAmount = 0;
        for (byte i = 0; i < m_bTotalSize; i++)
        {
            Item pItem = GetItem(i);
            if (pItem == null )
            {
                bAmount++;
            }
        }
        return bAmount;
    }

    /// <summary>
    /// Does not clear what is already held. A saved "0/7|3/9" restores item 7 at position 0 and
    /// item 9 at position 3, each only if its record resolves to a template and the position is
    /// still free. Entries with ID 0 are skipped.
    /// </summary>
    public void OnLoadLocalData()
    {
        string strSaveKey = "inven" + m_bType.ToString();
        string strInfo = GlobalData.g_FileIO.LoadPrefsforString(strSaveKey);
        if( strInfo != null &&
            strInfo.Length > 0 )
        {
            char[] cSplit = { '|' };
            char[] cItem = { '/' };
            string[] pszItem = strInfo.Split( cSplit );
            int iCount = pszItem.Length;
            string[] pData;
            for( int j = 0 ; j < iCount ; j++ )
            {
                pData = pszItem[j].Split( cItem );
                if( pData.Length > 0 )
                {
                    byte bPos = System.Convert.ToByte( pData[0] );
                    uint dwID = System.Convert.ToUInt32( pData[1] );
                    if( dwID > 0 )
                    {
                        Item pItem = new Item( dwID );
                        pItem.OnLoadLocalData();
                        if( pItem.m_pItemTemplate != null )
                        {
                            AddItem( bPos , pItem );
                        }
                    }                    
                }                
            }
        }        
        
    }
    /// <summary>
    /// Writes only the layout, in dictionary order, with pairs joined by '|' and no trailing
    /// separator. Item 7 at 0 and item 9 at 3 give "0/7|3/9", and an empty inventory gives an empty
    /// string.
    /// </summary>
    public void OnSaveLocalData()
    {
        char cSplit = '|';
        char cUnderline = '/';
        string szLocal = "inven" + m_bType.ToString();
        string strInfo = "";
        int iCount = GetCount();
        int iNum = 0;
        foreach( KeyValuePair<byte , Item> itemEntry in m_mapData )
        {
            iNum++;
            byte bPos = itemEntry.Key;
            Item pItem = itemEntry.Value;
            strInfo += bPos.ToString();
            strInfo += cUnderline;
            if( iCount == iNum )
            {
                strInfo += pItem.m_dwID.ToString();
            }
            else
            {
                strInfo += pItem.m_dwID.ToString();
                strInfo += cSplit;
            }            
        }
        GlobalData.g_FileIO.SavePrefsforString( szLocal , strInfo );
    }
    /// <summary>
    /// Writes the same string as OnSaveLocalData; the break after the last pair ends a loop that
    /// was finishing anyway.
    /// </summary>
    public void OnSaveLocalInventoryData()
    {
        char cSplit = '|';
        char cUnderline = '/';
        string szLocal = "inven" + m_bType.ToString();
        string strInfo = "";
        int iCount = GetCount();
        int iNum = 0;
        foreach( KeyValuePair<byte , Item> itemEntry in m_mapData )
        {
            iNum++;
            byte bPos = itemEntry.Key;
            Item pItem = itemEntry.Value;
            strInfo += bPos.ToString();
            strInfo += cUnderline;
            if( iCount == iNum )
            {
                strInfo += pItem.m_dwID.ToString();
                break;
            }
            else
            {
                strInfo += pItem.m_dwID.ToString();
                strInfo += cSplit;
            }            
        }
        GlobalData.g_FileIO.SavePrefsforString( szLocal , strInfo );
    }
    /// <summary>
    /// Removes only stored data, each item's record and then the layout key; the items stay in
    /// memory until RemoveAll.
    /// </summary>
    public void OnDelLocalInventoryData()
    {
        char cSplit = '|';
        char cUnderline = '/';
        string szLocal = "inven" + m_bType.ToString();
        string strInfo = "";
        int iCount = GetCount();
        int iNum = 0;
        foreach( KeyValuePair<byte , Item> itemEntry in m_mapData )
        {
            iNum++;
            byte bPos = itemEntry.Key;
            Item pItem = itemEntry.Value;
            strInfo += bPos.ToString();
            strInfo += cUnderline;
            if( iCount == iNum )
            {
                strInfo += pItem.m_dwID.ToString();
            }
            else
            {
                strInfo += pItem.m_dwID.ToString();
                strInfo += cSplit;
            }
            pItem.OnDeleteLocalData();
        }
        // Each item's record is deleted above; then the "inven<type>" key.
        GlobalData.g_FileIO.Delete( szLocal );
    }

    public void OnSaveLocalItemData(uint dwItemID)
    {
        Item pItem = GetItem(dwItemID);
        if (pItem != null)
        {
            pItem.OnSaveLocalData();
        }
    }
    public void OnDeleteLocalItemData(uint dwItemID)
    {
        Item pItem = GetItem(dwItemID);
        if (pItem != null)
        {
            pItem.OnDeleteLocalData();
        }
    }
    public void OnDeleteLocalItemData(Item pItem)
    {
        pItem.OnDeleteLocalData();
    }



	/// <summary>
	/// Read-and-clear: returns true once after a change and false until the next one.
	/// </summary>
	public bool IsChange()
	{
		if( m_flagChange )
		{
			m_flagChange = false;
			return true;
		}
		return false;
	}
}
