/*
 * Builds and indexes one row of tiles. AddStone numbers each tile, chains it to the previous tile
 * through m_pFrontStone and m_pBackStone, and places the row's two extra spawn tiles at its ends.
 * Tiles are keyed by column, which is the stone number modulo m_bLineStoneCount. The up and down
 * links to neighbouring rows are set from outside through the two setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoneLine
{
    // ////////////////////////////////////////////////////////////////////////////////
    // public
	public byte	                        m_bLineNumber;          
    /// <summary>
    /// This is the row length. The column key for any stone number is that number modulo this
    /// value.
    /// </summary>
    public byte                         m_bLineStoneCount = 10;          
    private Dictionary<byte, Stone>     m_mapStone;
    public Rect                         m_RectScreen;
    public Rect                         m_RectWorld;
    /// <summary>
    /// This is the most recently added tile, which the next AddStone links to.
    /// </summary>
    public Stone                        m_pLastStone;
    /// <summary>
    /// This extra tile lies beyond the last column and is not stored in m_mapStone.
    /// </summary>
    public Stone                        m_pMobSpawnStone;
    /// <summary>
    /// This extra tile lies before column 0 and is not stored in m_mapStone.
    /// </summary>
    public Stone                        m_pSpawnStone;
    public StoneLine                    m_pUpStoneLine;
	public StoneLine                    m_pDownStoneLine;

	// ////////////////////////////////////////////////////////////////////////////////
	// establish
	public StoneLine(byte bLineNumber)
	{
		m_bLineNumber = bLineNumber;
		m_mapStone = new Dictionary<byte, Stone>();
        m_pMobSpawnStone = new Stone();
        m_pMobSpawnStone.m_pStoneLine = this;
        m_pSpawnStone = new Stone();
        m_pSpawnStone.m_pStoneLine = this;
		m_pUpStoneLine = null;
		m_pDownStoneLine = null;
	}

	// ////////////////////////////////////////////////////////////////////////////////
	// public
	public void SetUpStoneLine(StoneLine pStoneLine)
	{
		m_pUpStoneLine = pStoneLine;
	}

	public void SetDownStoneLine(StoneLine pStoneLine)
	{
		m_pDownStoneLine = pStoneLine;
	}

    public Stone GetFirstStone()
    {
        // Throws KeyNotFoundException if column 0 is absent.
        return m_mapStone[0];
    }

    public Stone GetStone(byte bStoneNumber)
	{
        // Accepts either a global stone number or a column: 37 and 7 both give key 7.
        byte bKey = (byte)(bStoneNumber % m_bLineStoneCount);
        if (!m_mapStone.ContainsKey(bKey))
        {
            return null;
        }
        return m_mapStone[bKey];
    }

	public Stone AddStone(GameObject pGameObject)
	{
        // Row 3, column 4 gives 34. The byte cast wraps once row times length plus column exceeds
        // 255.
        byte bStoneNumber = (byte)(m_bLineNumber * m_bLineStoneCount + m_mapStone.Count);
        // The next key is the current count, so after RemoveStone that key may already be taken.
        // In that case the existing tile is returned and pGameObject is ignored.
        byte bKey = (byte)m_mapStone.Count;
        if (m_mapStone.ContainsKey(bKey))
        {
            return m_mapStone[bKey];
        }
        Stone pStone = new Stone(pGameObject, bStoneNumber, this); 
        m_mapStone.Add(bKey, pStone);
		// The new tile's front is the old last tile, and the old last tile's back is the new tile,
		// so front links lead toward column 0.
		if (m_pLastStone != null)
		{
			m_pLastStone.m_pBackStone =  pStone; 
		}
		pStone.m_pFrontStone = m_pLastStone; 

		m_pLastStone = pStone;

        float fAspect = SizeControl.CalAspect();
        // The first tile gets the spawn tile on its front side: the spawn tile's back link points
        // at it, and the spawn tile copies its y and z.
        if (bKey == 0)
        { 
            m_pSpawnStone.m_pBackStone = pStone;
            m_pSpawnStone.m_vPos.x = 1.2f + (fAspect * -2.0f);
            m_pSpawnStone.m_vPos.y = pStone.m_vPos.y;
            m_pSpawnStone.m_vPos.z = pStone.m_vPos.z;
            m_pSpawnStone.SetRect();
        }

        // The mob spawn tile gets its front link and position only when the row reaches its full
        // length.
        if (bKey+1 == m_bLineStoneCount)
        { 
            m_pMobSpawnStone.m_pFrontStone = pStone;
			m_pMobSpawnStone.m_vPos.x = 1.2f + (fAspect * m_bLineStoneCount);
            m_pMobSpawnStone.m_vPos.y = pStone.m_vPos.y;
            m_pMobSpawnStone.m_vPos.z = pStone.m_vPos.z;
            m_pMobSpawnStone.SetRect();
        }

        return pStone;
	}

	public void RemoveStone(byte bStoneNumber)
	{
		// This only drops the map entry; neighbour links and m_pLastStone still refer to the
		// removed tile.
		byte bKey = (byte)(bStoneNumber % m_bLineStoneCount);
        m_mapStone.Remove(bKey);
    }

	public ArrayList GetStoneList()
	{
        // Returns null, not an empty list, for an empty row.
        if (m_mapStone.Count == 0)
        {
            return null;
        }

        ArrayList pStoneList = new ArrayList();
        foreach (KeyValuePair<byte, Stone> pair in m_mapStone)
        {
            pStoneList.Add(pair.Value);
        }
        return pStoneList;
	}

    public ArrayList GetNextStoneList(Stone pStone, bool flagForward = true)
	{
		if (m_mapStone.Count == 0)
		{
			return null;
		}
		ArrayList pStoneList = new ArrayList();
        if (flagForward)
        {
            // Walks toward the last-added end along back links. The starting tile and the end
            // tile are included, and the monster spawn tile is appended last.
            while (pStone != null)
            {
                pStoneList.Add(pStone);
                pStone = pStone.m_pBackStone;
            }
            pStoneList.Add(m_pMobSpawnStone);
        }
        else
        {
		    // Walks front links while the current tile has one, so the column-0 tile is not added:
		    // starting from column 3, the result is 3, 2, 1. pStone must not be null here.
		    while (pStone.m_pFrontStone != null)
		    {
			    pStoneList.Add(pStone);
                pStone = pStone.m_pFrontStone;
            }
		}
        return pStoneList;
	}

    /// <summary>
    /// Detaches the object from the tile it records, then attaches it to pNewStone. A null
    /// pNewStone only detaches it.
    /// </summary>
    public void ChangePlayObject(BaseObject pPlayObject, Stone pNewStone)
    { 
        Stone pStone = pPlayObject.m_pStone;
        if (pStone != null)
        { 
            pStone.RemovePlayObject(pPlayObject);
        }
        if (pNewStone != null)
        { 
            pNewStone.AddPlayObject(pPlayObject);
        }
    }
}
