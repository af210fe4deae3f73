/*
 * Runs a scripted tutorial overlay for the inventory screen (type 1) or the upgrade screen (type
 * 2). Start loads the textures and builds a shaman, a speech bubble and a pulsing selector made of
 * two arrows and two brackets. SetTutorial picks the mode, its tap rectangles and its script.
 * FixedUpdate animates the selector and types the current line out one character at a time. Lines
 * advance on their own after a pause, or on a tap caught by Update, which is then passed on to
 * InventoryUI. Each step can move the selector, change which parts show, and shift the overlay in
 * z.
 */
using System;
using UnityEngine;

public class TutorialInventory : MonoBehaviour
{
	public InventoryUI			m_pInventoryUI			= null;
	public UITemplate			m_UIBG					= null;

	private TextureManager		m_pTextureMgr			= null;
	/// <summary>
	/// 0 keeps Update and FixedUpdate idle; 1 runs the inventory script and 2 the upgrade script.
	/// </summary>
	private byte				m_bType					= 0;

	/// <summary>
	/// Index map used by PushPos: 4 is the down arrow, 5 the finger pointer, and 6 and 7 the left
	/// and right bracket halves.
	/// </summary>
	private Texture[]			m_pTexTuto				= null;

	private GameObject			m_pSelector				= null;
	/// <summary>
	/// [0] is the left bracket and [1] the right; m_vSelect holds the positions that AniSelector
	/// nudges and writes back to these objects.
	/// </summary>
	private GameObject[]		m_pSelect				= null;
	private Vector3[]			m_vSelect				= null;
	/// <summary>
	/// [0] is the upper object (named "ArrDown", texture 4) and [1] the lower one (named "ArrUp",
	/// texture 5); m_vArrow holds their animated positions.
	/// </summary>
	private GameObject[]		m_pArrow				= null;
	private Vector3[]			m_vArrow				= null;
	/// <summary>
	/// Seconds since the selector last reversed direction; it reverses once this passes 0.4.
	/// </summary>
	private float				m_fWidth				= 0.0f;

	public GameObject			m_pTutorialObject		= null;
	private GameObject			m_pTextObject			= null;
	/// <summary>
	/// Script lines, indexed by m_nLine; an empty entry is a step that shows no text.
	/// </summary>
	private string[]			m_szTXT					= null;
	/// <summary>
	/// 255-char buffer filled with the revealed prefix of the current line, so a formatted line
	/// longer than 255 chars would make CopyTo throw.
	/// </summary>
	private char[]				m_szText				= null;
	private int					m_nCount				= 0;
	private int					m_nLine					= 0;
	/// <summary>
	/// Seconds accumulated toward the next revealed character; once the line is complete, it also
	/// times the pause before auto-advance.
	/// </summary>
	private float				m_fCount				= 0;
	/// <summary>
	/// Seconds per revealed character, set to 0.06 in Start.
	/// </summary>
	private float				m_fTime					= 0;
	private Vector3				m_vText					= new Vector3();

	private Rect				m_RectSlot;
	private Rect				m_RectSack;
	private Rect				m_RectUpgrade;

	/// <summary>
	/// Set only after InitTutorialUI has built the selector, so FixedUpdate does not touch the
	/// selector arrays before they exist.
	/// </summary>
	private bool				m_flagReady				= false;
	/// <summary>
	/// Direction of the selector pulse, flipped between +1 and -1.
	/// </summary>
	private int					m_nNumber				= 1;
	/// <summary>
	/// Seconds since the last accepted tap; a held mouse button is acted on at most every 0.5 s.
	/// </summary>
	private float				m_fDelayAction			= 0.0f;

