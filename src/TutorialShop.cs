using UnityEngine;

public class TutorialShop : MonoBehaviour {

	public ShopUI m_pShopUI;
	
	public UITemplate	m_UIBG;						// UI Texture
	
	private TextureManager		m_pTextureMgr;	
	/// <summary>
	/// Filled by OnTutorialTextureLoad; slots 0-2 dress the figure, bubble and skip button, and
	/// slots 4-7 are the arrow and bracket images that PushPos swaps in or out by index.
	/// </summary>
	private Texture[]			m_pTexTuto;

	private GameObject		m_pSelector;
	/// <summary>
	/// Index 0 is the left bracket and index 1 the right one. The matching m_vSelect entry holds
	/// the position AniSelector edits and then writes back, because Vector3 is a value type and
	/// changing a copy of transform.position would not move the object.
	/// </summary>
	private GameObject[]	m_pSelect;
	private Vector3[]		m_vSelect;
	private GameObject[]	m_pArrow;
	private Vector3[]		m_vArrow;
	/// <summary>
	/// Time accumulator for the bounce, not a size; AniSelector flips m_nNumber whenever it passes
	/// 0.4.
	/// </summary>
	private float			m_fWidth;
	
	public	GameObject	m_pTutorialObject;				// Shaman
	private GameObject	m_pTextObject;					// Text !
	
	private string[]	m_szTXT;						// Real Text
	private char[]		m_szText;						// String !
	private int			m_nLine;						// Tutorial Text Line Count
	private bool		m_flagReady;					// Tutorial State

	private byte		m_bType;						// Tutorial Type
	private int			m_nCount;
	private float		m_fCount;
	private float		m_fTime;
	/// <summary>
	/// Bounce direction, always +1 or -1.
	/// </summary>
	private int			m_nNumber = 1;
	private Vector3		m_vText;

	private Rect		m_RectSlot;
	private Rect		m_RectSack;
	private Rect		m_RectSkip;
	
	private float		m_fDelayAction;
	
	// Tutorial Init Resource
	private void OnTutorialTextureLoad()
	{
		m_pTextureMgr = new TextureManager( "UI/Scene/Tutorial" );
		m_pTexTuto = new Texture2D[8];
		m_pTexTuto[0] = m_pTextureMgr.GetTexture2D( "ui_icon_tutorial_shaman.png" );
		m_pTexTuto[1] = m_pTextureMgr.GetTexture2D( "ui_bg_tutorial_bubble_01.png" );
		m_pTexTuto[2] = m_pTextureMgr.GetTexture2D( "ui_btn_tutorial_skip_nor.png" );
		m_pTexTuto[3] = m_pTextureMgr.GetTexture2D( "ui_btn_tutorial_skip_on.png" );
		m_pTexTuto[4] = m_pTextureMgr.GetTexture2D( "ui_icon_arr_down.png" );
		m_pTexTuto[5] = m_pTextureMgr.GetTexture2D( "ui_icon_arr_up.png" );
		m_pTexTuto[6] = m_pTextureMgr.GetTexture2D( "ui_icon_tutorial_sel_l.png" );
		m_pTexTuto[7] = m_pTextureMgr.GetTexture2D( "ui_icon_tutorial_sel_r.png" );
		
		m_pTextureMgr.UnloadUnusedAssets();
	}
	
