/*
 * Animates one game object's renderer material frame by frame, either by swapping whole textures
 * from a list or by moving the UV offset and scale over one atlas texture. AddTextureManager sets
 * up the atlas mode, and AddTextureList or AddTexture set up the list mode. OnPlay is then called
 * each tick; it advances the frame through OnProcessFrame and draws it through OnApplyTexture.
 * These methods share the frame counter, the timers, the pause and end flags and the material.
 */
using UnityEngine;
using System.Collections;

public class DNSprite
{
	public ushort m_wRefID = 0;			// 이미지 ID
	
	public Material m_pMaterial = null;	// 스프라이트 머티리얼
	
	public Vector2 m_vUV = Vector2.zero;			// 스프라이트 UV 좌표
	public int m_nTotalFrame = 1;		// 스프라이트 프레임 수
	public float m_fSpriteTime = 1.0f;		// 스프라이트 타임값

	public bool m_flagLoop = true;			// 루프여부	

	public Texture2D m_pTexture = null;
	public ArrayList m_ListTexture = null;
	public bool m_flagTexture = false;		// 텍스쳐 리스트 이미지 타입
	public float m_fDisplayTime = 1.0f;

	public float m_fWidth = 0;			// 원래 이미지 넓이
	public float m_fHeight = 0;			// 원래 이미지 높이

	public Vector2[] m_vOffset = null;	// 스프라이트 UV 옵셋 위치

	public Rect m_RectDisplay = new Rect();	// 스프라이트 UV 위치

	public GameObject m_pGameObject = null;	// 실제 플레이어 게임 오브젝트

	public int m_nCurFrame = 0;			// 현재 프레임
	public float m_fTime = 0.0f;			// 마지막 시간체크 시간

	public string m_szCallFunction = null;	// 프레임 끝나면 호출되는 펑션명
	public GameObject m_pOwner = null;		// 호출하는 게임 오브젝트
	
	public bool m_flagEnd = false;
	public bool m_flagPause = false;

	public byte m_bType = 0;
	public float m_fCurDisplayTime = 0.0f;

	public TextureManager m_pTextureManager = null;
	
	public DNSprite( GameObject pGameObject, ushort wRefID = 0 )
	{
		// Without a renderer the constructor returns before any field is set, which leaves the
		// texture list null. The later checks only skip reading the original width and height.
		if( pGameObject.renderer == null ) return;
        if (pGameObject.name == "King Tyranno")
        {
            isTyrannoKing = true;
        }
		m_pGameObject = pGameObject;				// 실제 플레이어 게임 오브젝트
		m_pMaterial = m_pGameObject.renderer.material;
		m_ListTexture = new ArrayList();
		m_wRefID = wRefID;
		if( m_pMaterial == null ) return;
		if( m_pMaterial.mainTexture == null ) return;
		m_pTexture = (Texture2D) m_pMaterial.mainTexture;
		if( m_pTexture == null ) return;
		m_fWidth = m_pTexture.width;
		m_fHeight = m_pTexture.height;	
	}
    private bool isTyrannoKing = false;

	public void OnChangeSpriteTime(float fRatio = 1.0f)
	{
		// A full pass is aimed at half a second, with a floor of 0.05 s per frame: 4 frames give
		// 0.125 s, and 20 frames give 0.025, which is raised to 0.05. A ratio under 0.01 keeps the
		// unscaled value.
		m_fSpriteTime = 0.5f / m_nTotalFrame;
		if(m_fSpriteTime < 0.05f) m_fSpriteTime = 0.05f;
		if(fRatio < 0.01f) return;
		m_fSpriteTime = m_fSpriteTime * fRatio;
	}	
	
	// 스프라이트 매니저 텍스쳐의 UV좌표로 처리
	public bool AddTextureManager( SpriteTemplate pSpriteTemplate, int nTotalFrame = 0 )
	{
		
		string szSprite = pSpriteTemplate.GetTextureSpriteResource();
		if(szSprite == string.Empty) return false;
		
		TextureManager pTextureManager = pSpriteTemplate.m_pTextureManager;
		if(pTextureManager == null) return false;
		
		int nTotalWidth = (int)pTextureManager.m_TextureSize.x;
		int nTotalHeight = (int)pTextureManager.m_TextureSize.y;
		
		if(nTotalFrame != 0)
			m_nTotalFrame = nTotalFrame;
		else
			m_nTotalFrame = pTextureManager.GetTextureCount();
		
		Rect r = pTextureManager.m_pFirstTextureInfo.rect;
		int nPieceWidth = (int)r.width;
		int nPieceHeight = (int)r.height;
		if(nPieceWidth == 0 || nPieceHeight == 0) return false;
		
		// The atlas is treated as a grid of cells the size of its first entry: a 512x256 atlas
		// with 128x128 cells gives 4x2 cells and a UV scale of (0.25, 0.5).
		int nXCount = nTotalWidth / nPieceWidth;
		int nYCount = nTotalHeight / nPieceHeight;		
		
		m_vUV.x = 1F / (float)nXCount;
		m_vUV.y = 1F / (float)nYCount;
		
		m_vOffset = new Vector2[m_nTotalFrame];
		
		for(byte bFrame = 1; bFrame <= m_nTotalFrame; bFrame++)
		{
			// Frame names are the prefix, the frame number padded to two digits, and ".png", so
			// frame 3 is prefix+"03.png" and frame 12 is prefix+"12.png". Only the lower-left
			// corner of each cell is kept as its offset.
			string szFile = szSprite;
			if(bFrame < 10) szFile += "0";
			szFile += bFrame.ToString() + ".png";
			
			UIUVRect uvr = pTextureManager.GetUIUVRect(szFile);
			m_vOffset[bFrame - 1] = uvr.lowerLeftUV;
		}		
		
		SetUpFrame(pTextureManager.m_Texture);
		
		return true;
	}


