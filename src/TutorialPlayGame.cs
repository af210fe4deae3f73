/*
 * Runs an in-game tutorial that types out scripted lines one character at a time. It also steers
 * an animated pointer (two arrows and two side brackets) toward parts of the screen. Start loads
 * templates and textures, builds a portrait, a speech bubble and the pointer under one root
 * object, then selects script 1. FixedUpdate feeds the current line to StringControl and animates
 * the pointer, while Update turns taps inside fixed screen rectangles into script advances on the
 * lines that wait for input. The NextString methods move m_nLine forward, reposition the pointer
 * through PushPos and shift the root's z by 10. EndTutorial reports to m_pPlayGameUI and destroys
 * the root.
 */
using UnityEngine;

public class TutorialPlayGame : MonoBehaviour
{
	public	PlayGameUI			m_pPlayGameUI;
	public	UITemplate			m_UIBG;
	TextureManager				m_pTextureMgr;
	/// <summary>
	/// Filled by OnTutorialTextureLoad: slot 0 is the portrait, 1 the bubble, 4 and 5 the down and
	/// up arrows, 6 and 7 the left and right brackets; PushPos depends on these indices.
	/// </summary>
	Texture[]					m_pTexTuto;

	GameObject					m_pSelector;
	/// <summary>
	/// Left and right brackets; m_vSelect holds the positions AniSelector moves and writes back
	/// each step.
	/// </summary>
	GameObject[]				m_pSelect;
	Vector3[]					m_vSelect;
	/// <summary>
	/// Index 0 is the down arrow and index 1 the up arrow, matching the texture slots PushPos
	/// assigns them.
	/// </summary>
	GameObject[]				m_pArrow;
	Vector3[]					m_vArrow;
	/// <summary>
	/// Despite the name, a timer that decides when AniSelector reverses direction.
	/// </summary>
	float						m_fWidth;

	public	GameObject			m_pTutorialObject;
	GameObject					m_pTextObject;
	/// <summary>
	/// Active script, indexed by m_nLine; empty entries act as pauses or as steps that wait for a
	/// tap.
	/// </summary>
	string[]					m_szTXT;
	char[]						m_szText;
	/// <summary>
	/// Must stay below m_szTXT.Length, because FixedUpdate indexes the script with it every step.
	/// </summary>
	int							m_nLine;
	/// <summary>
	/// True from a successful InitTutorialUI until EndTutorial; it stops FixedUpdate from touching
	/// objects after the root is destroyed.
	/// </summary>
	bool						m_flagReady;

	/// <summary>
	/// Number of characters of the current line shown so far.
	/// </summary>
	int							m_nCount;
	/// <summary>
	/// Typing clock, reset on each line change; once a line is fully shown it also measures how
	/// long the line has stayed on screen.
	/// </summary>
	float						m_fCount;
	float						m_fTime;
	Vector3						m_vText;
	/// <summary>
	/// 0 disables Update, 1 selects the play-game script and 2 the worker script.
	/// </summary>
	byte						m_bType;

	//PlayGame
	Rect						m_RectSlot;
	Rect						m_RectStone;
	Rect						m_RectBackHome;

	//Worker
	Rect						m_RectMagic;
	/// <summary>
	/// Direction sign for the pointer animation, flipped between +1 and -1.
	/// </summary>
	int							m_nNumber = 1;

	//All
	float						m_fDelayAction;

	/// <summary>
	/// Must run before InitTutorialUI, which applies slots 0, 1 and 4 to 7 to the objects it
	/// builds.
	/// </summary>
	void		OnTutorialTextureLoad( )
	{
		m_pTextureMgr = new TextureManager( "UI/Scene/Tutorial" );
		m_pTexTuto = new Texture2D[8];
		m_pTexTuto[0] = m_pTextureMgr.GetTexture2D( "ui_icon_tutorial_shaman.png" );
		m_pTexTuto[1] = m_pTextureMgr.GetTexture2D( "ui_bg_tutorial_bubble_01.png" );
		m_pTexTuto[2] = m_pTextureMgr.GetTexture2D( "ui_btn_tutorial_skip_nor.png" );
		m_pTexTuto[3] = m_pTextureMgr.GetTexture2D( "ui_btn_tutorial_skip_on.png" );
		m_pTexTuto[4] = m_pTextureMgr.GetTexture2D( "ui_icon_arr_down.png" );
		m_pTexTuto[5] = m_pTextureMgr.GetTexture2D( "ui_icon_fingerpoint.png" );
		m_pTexTuto[6] = m_pTextureMgr.GetTexture2D( "ui_icon_tutorial_sel_l.png" );
		m_pTexTuto[7] = m_pTextureMgr.GetTexture2D( "ui_icon_tutorial_sel_r.png" );
		m_pTextureMgr.UnloadUnusedAssets( );
	}

