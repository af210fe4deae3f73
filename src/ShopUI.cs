using UnityEngine;
using System.Collections;
using Prime31;

/// <summary>
/// The shop screen. The left board sells the buyable items for the player's beans (money); a bought
/// item goes into the sack. The right column sells the nine real-money packs through the billing
/// plug-in, and a pack is granted only after the billing has reported it paid. The offer that the
/// play scene named in GlobalData.g_bShop comes first.
/// </summary>
public class ShopUI : MonoBehaviour {
	public ShopMain m_pShopMain;
	public GameObject m_pMainBG;
	public UITemplate m_UIBG;

	// The nine packs, as GoogleIABEventListener names them: beans 0-3, hearts 4-7, double bonus 8.
	private static readonly string[] m_szProductID = new string[9]{
		"com.sellarix.cocopocus.mgr.beans.100","com.sellarix.cocopocus.mgr.beans.220","com.sellarix.cocopocus.mgr.beans.360","com.sellarix.cocopocus.mgr.beans.500","com.sellarix.cocopocus.heart.5",
		"com.sellarix.cocopocus.heart.12","com.sellarix.cocopocus.heart.20","com.sellarix.cocopocus.heart.30","com.sellarix.cocopocus.mgr.item.doublebonus"
	};
	// A bean pack gives its number in thousands, the scale of the shop's prices.
	private static readonly uint[] m_dwPackMoney = new uint[4]{ 100000, 220000, 360000, 500000 };
	private static readonly ushort[] m_wPackHeart = new ushort[4]{ 5, 12, 20, 30 };
	// The offers of g_bShop 3, 4 and 5: sky-cannibal, clam-trap and egg-bomb, the items of their
	// mini-games.
	private static readonly ushort[] m_wOfferItemID = new ushort[3]{ 1033, 1048, 1051 };

	private const int m_nColumn = 4;			// item board: 4 x 3 cells of 128 px
	private const int m_nShowLine = 3;
	private const float m_fCellSize = 128f;
	private const float m_fPackHeight = 58f;	// pack rows

	private AnimationEffectMgr m_pAnimationEffectMgr;
	private RSEffectMgr m_pEffectMgr;
	private GoogleIABEventListener m_pIABListener;
	private TutorialShop m_pTutorialShop;
	private bool m_flagTutorial = false;		// the tutorial's root has been seen

	private GameObject m_pEscapePopup = null;
	private GameObject m_pNoticePopup = null;

	private GameObject m_pBtnBack;
	private GameObject m_pBtnBuy;
	private GameObject m_pBeanIcon;
	private GameObject m_pHeartIcon;
	private GameObject m_pMoneyNumber;
	private GameObject m_pHeartNumber;
	private GameObject m_pItemContainer;
	private GameObject m_pDetailName;
	private GameObject m_pDetailPrice;
	private GameObject[] m_pItemIcon;
	private GameObject[] m_pPackBtn;

	private Rect m_RectBack;
	private Rect m_RectBuy;
	private Rect[] m_RectItem;
	private Rect[] m_RectPack;

	private ArrayList m_listBuyItem;			// ItemTemplate, the offer first
	private byte[] m_bPackOrder;				// pack shown on each row
	private int m_nSelectItem = -1;				// index in m_listBuyItem
	private int m_nSelectPack = -1;				// pack index of the pressed row
	private bool m_flagCheckPurchase = true;	// look for paid packs on the next Update

	private float m_fDelayAction = 0f;

	private TextureManager m_pTextureMgr;
	private Texture2D[] m_pTexUI;

	void Start() {
		Resources.UnloadUnusedAssets();

		GlobalData.g_flagGUIEnabled = false;
		m_pAnimationEffectMgr = new AnimationEffectMgr();
		m_pEffectMgr = new RSEffectMgr(gameObject);

		GlobalData.OnLoadLocalSoundOption();
		GlobalData.OnLoadItemTemplateMgr();
		GlobalData.OnLoadUITemplateMgr();
		GlobalData.LoadSoundTemplateData();

		SetBuyItem();
		SetRect();
		InitUI();

		// The billing answers through the listener, which reports back here.
		m_pIABListener = gameObject.AddComponent<GoogleIABEventListener>();
		m_pIABListener.pShopUI = this;
		GoogleIAB.init(string.Empty);	// the store's licence key is not in the scripts

		// The shop tutorial runs until the profile's flag 5 is set.
		if (!SingleTon.MyChar.m_flagTutorial[5]) {
			m_pTutorialShop = gameObject.AddComponent<TutorialShop>();
			m_pTutorialShop.m_pShopUI = this;
			m_pTutorialShop.SetTutorial(1);
		}
	}