	// 텍스쳐 리스트 이미지 연속적으로 법치기 처리
	public void SetUpFrame(Texture2D pTexture)
	{
		if(pTexture != null)
		{
			m_ListTexture.Add(pTexture);
			m_pTexture = pTexture;
		}
		
		m_fSpriteTime = 0.5f / m_nTotalFrame;
		if(m_fSpriteTime < 0.05f) m_fSpriteTime = 0.05f;
		
		m_nCurFrame = 0;		
		// Clearing the list flag makes OnApplyTexture use the UV offsets instead of the texture
		// list.
		m_flagTexture = false;
	}	

	
	public void AddTextureList( SpriteTemplate pSpriteTemplate )
	{
		ArrayList ListTexture = pSpriteTemplate.GetListTexure();
		
		for(int i = 0; i < ListTexture.Count; i++)
		{
			Texture2D pTempTexture = (Texture2D)ListTexture[i];
			AddTexture( pTempTexture );
		}

		// The interval comes from the template's texture count, while m_nTotalFrame counts every
		// texture held, including any added earlier.
		m_fSpriteTime = 0.5f / ListTexture.Count;
		if(m_fSpriteTime < 0.05f) m_fSpriteTime = 0.05f;
		
		m_flagTexture = true;
		
		m_bType = pSpriteTemplate.m_bType;
		m_fDisplayTime = pSpriteTemplate.m_fDisplayTime;
	}
	
	public float GetLifeTime()
	{
		return m_fSpriteTime * m_nTotalFrame;
	}

	public void AddTexture( Texture2D pTexture )
	{
		if(pTexture == null) return;
		m_ListTexture.Add(pTexture);
		m_nTotalFrame = m_ListTexture.Count;
		if(m_nTotalFrame == 1)
			m_pTexture = pTexture;
	}

	public void AddTexture( string szResource )
	{
		Texture2D pTexture = (Texture2D)Resources.Load(szResource, typeof(Texture2D) );
		if(pTexture != null)
			AddTexture(pTexture);
	}
	
	public void OnPlay( float fDeltaTime )
	{
		if(m_pMaterial == null) return;
		if(m_nTotalFrame == 1 || m_flagPause) return;
		
		m_fCurDisplayTime += fDeltaTime;
		
		m_fTime += fDeltaTime;
		// The timer is reset rather than reduced by the interval, so at most one frame advances
		// per call and any leftover time is dropped.
		if(m_fTime > m_fSpriteTime)
		{
			m_fTime = 0.0f;
			OnProcessFrame();
			OnApplyTexture();
		}
	}
	
	public void OnPause()
	{
		m_flagPause = true;
	}
	
	public void OnResume()
	{
		m_flagPause = false;
	}
	
	public void OnFrameReset()
	{
		m_fTime = 0.0f;
		m_nCurFrame = 0;
		m_fCurDisplayTime = 0.0f;
		m_flagPause = false;
		OnApplyTexture();
		m_flagEnd = false;		
	}
	
	public void OnChangeMaterial( Material pMaterial )
	{
		if(pMaterial == null) return;
		pMaterial.mainTexture = m_pMaterial.mainTexture;
		m_pMaterial = pMaterial;
	}
	
	public void OnApplyTexture()
	{
		if(m_pMaterial == null) return;
		
		if(m_flagTexture)
		{
			if(m_ListTexture.Count <= m_nCurFrame) return;
			
			m_pMaterial.mainTexture = (Texture2D)m_ListTexture[m_nCurFrame];
            // For ref ID 11 on the object whose name matched in the constructor, a sound effect
            // plays at frames 4 and 12.
            if(m_wRefID == 11 && isTyrannoKing == true) {
                if (m_nCurFrame == 4 || m_nCurFrame == 12)
                {
                    GlobalData.OnFXSoundPlay(201, m_pGameObject, 0.6f);
                }
            }
			return;
		}
		
		if(m_pMaterial.mainTexture != m_pTexture)
			m_pMaterial.mainTexture = m_pTexture;
		
		m_pMaterial.mainTextureOffset = m_vOffset[m_nCurFrame];
		m_pMaterial.mainTextureScale = m_vUV;	
	}
	
	public void OnProcessFrame()
	{
		m_nCurFrame++;
		if(m_nCurFrame >= m_nTotalFrame)
		{
			// The owner is messaged each time the counter passes the last frame, before the
			// loop-or-stop choice is made.
			if(m_pOwner != null)
			{
				m_pOwner.SendMessage(m_szCallFunction);
			}
			
			if(m_flagLoop == false)
			{
				// A positive type holds the counter one past the last frame and ends only after
				// the display time has passed. Otherwise the counter steps back to the last frame
				// and the sprite ends at once. Later ticks re-enter this branch, so the owner is
				// messaged again every interval.
				if(m_bType > 0)
				{
					m_nCurFrame = m_nTotalFrame;
					if(m_fDisplayTime < m_fCurDisplayTime) m_flagEnd = true;
				}
				else
				{
					m_nCurFrame -= 1;
					m_flagEnd = true;
				}
				
				return;
			}
			else
			{
				OnFrameReset();
			}
		}
	}
	
	public void SetSpriteTime( float fSpriteTime )
	{
		// Scales the current interval rather than a base value, so repeated calls compound: 0.125
		// scaled by 2 twice gives 0.5.
		m_fSpriteTime *= fSpriteTime;
	}
	
}