	void		InitTutorialUI( )
	{
		// If template 5 is missing, the method returns before anything is built and m_flagReady
		// stays false, so FixedUpdate never animates.
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate( 5 );
		if ( m_UIBG == null )
			return;
		m_UIBG.OnLoadResource( );

		m_pTutorialObject = new GameObject("Tutorial");

		GameObject Shaman = (GameObject)Instantiate( m_UIBG.GetGameObject(0) );
		SizeControl.initObj( Shaman, 448.0f, 512.0f, 2.1f, 512.0f, 512.0f );
		Shaman.name = "Shaman";
		Shaman.layer = 20;
        Shaman.transform.parent = m_pTutorialObject.transform;
		GlobalData.ChangeTexture(Shaman, m_pTexTuto[0], 0);

		GameObject Massage = (GameObject)Instantiate( m_UIBG.GetGameObject(0) );
		SizeControl.initObj( Massage, 180.0f, 427.0f, 2.0f, 512.0f, 256.0f );
		Massage.name = "Massage";
		Massage.layer = 20;
        Massage.transform.parent = m_pTutorialObject.transform;
		GlobalData.ChangeTexture( Massage, m_pTexTuto[1], 0 );

		//NowSelect Unit
		m_pSelector = new GameObject( "Select" );
		Vector3 pos = new Vector3( -300.0f, -300.0f, 2.0f );
		m_pSelector.transform.position = pos;
		m_pSelector.transform.parent = m_pTutorialObject.transform;

		// Bracket spacing: with width 100 and 32-unit brackets, the left one is set at x-82 and
		// the right one at x+50.
		float width = 100.0f;
		//ArrDown
		GameObject ArrDown = (GameObject)Instantiate( m_UIBG.GetGameObject(0) );
		SizeControl.initObj( ArrDown, pos.x-64.0f, pos.y+100.0f, pos.z, 128.0f, 128.0f );
		GlobalData.ChangeTexture( ArrDown, m_pTexTuto[4], 0 );
		ArrDown.transform.parent = m_pSelector.transform;
		ArrDown.name = "ArrDown";

		//ArrUp
		GameObject ArrUp = (GameObject)Instantiate( m_UIBG.GetGameObject(0) );
		SizeControl.initObj( ArrUp, pos.x-64.0f, pos.y-100.0f, pos.z, 128.0f, 128.0f  );
		GlobalData.ChangeTexture( ArrUp, m_pTexTuto[5], 0 );
		ArrUp.transform.parent = m_pSelector.transform;
		ArrUp.name = "ArrUp";

		//Left
		GameObject Left = (GameObject)Instantiate( m_UIBG.GetGameObject(0) );
		SizeControl.initObj( Left, pos.x - width/2.0f - 32.0f, pos.y, pos.z, 32.0f, 128.0f  );
		GlobalData.ChangeTexture( Left, m_pTexTuto[6], 0 );
		Left.transform.parent = m_pSelector.transform;
		Left.name = "Left";

		//Right
		GameObject Right = (GameObject)Instantiate( m_UIBG.GetGameObject(0) );
		SizeControl.initObj( Right, pos.x + width/2.0f, pos.y, pos.z, 32.0f, 128.0f );
		GlobalData.ChangeTexture( Right, m_pTexTuto[7], 0 );
		Right.transform.parent = m_pSelector.transform;
		Right.name = "Right";

		m_pSelect = new GameObject[2];
		m_pSelect[0] = Left;
		m_pSelect[1] = Right;
		m_vSelect = new Vector3[2];
		// Caches starting positions; AniSelector changes these copies rather than reading the
		// transforms.
		m_vSelect[0] = m_pSelect[0].transform.position;
		m_vSelect[1] = m_pSelect[1].transform.position;

		m_pArrow = new GameObject[2];
		m_pArrow[0] = ArrDown;
		m_pArrow[1] = ArrUp;
		m_vArrow = new Vector3[2];
		m_vArrow[0] = m_pArrow[0].transform.position;
		m_vArrow[1] = m_pArrow[1].transform.position;

		m_nNumber			= 1;
		m_fWidth			= 0;
		m_flagReady			= true;
	}

