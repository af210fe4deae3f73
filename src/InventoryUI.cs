using UnityEngine;

/// <summary>
/// The loadout before a stage. The left column is the slot inventory the stage's slot bar is made
/// from; the right grid is the sack. Tapping a sack unit selects it and puts it into a free slot,
/// tapping a slot takes its unit out. The selected unit is upgraded to its next grade for its cost.
/// </summary>
public class InventoryUI : MonoBehaviour
{
	public InventoryMain m_pInventotyMain;
	public UITemplate m_UIBG;
	public GameObject m_pMainBG;

	private AnimationEffectMgr m_pAnimationEffectMgr;
	private RSEffectMgr m_pEffectMgr;
	private TutorialInventory m_pTutorial = null;

	private Inventory m_pSlotInventory;
	private Inventory m_pSackInventory;
	private SlotItemMgr m_pSlotItemMgr;			// left column
	private SlotItemMgr m_pSackItemMgr;			// right grid
	private Item m_pSelectItem = null;

	private GameObject m_pBtnBack;
	private GameObject m_pBtnUpgrade;
	private GameObject m_pBtnStart;
	private GameObject m_pBtnAlmanac;
	private GameObject m_pTextMoney;
	private GameObject m_pTextName;
	private GameObject m_pTextGrade;
	private GameObject m_pTextCost;
	private GameObject m_pEscapePopup = null;

	private Rect m_RectBack;
	private Rect m_RectUpgrade;
	private Rect m_RectStart;
	private Rect m_RectAlmanac;
	private Rect m_RectSack;
	private Rect m_RectSackView;

	// The sack scrolls by whole layout pixels; 4 rows of 80 are in view.
	private int m_nSackLine = 0;
	private float m_fScroll = 0f;
	private float m_fScrollMax = 0f;
	private Vector3 m_vSackPos;

	private bool m_flagPress = false;
	private bool m_flagDrag = false;
	private bool m_flagChangeScene = false;
	private Vector3 m_vStartPos;
	private Vector3 m_vLastPos;
	private float m_fTouchDistance = 15f;

	private RSSound m_pSound = null;

	private TextureManager m_pTextureMgr;
	private Texture2D[] m_pTexUI;

	void Start()
	{
		Resources.UnloadUnusedAssets();

		GlobalData.g_flagGUIEnabled = false;
		m_pAnimationEffectMgr = new AnimationEffectMgr();
		m_pEffectMgr = new RSEffectMgr(gameObject);

		GlobalData.OnLoadUITemplateMgr();
		GlobalData.LoadSoundTemplateData();

		m_pSlotInventory = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory;
		m_pSackInventory = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory;

		SetRect();
		InitUI();
		OnStartBGM();

		// 3 is the inventory tutorial, 4 the upgrade one, shown on a later visit.
		if (!SingleTon.MyChar.m_flagTutorial[3])
		{
			StartTutorial(1);
		}
		else if (!SingleTon.MyChar.m_flagTutorial[4])
		{
			StartTutorial(2);
		}
	}

	void SetRect()
	{
		m_RectBack = SizeControl.GetWorldRect(820f, 507f, 160f, 128f);
		m_RectUpgrade = SizeControl.GetWorldRect(160f, 15f, 240f, 40f);
		m_RectAlmanac = SizeControl.GetWorldRect(500f, 20f, 200f, 90f);
		m_RectStart = SizeControl.GetWorldRect(740f, 20f, 200f, 90f);
		m_RectSackView = SizeControl.GetWorldRect(475f, 135f, 480f, 320f);
	}

