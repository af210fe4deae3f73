/*
 * Keeps display strings in a nested table keyed by type byte, then sub-type byte, then string key.
 * The static constructor fills the table through LoadData before any member is used, and GetString
 * walks the same three levels. A miss at any level gives string.Empty instead of an exception. Two
 * GUI helpers also live here, one for scroll-list windowing and one for picking a style by level
 * gap; they do not touch the table.
 */
using UnityEngine;
using System.Collections.Generic;


// 문자열 데이터 관리
public class StringDataManager
{	
	public byte	m_bSubType;
	public Dictionary<string, string>	m_DataList;
	
	// 생성자
	public StringDataManager()
	{
		m_bSubType = 0;
		m_DataList = new Dictionary<string, string>();
	}
}

// 서브 타입 문자열 데이터 관리
public class StringSubTypeManager
{
	public byte	m_bType;
	public Dictionary<byte, StringDataManager>	m_DataList;
	
	// 생성자
	public StringSubTypeManager()
	{
		m_bType = 0;
		m_DataList = new Dictionary<byte, StringDataManager>();
	}
}

public static class StringManager
{
	/// <summary>
	/// Top level of the table, created by AddString on first use of a type and read by GetString.
	/// </summary>
	static Dictionary<byte, StringSubTypeManager> m_DataList = new Dictionary<byte, StringSubTypeManager>();
	
	// 문자열 타입
	public enum eStringType
	{
        DATA			= 0,
		UI_COMMON		= 1,
		UI				= 2,
		MSG				= 3,
		
		MAX,
	};
	
	// DATA용 서브 타입
	public enum eStringSubType_DATA
	{
		/// <summary>
		/// Each sub-type enum has only MAX = 0, so every entry added by LoadData is stored under
		/// sub-type 0.
		/// </summary>
		MAX				= 0,
	}	
	
	// UI_COMMON용 서브 타입
	public enum eStringSubType_UI_COMMON
	{
		MAX				= 0,
	};	

	// UI용 서브 타입
	public enum eStringSubType_UI
	{
        MAX				= 0,
	};

	// MSG용 서브 타입
	public enum eStringSubType_MSG
	{
		MAX				= 0,
	}; 		
	
	// 생성자
	static StringManager()
	{
		LoadData();
	}
	
	// Load
	public static void LoadData()
	{
		// All entries use type UI (2) and sub-type 0, so a caller must pass those same two bytes
		// to GetString.
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "SELECTMODE_BTN_SINGLEMODE", "SINGLE MODE" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "SELECTMODE_BTN_NETWORKMODE", "NETWORK MODE" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "SELECTMODE_BTN_OPTION", "OPTION" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "SELECTMODE_BTN_GAMEOVER", "GMAE OVER" );

		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "HELP_BTN_CLOSE", "닫기" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "HELP_BTN_NEXT", "다음" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "HELP_BTN_PREV", "이전" );

		AddString((byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "LOGIN_TXT_ID", "ID : ");
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "LOGIN_TXT_PASSWORD", "PWD : " );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "LOGIN_TXT_WARNING", "정액제, 무료 서비스가 아닐 경우\nCDMA 데이타 요금이 부가됩니다" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "LOGIN_BTN_CANCEL", "취소" );
		AddString( (byte)eStringType.UI, (byte)eStringSubType_UI.MAX, "LOGIN_BTN_LOGIN", "로그인" );
		
	}
	
	public static string GetString(byte bStringType, byte bStringSubType, string strIndex)
	{
		// Types of 4 or above (eStringType.MAX) are rejected before any lookup.
		if(bStringType >= (byte)eStringType.MAX)		return string.Empty;
		
		if(m_DataList.ContainsKey(bStringType) == false)	return string.Empty;
		StringSubTypeManager pSubType = m_DataList[bStringType];
		
		if(pSubType == null)	return string.Empty;
		
		if(pSubType.m_DataList.ContainsKey(bStringSubType) == false)	return string.Empty;
		StringDataManager pData = pSubType.m_DataList[bStringSubType];
		
		
		if(pData == null)	return string.Empty;
		
		if(pData.m_DataList.ContainsKey(strIndex) == false)	return string.Empty;
		
		return pData.m_DataList[strIndex];
	}
	
	static void AddString(byte bStringType, byte bStringSubType, string strIndex, string strData)
	{
		// The check mirrors the one in GetString, so a type that cannot be read back is never
		// stored.
		if(bStringType >= (byte)eStringType.MAX)	return;
		
		StringSubTypeManager pSubType = null;
		if(m_DataList.ContainsKey(bStringType) == false)
		{
			pSubType = new StringSubTypeManager();
			m_DataList.Add(bStringType, pSubType);
		}
				
		pSubType = m_DataList[bStringType];
		if(pSubType == null)	return;
		
		StringDataManager pData = null;
		if(pSubType.m_DataList.ContainsKey(bStringSubType) == false)
		{
			pData = new StringDataManager();
			pSubType.m_DataList.Add(bStringSubType, pData);
		}
		pData = pSubType.m_DataList[bStringSubType];
		if(pData == null)	return;
		
		// The first value added for a key wins, and later duplicates are dropped silently.
		if(pData.m_DataList.ContainsKey(strIndex) == false)
		{
			pData.m_DataList.Add(strIndex, strData);
		}		
	}
	
	public static float OptimizeScrollList(ref float fHeight, ref Vector2 v2ScrollPos, int nListCount, out int nStartList, out int nEndList, int nViewCount = 7)
	{			
		// Casting to int truncates toward zero: with fHeight 30 and scroll y 95, nStart is 3,
		// nEndList is 3 + 7 = 10 (capped at nListCount), and the return value is 90.
		int nStart = (int)(v2ScrollPos.y / fHeight );
		
		nStartList = nStart;
		
		// Only nStartList is clamped: with scroll y -40 and fHeight 30, nStart is -1, so nEndList
		// becomes 6 and the return value is -30.
		if( nStartList < 0 )	nStartList = 0;
		
		nEndList = ( nStart * 1 ) + nViewCount;
		if( nEndList > nListCount )	nEndList = nListCount;
		
		return (fHeight*nStart);		
	}

	//레벨차에 따른 포지션.
	public static void getPositionLevel(ref string szName, int nLevelGap, ref float fPlusX, out GUIStyle refStyle )
	{
		GUIContent refGUIContent = new GUIContent( szName );

		// The name is measured in the "Text20" style, and a 5-pixel gap is added only when the
		// width is non-zero.
		fPlusX = (GlobalData.GetGUIStyle("Text20").CalcSize(refGUIContent)).x;

		if( fPlusX != 0 )
			fPlusX += 5;

		// The gap picks the style: -2 or less, -1, 0, 1, and 2 or more each map to their own
		// style.
		if( nLevelGap <= -2 )
		{
			refStyle = GlobalData.GetGUIStyle( "Text28" );
		}
		else if( nLevelGap <= -1 )
		{
			refStyle = GlobalData.GetGUIStyle("Text34");
		}
		else if( nLevelGap == 0 )
		{
			refStyle = GlobalData.GetGUIStyle("Text22");
		}
		else if( nLevelGap <= 1 )
		{
			refStyle = GlobalData.GetGUIStyle("Text44");
		}
		else if( nLevelGap >= 2 )
		{
			refStyle = GlobalData.GetGUIStyle("Text45");
		}
		else
		{
			refStyle = GlobalData.GetGUIStyle( "Text28" );
		}
	}
}