	/// <summary>
	/// Moves the brackets toward or apart from each other along x, and the arrows in opposite
	/// senses along y. The timer rises twice per call, so with a 0.02 step it grows 0.04 per call
	/// and flips after the 11th call, when it reaches 0.42. Each piece therefore moves about 0.2
	/// units before reversing, and a flip can fall between the bracket half and the arrow half of
	/// one call.
	/// </summary>
	void		AniSelector( float fDelta )
	{
		m_fWidth			+= fDelta;
		m_vSelect[0].x		+= fDelta * m_nNumber;
		m_pSelect[0].transform.position = m_vSelect[0];
		m_vSelect[1].x		+= fDelta * m_nNumber * -1.0f;
		m_pSelect[1].transform.position = m_vSelect[1];

		if ( m_fWidth > 0.4f )
		{
			m_fWidth = 0;
			m_nNumber *= -1;
		}

		m_fWidth			+= fDelta;
		m_vArrow[0].y		+= fDelta * m_nNumber * -1.0f;
		m_pArrow[0].transform.position = m_vArrow[0];
		m_vArrow[1].y		+= fDelta * m_nNumber;
		m_pArrow[1].transform.position = m_vArrow[1];

		if ( m_fWidth > 0.4f )
		{
			m_fWidth = 0;
			m_nNumber *= -1;
		}
	}

	/// <summary>
	/// Only computes target positions into m_vArrow and m_vSelect; the transforms follow on the
	/// next AniSelector call. For example, vPos (220,600) with width 140 puts the brackets at x 150
	/// and 290, the down arrow at y+100 and the up arrow at (+60,-70). bType then chooses which
	/// pieces get textures, and the rest get g_TexNone. Values above 6 keep the current textures.
	/// </summary>
	void		PushPos( Vector3 vPos, float fWidth, byte bType = 6 )
	{
		//포지션 설정
		m_vArrow[0]			= SizeControl.GetWorldPostion( vPos.x, vPos.y+100.0f, 2.0f );
		m_vArrow[1]			= SizeControl.GetWorldPostion( vPos.x+60.0f, vPos.y-70.0f, 2.0f );
		m_vSelect[0]		= SizeControl.GetWorldPostion( vPos.x - fWidth/2.0f, vPos.y, 2.0f );
		m_vSelect[1]		= SizeControl.GetWorldPostion( vPos.x + fWidth/2.0f, vPos.y, 2.0f );

		switch( bType )
		{
		case 0:		//Hide All
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[1], GlobalData.g_TexNone, 0 );
			break;
		case 1:		//ArrowDown
			GlobalData.ChangeTexture( m_pArrow[0], m_pTexTuto[4], 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[1], GlobalData.g_TexNone, 0 );
			break;
		case 2:		//ArrowUp
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], m_pTexTuto[5], 0 );
			GlobalData.ChangeTexture( m_pSelect[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[1], GlobalData.g_TexNone, 0 );
			break;
		case 3:		//Selector
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		case 4:		//ArrowDown + Selector
			GlobalData.ChangeTexture( m_pArrow[0], m_pTexTuto[4], 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		case 5:		//ArrowUp + Selector
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], m_pTexTuto[5], 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		case 6:		//Show All
			GlobalData.ChangeTexture( m_pArrow[0], m_pTexTuto[4], 0 );
			GlobalData.ChangeTexture( m_pArrow[1], m_pTexTuto[5], 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		}
	}

	//String Control
	void		StringControl( string szText, float fDelta )
	{
		m_fCount += fDelta * 2f;

		if ( m_fCount > m_fTime )
		{
			//TextControl
			if ( szText.Length > m_nCount )
			{//String Output
				m_nCount ++;
				m_fCount -= m_fTime;
				// Rebuilds the visible prefix from the first m_nCount characters of the line.
				m_szText = new char[m_nCount];
				szText.CopyTo( 0, m_szText, 0, m_nCount );
				string szTemp = new string( m_szText );
				GlobalData.ShowText( szTemp, m_vText, m_pTextObject );
			}
			else if ( m_fCount > 4.0f )
			{//End Line
				switch ( m_bType )
				{
				case 1:		//Playgame
					if ( m_nLine != 10 && m_nLine != 12 && m_nLine != 15 && m_nLine != 17 && m_nLine != 21 )
						PlayGameNextString();
					if ( m_fCount > 8.0f && m_nLine == 19 )
					{//추가 가이드
						m_nLine --;
						PlayGameNextString();
					}
					break;
				case 2:		//Worker
					if ( m_nLine != 2 && m_nLine != 4 )
						WorkerNextString();
					break;
				}
			}
			// Empty script lines clear the on-screen text instead of typing.
			if ( szText.Length == 0 )
				GlobalData.ShowText( string.Empty, m_vText, m_pTextObject );
		}
	}

	/// <summary>
	/// Advances the play-game script one line without any tap or rectangle check.
	/// </summary>
	public void OnNextString( )
	{
		PlayGameNextString( );
	}