	private void OnTutorialTextureLoad()
	{
		m_pTextureMgr	= new TextureManager(@"UI/Scene/Tutorial");

		m_pTexTuto		= new Texture2D[8];

		m_pTexTuto[0]	= m_pTextureMgr.GetTexture2D(@"ui_icon_tutorial_shaman.png");
		m_pTexTuto[1]	= m_pTextureMgr.GetTexture2D(@"ui_bg_tutorial_bubble_01.png");
		m_pTexTuto[2]	= m_pTextureMgr.GetTexture2D(@"ui_btn_tutorial_skip_nor.png");
		m_pTexTuto[3]	= m_pTextureMgr.GetTexture2D(@"ui_btn_tutorial_skip_on.png");
		m_pTexTuto[4]	= m_pTextureMgr.GetTexture2D(@"ui_icon_arr_down.png");
		m_pTexTuto[5]	= m_pTextureMgr.GetTexture2D(@"ui_icon_fingerpoint.png");
		m_pTexTuto[6]	= m_pTextureMgr.GetTexture2D(@"ui_icon_tutorial_sel_l.png");
		m_pTexTuto[7]	= m_pTextureMgr.GetTexture2D(@"ui_icon_tutorial_sel_r.png");

		// The textures are already held in m_pTexTuto, so unloading unused assets does not drop
		// them.
		m_pTextureMgr.UnloadUnusedAssets();
	}

	/// <summary>
	/// Does nothing when UI template 5 is missing, which leaves m_flagReady false and keeps
	/// FixedUpdate idle.
	/// </summary>
	private void InitTutorialUI()
	{
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(5);
		if(m_UIBG == null)	return;

		m_UIBG.OnLoadResource();

		m_pTutorialObject = new GameObject("Tutorial");

		// Every visual is a clone of the template's object 0, retextured afterwards.
		GameObject pShaman = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pShaman, 448, 512, 2.1f, 
							512, 512);
		pShaman.name				= "Shaman";
		pShaman.layer				= 20;
		pShaman.transform.parent	= m_pTutorialObject.transform;
		GlobalData.ChangeTexture(pShaman, m_pTexTuto[0], 0);

