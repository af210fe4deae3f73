/*
 * Keeps every Inventory keyed by its ID, with shortcut fields for the sack, the slot inventory and
 * inventory type 3, and drives their persistence through GlobalData.g_FileIO. OnLoadLocalData runs
 * once: it restores the item ID counter first, then makes sure inventories 1, 2 and 3 exist and
 * loads each of them. The save and delete methods act on those same three IDs. NewLocalItem takes
 * IDs from the shared counter m_dwCreateItemID and stores both the new item and the counter at
 * once.
 */
using System.Collections.Generic;
using System.Collections;

public class InventoryMgr    
{
    /// <summary>
    /// Keyed by Inventory.m_dwID, so AddInventory refuses a second inventory with an ID already
    /// present.
    /// </summary>
    private Dictionary<uint, Inventory>    m_mapData;          // Inventory 주소 검색용
    public Inventory m_pSackInventory;
    public Inventory m_pSlotInventory;
	public Inventory m_pDinoInventory;
    public uint m_dwCreateItemID;
    /// <summary>
    /// Set at the end of OnLoadLocalData so later calls return at once.
    /// </summary>
    private bool m_flagLoadData;

    public InventoryMgr()
    {
        m_mapData = new Dictionary<uint, Inventory>();
        m_pSackInventory = null;
        m_dwCreateItemID = 1;
    }

    public void RemoveAll()
    {
        m_mapData.Clear();
    }
    public int GetCount()
    {
        return m_mapData.Count;
    }
    public ArrayList GetList()
    {
        int iSize = GetCount();
        ArrayList listRet = new ArrayList();
        listRet.Capacity = iSize;

        foreach (KeyValuePair<uint, Inventory> inventoryEntry in m_mapData)
        {
            listRet.Add(inventoryEntry.Value);
        }
        return listRet;
    }
    public Inventory GetInventory(uint dwID)
    {
        if (m_mapData.ContainsKey(dwID) == false)
        {
            return null;
        }
        return m_mapData[dwID];
    }
    /// <summary>
    /// Linear scan that returns the first inventory, in dictionary order, whose type and kind both
    /// match; null if none does.
    /// </summary>
    public Inventory GetInventory(byte bType, byte bKind)
    {
        Inventory pInventory = null;
        foreach (KeyValuePair<uint, Inventory> inventoryEntry in m_mapData)
        {
            pInventory = inventoryEntry.Value;
            if (pInventory.m_bType == bType && pInventory.m_bKind == bKind)
            {
                return pInventory;
            }
        }
        return null;
    }
    /// <summary>
    /// On a duplicate ID nothing changes, not even the shortcut fields. Otherwise the type decides
    /// which shortcut field now points at this inventory, replacing any earlier one.
    /// </summary>
    public bool AddInventory(Inventory pInventory)
    {
        if (m_mapData.ContainsKey(pInventory.m_dwID))
        {
            return false;
        }
        m_mapData.Add(pInventory.m_dwID, pInventory);
        switch (pInventory.GetInventoryType())
        {
            case (byte)InventoryType.SACK:
                m_pSackInventory = pInventory;
                break;
            case (byte)InventoryType.SLOT:
                m_pSlotInventory = pInventory;
                break;
			case 3:
				m_pDinoInventory = pInventory;
				break;
        }

        return true;
    }
    /// <summary>
    /// Only the dictionary entry goes; the shortcut fields set by AddInventory keep whatever they
    /// point at.
    /// </summary>
    public Inventory RemoveInventory(uint dwID)
    {
        Inventory pInventory = GetInventory(dwID);
        if (pInventory != null)
        {
            m_mapData.Remove(dwID);
        }
        return pInventory;
    }
    public void OnLoadLocalData()
    {
        if (m_flagLoadData == true)
            return;
        // The counter is read before any inventory loads, so items created afterwards continue
        // from the stored value.
        OnLoadCreateItemID();

        Inventory pInventory = GetInventory(1);
        if (pInventory == null)
        {
            // Arguments are type, kind and ID, so ID and type match here (1/1, 2/2, 3/3).
            // OnSaveLocalData(byte) relies on that, because it looks an inventory up by ID using
            // its type.
            pInventory = new Inventory(1, 1,1);
            AddInventory(pInventory);
        }
        pInventory.OnLoadLocalData();

        pInventory = GetInventory(2);
        if (pInventory == null)
        {
            pInventory = new Inventory(2, 1, 2);
            AddInventory(pInventory);
        }
        pInventory.OnLoadLocalData();

		pInventory = GetInventory(3);
		if (pInventory == null)
		{
			pInventory = new Inventory(3, 1, 3);
			AddInventory(pInventory);
		}
		pInventory.OnLoadLocalData();
        m_flagLoadData = true;
    }
    public void OnSaveLocalData()
    {
        // The byte casts pick the OnSaveLocalData(byte) overload, which calls
        // Inventory.OnSaveLocalData; the uint overload calls OnSaveLocalInventoryData, which
        // writes the same layout string.
        OnSaveLocalData((byte)1);
        OnSaveLocalData((byte)2);
		OnSaveLocalData((byte)3);

    }
    public void OnSaveLocalData(uint dwID)
    {
        Inventory pInventory = GetInventory(dwID);
        if (pInventory != null)
        {
            pInventory.OnSaveLocalInventoryData();
        }
    }
    public void OnDelLocalData()
    {
        OnDelLocalData(1);
        OnDelLocalData(2);
		OnDelLocalData(3);
    }