//=====================================================[SYSTEM PlayGame String]

	void		PlayGameInitRect( )
	{
		m_RectSlot = SizeControl.GetWorldRect( 15.0f, 564.0f, 105.0f, 80.0f );
		m_RectStone = SizeControl.GetWorldRect( 500.0f, 220.0f, 80.0f, 80.0f );
		m_RectBackHome = SizeControl.GetWorldRect( 620.0f, 566.0f, 64.0f, 64.0f );
	}

	/// <summary>
	/// Resets the typing state and steps to the next line, then applies that line's pointer and
	/// depth changes. The root's z rises by 10 on each line that waits for a tap (10, 12, 15, 17
	/// and 21) and falls by 10 on a later line (11, 14, 16, 19 and 23). Keep these pairs balanced
	/// when editing the script.
	/// </summary>
	void		PlayGameNextString( )
	{
		m_szText				= new char[255];
		m_nCount				= 0;
		m_fCount				= 0;

		m_nLine ++;
		if ( m_szTXT.Length <= m_nLine )
			m_nLine --;

		switch( m_nLine )
		{
		case 2:	//슬롯 가이드
			Vector3 vTemp = new Vector3(220, 600, 2);
			PushPos( vTemp, 140.0f, 5 );
			break;
		case 4:	//미네랄 + 마나
			vTemp = new Vector3(380, 600, 2);
			PushPos( vTemp, 120.0f, 5 );
			break;
		case 7:	//라이프 가이드
			vTemp = new Vector3(525, 600, 2);
			PushPos( vTemp, 165, 5 );
			break;
		case 8:	//슬롯 선택 가이드
			vTemp = new Vector3(220, 600, 2);
			PushPos(vTemp, 140, 0 );
			break;
		case 10:	//슬롯 선택 설명
			Vector3 vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(64, 596, 2);
			PushPos( vTemp, 100, 5 );
			break;
		case 11:	//슬롯 선택 해지
			vPos = m_pTutorialObject.transform.position;
			vPos.z -= 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(60, 600, 2);
			PushPos( vTemp, 100, 0 );
			break;
		case 12:	//돌 놓으라는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(540, 260, 2);
			PushPos( vTemp, 80, 5 );
			break;
		case 14:	//돌 놓았다는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z -= 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(60, 600, 2);
			PushPos( vTemp, 100, 0 );
			break;
		case 15:	//삭제하라는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(652, 598, 2);
			PushPos( vTemp, 70, 5 );
			break;
		case 16:	//삭제하라는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z -= 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(640, 260, 2);
			PushPos( vTemp, 80, 0 );
			break;
		case 17:	//놓으라는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(540, 260, 2);
			PushPos( vTemp, 80, 5 );
			break;
		case 19:	//놓았다는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z -= 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(640, 260, 2);
			PushPos( vTemp, 80, 0 );
			break;
		case 21:	//돌진한라는 설명
			MobTemplate pMob	= GlobalData.g_TemplateMgr.m_MobTemplateMgr.GetMobTemplate( 121 );
			m_pPlayGameUI.m_pMapObject.OnCreateMobObject( pMob );
			vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			break;
		case 23:	//적을 잡았다는 설명
			vPos = m_pTutorialObject.transform.position;
			vPos.z -= 10;
			m_pTutorialObject.transform.position = vPos;
			break;
		case 24:	//튜토리얼 종료
			EndTutorial( );
			break;
		}
	}

	void		PlayGameInitText( )
	{
		m_nLine = 0;
		// The size of 25 must cover every case in PlayGameNextString, because the clamp relies on
		// the array length.
		m_szTXT = new string[25];
		m_szTXT[0]	= "Now, I shall tell ya about what you can see on the screen!";
		m_szTXT[1]	= string.Empty;
		m_szTXT[2]	= "Here, You can see how many mushrooms you have... hmkay?";
		m_szTXT[3]	= "You have to spend them to summon fellows and familiars of Cocopocuses.";
		m_szTXT[4]	= "You see the hearts? This shows how many lives you have left.";
		m_szTXT[5]	= "Each dino breaks into your land, You will loose a heart.";
		m_szTXT[6]	= "If you loose all of them, hmkay? The stage will be over.";
		m_szTXT[7]	= "This is minimap. That's it. ";
		m_szTXT[8]	= "Now, you will choose a unit and place it on the field.";
		m_szTXT[9]	= "Choose a unit from the column!";
		m_szTXT[10]	= string.Empty;
		m_szTXT[11]	= "Now, place it on the field.";
		m_szTXT[12]	= string.Empty;
		m_szTXT[13]	= string.Empty;
		m_szTXT[14]	= "And you can remove your unit. Tap this button.";
		m_szTXT[15]	= string.Empty;
		m_szTXT[16]	= "Select your unit then it will be removed";
		m_szTXT[17]	= string.Empty;
		m_szTXT[18]	= string.Empty;
		m_szTXT[19]	= "Good! Now you are ready for the combat! Oh, sometimes you can see boars on the field.";
		m_szTXT[20]	= "Hunt them by flicking them away, and you'll get bonus.";
		m_szTXT[21]	= string.Empty;
		m_szTXT[22]	= string.Empty;
		m_szTXT[23]	= "Well done! What a fine Coco you are! Now, Go and fight the dinos for your tribe!";
		m_szTXT[24] = string.Empty;

		m_szText				= new char[255];
		for ( int i = 0; i < m_szTXT.Length; i ++ )
			m_szTXT[i] = GlobalData.FormatString( m_szTXT[i], 22 );
	}