		GameObject pMassage = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pMassage, 180, 427, 2, 
							512, 256);
		pMassage.name				= "Massage";
		pMassage.layer				= 20;
		pMassage.transform.parent	= m_pTutorialObject.transform;
		GlobalData.ChangeTexture(pMassage, m_pTexTuto[1], 0);

		// The selector root starts at (-300, -300, 2), and its children are laid out around that
		// point. They show only once PushPos and AniSelector move them.
		m_pSelector = new GameObject("Select");
		Vector3 pPos = new Vector3(-300, -300, 2);
		m_pSelector.transform.position	= pPos;
		m_pSelector.transform.parent	= m_pTutorialObject.transform;

		// Arrows sit 100 above and below the root point, and the brackets sit either side of a
		// 100-wide gap.
		float fSelect = 100;

		GameObject pArrUp = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pArrUp, pPos.x - 64,  pPos.y + fSelect, pPos.z, 
							128, 128);
		GlobalData.ChangeTexture(pArrUp, m_pTexTuto[4], 0);
		pArrUp.transform.parent = m_pSelector.transform;
		pArrUp.name				= "ArrDown";

		GameObject pArrDown = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pArrDown, pPos.x - 64,  pPos.y - fSelect, pPos.z, 
							128, 128);
		GlobalData.ChangeTexture(pArrDown, m_pTexTuto[5], 0);
		pArrDown.transform.parent = m_pSelector.transform;
		pArrDown.name			 = "ArrUp";

		GameObject pSelLeft = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pSelLeft, pPos.x - fSelect / 2 - 32, pPos.y, pPos.z,
							32, 128);
		GlobalData.ChangeTexture(pSelLeft, m_pTexTuto[6], 0);
		pSelLeft.transform.parent = m_pSelector.transform;
		pSelLeft.name			 = "Left";

		GameObject pSelRight = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pSelRight, pPos.x + fSelect / 2, pPos.y, pPos.z,
							32, 128);
		GlobalData.ChangeTexture(pSelRight, m_pTexTuto[7], 0);
		pSelRight.transform.parent = m_pSelector.transform;
		pSelRight.name			 = "Right";

		m_pSelect				= new GameObject[2];
		m_pSelect[0]			= pSelLeft;
		m_pSelect[1]			= pSelRight;
		m_vSelect				= new Vector3[2];
		// Record the world positions right after creation so that AniSelector starts its offsets
		// from where the objects actually are.
		m_vSelect[0]			= m_pSelect[0].transform.position;
		m_vSelect[1]			= m_pSelect[1].transform.position;	
		m_pArrow				= new GameObject[2];
		m_pArrow[0]				= pArrUp;
		m_pArrow[1]				= pArrDown;
		m_vArrow				= new Vector3[2];
		m_vArrow[0]				= m_pArrow[0].transform.position;
		m_vArrow[1]				= m_pArrow[1].transform.position;
		m_nNumber				= 1;
		m_fWidth				= 0;

		m_flagReady				= true;
    }

	/// <summary>
	/// Moves the brackets toward or away from each other along x, and moves the arrows along y in
	/// the opposite sense. Each object moves fDelta per call and then writes its stored position to
	/// its transform. m_fWidth is advanced twice per call, so with fDelta 0.02 it gains 0.04 per
	/// call. The direction therefore flips after about 11 calls, or roughly 0.2 s.
	/// </summary>
	private void AniSelector(float fDelta)
	{
		m_fWidth				+= fDelta;
		m_vSelect[0].x			+= fDelta * m_nNumber;
		m_pSelect[0].transform.position = m_vSelect[0];
		m_vSelect[1].x			+= fDelta * m_nNumber * -1;
		m_pSelect[1].transform.position = m_vSelect[1];
		if(m_fWidth > 0.4f)
		{
			m_fWidth			= 0.0f;		
			m_nNumber			*= -1;
		}

		m_fWidth				+= fDelta;
		m_vArrow[0].y			+= fDelta * m_nNumber * -1;
		m_pArrow[0].transform.position = m_vArrow[0];
		m_vArrow[1].y			+= fDelta * m_nNumber;
		m_pArrow[1].transform.position = m_vArrow[1];
		if(m_fWidth > 0.4f)
		{
			m_fWidth			= 0.0f;		
			m_nNumber			*= -1;
		}
	}

	/// <summary>
	/// Stores new target positions only: arrows 60 right and 70 above and below vPos, brackets
	/// fWidth/2 either side. The objects jump there on the next AniSelector call. bType selects
	/// which parts show, with g_TexNone hiding a part: 0 hides all, 1 shows the upper arrow, 2 the
	/// lower finger, 3 the brackets, 4 and 5 the brackets plus a finger, and 6 (the default)
	/// everything.
	/// </summary>
	private void PushPos(Vector3 vPos, float fWidth,  byte bType = 6)
	{
		m_vArrow[0]				= SizeControl.GetWorldPostion(vPos.x + 60,  vPos.y + 70, 
																		  2, 0, 0);

		m_vArrow[1]				= SizeControl.GetWorldPostion(vPos.x + 60,  vPos.y - 70, 
																		  2, 0, 0);

		m_vSelect[0]			= SizeControl.GetWorldPostion(vPos.x - fWidth / 2,  vPos.y, 
															   								2, 0, 0);

		m_vSelect[1]			= SizeControl.GetWorldPostion(vPos.x + fWidth / 2,  vPos.y, 
															   								2, 0, 0);

		switch(bType)
		{
		case 0:
			GlobalData.ChangeTexture(m_pArrow[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pArrow[1], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[1], GlobalData.g_TexNone, 0);
			break;
		case 1:
			GlobalData.ChangeTexture(m_pArrow[0], m_pTexTuto[4], 0);
			GlobalData.ChangeTexture(m_pArrow[1], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[1], GlobalData.g_TexNone, 0);
			break;
		case 2:
			GlobalData.ChangeTexture(m_pArrow[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pArrow[1], m_pTexTuto[5], 0);
			GlobalData.ChangeTexture(m_pSelect[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[1], GlobalData.g_TexNone, 0);
			break;
		case 3:
			GlobalData.ChangeTexture(m_pArrow[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pArrow[1], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[0], m_pTexTuto[6], 0);
			GlobalData.ChangeTexture(m_pSelect[1], m_pTexTuto[7], 0);
			break;
		case 4:	
			{
				// Only cases 4 and 5 touch the upper arrow's z scale, so -0.4 or 0.4 stays in
				// place for later steps.
				GameObject pArr			= m_pArrow[0];
				Vector3 vWidth			= pArr.transform.localScale;
				vWidth.z				= -0.4f;
				pArr.transform.localScale = vWidth;
			}
			GlobalData.ChangeTexture(m_pArrow[0], m_pTexTuto[5], 0);
			GlobalData.ChangeTexture(m_pArrow[1], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pSelect[0], m_pTexTuto[6], 0);
			GlobalData.ChangeTexture(m_pSelect[1], m_pTexTuto[7], 0);
			break;
		case 5:
			{
				GameObject pArr			= m_pArrow[0];
				Vector3 vWidth			= pArr.transform.localScale;
				vWidth.z				= 0.4f;
				pArr.transform.localScale = vWidth;
			}

			GlobalData.ChangeTexture(m_pArrow[0], GlobalData.g_TexNone, 0);
			GlobalData.ChangeTexture(m_pArrow[1], m_pTexTuto[5], 0);
			GlobalData.ChangeTexture(m_pSelect[0], m_pTexTuto[6], 0);
			GlobalData.ChangeTexture(m_pSelect[1], m_pTexTuto[7], 0);
			break;
			case 6:	
			{
				GlobalData.ChangeTexture(m_pArrow[0], m_pTexTuto[4], 0);
				GlobalData.ChangeTexture(m_pArrow[1], m_pTexTuto[5], 0);
				GlobalData.ChangeTexture(m_pSelect[0], m_pTexTuto[6], 0);
				GlobalData.ChangeTexture(m_pSelect[1], m_pTexTuto[7], 0);
			}
			break;
		}
	}

	/// <summary>
	/// Typewriter step. Each time m_fCount passes m_fTime, one more character is revealed and the
	/// overshoot is kept. Once the line is fully shown, m_fCount keeps growing, and after 2 s the
	/// script advances. The exception is the tap-wait lines (inventory 2 and 7, upgrade 3 and 5),
	/// which stay until Update sees a tap.
	/// </summary>
	private void StringControl(string szText, float fDelta)
	{
		m_fCount += fDelta;
		if(m_fCount > m_fTime)
		{
			if(szText.Length > m_nCount)
			{
				m_nCount++;
				m_fCount -= m_fTime;
				szText.CopyTo(0, m_szText, 0, m_nCount);
				string pText = new string(m_szText);
				GlobalData.ShowText(pText, m_vText, m_pTextObject, 0);
			}
			else if(m_fCount > 2.0f)
			{
				switch(m_bType)
				{
				case 1:
					if(m_nLine != 2 && m_nLine != 7)
					{
						InitInventoryNextString();
					}
					break;
				case 2:
					if(m_nLine != 3 && m_nLine != 5)
					{
						UpgradeNextString();					
					}
					break;
				}
			}
			// An empty line reveals nothing, so the bubble is cleared explicitly on each tick.
			if(szText.Length == 0)
			{
				GlobalData.ShowText(@"", m_vText, m_pTextObject, 0);
			}
		}
	}

	/// <summary>
	/// Pushes the overlay back, clears the text and hides the selector. It then reports type+2 to
	/// InventoryUI (3 for inventory, 4 for upgrade) and destroys the overlay and its textures.
	/// </summary>
	private void EndTutorial()
	{
		Vector3 vPos = m_pTutorialObject.transform.position;
		vPos.z += 10;
		m_pTutorialObject.transform.position = vPos;
		GlobalData.ShowText(@"", m_vText, m_pTextObject, 0);
		PushPos(vPos, 96, 0);
		m_pInventoryUI.EndTutorial((byte)(m_bType + 2));
		GameObject.Destroy(m_pTutorialObject);
		GlobalData.DestroyTexture(m_pTexTuto);
	}

	private void InitInventoryInitRect()
	{
		m_RectSlot				= SizeControl.GetWorldRect(new Rect(15, 564, 105, 80));
		m_RectSack				= SizeControl.GetWorldRect(new Rect(475, 390, 100, 65));
	}

	private void InitInventoryNextString()
	{
		m_szText				= new char[255];
		m_nCount				= 0;
		m_fCount				= 0;
		m_nLine++;
		if(m_szTXT.Length <= m_nLine)		m_nLine--;
		switch(m_nLine)
		{
		case 2:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;
				Vector3 vMid			= new Vector3(511, 432,  2);
				PushPos(vMid, 96, 5);
			}
			break;
		case 3:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;

				Vector3 vMid	= new Vector3(380, 600,  2);
				PushPos(vMid, 120, 0);
			}
			break;
		case 5:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;
				
				Vector3 vMid	= new Vector3(340, 380,  2);
				PushPos(vMid, 120, 2);
			}
			break;
		case 6:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;
			}
			break;
		case 7:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;

				Vector3 vMid	= new Vector3(68, 596,  2);
				PushPos(vMid, 100, 3);
			}
			break;
		case 8:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;

				Vector3 vMid	= new Vector3(64, 596,  2);
				PushPos(vMid, 100, 0);
			}
			break;
		case 9:
			EndTutorial();
			break;
		}
	}

	/// <summary>
	/// Index 2 waits for a tap on the sack and index 7 waits for a tap on the slot. Index 5 is a
	/// blank pause that advances by itself.
	/// </summary>
	private void InitInventoryInitText()
	{
		m_nLine					= 0;
		m_szTXT					= new string[10];
		m_szTXT[0]				= "Here's an inventory.";
		m_szTXT[1]				= "First, choose one item on the right side.";
		m_szTXT[2]				= "";
		m_szTXT[3]				= "Good! the item's added to the slot.";
		m_szTXT[4]				= "You can see detailed info.";
		m_szTXT[5]				= "";
		m_szTXT[6]				= " If you wanna remove the item from the slot, just tap it.";
		m_szTXT[7]				= "";
		m_szTXT[8]				= "Great!! NOW, Go and Fight the dinos off with your own selection!";
		m_szTXT[9]				= "";
		for(int inx = 0;inx < m_szTXT.Length;inx++)
		{
			// Every line goes through GlobalData.FormatString with 22 before it is displayed.
			m_szTXT[inx]		= GlobalData.FormatString(m_szTXT[inx], 22);
		}
		m_szText				= new char[255];
	}

	private void UpgradeInitRect()
	{
		m_RectUpgrade			= SizeControl.GetWorldRect(new Rect(160, 15, 240, 40));
		m_RectSack				= SizeControl.GetWorldRect(new Rect(475, 390, 100, 65));
	}

	private void UpgradeNextString()
	{
		m_szText				= new char[255];
		m_nCount				= 0;
		m_fCount				= 0;
		m_nLine++;
		if(m_szTXT.Length <= m_nLine)		m_nLine--;
		switch(m_nLine)
		{
		case 3:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;
				Vector3 vMid			= new Vector3(511, 432,  2);
				PushPos(vMid, 96, 5);
			}
			break;
		case 4:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;
			}
			break;
		case 5:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z += 10;
				m_pTutorialObject.transform.position = vPos;
				Vector3 vMid			= new Vector3(280, 35,  2);
				PushPos(vMid, 260, 4);
			}
			break;
		case 6:
			{
				Vector3 vPos = m_pTutorialObject.transform.position;
				vPos.z -= 10;
				m_pTutorialObject.transform.position = vPos;
				Vector3 vMid			= new Vector3(280, 35,  2);
				PushPos(vMid, 260, 0);
			}
			break;
		case 7:
			EndTutorial();
			break;
		}
	}

	private void UpgradeInitText()
	{
		m_nLine					= 0;
		m_szTXT					= new string[8];
		m_szTXT[0]				= "Hey, Here I am again";
		m_szTXT[1]				= "Now you can use UPGRADE!!";
		m_szTXT[2]				= "First, Choose Unit";
		m_szTXT[3]				= "";
		m_szTXT[4]				= "Second, Push Upgrade";
		m_szTXT[5]				= "";
		m_szTXT[6]				= "Great!! Now your unit is more powerful";
		m_szTXT[7]				= "";
		for(int inx = 0;inx < m_szTXT.Length;inx++)
		{
			m_szTXT[inx]		= GlobalData.FormatString(m_szTXT[inx], 22);
		}
		m_szText				= new char[255];
	}

	// Use this for initialization
	private void Start()
	{
		GlobalData.OnLoadDataObjectTemplate();

		OnTutorialTextureLoad();
		InitTutorialUI();

		m_vText					= new Vector3(220, 380, 1);
		m_pTextObject			= new GameObject("Description");
		m_pTextObject.transform.parent = m_pTutorialObject.transform;
		m_fTime					= 0.06f;
	}

	/// <summary>
	/// Only 1 and 2 are set up. Once m_bType is non-zero, FixedUpdate reads m_szTXT, so another
	/// non-zero value leaves it unset.
	/// </summary>
	public void SetTutorial(byte bType)
	{
		m_bType					= bType;
		switch(bType)
		{
		case 1:
			InitInventoryInitRect();
			InitInventoryInitText();
			break;
		case 2:
			UpgradeInitRect();
			UpgradeInitText();
			break;
		}
	}

	// Update is called once per frame
	private void Update()
	{
		if(m_bType == 0)				return;

		m_fDelayAction				+= Time.deltaTime;

		switch(m_bType)
		{
		case 1:
			if(Input.GetKey(KeyCode.Mouse0))
			{
				// Returning here without resetting the timer means a button held down fires once
				// every 0.5 s.
				if(m_fDelayAction < 0.5f)	return;
				m_fDelayAction		= 0;
				Vector3 vPos		= Input.mousePosition;
				vPos.z				= 5;
				// Rect.Contains uses only x and y, so the z value set above does not affect the
				// hit test. A tap outside the expected rectangle or on the wrong line is ignored.
				if(m_RectSlot.Contains(vPos) && m_nLine == 7)
				{
					InitInventoryNextString();
					m_pInventoryUI.SelectLSlot(vPos);
				}
				if(m_RectSack.Contains(vPos) && m_nLine == 2)
				{
					InitInventoryNextString();
					m_pInventoryUI.SelectRSlot(vPos);
				}
			}
			break;
		case 2:
			if(Input.GetKey(KeyCode.Mouse0))
			{
				if(m_fDelayAction < 0.5f)	return;
				m_fDelayAction		= 0;
				Vector3 vPos		= Input.mousePosition;
				vPos.z				= 5;
				// The line number is advanced before the second check runs, but neither branch
				// leads to the other's line, so one tap advances at most one step.
				if(m_RectUpgrade.Contains(vPos) && m_nLine == 5)
				{
					UpgradeNextString();
					m_pInventoryUI.UnitUpgrade();
				}
				if(m_RectSack.Contains(vPos) && m_nLine == 3)
				{
					UpgradeNextString();
					m_pInventoryUI.SelectRSlot(vPos);
				}
			}
			break;
		}
	}

	private void FixedUpdate()
	{
		if(m_bType == 0)		return;

		if(!m_flagReady)		return;

		AniSelector(Time.deltaTime);
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the pulse and the
		// typing speed follow physics ticks.
		StringControl(m_szTXT[m_nLine], Time.deltaTime);
	}
}
