/*
 * Models one board tile. It holds the objects standing on it and links to the tiles beside it in
 * the same row through m_pFrontStone and m_pBackStone. It reaches the rows above and below through
 * its StoneLine, which picks the tile in the same column there. Neighbourhood queries append to a
 * list the caller passes in, so results build up across calls and nothing is de-duplicated. Object
 * queries scan m_listPlayObject in insertion order, skip objects whose IsDie() is true, and return
 * the first match. AddPlayObject and RemovePlayObject keep two sides in step: the tile's own list
 * and the object's tile, set through SetStone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stone
{
    // ////////////////////////////////////////////////////////////////////////////////
    // public
	public byte                 m_bStoneNumber;          
    /// <summary>
    /// This is null for the spawn tiles made by the parameterless constructor; the renderer methods
    /// return early in that case.
    /// </summary>
    public GameObject           m_pGameObject;          
	/// <summary>
	/// This is the owning row. GetUpStone and GetDownStone dereference it, so it must be set before
	/// they are called.
	/// </summary>
	public StoneLine		    m_pStoneLine;        
	/// <summary>
	/// Only its size is used: SetRect places it at the origin, and GetPosition lifts objects by its
	/// height.
	/// </summary>
	public Rect				    m_Rect;        
	public Vector3		        m_vPos;        
    /// <summary>
    /// Dead objects stay here until they are removed, which is why every query filters with
    /// IsDie().
    /// </summary>
    public ArrayList		    m_listPlayObject;
	/// <summary>
	/// StoneLine.AddStone sets this to the tile added just before this one in the row, so it is
	/// null for the row's first tile.
	/// </summary>
	public Stone                m_pFrontStone;
	/// <summary>
	/// StoneLine.AddStone sets this to the tile added just after this one, so it is null for the
	/// newest tile in the row.
	/// </summary>
	public Stone                m_pBackStone;
	/// <summary>
	/// This is true only for tiles made with the parameterless constructor, which StoneLine uses
	/// for its spawn tiles; the other constructor leaves it false.
	/// </summary>
	public bool			        m_flagSpanStone;

	// ////////////////////////////////////////////////////////////////////////////////
	// establish
    public Stone()
	{
        m_bStoneNumber = 0;
        m_pGameObject = null;        
        m_pStoneLine = null;
        m_listPlayObject = new ArrayList();
        m_vPos = Vector3.zero;
        m_flagSpanStone = true;
	}

    /// <summary>
    /// SetRect runs before the position is read. pGameObject must not be null, because its
    /// transform is read.
    /// </summary>
    public Stone(GameObject pGameObject, byte bStoneNumber, StoneLine pStoneLine)
	{
		m_bStoneNumber = bStoneNumber;
        m_pGameObject = pGameObject;        
		m_pStoneLine = pStoneLine;  
		m_listPlayObject = new ArrayList();
        SetRect();
		m_vPos = m_pGameObject.transform.position;
    }

	// ////////////////////////////////////////////////////////////////////////////////
	// public
    public bool CanAttackStone()
    {
        // Spawn tiles return false here and board tiles return true.
        return !m_flagSpanStone;
    }

    /// <summary>
    /// Finds the tile in the same column of the row above. StoneLine.GetStone reduces the number
    /// modulo the row length, so tile 23 in row 2 maps to 33 in row 3. Returns null at the top row
    /// or when that column is missing. A spawn tile has number 0, so it always maps to column 0.
    /// </summary>
    public Stone GetUpStone()
    { 
        StoneLine pStoneLine = m_pStoneLine.m_pUpStoneLine;
        if (pStoneLine == null)
        {
            return null;
        }
        
        Stone pStone = pStoneLine.GetStone(this.m_bStoneNumber);
        return pStone;
    }

    /// <summary>
    /// Works like GetUpStone, but uses the row below.
    /// </summary>
    public Stone GetDownStone()
    { 
        StoneLine pStoneLine = m_pStoneLine.m_pDownStoneLine;
        if (pStoneLine == null)
        {
            return null;
        }
        
        Stone pStone = pStoneLine.GetStone(this.m_bStoneNumber);
        return pStone;
    }

    /// <summary>
    /// Appends the back, front, up and down neighbours. With bType 0 it also appends the horizontal
    /// neighbours of the up and down tiles, giving up to eight tiles; otherwise it gives up to
    /// four. Missing neighbours are skipped, and the list is not cleared first.
    /// </summary>
    public void GetNearStoneList(ArrayList pList, byte bType = 0)
    {
        Stone pStone;
        pStone = m_pBackStone;  //left
        if (pStone != null)
        {            
            pList.Add(pStone);
        }
        pStone = m_pFrontStone; //right
        if (pStone != null)
        {            
            pList.Add(pStone);
        }
        Stone pUpStone = GetUpStone();  //up
        if (pUpStone != null)
        {
            pList.Add(pUpStone);

            if (bType == 0)
            {
                pStone = pUpStone.m_pBackStone;
                if (pStone != null)
                {                    
                    pList.Add(pStone);
                }
                pStone = pUpStone.m_pFrontStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
            }
        }
        Stone pDownStone = GetDownStone();  //down
        if (pDownStone != null)
        {
            pList.Add(pDownStone);
            if (bType == 0)
            {
                pStone = pDownStone.m_pBackStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
                pStone = pDownStone.m_pFrontStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
            }
        }
    }

    /// <summary>
    /// Appends the horizontal neighbours. Then, for one and two rows up and one and two rows down,
    /// it appends the tile in this column and its two horizontal neighbours, for up to 14 tiles. A
    /// second row is visited only when the first row in that direction exists.
    /// </summary>
    public void GetNearVerticalStoneList(ArrayList pList)
    {
        Stone pStone;
        pStone = m_pBackStone;  //left
        if (pStone != null)
        {
            pList.Add(pStone); 
        }
        pStone = m_pFrontStone; //right
        if (pStone != null)
        {
            pList.Add(pStone);
        }
        Stone pUpStone = GetUpStone();  //up
        if (pUpStone != null)
        {
            pList.Add(pUpStone);
            pStone = pUpStone.m_pBackStone;
            if (pStone != null)
            {
                pList.Add(pStone); 
            }
            pStone = pUpStone.m_pFrontStone;
            if (pStone != null)
            {
                pList.Add(pStone);
            }
            pUpStone = pUpStone.GetUpStone();
            if (pUpStone != null)
            {
                pList.Add(pUpStone);
                pStone = pUpStone.m_pBackStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
                pStone = pUpStone.m_pFrontStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
            }
        }
        Stone pDownStone = GetDownStone();  //down
        if (pDownStone != null)
        {
            pList.Add(pDownStone);
            pStone = pDownStone.m_pBackStone;
            if (pStone != null)
            {
                pList.Add(pStone);
            }
            pStone = pDownStone.m_pFrontStone;
            if (pStone != null)
            {
                pList.Add(pStone);
            }
            pDownStone = pDownStone.GetDownStone();
            if (pDownStone != null)
            {
                pList.Add(pDownStone);
                pStone = pDownStone.m_pBackStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
                pStone = pDownStone.m_pFrontStone;
                if (pStone != null)
                {
                    pList.Add(pStone);
                }
            }
        }
    }

    /// <summary>
    /// Appends every tile in this column above this one, then every tile below it; this tile itself
    /// is not added. bEndPrevent is checked after each add, so each direction takes at most 12
    /// tiles even if the links form a loop.
    /// </summary>
    public void GetVerticalStoneList(ArrayList pList)
    {
        Stone pUpStone = GetUpStone();  //up
        byte bEndPrevent = 0;
        while (pUpStone != null)
        {
            pList.Add(pUpStone);            
            pUpStone = pUpStone.GetUpStone();
            if (bEndPrevent > 10 )
            {
                break;
            }
            bEndPrevent++;
        }
        bEndPrevent = 0;
        Stone pDownStone = GetDownStone();  //down
        while (pDownStone != null)
        {
            pList.Add(pDownStone);
            pDownStone = pDownStone.GetDownStone();
            if (bEndPrevent > 10)
            {
                break;
            }
            bEndPrevent++;
        }
    }

    /// <summary>
    /// Walks the row the same way: first along m_pFrontStone links, then along m_pBackStone links.
    /// Each direction is capped at 12 tiles by bEndPrevent, and this tile is not added.
    /// </summary>
    public void GetHorizontalStoneList(ArrayList pList)
    {
        Stone pStone = m_pFrontStone; //right
        byte bEndPrevent = 0;
        while (pStone != null)
        {
            pList.Add(pStone);
            pStone = pStone.m_pFrontStone;
            if (bEndPrevent > 10)
            {
                break;
            }
            bEndPrevent++;
        }
        bEndPrevent = 0;
        pStone = m_pBackStone;  //left
        while (pStone != null)
        {
            pList.Add(pStone);
            pStone = pStone.m_pBackStone;
            if (bEndPrevent > 10)
            {
                break;
            }
            bEndPrevent++;
        }
    }

    /// <summary>
    /// Returns true when there is no front neighbour but there is a back one, which is the first
    /// tile added to a row of two or more. A lone tile gives false. The row's spawn tile also
    /// matches, because only its m_pBackStone is set.
    /// </summary>
    public bool IsFirstStone()
    {
        if (m_pFrontStone == null && m_pBackStone != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true for the newest tile of a row of two or more. The mob spawn tile also matches,
    /// because only its m_pFrontStone is set.
    /// </summary>
    public bool IsLastStone()
    {
        if (m_pBackStone == null && m_pFrontStone != null)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Shows the highlight by giving the renderer two materials: its current first material and
	/// pSrcMaterial. Only the first material is kept, so calling this twice still leaves two
	/// materials, not three.
	/// </summary>
	public void OnViewSelectStone (Material pSrcMaterial)  
	{
        if (m_pGameObject == null)
        {
            return;
        }
        if (m_pGameObject.renderer == null)
        {
            return;
        }
        Material material = pSrcMaterial;
		Material[] Materials = {
			m_pGameObject.renderer.material,
			material,
		};
		m_pGameObject.renderer.materials = Materials;
	}

	/// <summary>
	/// Undoes OnViewSelectStone by keeping only the first material, which drops any highlight
	/// layered on top.
	/// </summary>
	public void OnUnSelectStone()
	{
        if (m_pGameObject == null)
        {
            return;
        }
        if (m_pGameObject.renderer == null)
        {
            return;
        }
		Material[] Materials = {
			m_pGameObject.renderer.material,
		};
		m_pGameObject.renderer.materials = Materials;
	}

    public void OnTouched()
    { 
    
    }

    /// <summary>
    /// Adds the object without a duplicate check and without removing it from its previous tile.
    /// StoneLine.ChangePlayObject removes it from the old tile first.
    /// </summary>
    public void AddPlayObject(BaseObject pPlayObject)
    {
        m_listPlayObject.Add(pPlayObject);
        pPlayObject.SetStone(this);
	}

    public void RemovePlayObject(BaseObject pPlayObject)
    {
        m_listPlayObject.Remove(pPlayObject);
        // The object's tile is cleared even if the object was not in this list.
        pPlayObject.SetStone(null);
	}

    /// <summary>
    /// bObjectType 0 means any type, so the first live object makes this return true.
    /// </summary>
    public bool HaveOtherPlayObject(byte bObjectType = 0)
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (bObjectType == 0)
            {
                return true;
            }
            if (pBaseObject.m_bType == bObjectType)
            {
                return true;
            }
        }   
        return false;
    }

    /// <summary>
    /// Returns the first live Character or Defence. With wRefObjectID 0 any of them qualifies;
    /// otherwise only one whose m_dwID equals wRefObjectID.
    /// </summary>
    public BaseObject GetNotMonsterObject(ushort wRefObjectID = 0)
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (pBaseObject.m_bType == (byte)ObjectType.Character ||
                pBaseObject.m_bType == (byte)ObjectType.Defence)
            {
                if (wRefObjectID == 0)
                {
                    return pBaseObject;
                }
                if (pBaseObject.m_dwID == wRefObjectID)
                {
                    return pBaseObject;
                }
            }            
        }   
        return null;
    }

    //icing
    public BaseObject GetIcedObject()
    {
        // Returns the first live Character or Defence whose m_flagIceStatus is set; other types
        // are ignored. The casts require Character-typed entries to be Character and Defence-typed
        // entries to be Defence.
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            switch ((ObjectType) pBaseObject.m_bType)
            {
                case ObjectType.Character:
                    Character pCharacter = (Character)pBaseObject;
                    if (pCharacter.m_flagIceStatus)
                    {
                        return pBaseObject;
                    }
                    break;
                case ObjectType.Defence:
                    Defence pDefence = (Defence)pBaseObject;
                    if (pDefence.m_flagIceStatus)
                    {
                        return pBaseObject;
                    }
                break;
            }
        }   
        return null;
    }

    //icing
    public BaseObject GetNotProctectIce()
    {
        // Runs the same scan as GetIcedObject, but tests m_flagIceAttacked instead.
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            switch ((ObjectType) pBaseObject.m_bType)
            {
                case ObjectType.Character:
                    Character pCharacter = (Character)pBaseObject;
                    if (pCharacter.m_flagIceAttacked)
                    {
                        return pBaseObject;
                    }
                    break;
                case ObjectType.Defence:
                    Defence pDefence = (Defence)pBaseObject;
                    if (pDefence.m_flagIceAttacked)
                    {
                        return pBaseObject;
                    }
                break;
            }
        }   
        return null;
    }

    /// <summary>
    /// Runs the same scan over characters and defences, testing IsPteraKingAttack().
    /// </summary>
    public BaseObject GetNotProctectPteraKing()
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            switch ((ObjectType) pBaseObject.m_bType)
            {
                case ObjectType.Character:
                    Character pCharacter = (Character)pBaseObject;
                    if (pCharacter.IsPteraKingAttack())
                    {
                        return pBaseObject;
                    }
                    break;
                case ObjectType.Defence:
                    Defence pDefence = (Defence)pBaseObject;
                    if (pDefence.IsPteraKingAttack())
                    {
                        return pBaseObject;
                    }
                break;
            }
        }   
        return null;
    }

    /// <summary>
    /// Any live object that is not a Mob counts, resources included.
    /// </summary>
    public bool HaveNotMonsterObject()
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (pBaseObject.m_bType != (byte)ObjectType.Mob)
            {
                return true;
            }
        }   
        return false;
    }

    /// <summary>
    /// Returns the first live Mob whose m_dwID equals wRefObjectID; the ushort is widened for the
    /// comparison.
    /// </summary>
    public BaseObject GetMonsterObject(ushort wRefObjectID)
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (pBaseObject.m_bType == (byte)ObjectType.Mob)
            {
                if (pBaseObject.m_dwID == wRefObjectID)
                {
                    return pBaseObject;
                }
            }
        }   
        return null;
    }

    /// <summary>
    /// Returns the first live Mob for which IsObstacleMonster() is true. Every Mob entry must be a
    /// Monster for the cast to succeed.
    /// </summary>
    public BaseObject GetObstacleMonsterObject()
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (pBaseObject.m_bType == (byte)ObjectType.Mob)
            {
                Monster pMonster = (Monster)pBaseObject;
                if (pMonster.IsObstacleMonster())
                {
                    return pBaseObject;
                }
            }
        }   
        return null;
    }

    /// <summary>
    /// Returns a new list of live objects, of all types when bObjectType is 0.
    /// </summary>
    public ArrayList GetPlayObjectList(byte bObjectType = 0)
    {
        ArrayList pList = new ArrayList();
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (bObjectType == 0 || pBaseObject.m_bType == bObjectType)
            {
                pList.Add(pBaseObject);
            }
        }   
        return pList;
    }

    /// <summary>
    /// Works like GetPlayObjectList, but appends to the caller's list instead of allocating a new
    /// one.
    /// </summary>
    public void GetObjectList(byte bObjectType, ArrayList pList)
    {
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (bObjectType == 0)
            {
                pList.Add(pBaseObject);
			}

			else if (pBaseObject.m_bType == bObjectType)
			{
				pList.Add(pBaseObject);
            }
        }
    }

    /// <summary>
    /// Appends live objects from this tile, then from its back and front neighbours. Objects are
    /// not de-duplicated.
    /// </summary>
    public void GetNearPlayObjectList(byte bObjectType, ArrayList pList)
    {
        GetObjectList(bObjectType, pList);
        if (m_pBackStone != null)
        {
            m_pBackStone.GetObjectList(bObjectType, pList);
        }
        if (m_pFrontStone != null)
        {
            m_pFrontStone.GetObjectList(bObjectType, pList);
        }
    }

    /// <summary>
    /// Builds a size-only rect four times the world size of a 100 by 100 unit. The width comes from
    /// the x scale, the height from the z scale, and the position stays at 0,0.
    /// </summary>
    public void SetRect()
    {
        float x = 0.0f;
        float y = 0.0f;
        float width;
        float height;
        Vector3 v3WorldCharacterSize = SizeControl.GetWorldScale(100.0f, 100.0f);
        width = v3WorldCharacterSize.x * 4.0f;
        height = v3WorldCharacterSize.z * 4.0f; 
        m_Rect = new Rect(x, y, width, height);
    }

    /// <summary>
    /// Spreads objects sideways by 0.2 per object in the list. The offset goes to the right for an
    /// even count and to the left for an odd one. With 0, 1, 2 or 3 objects the x offset is 0,
    /// -0.2, +0.4 or -0.6. The count includes dead objects, and y is raised by the rect height.
    /// </summary>
    public Vector3 GetPosition()
    {
        float x = m_vPos.x;
        if (m_listPlayObject.Count % 2 == 0)
        {
            x += m_listPlayObject.Count * 0.2f;
        }
        else
        { 
            x -= m_listPlayObject.Count * 0.2f; 
        }
        

        Vector3 pos = new Vector3(x, m_vPos.y+m_Rect.height, m_vPos.z);

		return pos;
    }

    /// <summary>
    /// With bObjectType 0, returns the first live object of any type. For Mob, obstacle monsters
    /// and wild boars are skipped, and then bMoveType decides. Ground takes any monster, Fly takes
    /// only monsters that IsCanFlyObject(), and any other value takes only monsters that cannot
    /// fly. For other types, the first live match is returned.
    /// </summary>
    public BaseObject GetPlayObject(byte bObjectType = 0, byte bMoveType = 0)
    { 
        if (m_listPlayObject.Count == 0)
        {
            return null;
        }
        for (int i = 0; i < m_listPlayObject.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)m_listPlayObject[i];
            if (pBaseObject.IsDie() )
            {
                continue;
            }
            if (bObjectType == 0)
            {
                return pBaseObject;
            }
            if (pBaseObject.m_bType == bObjectType)
            {
                if (pBaseObject.m_bType == (byte)ObjectType.Mob)
                {
                    Monster pMonster = (Monster)pBaseObject;
                    if (pMonster.IsObstacleMonster())
                    {
                        continue;
                    }
                    if (pMonster.IsWildBoar())
                    {
                        continue;
                    }

                    if (bMoveType == (byte)EnumMonsterMove.Ground)
                    {
                        return pBaseObject;
                    }
                    else if (bMoveType == (byte)EnumMonsterMove.Fly)
                    {
                        if (pMonster.IsCanFlyObject())
                        {
                            return pBaseObject;
                        }
                    }
                    else
                    {
                        if (pMonster.IsCanFlyObject())
                        {
                            continue;
                        }
                        return pBaseObject;
                    }
                }
                else
                { 
                    return pBaseObject;
                }
            }
        }   
        return null;
    }
}