	/// <summary>
	/// Lists the item templates that can be bought. The item that g_bShop offers (3, 4, 5) moves to
	/// the front and is selected; the double bonus offer (2) moves its pack to the top row.
	/// </summary>
	void SetBuyItem() {
		m_listBuyItem = new ArrayList();
		ArrayList listTemplate = GlobalData.g_TemplateMgr.m_ItemTemplateMgr.GetList();
		for (int i = 0; i < listTemplate.Count; i++) {
			ItemTemplate pTemplate = (ItemTemplate)listTemplate[i];
			if (pTemplate.IsBuyItem()) {
				m_listBuyItem.Add(pTemplate);
			}
		}

		if (GlobalData.g_bShop >= 3 && GlobalData.g_bShop <= 5) {
			ushort wOfferID = m_wOfferItemID[GlobalData.g_bShop - 3];
			for (int i = 0; i < m_listBuyItem.Count; i++) {
				ItemTemplate pTemplate = (ItemTemplate)m_listBuyItem[i];
				if (pTemplate.m_wRefID == wOfferID) {
					m_listBuyItem.RemoveAt(i);
					m_listBuyItem.Insert(0, pTemplate);
					break;
				}
			}
		}
		if (m_listBuyItem.Count > 0) m_nSelectItem = 0;

		m_bPackOrder = new byte[9];
		byte bRow = 0;
		if (GlobalData.g_bShop == 2) m_bPackOrder[bRow++] = 8;
		for (byte i = 0; i < 9; i++) {
			if (GlobalData.g_bShop == 2 && i == 8) continue;
			m_bPackOrder[bRow++] = i;
		}
	}

	void SetRect() {
		m_RectBack = SizeControl.GetWorldRect(850f, 550f, 110f, 90f);
		m_RectBuy = SizeControl.GetWorldRect(300f, 46f, 256f, 64f);

		m_RectItem = new Rect[m_nColumn * m_nShowLine];
		for (int i = 0; i < m_RectItem.Length; i++) {
			float fX = 20f + (i % m_nColumn) * m_fCellSize;
			float fTop = 550f - (i / m_nColumn) * m_fCellSize;
			m_RectItem[i] = SizeControl.GetWorldRect(fX, fTop - m_fCellSize, m_fCellSize, m_fCellSize);
		}

		m_RectPack = new Rect[9];
		for (int i = 0; i < 9; i++) {
			float fTop = 552f - i * m_fPackHeight;
			m_RectPack[i] = SizeControl.GetWorldRect(580f, fTop - m_fPackHeight, 370f, m_fPackHeight);
		}
	}

