/*
 * Builds a stage-clear bonus popup when the scene starts. Start first loads the game-clear
 * textures into an array indexed by eBUTTON, then clones the first object of UI template 2 once
 * per element. Each clone is placed with SizeControl.initObj, parented to a single
 * "BonusContainer" object and retextured from that array. The elements are the background, title,
 * two horns, a "+100" row built from separate sprites, and four stars at random offsets. The
 * per-frame methods do nothing, so the popup is static after Start.
 */
using UnityEngine;
using System;

public class UpgradeWeaponUI	: MonoBehaviour
{
	/// <summary>
	/// This is background...
	/// </summary>
	public UITemplate	m_UIBG;
	private AnimationEffectMgr m_pAniEftMgr;
	public GameObject m_pGameObject;
	
	private GameObject m_pRotateGameObject;
	
	private Vector2 m_vAnchorPoint;
	private float	m_fPlayTime;
	
	/// <summary>
	/// Created in OnButtonTextureLoad from the "UI/Scene/GameClear" folder; textures are then
	/// fetched from it by file name.
	/// </summary>
	private TextureManager m_pTextureMgr;
	/// <summary>
	/// Sized to eBUTTON.BTN_MAX and indexed by eBUTTON cast to int; entries not assigned in
	/// OnButtonTextureLoad stay null.
	/// </summary>
	private Texture2D[] m_pTexBtn;
	// Use this for initialization
	void Start () 
	{
		// Must run before InitBonus, which reads m_pTexBtn for every element it creates.
		OnButtonTextureLoad();
		InitBonus();
	}

	/// <summary>
	/// Replaces any inspector-assigned m_UIBG with template 2 from the global template manager.
	/// </summary>
	void InitBonus()
	{
		// Background 
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(2);
		// With no template 2, nothing is created, not even the container.
		if( m_UIBG == null )
			return;
		
		// Resources are loaded before GetGameObject(0) is cloned below.
		m_UIBG.OnLoadResource();
		
		// Clear Texts
		GameObject pContainer = new GameObject("BonusContainer");
		
		// Back Board
		GameObject pClera = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		// The second to fourth arguments are position values, as shown where vBonusPos x, y and z
		// are passed in the same slots further down.
		SizeControl.initObj(pClera, 223, 627, 2.0f, 512, 512);
		// Parenting every element to one container lets the whole popup be moved or removed as a
		// unit.
		pClera.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pClera, m_pTexBtn[(int)eBUTTON.BTN_POPUP_BG], (int)eATLAS.ATLAS_GAME);
		pClera.name = "ClearBG";