	// Initialize Tutorial
	private void InitTutorialUI()
	{
		// Get UI Template Resource !
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate( 12 );
		
		// Without the template nothing is built and m_flagReady stays false, so FixedUpdate never
		// animates or prints text.
		if( m_UIBG == null ) return;
		m_UIBG.OnLoadResource();
		
		// Tutorial Object Init
		m_pTutorialObject = new GameObject( "Tutorial" );

		// Shaman
		GameObject pTutorialShaman = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( pTutorialShaman, 448, 512, 2.1f, 512, 512 );
		pTutorialShaman.name = "Shaman";
		pTutorialShaman.layer = 20;
		pTutorialShaman.transform.parent = m_pTutorialObject.transform;
		GlobalData.ChangeTexture( pTutorialShaman, m_pTexTuto[0], 0 );

		// Message
		GameObject pTutorialDesc = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( pTutorialDesc, 180, 427, 2, 512, 256 );
		pTutorialDesc.name = "Massage";
		pTutorialDesc.layer = 20;
		pTutorialDesc.transform.parent = m_pTutorialObject.transform;
		GlobalData.ChangeTexture( pTutorialDesc, m_pTexTuto[1], 0 );
		
		// Skip
		GameObject pSkip = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( pSkip, 822, 64, 2, 128, 64 );
		pSkip.name = "Skip";
		pSkip.layer = 20;
		pSkip.transform.parent = m_pTutorialObject.transform;
		GlobalData.ChangeTexture( pSkip, m_pTexTuto[2], 0 );

		// Selector
		m_pSelector = new GameObject( "Select" );

		// World Position 
		Vector3 vSelPos = new Vector3( -300, -300, 2 );
		m_pSelector.transform.position = vSelPos;
		float fSelWidth = 100;

		// Selector UI
		GameObject upArr = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( upArr, vSelPos.x - 64, vSelPos.y + 100, vSelPos.z, 128, 128 );
		GlobalData.ChangeTexture( upArr, m_pTexTuto[4], 0 );

		GameObject dnArr = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( dnArr, vSelPos.x - 64, vSelPos.y - 100, vSelPos.z, 128, 128 );
		GlobalData.ChangeTexture( dnArr, m_pTexTuto[5], 0 );

		GameObject selLeft = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( selLeft, vSelPos.x - fSelWidth / 2 - 32, vSelPos.y, vSelPos.z, 32, 128 );
		GlobalData.ChangeTexture( selLeft, m_pTexTuto[6], 0 );
		selLeft.transform.parent = m_pSelector.transform;
		selLeft.name = "Left";

		GameObject selRight = (GameObject)GameObject.Instantiate( m_UIBG.GetGameObject( 0 ) );
		SizeControl.initObj( selRight, vSelPos.x + fSelWidth / 2, vSelPos.y, vSelPos.z, 32, 128 );
		GlobalData.ChangeTexture( selRight, m_pTexTuto[7], 0 );
		selRight.transform.parent = m_pSelector.transform;
		selRight.name = "Right";

		// Move Object Init
		m_pSelect = new GameObject[2];
		m_pSelect[0] = selLeft;
		m_pSelect[1] = selRight;
		m_vSelect = new Vector3[2];
		// Starting positions are read after initObj has placed each piece, so the bounce starts
		// from where the piece was put.
		m_vSelect[0] = m_pSelect[0].transform.position;
		m_vSelect[1] = m_pSelect[1].transform.position;			
		m_pArrow = new GameObject[2];
		m_pArrow[0] = upArr;
		m_pArrow[1] = dnArr;
		m_vArrow = new Vector3[2];
		m_vArrow[0] = m_pArrow[0].transform.position;
		m_vArrow[1] = m_pArrow[1].transform.position;
		
		// Bounce Value
		m_nNumber = 1;
		m_fWidth = 0;
	
		// FixedUpdate runs the animation and text only after this flag is set.
		m_flagReady = true;
	}

	// Tutorial PUSH Selector Animation
	private void AniSelector( float fDelta )
	{		
		// Ani Selector
		m_fWidth += fDelta;
		
		// The brackets move in opposite x directions, so they close in and spread apart together.
		m_vSelect[0].x += fDelta * m_nNumber;
		m_pSelect[0].transform.position = m_vSelect[0];
		m_vSelect[1].x += fDelta * m_nNumber * -1;
		m_pSelect[1].transform.position = m_vSelect[1];

		if( m_fWidth > 0.4f ) 
		{
			m_fWidth = 0;
			m_nNumber *= -1;	
		}

		// m_fWidth grows twice per call, so with fDelta 0.02 it gains 0.04 per call and flips
		// after about 11 calls, roughly 0.2 s. The flip can happen between the bracket and arrow
		// steps, so in that call the arrows already use the new direction.
		m_fWidth += fDelta;
		m_vArrow[0].y += fDelta * m_nNumber * -1;
		m_pArrow[0].transform.position = m_vArrow[0];
		m_vArrow[1].y += fDelta * m_nNumber;
		m_pArrow[1].transform.position = m_vArrow[1];
		
		if( m_fWidth > 0.4f ) 
		{
			m_fWidth = 0;
			m_nNumber *= -1;	
		}		
	}

