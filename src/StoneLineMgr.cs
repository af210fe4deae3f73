/*
 * Owns every row, keyed by row number, finds tiles by their global stone number, and tracks the
 * single selected tile. Rows are linked to each other as they are added. A stone number is split
 * into a row (the number divided by m_bLineStoneCount) and a column (the number modulo it).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoneLineMgr 
{
    // ////////////////////////////////////////////////////////////////////////////////
    // public
    public Dictionary<byte, StoneLine>      m_mapStoneLine;
    public Rect                             m_RectScreen;
    public Rect                             m_RectWorld;

    /// <summary>
    /// SelectStone sets this together with m_pCurStone, and ResetSelectStone clears both.
    /// </summary>
    public StoneLine                        m_pCurStoneLine;
    public Stone                            m_pCurStone;
    public Material                         m_pSelectMaterial;
    /// <summary>
    /// This must equal the rows' own m_bLineStoneCount, or GetStone and SelectStone pick the wrong
    /// row.
    /// </summary>
    public byte                             m_bLineStoneCount = 10;          

	// ////////////////////////////////////////////////////////////////////////////
	// establish
	public StoneLineMgr()
	{
		m_mapStoneLine = new Dictionary<byte, StoneLine>();
	}

	// ////////////////////////////////////////////////////////////////////////////////
	// public
    public StoneLine GetStoneLine(byte bStoneLine)
	{
		if (!m_mapStoneLine.ContainsKey(bStoneLine))
        {
            return null;
        }
		return m_mapStoneLine[bStoneLine];
	}

	/// <summary>
	/// Returns the existing row for a known number. A new row is linked only to the row below it,
	/// through its down link and that row's up link. Rows must therefore be added in ascending
	/// order: adding 2 and then 1 leaves row 2 with no down link.
	/// </summary>
	public StoneLine AddStoneLine(byte bStoneLine)
	{
        if (m_mapStoneLine.ContainsKey(bStoneLine))
        {
            return m_mapStoneLine[bStoneLine];
        }
        StoneLine pNewStoneLine = new StoneLine(bStoneLine);
		m_mapStoneLine.Add(bStoneLine, pNewStoneLine);
		if (bStoneLine > 0)
		{
			StoneLine pPrevStoneLine = GetStoneLine((byte)(bStoneLine-1));
			if (pPrevStoneLine != null)
			{
				pNewStoneLine.SetDownStoneLine(pPrevStoneLine);
				pPrevStoneLine.SetUpStoneLine(pNewStoneLine);
			}
		}
		return pNewStoneLine;
    }

	public void RemoveStoneLine(byte bStoneLine)
	{
		// Neighbouring rows keep their links to the removed row.
		m_mapStoneLine.Remove(bStoneLine);
    }

    public Stone GetStone(byte bStoneNumber)
	{
        // Stone 37 gives row 3, and that row then resolves column 7.
        byte bKey = (byte)(bStoneNumber / m_bLineStoneCount);
        StoneLine pStoneLine = GetStoneLine(bKey);
        if (pStoneLine == null)
        {
            return null;
        }
        return pStoneLine.GetStone(bStoneNumber);
    }

    /// <summary>
    /// Reselecting the current tile is a no-op. An unknown number in an existing row keeps the old
    /// selection, which is returned; a number whose row does not exist gives null (no tile there).
    /// </summary>
    public Stone SelectStone(byte bStoneNumber)
	{
        if (m_pCurStone != null)
        {
            if (m_pCurStone.m_bStoneNumber == bStoneNumber)
            { 
                return m_pCurStone;
            }
        }

        byte bKey = (byte)(bStoneNumber / m_bLineStoneCount);
        StoneLine pStoneLine = GetStoneLine(bKey);
        if (pStoneLine == null)
        {
            return null;
        }

        Stone pStone = pStoneLine.GetStone(bStoneNumber);
        if (pStone != null)
        {            
            if (m_pCurStone != null)
            {                
                // Only the old highlight is removed; this method does not apply a highlight to the
                // new tile.
                m_pCurStone.OnUnSelectStone();
            }
            m_pCurStoneLine = pStoneLine;
            m_pCurStone = pStone;
        }
        return m_pCurStone;
    }

    public void ResetSelectStone()
    {
        // Forgets the selection without calling OnUnSelectStone, so any highlight on the old tile
        // stays.
        m_pCurStone = null;
        m_pCurStoneLine = null;
    }

	/// <summary>
	/// Flattens all rows into one new list, skipping null rows and the null that GetStoneList
	/// returns for empty rows. Spawn tiles are not included.
	/// </summary>
	public ArrayList GetStoneList()
	{
        ArrayList pStoneList = new ArrayList();
        foreach (KeyValuePair<byte, StoneLine> pair in m_mapStoneLine)
        {
            StoneLine pTmpStoneLine = pair.Value;
            if (pTmpStoneLine != null)
            {
                ArrayList pTmpStoneList = pTmpStoneLine.GetStoneList();
                if (pTmpStoneList != null && pTmpStoneList.Count > 0)
                {
                    for (int i = 0; i < pTmpStoneList.Count; i++)
                    {
                        pStoneList.Add(pTmpStoneList[i]);
                    }
                }
            }
        }
        return pStoneList;
	}

	public ArrayList GetStoneLineList()
	{
        ArrayList pStoneLineList = new ArrayList();
        foreach (KeyValuePair<byte, StoneLine> pair in m_mapStoneLine)
        {
            StoneLine pTmpStoneLine = pair.Value;
            if (pTmpStoneLine != null)
            {
                pStoneLineList.Add(pTmpStoneLine);
            }
        }
        return pStoneLineList;
	}

    public byte GetStoneLineCount()
    {
        return (byte)m_mapStoneLine.Count;
    }
}
