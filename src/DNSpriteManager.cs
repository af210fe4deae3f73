/*
 * Keeps a set of animations keyed by ref ID and tracks which one is current. Callers create or add
 * sprites, pick the current one with SetDNSprite, then call OnPlay each tick. A body-type manager
 * advances only the current sprite, and any other type advances all of them. Pause, resume and
 * interval changes go to every stored sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DNSpriteManager
{
	public byte m_bType; 

	public ushort m_wSpriteCount = 0;
	
	private Dictionary<ushort, DNSprite> m_mapData;
	
	// 현재 지정된 스프라이트
	public DNSprite m_pCurSprite = null;
	
	public DNSpriteManager()
	{
		m_mapData = new Dictionary<ushort, DNSprite>();
		m_wSpriteCount = 0;		
	}
	
	public void OnLoadData()
	{
	
	}
	
	// 현재 스프라이트의 애니메이션 끝내기 유무 체크
	public bool IsCurSpriteEnd()
	{
		if(m_pCurSprite == null) return true;
		return m_pCurSprite.m_flagEnd;			
	}
	
	// 지정된 스프라이트 세팅 (스프라이트 타임 조절이 필요한 경우 사용 fSpriteTime)
	public void SetDNSprite( ushort wRefID, float fSpriteTime = 1.0f )
	{
		// Choosing the sprite that is already current restarts it only when it does not loop. A
		// looping sprite keeps playing untouched, and fSpriteTime is ignored.
		if (m_pCurSprite != null && m_pCurSprite.m_wRefID == wRefID)
		{
			if (m_pCurSprite.m_flagLoop == false)
			{
				m_pCurSprite.OnFrameReset();
			}
			return;
		}
		
		DNSprite pSprite = GetDNSprite( wRefID );
		
		if(pSprite != null)
		{
			pSprite.OnFrameReset();
			pSprite.SetSpriteTime( fSpriteTime );
			m_pCurSprite = pSprite;
		}
		else
		{
			// An unknown ID leaves no current sprite, so IsCurSpriteEnd reports true.
			m_pCurSprite = null;
		}
	}
	
	public DNSprite GetDNSprite( ushort wRefID )
	{
		if(!m_mapData.ContainsKey(wRefID)) return null;
		return m_mapData[wRefID];
	}
	
	public DNSprite MakeSprite( GameObject pGameObject, ushort wRefID )
	{
		DNSprite pSprite = GetDNSprite( wRefID );
		// An existing entry is returned even if it was built for another game object.
		if(pSprite != null) return pSprite;
		
		pSprite = new DNSprite( pGameObject, wRefID );
		
		AddDNSprite( pSprite );
		
		return pSprite;
	}	
	
	public void AddDNSprite( DNSprite pDNSprite )
	{
		if(pDNSprite.m_wRefID == 0)
		{
			// ID 0 means auto-assign; the counter keeps the highest ID so far, so an auto ID
			// takes a free key.
			pDNSprite.m_wRefID = ++m_wSpriteCount;
		}
		else if(pDNSprite.m_wRefID > m_wSpriteCount)
		{
			// Tracking the highest explicit ID keeps later auto IDs above it: after ID 7 is added,
			// the next auto ID is 8.
			m_wSpriteCount = pDNSprite.m_wRefID;
		}
		
		// An entry that already uses the same ID is replaced.
		if(m_mapData.ContainsKey(pDNSprite.m_wRefID))
		{
			m_mapData.Remove(pDNSprite.m_wRefID);
		}
		
		m_mapData.Add(pDNSprite.m_wRefID, pDNSprite);
	}
	
	public DNSprite RemoveDNSprite( ushort wRefID )
	{
		DNSprite pSprite = GetDNSprite( wRefID );
		
		if(pSprite != null)
		{
			m_mapData.Remove(wRefID);
			// Clearing the current pointer stops OnPlay and IsCurSpriteEnd from using a removed
			// sprite.
			if(m_pCurSprite == pSprite) m_pCurSprite = null;
		}
		
		return pSprite;
	}
	
	public void RemoveAll()
	{
		m_mapData.Clear();	
		m_pCurSprite = null;
	}
	
	public int GetCount()
	{
		return m_mapData.Count;	
	}
	
	public ArrayList GetList()
	{
		int nCount = GetCount();
		ArrayList retList = new ArrayList();
		retList.Capacity = nCount;
		
		foreach (KeyValuePair<ushort, DNSprite> pParam in m_mapData)
		{
			retList.Add(pParam.Value);
		}		
		
		return retList;
	}
	
	public void OnPlay(float fDeltaTime)
	{
		if(m_bType == (byte)SPRITE_TYPE.BODY)
		{
			if(m_pCurSprite == null) return;
			m_pCurSprite.OnPlay(fDeltaTime);
		}
		else  // to allow zones to play multiple dnsprites simultaneously
		{
			foreach (KeyValuePair<ushort, DNSprite> pParam in m_mapData)
			{
				pParam.Value.OnPlay(fDeltaTime);
			}
		}
	}
	
	public void OnChangeSpriteTime(float fRatio = 1.0f)
	{
		foreach (KeyValuePair<ushort, DNSprite> pParam in m_mapData)
		{
			pParam.Value.OnChangeSpriteTime(fRatio);
		}		
	}
	
	public void OnPause()
	{
		foreach (KeyValuePair<ushort, DNSprite> pParam in m_mapData)
		{
			pParam.Value.OnPause();
		}		
	}
	
	public void OnResume()
	{
		foreach (KeyValuePair<ushort, DNSprite> pParam in m_mapData)
		{
			pParam.Value.OnResume();
		}		
	}
}
