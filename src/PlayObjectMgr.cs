/*
 * Keeps a registry of play objects, split into four ArrayLists by their m_bType. AddPlayObject
 * refuses a second live entry for the same GameObject, and RemovePlayObject drops an entry from
 * the list for its type. The query methods skip objects whose IsDie() is true and copy their
 * results into new lists, so callers can change those lists without touching the registry. An
 * object whose type matches none of the four cases is neither stored nor removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayObjectMgr
{
    // ////////////////////////////////////////////////////////////////////////////////
    // public
	public ArrayList			        m_listResource;       
	/// <summary>
	/// Every entry must be a Character, because GetListNotMobPlayObject and GetWorkerCount cast
	/// each one to Character.
	/// </summary>
	public ArrayList			        m_listCharacter;        
	public ArrayList			        m_listMob;  
	public ArrayList			        m_listDefence;  

	// ////////////////////////////////////////////////////////////////////////////////
	// establish
	public PlayObjectMgr ()
	{
		m_listResource = new ArrayList();
		m_listCharacter = new ArrayList();
		m_listMob = new ArrayList();
		m_listDefence = new ArrayList();
	}

	// ////////////////////////////////////////////////////////////////////////////////
	// public
	public void AddPlayObject(BaseObject pBaseObject)
	{
        // This is the duplicate check, keyed on type and GameObject. GetPlayObject skips dead
        // entries and returns null for a null GameObject. So a dead entry does not block re-adding
        // the same GameObject, and an object with no GameObject is added every time.
        if (GetPlayObject(pBaseObject.m_bType, pBaseObject.m_pGameObject) != null)
        {
            return;
        }
        // A type outside the four cases falls through the switch and is not stored.
        switch ((ObjectType)pBaseObject.m_bType)
        {
            case ObjectType.Resource:
                m_listResource.Add(pBaseObject);
                break;
            case ObjectType.Character:
                m_listCharacter.Add(pBaseObject);
                break;
            case ObjectType.Mob:
                m_listMob.Add(pBaseObject);
                break;
            case ObjectType.Defence:
                m_listDefence.Add(pBaseObject);
                break;
        }
	}

	/// <summary>
	/// ArrayList.Remove drops the first matching entry and does nothing if the object is absent.
	/// </summary>
	public void RemovePlayObject(BaseObject pBaseObject)
	{
        switch ((ObjectType)pBaseObject.m_bType)
        {
            case ObjectType.Resource:
                m_listResource.Remove(pBaseObject);
                break;
            case ObjectType.Character:
                m_listCharacter.Remove(pBaseObject);
                break;
            case ObjectType.Mob:
                m_listMob.Remove(pBaseObject);
                break;
            case ObjectType.Defence:
                m_listDefence.Remove(pBaseObject);
                break;
        }
	}

    /// <summary>
    /// Does a linear search of the list chosen by bType and returns the first live entry whose
    /// m_pGameObject is the given one. It returns null for a null GameObject, a type that matches
    /// no case, or no match.
    /// </summary>
    public BaseObject GetPlayObject(byte bType, GameObject pGameObject)
	{
        if (pGameObject == null)
        {
            return null;
        }
        ArrayList pList = null;
        switch ((ObjectType)bType)
        {
            case ObjectType.Resource:
                pList =  m_listResource;
                break;
            case ObjectType.Character:
                pList = m_listCharacter;
                break;
            case ObjectType.Mob:
                pList = m_listMob;
                break;
            case ObjectType.Defence:
                pList = m_listDefence;
                break;
        }
        if (pList == null)
        {
            return null;
        }
        BaseObject pBaseObject = null;
        for (int i = 0; i < pList.Count; i++)
        {
            pBaseObject = (BaseObject)pList[i];
            if (pBaseObject.IsDie())
            {
                continue;
            }
            if (pBaseObject.m_pGameObject == pGameObject)
            {
                return pBaseObject;
            }
        }
        return null;
	}

    /// <summary>
    /// Builds a new list of live characters followed by live defences; resources and mobs are not
    /// included. With flagAll false, characters for which IsWokerObject() is true are also left
    /// out.
    /// </summary>
    public ArrayList GetListNotMobPlayObject(bool flagAll = false)
    {
        ArrayList pListBaseObject = new ArrayList();
        if (flagAll)
        {
            for (int i = 0; i < m_listCharacter.Count; i++)
            {
                BaseObject pBaseObject = (BaseObject)m_listCharacter[i];
                if ( pBaseObject.IsDie())
                {
                    continue;
                }
                pListBaseObject.Add(pBaseObject);
            }
            for (int i = 0; i < m_listDefence.Count; i++)
            {
                BaseObject pBaseObject = (BaseObject)m_listDefence[i];
                if (pBaseObject.IsDie())
                {
                    continue;
                }
                pListBaseObject.Add(pBaseObject);
            }        
        }
        else
        {
            for (int i = 0; i < m_listCharacter.Count; i++)
            {
                // This cast requires every entry of m_listCharacter to be a Character; any other
                // type throws InvalidCastException.
                Character pBaseObject = (Character)m_listCharacter[i];
                if (pBaseObject.IsDie() )
                {
                    continue;
                }
                if (pBaseObject.IsWokerObject() )
                {
                    continue;
                }
                pListBaseObject.Add(pBaseObject);
            }
            for (int i = 0; i < m_listDefence.Count; i++)
            {
                BaseObject pBaseObject = (BaseObject)m_listDefence[i];
                if (pBaseObject.IsDie())
                {
                    continue;
                }
                pListBaseObject.Add(pBaseObject);
            }   
        }
        
        return pListBaseObject;
    }

    /// <summary>
    /// Returns a new list, so callers cannot change the registry through it. A type that matches
    /// none of the four cases leaves pList as the empty list created above, so the result is empty.
    /// </summary>
    public ArrayList GetListPlayObject(byte bType)
    {
        ArrayList pList = new ArrayList();
        ArrayList pListBaseObject = new ArrayList();
        switch ((ObjectType)bType)
        {
            case ObjectType.Resource:
                pList = m_listResource;
                break;
            case ObjectType.Character:
                pList = m_listCharacter;
                break;
            case ObjectType.Mob:
                pList = m_listMob;
                break;
            case ObjectType.Defence:
                pList = m_listDefence;
                break;
        }

        BaseObject pBaseObject = null;
        for (int i = 0; i < pList.Count; i++)
        {
            pBaseObject = (BaseObject)pList[i];
            // Dead objects are skipped unless bType is ObjectType.All.
            if (bType != (byte)ObjectType.All && pBaseObject.IsDie())
            {
                continue;
            }
            pListBaseObject.Add(pBaseObject);
        }
        return pListBaseObject;
    }

    /// <summary>
    /// Counts by building a full copy through GetListPlayObject. Each call therefore allocates a
    /// list, and dead objects are excluded by the same rule.
    /// </summary>
    public int GetListPlayObjectCount(byte bType)
    { 
        ArrayList pList = GetListPlayObject(bType);
        if (pList != null)
        {
            return pList.Count;
        }
        return 0;
    }

    /// <summary>
    /// Counts characters whose m_dwID is one of the three worker IDs. There is no IsDie check, so
    /// dead workers still in the list are counted.
    /// </summary>
    public int GetWorkerCount()
    { 
        int iCount = 0;
        for (int i = 0; i < m_listCharacter.Count; i++)
        {
            Character pBaseObject = (Character)m_listCharacter[i];

            if (pBaseObject.m_dwID == (uint)EnumCharactor.Worker1ID || 
                pBaseObject.m_dwID == (uint)EnumCharactor.Worker2ID ||
                pBaseObject.m_dwID == (uint)EnumCharactor.Worker3ID )
            {
                iCount++;
            }
        }
        return iCount;
    }
}