		// Title Text
		GameObject pTitle = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pTitle, 220, 520, 1.9f, 512, 256);
		pTitle.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pTitle, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS], (int)eATLAS.ATLAS_GAME);
		pTitle.name = "BonusTitle";

		// Trumpet
		GameObject pTrump1 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pTrump1, -25, 370, 1.9f, 256, 256);
		pTrump1.transform.parent = pContainer.transform;
		// Negating the x scale mirrors the first horn, while the second horn at x 725 keeps its
		// scale.
		Vector3 vScale = pTrump1.transform.localScale;
		vScale.x *= -1;
		pTrump1.transform.localScale = vScale;
		GlobalData.ChangeTexture(pTrump1, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_HORN], (int)eATLAS.ATLAS_GAME);
		pTrump1.name = "BonusBoo1";
		
		GameObject pTrump2 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pTrump2, 725, 370, 1.9f, 256, 256);
		pTrump2.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pTrump2, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_HORN], (int)eATLAS.ATLAS_GAME);
		pTrump2.name = "BonusBoo2";
		
		// Shared anchor for the "+100" row: plus at x 373, the "1" sprite at 432 and the zeros at
		// 542 and 585, all at y 328 and z 1.8.
		Vector3 vBonusPos = new Vector3(415, 328, 1.8f);
		
		// Plus Signal
		GameObject pPlus = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pPlus, vBonusPos.x-42, vBonusPos.y, vBonusPos.z, 64, 64);
		pPlus.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pPlus, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_PLUS], (int)eATLAS.ATLAS_GAME);
		pPlus.name = "BonusPlus";

		// One
		GameObject pOne = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		// The 128-wide slot fits the BONUS_100 texture; the single-glyph sprites use 64.
		SizeControl.initObj(pOne, vBonusPos.x+17, vBonusPos.y, vBonusPos.z, 128, 64);
		pOne.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pOne, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_100], (int)eATLAS.ATLAS_GAME);
		pOne.name = "Bonus100";

		// Zero1
		GameObject pZero1 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pZero1, vBonusPos.x+127, vBonusPos.y, vBonusPos.z, 64, 64);
		pZero1.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pZero1, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_0], (int)eATLAS.ATLAS_GAME);
		pZero1.name = "Bonus0";
		
		// Zero2
		GameObject pZero2 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pZero2, vBonusPos.x+170, vBonusPos.y, vBonusPos.z, 64, 64);
		pZero2.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pZero2, m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_0], (int)eATLAS.ATLAS_GAME);
		pZero2.name = "Bonus0";
		
		// Set Random
		int iX = UnityEngine.Random.Range(0, 100);
		int iY = UnityEngine.Random.Range(0, 100);
		
		// Star 1
		GameObject pStar1 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		// Star 1 lands between x 20 and 119 and y 540 and 639.
		SizeControl.initObj(pStar1, 20 + iX, 540 + iY, 1.8f, 128, 128);
		pStar1.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pStar1, m_pTexBtn[(int)eBUTTON.BTN_ICON_STAR], (int)eATLAS.ATLAS_GAME);
		pStar1.name = "BonusStar1";
		
		// Each star draws fresh offsets, so the four stars move independently.
		iX = UnityEngine.Random.Range(0, 100);
		iY = UnityEngine.Random.Range(0, 100);
		// Star 2
		GameObject pStar2 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		// Star 2 ranges over x 0 to 99 and y 420 to 519.
		SizeControl.initObj(pStar2, 0 + iX, 420 + iY, 1.8f, 128, 128);
		pStar2.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pStar2, m_pTexBtn[(int)eBUTTON.BTN_ICON_STAR], (int)eATLAS.ATLAS_GAME);
		pStar2.name = "BonusStar2";

		iX = UnityEngine.Random.Range(0, 100);
		iY = UnityEngine.Random.Range(0, 100);
		// Star 3
		GameObject pStar3 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		// Star 3 ranges over x 700 to 799 and y 540 to 639.
		SizeControl.initObj(pStar3, 700 + iX, 540 + iY, 1.8f, 128, 128);
		pStar3.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pStar3, m_pTexBtn[(int)eBUTTON.BTN_ICON_STAR], (int)eATLAS.ATLAS_GAME);
		pStar3.name = "BonusStar3";
		
		iX = UnityEngine.Random.Range(0, 100);
		iY = UnityEngine.Random.Range(0, 100);
		// Star 4
		GameObject pStar4 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		// Star 4 ranges over x 740 to 839 and y 420 to 519.
		SizeControl.initObj(pStar4, 740 + iX, 420 + iY, 1.8f, 128, 128);
		pStar4.transform.parent = pContainer.transform;
		GlobalData.ChangeTexture(pStar4, m_pTexBtn[(int)eBUTTON.BTN_ICON_STAR], (int)eATLAS.ATLAS_GAME);
		pStar4.name = "BonusStar4";
	}
	
	
	void FixedUpdate () 
	{
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	void OnButtonTextureLoad()
	{
		m_pTextureMgr = new TextureManager("UI/Scene/GameClear");
		
		// Every eBUTTON value gets a slot.
		m_pTexBtn = new Texture2D[(int)eBUTTON.BTN_MAX];
		// Of the textures loaded here, InitBonus reads only POPUP_BG, ICON_STAR and the five
		// clear-bonus entries.
		m_pTexBtn[(int)eBUTTON.BTN_NEXT_STATE_NOR] = m_pTextureMgr.GetTexture2D("ui_btn_clear_next_nor.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXT_STATE_ON] = m_pTextureMgr.GetTexture2D("ui_btn_clear_next_on.png");
		m_pTexBtn[(int)eBUTTON.BTN_RETRY_STATE_NOR] = m_pTextureMgr.GetTexture2D("ui_btn_clear_retry_nor.png");
		m_pTexBtn[(int)eBUTTON.BTN_RETRY_STATE_ON] = m_pTextureMgr.GetTexture2D("ui_btn_clear_retry_on.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXT_NEXTSTAGE_NOR] = m_pTextureMgr.GetTexture2D("ui_btn_next_nextstage_nor.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXT_NEXTSTAGE_ON] = m_pTextureMgr.GetTexture2D("ui_btn_next_nextstage_on.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXT_NEXTBOSS] = m_pTextureMgr.GetTexture2D("ui_icon_next_boss.png");
		m_pTexBtn[(int)eBUTTON.BTN_POPUP_DECO_L] = m_pTextureMgr.GetTexture2D("ui_bg_clear_popup_deco_l.png");
		m_pTexBtn[(int)eBUTTON.BTN_POPUP_DECO_R] = m_pTextureMgr.GetTexture2D("ui_bg_clear_popup_deco_r.png");
		m_pTexBtn[(int)eBUTTON.BTN_POPUP_BG] = m_pTextureMgr.GetTexture2D("ui_bg_clear_popup.png");
		
		m_pTexBtn[(int)eBUTTON.BTN_GAMEOVER_TITLE] = m_pTextureMgr.GetTexture2D("ui_title_gameover.png");
		m_pTexBtn[(int)eBUTTON.BTN_GAMEOVER_IMAGE] = m_pTextureMgr.GetTexture2D("ui_bg_gameover_img.png");
		m_pTexBtn[(int)eBUTTON.BTN_ICON_STAR] = m_pTextureMgr.GetTexture2D("ui_icon_star.png");
		
		m_pTexBtn[(int)eBUTTON.BTN_BG_COMMON] = m_pTextureMgr.GetTexture2D("ui_bg_common.png");
		m_pTexBtn[(int)eBUTTON.BTN_MAIN_NOR] = m_pTextureMgr.GetTexture2D("ui_btn_mainmenu_nor.png");
		m_pTexBtn[(int)eBUTTON.BTN_MAIN_ON] = m_pTextureMgr.GetTexture2D("ui_btn_mainmenu_on.png");
		m_pTexBtn[(int)eBUTTON.BTN_GET_NOR] = m_pTextureMgr.GetTexture2D("ui_btn_get_nor.png");
		m_pTexBtn[(int)eBUTTON.BTN_GET_ON] = m_pTextureMgr.GetTexture2D("ui_btn_get_on.png");
		
		m_pTexBtn[(int)eBUTTON.BTN_BG_NEXT] = m_pTextureMgr.GetTexture2D("ui_bg_next.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXTBOSS_EGGPOPPER] = m_pTextureMgr.GetTexture2D("ui_popup_eggpopper.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXTBOSS_CLAMTRAP] = m_pTextureMgr.GetTexture2D("ui_popup_clamtrap.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXTBOSS_SKYCANIBAL] = m_pTextureMgr.GetTexture2D("ui_popup_skycannibal.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXTBOSS_NEW_DINOSOUR] = m_pTextureMgr.GetTexture2D("ui_icon_next_newdino.png");
		m_pTexBtn[(int)eBUTTON.BTN_NEXT_NOR] = m_pTextureMgr.GetTexture2D("ui_bg_next_nor.png");
		
		m_pTexBtn[(int)eBUTTON.BTN_MODE_ON] = m_pTextureMgr.GetTexture2D("ui_btn_mode_bg_on.png");
		m_pTexBtn[(int)eBUTTON.BTN_MODE_OFF] = m_pTextureMgr.GetTexture2D("ui_btn_mode_bg_off.png");
		m_pTexBtn[(int)eBUTTON.BTN_WORLD_MAP_NOR] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_nor.png");
		m_pTexBtn[(int)eBUTTON.BTN_WORLD_MAP_ON] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_on.png");

		
		// Game Clear Bonus Values
		m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS] = m_pTextureMgr.GetTexture2D("ui_icon_clear_bonus.png");
		m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_HORN] = m_pTextureMgr.GetTexture2D("ui_icon_clear_bonus_horn.png");
		m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_PLUS] = m_pTextureMgr.GetTexture2D("ui_icon_clear_bonus_plus.png");
		m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_100] = m_pTextureMgr.GetTexture2D("ui_icon_clear_bonus_100.png");
		m_pTexBtn[(int)eBUTTON.BTN_ICON_CLEAR_BONUS_0] = m_pTextureMgr.GetTexture2D("ui_icon_clear_bonus_0.png");
		
		// Called last, after every texture this screen needs has been stored in m_pTexBtn.
		m_pTextureMgr.UnloadUnusedAssets();
	}
}