//=====================================================[SYSTEM WORKER STRING]

	void		WorkerInitRect( )
	{
		m_RectMagic = SizeControl.GetWorldRect( new Rect( 700.0f, 570.0f, 60.0f, 60.0f ) );
		m_RectStone = SizeControl.GetWorldRect( new Rect( 600.0f, 220.0f, 80.0f, 80.0f ) );
	}

	void		WorkerNextString( )
	{
		m_szText				= new char[255];
		m_nCount				= 0;
		m_fCount				= 0;

		m_nLine ++;
		if ( m_szTXT.Length <= m_nLine )
			m_nLine --;

		switch( m_nLine )
		{
		case 2:	//마법선택 설명
			Vector3 vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			Vector3 vTemp = new Vector3(730, 600, 2);
			PushPos( vTemp, 60, 5 );
			break;
		case 3:	//마법 실행
			vPos = m_pTutorialObject.transform.position;
			vPos.z -= 10;
			m_pTutorialObject.transform.position = vPos;
			break;
		case 4:	//돌을 타워위에 놓아라는
			vPos = m_pTutorialObject.transform.position;
			vPos.z += 10;
			m_pTutorialObject.transform.position = vPos;
			vTemp = new Vector3(640, 280, 2);
			PushPos( vTemp, 80, 4 );
			break;
		case 5:	//튜토리얼 이동
			EndTutorial( );
			break;
		}
	}

	void		WorkerInitText( )
	{
		m_nLine = 0;
		m_szTXT = new string[6];
		m_szTXT[0]	= "We can use magic";
		m_szTXT[1]	= "Select Magic";
		m_szTXT[2]	= string.Empty;
		m_szTXT[3]	= "And~ Pika~!!";
		m_szTXT[4]	= string.Empty;
		m_szTXT[5]	= string.Empty;
	}