	public void InitUI() {
		OnTextureLoad();

		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(12);
		if (m_UIBG == null) return;
		m_UIBG.OnLoadResource();

		m_pMainBG = (GameObject)Instantiate(m_UIBG.m_pResourceObject);
		if (m_pMainBG == null) return;
		SizeControl.initObj(m_pMainBG, 0f, 640f, 10f, 960f, 640f);
		m_pMainBG.transform.position = new Vector3(0f, 0f, 0f);

		// boards
		NewQuad("ItemBoard", 10f, 560f, 9f, 540f, 420f, m_pTexUI[0]);
		NewQuad("DetailBoard", 10f, 136f, 9f, 560f, 120f, m_pTexUI[0]);
		NewQuad("PackBoard", 580f, 560f, 9f, 370f, 540f, m_pTexUI[0]);

		// money and hearts
		m_pBeanIcon = NewQuad("Bean", 20f, 630f, 8f, 64f, 64f, m_pTexUI[3]);
		m_pHeartIcon = NewQuad("Heart", 300f, 630f, 8f, 64f, 64f, m_pTexUI[5]);
		m_pMoneyNumber = new GameObject("Money");
		m_pHeartNumber = new GameObject("HeartCount");
		ShowMoney();

		m_pBtnBack = NewQuad("BtnBack", 880f, 625f, 8f, 64f, 64f, m_pTexUI[1]);
		m_pBtnBuy = NewQuad("BtnBuy", 300f, 110f, 8f, 256f, 64f, m_pTexUI[7]);

		// detail of the selected item: name and price
		m_pDetailName = new GameObject("DetailName");
		m_pDetailPrice = new GameObject("DetailPrice");
		NewQuad("DetailBean", 30f, 80f, 8f, 40f, 40f, m_pTexUI[3]);

		// pack rows: icon, what it gives, get button
		m_pPackBtn = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			byte bPack = m_bPackOrder[i];
			float fTop = 552f - i * m_fPackHeight;
			GameObject pRow = new GameObject("Pack_" + bPack);

			Texture2D pIcon = m_pTexUI[3];
			if (bPack >= 4 && bPack < 8) pIcon = m_pTexUI[5];
			else if (bPack == 8) pIcon = m_pTexUI[4];
			GameObject pPackIcon = NewQuad("Icon", 600f, fTop - 5f, 8f, 48f, 48f, pIcon);
			pPackIcon.transform.parent = pRow.transform;

			Vector3 vPos = new Vector3(660f, fTop - 14f, 7f);
			if (bPack < 4) {
				GlobalData.ShowNumber(m_dwPackMoney[bPack], vPos, pRow, 1);
			} else if (bPack < 8) {
				GlobalData.ShowNumber(m_wPackHeart[bPack - 4], vPos, pRow, 1);
			} else {
				GlobalData.ShowText("X2", vPos, pRow, 0);
			}

			m_pPackBtn[i] = NewQuad("Get", 800f, fTop - 5f, 8f, 128f, 48f, m_pTexUI[7]);
			m_pPackBtn[i].transform.parent = pRow.transform;
		}

