/*
 * Fades a screen in or out by drawing a texture over a rectangle with a changing alpha. OnInit
 * picks the fade type and the starting alpha. OnFade is then called once per GUI pass with a
 * speed; it steps the alpha by speed times frame time, draws, and sets the end flag when the
 * target is reached, which IsEnd reports. Because it draws with GUI calls, OnFade belongs in
 * OnGUI.
 */
using UnityEngine;

public class FadeInOut
{
	public Texture2D m_pFadeTexture = null;	// 페이드 텍스쳐
	
	private float m_fFadeDir = 0.0f;			// 페이드 방향
	private float m_fAlpha = 0.0f;			// 페이드 알파값
	private FadeType m_bFadetype = FadeType.IN;
	
	public float m_fWidth = 0.0f;
	public float m_fHeight = 0.0f;
	
	public Rect m_Rect = new Rect();
	
	public bool m_flagFadeInOut = false;
	public bool m_flagEnd = false;

    public int m_nDrawDepth = -1000;
	
	// FadeInOiut 초기화
	public FadeInOut( Texture2D pTexture)
	{
		m_pFadeTexture = pTexture;
		m_fWidth = Screen.width;
		m_fHeight = Screen.height;
		m_Rect = SizeControl.GetWorldRect( 0.0f, 0.0f, m_fWidth, m_fHeight);		
	}

	// FadeInOiut 초기화
	public FadeInOut( Texture2D pTexture, float fWidth, float fHeight )
	{
		m_pFadeTexture = pTexture;
		m_fWidth = fWidth;
		m_fHeight = fHeight;
		m_Rect = SizeControl.GetWorldRect( 0.0f, 0.0f, m_fWidth, m_fHeight );		
	}
	
	public void SetSize(float fWidth, float fHeight)
	{
		m_fWidth = fWidth;
		m_fHeight = fHeight;
		m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, m_fWidth, m_fHeight);
	}
	
	public void OnInit(byte bFadeType)
	{
		m_bFadetype = (FadeType)bFadeType;
		m_flagEnd = false;
        GUI.depth = m_nDrawDepth;
		switch(m_bFadetype)
		{
			// 인
			case FadeType.IN:
				// A fade-in starts at 2.5 and counts down to zero, and a fade-out counts up from
				// zero to 2.0. At speed 1, a fade-in takes about 2.5 seconds.
				m_fFadeDir = -1.0f;
				m_fAlpha = 2.5f;
				break;
			// 아웃
			case FadeType.OUT:
				m_fFadeDir = 1.0f;
				m_fAlpha = 0.0f;
				break;
			// 인아웃
			case FadeType.INOUT:
				m_flagFadeInOut = true;
				m_fFadeDir = -1.0f;
				m_fAlpha = 2.5f;
				break;
			// 아웃인
			case FadeType.OUTIN:
				m_flagFadeInOut = true;
				m_fFadeDir = 1.0f;
				m_fAlpha = 0.0f;
				break;			
		}
	}
	
	public float OnFade( float fSpeed )
	{
		switch(m_bFadetype)
		{
			// 인
			case FadeType.IN:
				if(m_fAlpha <= 0.0f)
				{
					m_flagEnd = true;
					// Once the end is reached the method returns before drawing, so nothing is
					// drawn on this pass or on any later one.
					return m_fAlpha;
				}
				break;
			// 아웃
			case FadeType.OUT:
				if(m_fAlpha >= 2.0f)
				{
					m_flagEnd = true;
					return m_fAlpha;
				}				
				break;
			// 인아웃
			case FadeType.INOUT:
				// The two-way types turn around at a threshold. In-out turns upward near zero and
				// ends at 2.0. Out-in turns downward at 1.5 and ends near 0.01.
				if(!m_flagFadeInOut)
				{
					if(m_fAlpha >= 2.0f)
					{
						m_flagEnd = true;
						return m_fAlpha;
					}						
				}
				else if(m_fAlpha <= 0.01f)
				{
					m_fFadeDir = 1.0f;
					m_flagFadeInOut = false;
				}				
				break;
			// 아웃인
			case FadeType.OUTIN:
				if(!m_flagFadeInOut)
				{
					if(m_fAlpha <= 0.01f)
					{
						m_flagEnd = true;
						return m_fAlpha;
					}				
				}	
				else if(m_fAlpha >= 1.5f)
				{
					m_fFadeDir = -1.0f;
					m_flagFadeInOut = false;
				}				
				break;			
		}

		m_fAlpha = m_fAlpha + (m_fFadeDir * fSpeed * Time.deltaTime);
		GUI.skin = null;
		// Only alpha is changed, and GUI.color is given back after drawing.
		Color pColor = new Color(GUI.color.r, GUI.color.g, GUI.color.b, m_fAlpha);;
		Color pOldColor = GUI.color;
   		GUI.color = pColor;
        GUI.depth = m_nDrawDepth;
		GUI.DrawTexture(m_Rect, m_pFadeTexture);
		GUI.color = pOldColor;
		
		return m_fAlpha;
	}
	
	// 페이드 끝까지 갔으면 리턴
	public bool IsEnd()
	{
		return m_flagEnd;
	}
}