//=====================================================[SYSTEM STRING]

	public void		SetTutorial( byte bType )
	{
		m_bType = bType;
		switch( bType )
		{
		case 1:
			PlayGameInitRect( );
			PlayGameInitText( );
			break;
		case 2:
			WorkerInitRect( );
			WorkerInitText( );
			break;
		}
	}

	/// <summary>
	/// Clears the text and notifies the UI with the tutorial type. It then destroys the root,
	/// taking the text object and pointer pieces with it, and lowers m_flagReady so FixedUpdate
	/// stops.
	/// </summary>
	void		EndTutorial( )
	{
		Vector3 vPos = m_pTutorialObject.transform.position;
		vPos.z += 10;
		m_pTutorialObject.transform.position = vPos;
		GlobalData.ShowText( string.Empty, m_vText, m_pTextObject );
		m_pPlayGameUI.EndTutorial( m_bType );

		Destroy( m_pTutorialObject );
		m_flagReady = false;
	}

//=====================================================[SYSTEM]

	void Start() 
	{
		// Global templates must be loaded before InitTutorialUI asks for UI template 5.
		GlobalData.OnLoadDataObjectTemplate( );
		GlobalData.OnLoadUITemplateMgr( );

		OnTutorialTextureLoad( );
		InitTutorialUI( );

		m_szText = new char[255];
		m_vText = new Vector3( 220.0f, 380.0f, 1.0f );
		m_pTextObject = new GameObject( "Description" );
		m_pTextObject.transform.parent = m_pTutorialObject.transform;
		// Base seconds per character; StringControl doubles the clock, so each character takes
		// about 0.035 s.
		m_fTime = 0.07f;

		// Starts the play-game script; the worker script runs only if SetTutorial(2) is called.
		SetTutorial( 1 );
	}
	
	void Update() 
	{
		if ( m_bType == 0 )
			return;
		
		m_fDelayAction += Time.deltaTime;

		switch( m_bType )
		{
		case 1:		//PlayGame
			// GetKey stays true while the button is held, so the 0.5-second gate allows at most
			// one action per half second. Because the delay keeps growing while the player is
			// idle, the first tap after a pause always passes.
			if ( Input.GetKey( KeyCode.Mouse0 ) )
			{
				if ( m_fDelayAction < 0.5f )
					return;
				m_fDelayAction = 0;

				Vector3 vMouse = Input.mousePosition;
				// Sets z to 5 before the position is handed to the play-game UI.
				vMouse.z = 5;

				// The checks run one after another, but each advance moves m_nLine off the values
				// the later checks test, so one tap advances at most one line.
				if ( m_RectSlot.Contains( vMouse ) && m_nLine == 10 )
				{//Slot Select
					PlayGameNextString( );
					SlotItem pSlot = m_pPlayGameUI.m_pSlotItemMgr.OnSelectSlotItem( vMouse );
					m_pPlayGameUI.OnSelectSlot( pSlot );
				}
				if ( m_RectStone.Contains( vMouse ) )
				{//Put Town
					if ( m_nLine == 12 || m_nLine == 17 )
					{
						PlayGameNextString( );
						m_pPlayGameUI.GetPickWorldPosition( vMouse );
					}
				}
				if ( m_RectBackHome.Contains( vMouse ) && m_nLine == 15 )
				{//Cancel Town
					PlayGameNextString( );
					m_pPlayGameUI.SelectTopUI( vMouse );
				}

				if ( m_nLine == 21 )
				{//Test Boar
					m_pPlayGameUI.GetPickWorldPosition( vMouse );
				}
			}
			break;
		case 2:		//First Start Worker
			if ( Input.GetKey( KeyCode.Mouse0 ) )
			{
				if ( m_fDelayAction < 0.5f )
					return;
				m_fDelayAction = 0;

				Vector3 vMouse = Input.mousePosition;
				vMouse.z = 5;

				if ( m_RectMagic.Contains( vMouse ) && m_nLine == 2 )
				{
					WorkerNextString( );
					m_pPlayGameUI.SelectTopUI( vMouse );
				}
				if ( m_RectStone.Contains( vMouse ) && m_nLine == 4 )
				{
					WorkerNextString( );
					// Stores the tap position on the UI before asking it to pick at that point.
					m_pPlayGameUI.m_vMousePos = vMouse;
					m_pPlayGameUI.GetPickWorldPosition( vMouse );
				}
			}
			break;
		}
	}

	void FixedUpdate() 
	{
		if ( m_flagReady )
		{
			// Uses m_nLine as the index into whichever script SetTutorial loaded.
			StringControl( m_szTXT[ m_nLine ], Time.deltaTime );
			AniSelector( Time.deltaTime );
		}
	}
}