    /// <summary>
    /// Deletes the stored records first, then RemoveAll empties the inventory in memory. RemoveAll
    /// saves afterwards, so the "inven&lt;type&gt;" key ends up holding an empty string.
    /// </summary>
    public void OnDelLocalData(uint dwID)
    {
        Inventory pInventory = GetInventory(dwID);
        if (pInventory != null)
        {
            pInventory.OnDelLocalInventoryData();
            pInventory.RemoveAll();
        }
    }
    public void OnSaveLocalData(byte bType)
    {
        Inventory pInventory = GetInventory((uint)bType);
        if (pInventory != null)
        {
            pInventory.OnSaveLocalData();
        }
    }
	/// <summary>
	/// Returns null when no template has this reference ID. The item is not placed in any inventory
	/// here; its record goes under "item&lt;ID&gt;" and the raised counter is saved right away.
	/// Example: a counter of 5 gives the item ID 5 and stores 6.
	/// </summary>
	public Item NewLocalItem( ushort wRefID , ushort wAmount = 1)
	{
		ItemTemplate pTemplate = GlobalData.g_TemplateMgr.m_ItemTemplateMgr.GetItemTemplate( wRefID );

		if( pTemplate == null )
		{
			return null;
		}

		Item pItem = new Item( pTemplate );
		pItem.m_dwID = m_dwCreateItemID++;
		pItem.m_wAmount = wAmount;

		pTemplate.OnIconLoad( GlobalData.g_TemplateMgr.m_ItemTemplateMgr.m_pTextureManager );
					
		pItem.OnSaveLocalData();
		OnSaveCreateItemID();
		
		return pItem;
	}
    public void OnLoadCreateItemID()
    {
        string szLocal = "createid";
        m_dwCreateItemID = (uint)GlobalData.g_FileIO.LoadPrefsforint(szLocal);
		// A stored 0 is raised to 1, so ID 0 is never handed out; Inventory.OnLoadLocalData skips
		// entries whose ID is 0.
		if( m_dwCreateItemID < 1 )
		{
			m_dwCreateItemID++;
		}
    }
    public void OnSaveCreateItemID()
    {
        string szLocal = "createid";
        int iCreateID = (int)m_dwCreateItemID;
        GlobalData.g_FileIO.SavePrefsforInt(szLocal, iCreateID);
    }
}