	void InitUI()
	{
		OnTextureLoad();

		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(5);
		if (m_UIBG == null) return;
		m_UIBG.OnLoadResource();

		m_pMainBG = (GameObject)Instantiate(m_UIBG.m_pResourceObject);
		if (m_pMainBG == null) return;
		SizeControl.initObj(m_pMainBG, 0f, 640f, 10f, 960f, 640f);
		m_pMainBG.transform.position = new Vector3(0f, 0f, 0f);

		// 51 rolls behind the screen, as on the world map.
		OnAddEffect(51, 480f, 320f, 9.5f);

		GameObject pTitle = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pTitle, -90f, 627f, 8f, 512f, 64f);
		GlobalData.ChangeTexture(pTitle, m_pTexUI[0]);
		pTitle.name = "Title";

		m_pBtnBack = MakeButton("BtnBack", 880f, 625f, 64f, 64f, m_pTexUI[1]);

		GameObject pInfoBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pInfoBG, 135f, 560f, 9f, 330f, 490f);
		GlobalData.ChangeTexture(pInfoBG, m_pTexUI[3]);
		pInfoBG.name = "InfoBG";

		m_pBtnUpgrade = MakeButton("BtnUpgrade", 152f, 67f, 256f, 64f, m_pTexUI[4]);
		m_pBtnAlmanac = MakeButton("BtnAlmanac", 472f, 129f, 256f, 128f, m_pTexUI[5]);
		m_pBtnStart = MakeButton("BtnStart", 712f, 129f, 256f, 128f, m_pTexUI[7]);

		m_pTextMoney = new GameObject("Money");
		m_pTextName = new GameObject("UnitName");
		m_pTextGrade = new GameObject("UnitGrade");
		m_pTextCost = new GameObject("UnitCost");

		MakeSlot();
		MakeSack();
		ShowInfo();
	}

	GameObject MakeButton(string szName, float fX, float fY, float fW, float fH, Texture2D pTexture)
	{
		GameObject pBtn = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pBtn, fX, fY, 8f, fW, fH);
		GlobalData.ChangeTexture(pBtn, pTexture);
		pBtn.name = szName;
		pBtn.layer = 20;
		return pBtn;
	}

	/// <summary>
	/// The left column as the play screen builds it: 6 slots on maps 1 and 2, 7 on map 3 and 8 from
	/// map 4, plus the bought ones, at most 8.
	/// </summary>
	void MakeSlot()
	{
		ushort wMapIndex = SingleTon.MyChar.m_wCurMapID;
		m_pSlotItemMgr = MakeSlotItemMgr((byte)(wMapIndex < 3 ? 6 : wMapIndex == 3 ? 7 : 8), "SlotContainer");
		m_pSlotItemMgr.OnCreateEmptySlot();
		m_pSlotItemMgr.SetupSlotItem(m_pSlotInventory.GetList(), 1, 1);
	}

	/// <summary>
	/// The sack in rows of four from (475, 475), as the almanac lays out its list.
	/// </summary>
	void MakeSack()
	{
		m_pSackItemMgr = MakeSlotItemMgr(8, "SackContainer");
		m_vSackPos = m_pSackItemMgr.m_pContainer.transform.position;

		m_RectSack = m_pSackItemMgr.OnCreateSlot(new Vector3(475f, 475f, 7f), m_pSackInventory.GetCount());
		m_nSackLine = m_pSackItemMgr.GetLine() - 1;
		m_fScrollMax = (m_nSackLine > 3) ? 80f * (m_nSackLine - 3) : 0f;

		m_pSackItemMgr.SetupSlotItem(m_pSackInventory.GetList(), 0, 1);
	}

	/// <summary>
	/// A slot manager on the item slot prefabs, as the play screen makes its slot bar.
	/// </summary>
	SlotItemMgr MakeSlotItemMgr(byte bSlotCount, string szName)
	{
		SlotItemMgr pSlotItemMgr = new SlotItemMgr(bSlotCount);

		GameObject pItemNormal = (GameObject)Resources.Load("Item/Prefab/ui_slot_nor");
		GameObject pItemSelect = (GameObject)Resources.Load("Item/Prefab/ui_slot_on");
		pItemSelect.transform.localScale = SizeControl.GetWorldScale(128f, 128f);
		Material pItemMat = (Material)Resources.Load("Item/Materials/ui_slot_on");
		GameObject pCostBG = (GameObject)Resources.Load("Item/Prefab/CostBG");

		pSlotItemMgr.OnCreateContainerObject(szName, new Vector3(-13f, 0f, -4f), pItemNormal, pItemSelect, pItemMat, pCostBG);
		return pSlotItemMgr;
	}

	/// <summary>
	/// Money, and the selected unit's name, grade and upgrade cost.
	/// </summary>
	void ShowInfo()
	{
		GlobalData.ShowText("MONEY " + SingleTon.MyChar.m_dwMoney, new Vector3(560f, 615f, 6f), m_pTextMoney, 0);

		if (m_pSelectItem == null) return;

		GlobalData.ShowText(m_pSelectItem.GetName(), new Vector3(160f, 480f, 6f), m_pTextName, 0);
		GlobalData.ShowText("GRADE " + m_pSelectItem.m_bGrade, new Vector3(160f, 400f, 6f), m_pTextGrade, 0);
		if (m_pSelectItem.CanUpgradeItem())
			GlobalData.ShowText("UPGRADE " + m_pSelectItem.m_pItemTemplate.m_dwCost, new Vector3(160f, 340f, 6f), m_pTextCost, 0);
		else
			GlobalData.ShowText("", new Vector3(160f, 340f, 6f), m_pTextCost, 0);
	}

	/// <summary>
	/// Takes the unit of the tapped left slot out of the slot inventory (saved).
	/// </summary>
	public void SelectLSlot(Vector3 vPos)
	{
		SlotItem pSlotItem = m_pSlotItemMgr.GetSlotItem(m_pSlotItemMgr.GetSlotItemNum(vPos));
		if (pSlotItem == null || pSlotItem.m_pItem == null) return;

		GlobalData.OnFXSoundPlay(1, pSlotItem.m_pGameObject, 0.8f);
		SingleTon.MyChar.OnRemoveItem(m_pSlotInventory, pSlotItem.m_pItem);
		m_pSlotItemMgr.SetupSlotItem(m_pSlotInventory.GetList(), 1, 1);
	}

	/// <summary>
	/// Selects the tapped sack unit and puts it into the first free slot unless it is in one.
	/// </summary>
	public void SelectRSlot(Vector3 vPos)
	{
		SlotItem pSlotItem = m_pSackItemMgr.OnSelectSlotItem(GetSackPos(vPos));
		if (pSlotItem == null) return;

		GlobalData.OnFXSoundPlay(1, pSlotItem.m_pGameObject, 0.8f);
		m_pSelectItem = pSlotItem.m_pItem;

		if (m_pSlotInventory.GetItem(m_pSelectItem.m_dwID) == null && m_pSlotInventory.GetCount() < m_pSlotItemMgr.m_bSlotCount)
		{
			SingleTon.MyChar.OnAddItem(m_pSlotInventory, m_pSelectItem, m_pSlotInventory.GetEmptyPos());
			m_pSlotItemMgr.SetupSlotItem(m_pSlotInventory.GetList(), 1, 1);
		}
		ShowInfo();
	}

	/// <summary>
	/// Index of the sack cell under a screen point, counted from the top row; -1 when none.
	/// </summary>
	int GetSackPos(Vector3 vPos)
	{
		if (!m_RectSackView.Contains(vPos)) return -1;

		float fY = vPos.y - m_RectSack.y - GlobalData.CalScreenHeight(m_fScroll);
		if (fY < 0) return -1;

		int nCol = (int)(vPos.x - m_RectSack.x) / GlobalData.CalScreenWidth(120f);
		int nRow = m_nSackLine - (int)fY / GlobalData.CalScreenHeight(80f);
		if (nCol > 3 || nRow < 0) return -1;

		return nCol + nRow * 4;
	}

	void OnScrollSack(float fDelta)
	{
		m_fScroll += fDelta;
		if (m_fScroll > m_fScrollMax) m_fScroll = m_fScrollMax;
		if (m_fScroll < 0) m_fScroll = 0;

		Vector3 vMove = SizeControl.GetWorldPostion(0f, m_fScroll, 0f) - SizeControl.GetWorldPostion(0f, 0f, 0f);
		m_pSackItemMgr.m_pContainer.transform.position = new Vector3(m_vSackPos.x, m_vSackPos.y + vMove.y, m_vSackPos.z);
	}

	/// <summary>
	/// Raises the selected unit to the next item of its kind, the next grade, when the money pays
	/// its cost. Without the money nothing changes.
	/// </summary>
	public void UnitUpgrade()
	{
		if (m_pSelectItem == null || !m_pSelectItem.CanUpgradeItem()) return;

		ItemTemplate pCurTemplate = m_pSelectItem.m_pItemTemplate;
		ItemTemplate pNextTemplate = GlobalData.GetItemTemplate((ushort)(pCurTemplate.m_wRefID + 1));
		if (pNextTemplate == null || pNextTemplate.m_wBaseRefID != pCurTemplate.m_wBaseRefID || pNextTemplate.m_bGrade != pCurTemplate.m_bGrade + 1) return;

		if (!SingleTon.MyChar.OnChangeMoney(pCurTemplate.m_dwCost, false)) return;

		pNextTemplate.OnIconLoad(GlobalData.g_TemplateMgr.m_ItemTemplateMgr.m_pTextureManager);
		m_pSelectItem.SetItemTemplate(pNextTemplate);
		m_pSelectItem.OnSaveLocalData();

		// The slot inventory holds its own copy of the item.
		Item pSlotItem = m_pSlotInventory.GetItem(m_pSelectItem.m_dwID);
		if (pSlotItem != null) pSlotItem.SetItemTemplate(pNextTemplate);

		GlobalData.OnFXSoundPlay(1, m_pBtnUpgrade, 0.8f);
		m_pSlotItemMgr.SetupSlotItem(m_pSlotInventory.GetList(), 1, 1);
		m_pSackItemMgr.SetupSlotItem(m_pSackInventory.GetList(), 0, 1);
		ShowInfo();
	}

	void StartTutorial(byte bType)
	{
		m_pTutorial = gameObject.AddComponent<TutorialInventory>();
		m_pTutorial.m_pInventoryUI = this;
		m_pTutorial.SetTutorial(bType);
	}

	/// <summary>
	/// Called by TutorialInventory with its flag: 3 inventory, 4 upgrade.
	/// </summary>
	public void EndTutorial(byte bType)
	{
		SingleTon.MyChar.OnChangeTutorial(bType, true);
		Destroy(m_pTutorial);
		m_pTutorial = null;
	}

	void ClickProcess(Vector3 vClickPos)
	{
		// The quit popup is modal: its first button quits, its second closes it.
		if (m_pEscapePopup != null)
		{
			if (GlobalData.g_RectPopupBtn[0].Contains(vClickPos))
			{
				Application.Quit();
			}
			else if (GlobalData.g_RectPopupBtn[1].Contains(vClickPos))
			{
				Destroy(m_pEscapePopup);
			}
			return;
		}

		if (m_flagChangeScene) return;

		if (m_RectBack.Contains(vClickPos))
		{
			m_flagChangeScene = true;
			GlobalData.ChangeTexture(m_pBtnBack, m_pTexUI[2]);
			OnClick(1, m_pBtnBack, "GoWorldMap", 0.8f);
		}
		else if (m_RectStart.Contains(vClickPos))
		{
			m_flagChangeScene = true;
			GlobalData.ChangeTexture(m_pBtnStart, m_pTexUI[8]);
			OnClick(1, m_pBtnStart, "GoPlayGame", 0.8f);
		}
		else if (m_RectAlmanac.Contains(vClickPos))
		{
			m_flagChangeScene = true;
			GlobalData.ChangeTexture(m_pBtnAlmanac, m_pTexUI[6]);
			OnClick(1, m_pBtnAlmanac, "GoAlmanac", 0.8f);
		}
		else if (m_RectUpgrade.Contains(vClickPos))
		{
			UnitUpgrade();
		}
		else if (m_RectSackView.Contains(vClickPos))
		{
			SelectRSlot(vClickPos);
		}
		else if (m_pSlotItemMgr.m_RectSlot.Contains(vClickPos))
		{
			SelectLSlot(vClickPos);
		}
	}

	/// <summary>
	/// Mouse and touch alike: a press that is let go where it began is a click; a press that
	/// began on the sack scrolls it while it moves.
	/// </summary>
	void InputProcess()
	{
		bool flagPress = false;
		Vector3 vPos = m_vLastPos;

		if (GlobalData.g_SystemInfo.IsMobileDevice())
		{
			if (Input.touchCount > 0)
			{
				Touch pTouch = Input.GetTouch(0);
				vPos = pTouch.position;
				flagPress = pTouch.phase != TouchPhase.Ended && pTouch.phase != TouchPhase.Canceled;
			}
		}
		else
		{
			flagPress = Input.GetKey(KeyCode.Mouse0);
			vPos = Input.mousePosition;
		}

		if (flagPress && !m_flagPress)
		{
			m_vStartPos = vPos;
			m_flagDrag = m_RectSackView.Contains(vPos);
		}
		else if (flagPress)
		{
			if (m_flagDrag) OnScrollSack((vPos.y - m_vLastPos.y) * 640f / Screen.height);
		}
		else if (m_flagPress)
		{
			if (Mathf.Abs(vPos.x - m_vStartPos.x) < m_fTouchDistance && Mathf.Abs(vPos.y - m_vStartPos.y) < m_fTouchDistance)
			{
				ClickProcess(m_vStartPos);
			}
		}

		m_vLastPos = vPos;
		m_flagPress = flagPress;
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (m_pEscapePopup != null)
			{
				Destroy(m_pEscapePopup);
			}
			else if (GameConfig.GetLanguage() == (byte)Language.NATION.ENG)
			{
				m_pEscapePopup = GlobalData.OnPopup("Do you want Quit?", 1, 1);
			}
			else if (GameConfig.GetLanguage() == (byte)Language.NATION.KOR)
			{
				m_pEscapePopup = GlobalData.OnPopup("게임을 종료하시겠습니까?", 1, 1);
			}
		}

		// While a tutorial runs, it takes the taps and calls SelectLSlot, SelectRSlot and UnitUpgrade.
		if (m_pTutorial != null)
		{
			m_flagPress = false;
			return;
		}

		InputProcess();
	}

	void FixedUpdate()
	{
		m_pAnimationEffectMgr.OnUpdate(Time.deltaTime);
		m_pEffectMgr.OnUpdate(Time.deltaTime);

		if (GlobalData.g_BGMSoundMgr != null)
		{
			GlobalData.g_BGMSoundMgr.OnUpdate(Time.deltaTime);
		}
	}

	void OnAddEffect(ushort wRefID, float fX, float fY, float fZ)
	{
		EffectTemplate pEffectTemplate = GlobalData.g_TemplateMgr.m_EffectTemplateMgr.GetEffectTemplate(wRefID);
		if (pEffectTemplate == null) return;

		RSEffect pRSEffect = m_pEffectMgr.CreateRSEffect(pEffectTemplate);
		if (pRSEffect != null)
		{
			pRSEffect.OnPlay(SizeControl.GetWorldPostion(fX, fY, fZ), pEffectTemplate.m_fPlayTime);
		}
	}

	/// <summary>
	/// The menu music 10001 goes on from the time the world map or the almanac saved.
	/// </summary>
	void OnStartBGM()
	{
		if (GlobalData.g_flagBGMSound == false) return;

		if (GlobalData.g_BGMSoundMgr != null)
		{
			GlobalData.g_BGMSoundMgr.AllStop();
			GlobalData.g_BGMSoundMgr.RemoveAll();
		}

		GlobalData.SetBGMSoundMgr(gameObject);

		SoundTemplate pSoundTemplate = GlobalData.g_SoundTemplateMgr.GetSoundTemplate(10001);
		if (pSoundTemplate != null)
		{
			m_pSound = GlobalData.g_BGMSoundMgr.CreateRSSound(pSoundTemplate);
			m_pSound.m_bType = 1;
			m_pSound.OnPlay(0.6f, 1, SingleTon.MyChar.OnLoadBGMTime());
		}
	}

	/// <summary>
	/// Plays the click sound; the timer effect calls szCall on this object when the sound ends.
	/// </summary>
	void OnClick(ushort uid, GameObject pGameObject, string szCall = "", float fVolume = 0.8f)
	{
		float fPlayTime = GlobalData.OnFXSoundPlay(uid, pGameObject, fVolume);

		AnimationEffect pAnimationEffect = m_pAnimationEffectMgr.AddAnimationEffect(pGameObject, AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TIME, fPlayTime, true);
		pAnimationEffect.m_pCallBackObject = gameObject;
		pAnimationEffect.m_szCallFunction = szCall;
	}

	/// <summary>
	/// The music time is saved before each scene change; the almanac goes on from it.
	/// </summary>
	void LeaveScene(string szScene)
	{
		GlobalData.g_flagGUIEnabled = true;
		if (m_pSound != null)
		{
			SingleTon.MyChar.OnSaveBGMTime(m_pSound.m_fCurPlayTime);
		}
		CleanScene();
		Application.LoadLevel(szScene);
	}

	void GoPlayGame()
	{
		LeaveScene("PlayGame");
	}

	void GoAlmanac()
	{
		LeaveScene("Almanac");
	}

	void GoWorldMap()
	{
		LeaveScene("WorldMap");
	}

	void CleanScene()
	{
		GlobalData.DestroyTexture((Texture[])m_pTexUI);
		GlobalData.CleanScene();
	}

	void OnTextureLoad()
	{
		m_pTexUI = new Texture2D[9];

		m_pTextureMgr = new TextureManager("UI/Scene/Inventory");
		m_pTexUI[0] = m_pTextureMgr.GetTexture2D("ui_title_inven.png");
		m_pTexUI[3] = m_pTextureMgr.GetTexture2D("ui_bg_inven_info.png");
		m_pTexUI[4] = m_pTextureMgr.GetTexture2D("ui_btn_inven_upgrade.png");
		m_pTexUI[5] = m_pTextureMgr.GetTexture2D("ui_btn_inven_almanac_nor.png");
		m_pTexUI[6] = m_pTextureMgr.GetTexture2D("ui_btn_inven_almanac_on.png");
		m_pTexUI[7] = m_pTextureMgr.GetTexture2D("ui_btn_inven_start_nor.png");
		m_pTexUI[8] = m_pTextureMgr.GetTexture2D("ui_btn_inven_start_on.png");
		m_pTextureMgr.UnloadUnusedAssets();

		// The back button of the almanac.
		m_pTextureMgr = new TextureManager("UI/Scene/almanac");
		m_pTexUI[1] = m_pTextureMgr.GetTexture2D("ui_btn_option_close_nor.png");
		m_pTexUI[2] = m_pTextureMgr.GetTexture2D("ui_btn_option_close_on.png");
		m_pTextureMgr.UnloadUnusedAssets();
	}

	void OnGUI()
	{
		if (GlobalData.g_flagGUIEnabled == false)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GlobalData.g_TexNone);
		}
		else
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GlobalData.g_TexBlack);
		}
	}
}