	// Push OBJ Set Position
	private void PushPos( Vector3 vPos, float fWidth, byte bType = 6 )
	{
		// Only the cached vectors change here: the arrows go 100 above and below vPos and the
		// brackets fWidth/2 to each side. The objects move when AniSelector next writes these
		// vectors back.
		m_vArrow[0] = SizeControl.GetWorldPostion( vPos.x, vPos.y + 100, 2, 0, 0 );
		m_vArrow[1] = SizeControl.GetWorldPostion( vPos.x, vPos.y - 100, 2, 0, 0 );
		m_vSelect[0] = SizeControl.GetWorldPostion( vPos.x - fWidth / 2, vPos.y, 2, 0, 0 );
		m_vSelect[1] = SizeControl.GetWorldPostion( vPos.x + fWidth / 2, vPos.y, 2, 0, 0 );
	
		// Hidden pieces get GlobalData.g_TexNone. Any bType other than 0-6 leaves every texture as
		// it was.
		switch( bType )
		{
		// None
		case 0:
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[1], GlobalData.g_TexNone, 0 );
			break;
		// Up
		case 1:
			GlobalData.ChangeTexture( m_pArrow[0], m_pTexTuto[4], 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[1], GlobalData.g_TexNone, 0 );
			break;
		// Down	
		case 2:
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], m_pTexTuto[5], 0 );
			GlobalData.ChangeTexture( m_pSelect[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[1], GlobalData.g_TexNone, 0 );
			break;
		// Width	
		case 3:
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		// Up & Width			
		case 4:
			GlobalData.ChangeTexture( m_pArrow[0], m_pTexTuto[4], 0 );
			GlobalData.ChangeTexture( m_pArrow[1], GlobalData.g_TexNone, 0 );			
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		// Down & Width
		case 5:			
			GlobalData.ChangeTexture( m_pArrow[0], GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pArrow[1], m_pTexTuto[5], 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		// All
		case 6:
			GlobalData.ChangeTexture( m_pArrow[0], m_pTexTuto[4], 0 );
			GlobalData.ChangeTexture( m_pArrow[1], m_pTexTuto[5], 0 );
			GlobalData.ChangeTexture( m_pSelect[0], m_pTexTuto[6], 0 );
			GlobalData.ChangeTexture( m_pSelect[1], m_pTexTuto[7], 0 );
			break;
		}
	}
	
	// Text Output
	private void StringControl( string szText, float fDelta )	
	{
		m_fCount += fDelta;
		
		// Count 
		if( m_fCount > m_fTime )
		{
			// Each reveal subtracts one m_fTime and keeps the remainder, so a slow frame does not
			// lose time. With m_fTime 0.06, the 17 characters of "Here is Inventory" take about 1
			// s to appear.
			if( szText.Length > m_nCount )
			{
				m_nCount++;
				m_fCount = m_fCount - m_fTime;				
				// The 255-character buffer limits each script line to 255 characters, or CopyTo
				// throws.
				szText.CopyTo( 0, m_szText, 0, m_nCount );
				string strText = new string( m_szText );

				GlobalData.ShowText( strText, m_vText, m_pTextObject, 0 );
			}

			// Next String !
			else if( m_fCount > 2.0f )
			{
				switch( m_bType )
				{
				case 1:
					if( m_nLine != 2 && m_nLine != 7 )
					{
						InitShopNextString();
					}
					break;
				case 2:
					break;	
				}

			}			
			
			// Text Clear		
			if( szText.Length == 0 )
			{
				GlobalData.ShowText( "", m_vText, m_pTextObject, 0 );
			}
		}
	}
	
	// Tutorial End
	private void EndTutorial()
	{
		// Shaman
		Vector3 vPos = m_pTutorialObject.transform.position;
		// Pushed 10 back in z before it is destroyed, the same depth shift the script uses to take
		// the bubble out of view.
		vPos.z += 10;
		m_pTutorialObject.transform.position = vPos;
	
		// Null
		GlobalData.ShowText( "", m_vText, m_pTextObject, 0 );
		// The selector and arrows are not children of m_pTutorialObject, so Destroy leaves them in
		// place. This call blanks their textures instead.
		PushPos( vPos, 96, 0 );
		Object.Destroy( m_pTutorialObject );
		// Zero makes Update and FixedUpdate return at once, so no later click or timer can run the
		// script again.
		m_bType = 0;
	}

	// Tutorial Init Shop
	private void InitShopInitRect()
	{
		// Update tests Input.mousePosition directly against these, so GetWorldRect must return
		// them in the same space as the mouse.
		m_RectSlot = SizeControl.GetWorldRect( new Rect( 15, 564, 105, 80 ) );
		m_RectSack = SizeControl.GetWorldRect( new Rect( 585, 390, 100, 65 ) );
		m_RectSkip = SizeControl.GetWorldRect( new Rect( 830, 10, 120, 50 ) );
	}

	// Tutorial Next Line
	private void InitShopNextString()
	{
		// Resets the typing state so the new line is typed from its first character.
		m_szText = new char[255];
		m_nCount = 0;
		m_fCount = 0;
		m_nLine++;

		// Keeps m_nLine at the last valid index so FixedUpdate cannot read past the end of
		// m_szTXT.
		if( m_szTXT.Length <= m_nLine )
		{
			m_nLine--;
		}

		// Every +10 z step is paired with a -10 step on the next listed line (2/3, 5/6, 7/8), so
		// the parent's depth returns to its starting value. Lines not listed keep the current
		// depth and selector.
		switch( m_nLine )
		{
		case 2:
			{
				// Text UP, Selector DOWN, Down & Width 96
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;

				// Arrow - Down & Width
				Vector3 vArrowPos = new Vector3( 631, 422, 2 );
				PushPos( vArrowPos, 96, 5 );
			}
			break;
		case 3:
			{
				// Text Down
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;

				// Arrow - None
				Vector3 vArrowPos = new Vector3( 380, 600, 2 );
				PushPos( vArrowPos, 120, 0 );
			}
			break;
		case 5:
			{
				// Text UP, Selector DOWN, Down Width 120
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;

				// Arrow - Down
				Vector3 vArrowPos = new Vector3( 340, 380, 2 );
				PushPos( vArrowPos, 120, 2 );
			}
			break;
		case 6:
			{
				// Text Down
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;
			}
			break;
		case 7:
			{
				// Text UP, Selector Width 100
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;

				// Arrow - Width
				Vector3 vArrowPos = new Vector3( 68, 596, 2 );
				PushPos( vArrowPos, 100, 3 );
			}
			break;
		case 8:
			{
				// Text Down
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;

				// Arrow - None
				Vector3 vArrowPos = new Vector3( 64, 596, 2 );
				PushPos( vArrowPos, 100, 0 );
			}
			break;
		case 9:
			EndTutorial();
			break;
		}
	}

	// Tutorial Text
	private void InitShopInitText()
	{
		// Init Line
		m_nLine = 0;

		// Ten lines, indexed by m_nLine; the empty entries 2 and 7 mark the steps that need a
		// click.
		m_szTXT = new string[10];
		m_szTXT[0] = "Here is Inventory";
		m_szTXT[1] = "First,Choose Item\nOn right Side";
		m_szTXT[2] = "";
		m_szTXT[3] = "Good,\nYou added to left Slot";
		m_szTXT[4] = "You can see\nDetail Info";
		m_szTXT[5] = "               ";
		m_szTXT[6] = "If you want del Item\nfrom left side\nJust Click it";
		m_szTXT[7] = "";
		m_szTXT[8] = "Great!!\nYou Choose Unit\nAnd Fight Dino!!";
		m_szTXT[9] = " ";

		m_szText = new char[255];
	}

	// Tutorial
	void Start()
	{
		GlobalData.OnLoadDataObjectTemplate();
		GlobalData.OnLoadUITemplateMgr();

		OnTutorialTextureLoad();
		InitTutorialUI();

		m_vText = new Vector3( 210, 380, 1 );
		m_pTextObject = new GameObject( "Description" );
		
		// Seconds per revealed character.
		m_fTime = 0.06f;
	}
	
	// Tutorial On
	public void SetTutorial( byte bType )
	{
		// Any nonzero type turns on Update and FixedUpdate, but only type 1 sets up m_szTXT and
		// the rectangles that FixedUpdate and Update use.
		m_bType = bType;

		switch( bType )
		{
		case 1:
			InitShopInitRect();
			InitShopInitText();
			break;
		case 2:
			break;
		}
	}
	
	void Update()
	{
		if( m_bType == 0 ) return;

		// The delay timer only resets when a click is accepted, so a held button counts once every
		// 0.5 s.
		m_fDelayAction += Time.deltaTime;
		switch( m_bType )
		{
		case 1:	
			// Touch Contral
			if( Input.GetKey( KeyCode.Mouse0 ) )
			{
				if( m_fDelayAction < 0.5f ) return;
				m_fDelayAction = 0;

				Vector3	v3Touch = Input.mousePosition;
				v3Touch.z = 5;

				// The slot check runs before the sack check. A step made here moves m_nLine off 7
				// and can never equal 2, so one click advances at most one line.
				if( m_RectSlot.Contains( v3Touch ) && m_nLine == 7 ) {
					 InitShopNextString();
				}
				
				if( m_RectSack.Contains( v3Touch ) && m_nLine == 2 ) {
					 InitShopNextString();
				}

				// Skip
				if( m_RectSkip.Contains( v3Touch ) )
				{	// Tutorial End !
					EndTutorial();
				}
			}
			break;
		case 2:
			break;
		}
	}

	// Tutorial FixedUpdate
	void FixedUpdate() 
	{		
		if( m_bType == 0 ) return;

		// Inside FixedUpdate, Unity returns the fixed timestep for Time.deltaTime, so typing speed
		// and bounce do not depend on frame rate.
		float fDelta = Time.deltaTime;		
		
		if( m_flagReady ) 
		{
			// Selector Animation
			AniSelector( fDelta );
			
			// Text to show
			StringControl( m_szTXT[m_nLine], fDelta );
		}
	}
}