		ShowItemList();
	}

	// A GUI quad cloned from the template's object 0.
	GameObject NewQuad(string szName, float fX, float fY, float fZ, float fW, float fH, Texture pTexture) {
		GameObject pQuad = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pQuad, fX, fY, fZ, fW, fH);
		pQuad.name = szName;
		pQuad.layer = 20; // GUI!!!
		GlobalData.ChangeTexture(pQuad, pTexture);
		return pQuad;
	}

	void ShowMoney() {
		GlobalData.ShowNumber(SingleTon.MyChar.m_dwMoney, new Vector3(90f, 610f, 7f), m_pMoneyNumber, 3);
		GlobalData.ShowNumber(SingleTon.MyChar.m_wMyHeart, new Vector3(370f, 610f, 7f), m_pHeartNumber, 3);
	}

	/// <summary>
	/// Rebuilds the item board: a slot, the icon and the price per cell, and the select mark on the
	/// selected item.
	/// </summary>
	void ShowItemList() {
		if (m_pItemContainer != null) Destroy(m_pItemContainer);
		m_pItemContainer = new GameObject("ItemList");
		m_pItemIcon = new GameObject[m_RectItem.Length];

		GameObject pSlotPrefab = (GameObject)Resources.Load("Item/Prefab/ui_slot_nor");
		Inventory pSack = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory;

		for (int i = 0; i < m_RectItem.Length; i++) {
			if (i >= m_listBuyItem.Count) break;
			ItemTemplate pTemplate = (ItemTemplate)m_listBuyItem[i];

			float fX = 20f + (i % m_nColumn) * m_fCellSize;
			float fTop = 550f - (i / m_nColumn) * m_fCellSize;

			GameObject pSlot = (GameObject)Instantiate(pSlotPrefab);
			SizeControl.initObj(pSlot, fX + 8f, fTop - 4f, 8f, 112f, 112f);
			pSlot.transform.parent = m_pItemContainer.transform;

			pTemplate.OnIconLoad(GlobalData.g_TemplateMgr.m_ItemTemplateMgr.m_pTextureManager);
			m_pItemIcon[i] = NewQuad("Item_" + pTemplate.m_wRefID, fX + 16f, fTop - 8f, 7.5f, 96f, 96f, pTemplate.m_IconTexture);
			m_pItemIcon[i].transform.parent = m_pItemContainer.transform;

			// An item already in the sack shows no price: it cannot be bought again.
			if (pSack.GetRefItem(pTemplate.m_wRefID) == null) {
				GameObject pPrice = new GameObject("Price");
				pPrice.transform.parent = m_pItemContainer.transform;
				GlobalData.ShowNumber(pTemplate.m_dwCost, new Vector3(fX + 24f, fTop - 100f, 7f), pPrice, 1);
			}

			if (i == m_nSelectItem) {
				GameObject pSelectMark = NewQuad("Select", fX + 4f, fTop - 4f, 7.8f, 120f, 120f, m_pTexUI[6]);
				pSelectMark.transform.parent = m_pItemContainer.transform;
			}
		}

		ShowDetail();
	}

	void ShowDetail() {
		if (m_nSelectItem < 0) return;
		ItemTemplate pTemplate = (ItemTemplate)m_listBuyItem[m_nSelectItem];
		GlobalData.ShowText(pTemplate.m_szName, new Vector3(30f, 120f, 7f), m_pDetailName, 0);
		GlobalData.ShowNumber(pTemplate.m_dwCost, new Vector3(80f, 70f, 7f), m_pDetailPrice, 1);
	}

	void SelectItem(int nCell) {
		if (nCell >= m_listBuyItem.Count) return;

		OnClick(1, m_pItemIcon[nCell]);
		m_nSelectItem = nCell;
		ShowItemList();
	}

	/// <summary>
	/// Buys the selected item for its cost in beans and puts it in the sack, which saves it. An item
	/// already held, a full sack or too few beans leave everything as it was and show a notice.
	/// </summary>
	void OnBuyItem() {
		GlobalData.ChangeTexture(m_pBtnBuy, m_pTexUI[7]);
		if (m_nSelectItem < 0) return;

		ItemTemplate pTemplate = (ItemTemplate)m_listBuyItem[m_nSelectItem];
		Inventory pSack = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory;
		if (pSack.GetRefItem(pTemplate.m_wRefID) != null) {
			OnNotice("You already have it.", "이미 가지고 있습니다.");
			return;
		}
		if (pSack.GetEmptyPos() == 255) {
			OnNotice("Your sack is full.", "가방이 가득 찼습니다.");
			return;
		}
		if (!SingleTon.MyChar.OnChangeMoney(pTemplate.m_dwCost, false)) {
			OnNotice("Not enough beans.", "콩이 부족합니다.");
			return;
		}

		SingleTon.MyChar.OnAddItem(pTemplate, 1);
		ShowMoney();
		ShowItemList();
		OnShopEffect(m_pBtnBuy);
	}

	/// <summary>
	/// Asks the billing plug-in for the pressed pack. Nothing is granted here: the listener reports
	/// a paid purchase (ShowLog) or a failure (OnPopup).
	/// </summary>
	void OnBuyPack() {
		if (m_nSelectPack < 0) return;
		GlobalData.ChangeTexture(m_pPackBtn[m_nSelectPack], m_pTexUI[7]);
		byte bPack = m_bPackOrder[m_nSelectPack];
		m_nSelectPack = -1;

		GoogleIAB.purchaseProduct(m_szProductID[bPack]);
	}

	/// <summary>
	/// Grants each pack that the listener marked paid (its product ID saved as 1), once: the mark is
	/// cleared before the grant, and the pack is consumed so that the store sells it again.
	/// </summary>
	void OnCheckPurchase() {
		m_flagCheckPurchase = false;
		for (byte i = 0; i < 9; i++) {
			if (PlayerPrefs.GetInt(m_szProductID[i]) != 1) continue;

			PlayerPrefs.SetInt(m_szProductID[i], 0);
			OnGivePack(i);
			GoogleIAB.consumeProduct(m_szProductID[i]);
		}
	}

	void OnGivePack(byte bPack) {
		if (bPack < 4) {
			SingleTon.MyChar.OnChangeMoney(m_dwPackMoney[bPack], true);
			OnShopEffect(m_pBeanIcon);
		} else if (bPack < 8) {
			SingleTon.MyChar.OnChangeHeart(m_wPackHeart[bPack - 4], true);
			OnShopEffect(m_pHeartIcon);
		} else {
			SingleTon.MyChar.m_dwDoubleBonus = 2;
			SingleTon.MyChar.OnSaveDoubleBonus();
			OnShopEffect(m_pBeanIcon);
		}
		ShowMoney();
	}

	// Shop effect 99 (ShopMain loads it) on a bought item or pack.
	void OnShopEffect(GameObject pGameObject) {
		if (pGameObject == null) return;
		EffectTemplate pEffectTemplate = GlobalData.g_TemplateMgr.m_EffectTemplateMgr.GetEffectTemplate(99);
		if (pEffectTemplate == null) return;

		RSEffect pRSEffect = m_pEffectMgr.CreateRSEffect(pGameObject, pEffectTemplate);
		if (pRSEffect != null) {
			Vector3 vPos = pGameObject.transform.position;
			vPos.z -= 0.6f;
			pRSEffect.OnPlay(vPos, pEffectTemplate.m_fPlayTime);
		}
	}

	// The billing reported a purchase (paid, or consumed): log it and look for paid packs.
	public void ShowLog(GooglePurchase pPurchase) {
		Debug.Log("ShopUI purchase: " + pPurchase.productId);
		m_flagCheckPurchase = true;
	}

	// The billing's purchase data and signature, before the purchase is confirmed.
	public void ShowLog2(string szPurchaseData, string szSignature) {
		Debug.Log("ShopUI purchase data: " + szPurchaseData + " signature: " + szSignature);
	}

	/// <summary>
	/// A notice with one button (type 1, the only type the listener and the shop use); the next
	/// click on the button closes it.
	/// </summary>
	public void OnPopup(string szText, int nType) {
		if (m_pNoticePopup != null) Destroy(m_pNoticePopup);
		m_pNoticePopup = GlobalData.OnPopup(szText, 1, 0);
	}

	void OnNotice(string szEnglish, string szKorean) {
		if (GameConfig.GetLanguage() == 1) {
			OnPopup(szEnglish, 1);
		} else if (GameConfig.GetLanguage() == 0) {
			OnPopup(szKorean, 1);
		}
	}

	/// <summary>
	/// Handles one click in screen coordinates. An open popup takes every click, and so does the
	/// running tutorial.
	/// </summary>
	void ClickProcess(Vector3 vClickPos) {
		if (m_pEscapePopup != null) {
			if (GlobalData.g_RectPopupBtn[0].Contains(vClickPos)) {
				Application.Quit();
			} else if (GlobalData.g_RectPopupBtn[1].Contains(vClickPos)) {
				Destroy(m_pEscapePopup);
			}
			return;
		}
		if (m_pNoticePopup != null) {
			if (GlobalData.g_RectPopupBtn[0].Contains(vClickPos)) {
				OnClick(1, Camera.mainCamera.gameObject);
				Destroy(m_pNoticePopup);
			}
			return;
		}
		if (m_pTutorialShop != null) return;

		if (m_RectBack.Contains(vClickPos)) {
			GlobalData.ChangeTexture(m_pBtnBack, m_pTexUI[2]);
			OnClick(1, m_pBtnBack, "GoInventory", 0.8f);
			return;
		}
		if (m_RectBuy.Contains(vClickPos)) {
			GlobalData.ChangeTexture(m_pBtnBuy, m_pTexUI[8]);
			OnClick(1, m_pBtnBuy, "OnBuyItem", 0.8f);
			return;
		}
		for (int i = 0; i < m_RectItem.Length; i++) {
			if (m_RectItem[i].Contains(vClickPos)) {
				SelectItem(i);
				return;
			}
		}
		for (int i = 0; i < m_RectPack.Length; i++) {
			if (m_RectPack[i].Contains(vClickPos)) {
				m_nSelectPack = i;
				GlobalData.ChangeTexture(m_pPackBtn[i], m_pTexUI[8]);
				OnClick(1, m_pPackBtn[i], "OnBuyPack", 0.8f);
				return;
			}
		}
	}

	void TouchProcess() {
		if (Input.touchCount > 0) {
			Touch pTouch = Input.GetTouch(0);
			if (pTouch.phase == TouchPhase.Began) {
				ClickProcess(pTouch.position);
			}
		}
	}

	void MouseProcess() {
		if (m_fDelayAction < GameConfig.GetDelayTime()) return;
		if (Input.GetKey(KeyCode.Mouse0)) {
			m_fDelayAction = 0f;
			ClickProcess(Input.mousePosition);
		}
	}

	/// <summary>
	/// The tutorial never calls back, so its end is seen here: its root object is gone. The flag is
	/// then saved and the finished tutorial removed, so it stops ticking.
	/// </summary>
	void CheckTutorial() {
		if (m_pTutorialShop == null) return;
		if (m_pTutorialShop.m_pTutorialObject != null) {
			m_flagTutorial = true;
		} else if (m_flagTutorial) {
			SingleTon.MyChar.OnChangeTutorial(5, true);
			Destroy(m_pTutorialShop);
			m_pTutorialShop = null;
		}
	}

	void Update() {
		if (m_fDelayAction < GameConfig.GetDelayTime())
			m_fDelayAction += Time.deltaTime;

		m_pEffectMgr.OnUpdate(Time.deltaTime);
		CheckTutorial();

		if (m_flagCheckPurchase) {
			OnCheckPurchase();
		}

		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (m_pEscapePopup != null) {
				Destroy(m_pEscapePopup);
			} else {
				if (GameConfig.GetLanguage() == 1) {
					m_pEscapePopup = GlobalData.OnPopup("Do you want Quit?", 1, 1);
				} else if (GameConfig.GetLanguage() == 0) {
					m_pEscapePopup = GlobalData.OnPopup("게임을 종료하시겠습니까?", 1, 1);
				}
			}
		}

		if (GlobalData.g_SystemInfo.IsMobileDevice())
			TouchProcess();
		else
			MouseProcess();
	}

	void FixedUpdate() {
		if (m_pAnimationEffectMgr != null) {
			m_pAnimationEffectMgr.OnUpdate(Time.deltaTime);
		}
	}

	/// <summary>
	/// Back to the inventory. The offer has been shown, so g_bShop is cleared.
	/// </summary>
	void GoInventory() {
		GlobalData.g_flagGUIEnabled = true;
		GlobalData.g_bShop = 0;

		CleanScene();
		Application.LoadLevel("Inventory");
	}

	void CleanScene() {
		GlobalData.DestroyTexture((Texture[])m_pTexUI);
		GlobalData.CleanScene();
	}

	void OnTextureLoad() {
		m_pTexUI = new Texture2D[9];

		m_pTextureMgr = new TextureManager("UI/Scene/almanac");
		m_pTexUI[0] = m_pTextureMgr.GetTexture2D("ui_bg_common.png");
		m_pTexUI[1] = m_pTextureMgr.GetTexture2D("ui_btn_option_close_nor.png");
		m_pTexUI[2] = m_pTextureMgr.GetTexture2D("ui_btn_option_close_on.png");
		m_pTextureMgr.UnloadUnusedAssets();

		m_pTextureMgr = new TextureManager("UI/Scene/Shop");
		m_pTexUI[3] = m_pTextureMgr.GetTexture2D("ui_icon_bean_big.png");
		m_pTexUI[4] = m_pTextureMgr.GetTexture2D("ui_icon_shop_i_bonus.png");
		m_pTextureMgr.UnloadUnusedAssets();

		m_pTextureMgr = new TextureManager("UI/Scene/Play");
		m_pTexUI[5] = m_pTextureMgr.GetTexture2D("ui_icon_play_life.png");
		m_pTexUI[6] = m_pTextureMgr.GetTexture2D("ui_icon_sel.png");
		m_pTextureMgr.UnloadUnusedAssets();

		m_pTextureMgr = new TextureManager("UI/Scene/GameClear");
		m_pTexUI[7] = m_pTextureMgr.GetTexture2D("ui_btn_get_nor.png");
		m_pTexUI[8] = m_pTextureMgr.GetTexture2D("ui_btn_get_on.png");
		m_pTextureMgr.UnloadUnusedAssets();
	}

	/// <summary>
	/// Plays click sound uid and the push animation (8) for its length; when it ends, szCall is
	/// called on this object.
	/// </summary>
	void OnClick(ushort uid, GameObject pGameObject, string szCall = "", float fVolume = 0.8f) {
		float fPlayTime = GlobalData.OnFXSoundPlay(uid, pGameObject, fVolume);

		AnimationEffect pAnimationEffect = m_pAnimationEffectMgr.AddAnimationEffect(pGameObject, 8, fPlayTime, true);
		pAnimationEffect.m_pCallBackObject = this.gameObject;
		pAnimationEffect.m_szCallFunction = szCall;
	}

	void OnGUI() {
		if (GlobalData.g_flagGUIEnabled == false) {
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GlobalData.g_TexNone);
		} else {
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GlobalData.g_TexBlack);
		}
	}
}
