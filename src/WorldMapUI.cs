using UnityEngine;

/// <summary>
/// The stage picker. The maps the profile has opened are shown as tabs, the stages of the chosen
/// map as buttons with their record stars. A stage is open up to the one after the last cleared
/// top stage; choosing it goes to the inventory, which sends early and mini-game stages on to play.
/// </summary>
public class WorldMapUI : MonoBehaviour
{
	public WorldMapMain m_pWorldMapMain;
	public UITemplate m_UIBG;
	public GameObject m_pMainBG;

	private AnimationEffectMgr m_pAnimationEffectMgr;
	private RSEffectMgr m_pEffectMgr;

	private TextureManager m_pTextureMgr;
	private Texture2D[] m_pTexUI;
	private Texture2D m_pTexStar;

	private GameObject[] m_pMapBtn;
	private GameObject[] m_pStageBtn;
	private GameObject m_pStageContainer;
	private GameObject m_pEscapePopup = null;

	private Rect[] m_RectMap;
	private Rect[] m_RectStage;

	private ushort[] m_wStageID;		// stage IDs of the shown map, 0 = none
	private ushort m_wMapCount = 0;		// maps in the stage templates
	private ushort m_wOpenMap = 1;		// the last map opened
	private ushort m_wOpenStage = 1;	// the last stage that can be played
	private ushort m_wSelectMap = 1;

	private bool m_flagPress = false;
	private bool m_flagChangeScene = false;
	private RSSound m_pSound = null;

	// Map tabs: 6 in a row from (36, 520), 150 apart. Stage buttons: 2 rows of 5 from (100, 400).
	private float m_fTabX = 36f;
	private float m_fTabY = 520f;
	private float m_fTabGap = 150f;
	private float m_fStageX = 100f;
	private float m_fStageY = 400f;
	private float m_fStageGapX = 160f;
	private float m_fStageGapY = 170f;

	void Start()
	{
		Resources.UnloadUnusedAssets();

		GlobalData.g_flagGUIEnabled = false;
		m_pAnimationEffectMgr = new AnimationEffectMgr();
		m_pEffectMgr = new RSEffectMgr(gameObject);

		GlobalData.OnLoadUITemplateMgr();
		GlobalData.LoadSoundTemplateData();

		SetOpenStage();
		InitUI();
		OnStartBGM();
	}

	/// <summary>
	/// The top stage is the highest one played; once it has a record, the next one opens too.
	/// </summary>
	void SetOpenStage()
	{
		StageMgr pStageMgr = SingleTon.MyChar.m_pStageMgr;

		m_wOpenStage = pStageMgr.m_wTopStage;
		Stage pTop = pStageMgr.GetStage(m_wOpenStage);
		if (m_wOpenStage == 0 || (pTop != null && pTop.m_wRecordStar > 0))
		{
			m_wOpenStage++;
		}

		// The last stage with a template bounds both the open stage and the map count.
		ushort wLast = 0;
		while (GlobalData.g_TemplateMgr.m_StageTemplateMgr.GetStageTemplate((ushort)(wLast + 1)) != null)
		{
			wLast++;
			ushort wMap = pStageMgr.OnReturnMapID(wLast);
			if (m_wMapCount < wMap) m_wMapCount = wMap;
		}
		if (m_wOpenStage > wLast) m_wOpenStage = wLast;

		m_wOpenMap = pStageMgr.OnReturnMapID(m_wOpenStage);
		if (m_wOpenMap == 0) m_wOpenMap = 1;

		m_wSelectMap = SingleTon.MyChar.m_wCurMapID;
		if (m_wSelectMap < 1 || m_wSelectMap > m_wOpenMap) m_wSelectMap = m_wOpenMap;
	}

	void InitUI()
	{
		OnTextureLoad();

		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(5);
		if (m_UIBG == null) return;
		m_UIBG.OnLoadResource();

		m_pMainBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(m_pMainBG, 0f, 640f, 10f, 960f, 640f);
		GlobalData.ChangeTexture(m_pMainBG, m_pTexUI[0]);
		m_pMainBG.name = "WorldMapBG";

		// 50 is the title, 51 the chocolate roll behind the map.
		OnAddEffect(50, 480f, 590f, 5f);
		OnAddEffect(51, 480f, 320f, 9f);

		m_pMapBtn = new GameObject[6];
		m_RectMap = new Rect[6];
		for (int i = 0; i < m_pMapBtn.Length && i < m_wMapCount; i++)
		{
			float fX = m_fTabX + m_fTabGap * i;
			m_pMapBtn[i] = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(m_pMapBtn[i], fX, m_fTabY, 8f, 128f, 64f);
			m_pMapBtn[i].name = "Map" + (i + 1);
			m_pMapBtn[i].layer = 20;
			m_RectMap[i] = SizeControl.GetWorldRect(fX, m_fTabY - 64f, 128f, 64f);

			GameObject pText = new GameObject("MapText");
			GlobalData.ShowText("MAP " + (i + 1), new Vector3(fX + 24f, m_fTabY - 18f, 7f), pText, 0);
			pText.transform.parent = m_pMapBtn[i].transform;
		}

		m_pStageBtn = new GameObject[10];
		m_RectStage = new Rect[10];
		m_wStageID = new ushort[10];
		for (int i = 0; i < m_RectStage.Length; i++)
		{
			m_RectStage[i] = SizeControl.GetWorldRect(m_fStageX + m_fStageGapX * (i % 5), m_fStageY - m_fStageGapY * (i / 5) - 128f, 128f, 128f);
		}

		SetMap(m_wSelectMap);
	}

	/// <summary>
	/// Shows the tabs and rebuilds the stage buttons of one map.
	/// </summary>
	void SetMap(ushort wMapID)
	{
		m_wSelectMap = wMapID;

		for (int i = 0; i < m_pMapBtn.Length; i++)
		{
			if (m_pMapBtn[i] == null) continue;
			if (i + 1 == wMapID)
				GlobalData.ChangeTexture(m_pMapBtn[i], m_pTexUI[2]);
			else if (i + 1 <= m_wOpenMap)
				GlobalData.ChangeTexture(m_pMapBtn[i], m_pTexUI[1]);
			else
				GlobalData.ChangeTexture(m_pMapBtn[i], m_pTexUI[3]);
		}

		if (m_pStageContainer != null) Destroy(m_pStageContainer);
		m_pStageContainer = new GameObject("StageContainer");

		// The map's stages in ID order, as many as there are buttons.
		StageMgr pStageMgr = SingleTon.MyChar.m_pStageMgr;
		int nCount = 0;
		for (ushort wID = 1; nCount < m_wStageID.Length && GlobalData.g_TemplateMgr.m_StageTemplateMgr.GetStageTemplate(wID) != null; wID++)
		{
			if (pStageMgr.OnReturnMapID(wID) == wMapID) m_wStageID[nCount++] = wID;
		}

		for (int i = 0; i < m_pStageBtn.Length; i++)
		{
			m_pStageBtn[i] = null;
			if (i >= nCount)
			{
				m_wStageID[i] = 0;
				continue;
			}

			float fX = m_fStageX + m_fStageGapX * (i % 5);
			float fY = m_fStageY - m_fStageGapY * (i / 5);

			GameObject pBtn = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBtn, fX, fY, 8f, 128f, 128f);
			pBtn.name = "Stage" + m_wStageID[i];
			pBtn.layer = 20;
			pBtn.transform.parent = m_pStageContainer.transform;
			m_pStageBtn[i] = pBtn;

			if (m_wStageID[i] > m_wOpenStage)
			{
				GlobalData.ChangeTexture(pBtn, m_pTexUI[6]);
				continue;
			}
			GlobalData.ChangeTexture(pBtn, m_pTexUI[4]);

			GameObject pText = new GameObject("StageText");
			GlobalData.ShowText(wMapID + "-" + (i + 1), new Vector3(fX + 34f, fY - 40f, 7f), pText, 0);
			pText.transform.parent = pBtn.transform;

			// The record stars under the number.
			Stage pStage = pStageMgr.GetStage(m_wStageID[i]);
			int nStar = (pStage != null) ? pStage.m_wRecordStar : 0;
			for (int j = 0; j < nStar && j < 3; j++)
			{
				GameObject pStar = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pStar, fX + 16f + 32f * j, fY - 80f, 7f, 32f, 32f);
				GlobalData.ChangeTexture(pStar, m_pTexStar);
				pStar.name = "Star";
				pStar.transform.parent = pBtn.transform;
			}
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

		// Once a stage is chosen, nothing reacts until the scene changes.
		if (m_flagChangeScene) return;

		for (int i = 0; i < m_pMapBtn.Length; i++)
		{
			if (m_pMapBtn[i] != null && i + 1 <= m_wOpenMap && m_RectMap[i].Contains(vClickPos))
			{
				if (i + 1 != m_wSelectMap)
				{
					OnClick(1, m_pMapBtn[i]);
					SetMap((ushort)(i + 1));
				}
				return;
			}
		}

		for (int i = 0; i < m_pStageBtn.Length; i++)
		{
			if (m_pStageBtn[i] != null && m_wStageID[i] <= m_wOpenStage && m_RectStage[i].Contains(vClickPos))
			{
				m_flagChangeScene = true;
				SingleTon.MyChar.OnChoiceStage(m_wSelectMap, m_wStageID[i]);
				GlobalData.ChangeTexture(m_pStageBtn[i], m_pTexUI[5]);
				OnClick(1, m_pStageBtn[i], "GoInventory", 0.8f);
				return;
			}
		}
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

		// One click per touch or per press of the button.
		if (GlobalData.g_SystemInfo.IsMobileDevice())
		{
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				ClickProcess(Input.GetTouch(0).position);
			}
		}
		else
		{
			bool flagPress = Input.GetKey(KeyCode.Mouse0);
			if (flagPress && !m_flagPress)
			{
				ClickProcess(Input.mousePosition);
			}
			m_flagPress = flagPress;
		}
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

	/// <summary>
	/// The menu music 10001 goes on from the saved time; the title saves 0 before it comes here.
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

	void GoInventory()
	{
		GlobalData.g_flagGUIEnabled = true;
		if (m_pSound != null)
		{
			SingleTon.MyChar.OnSaveBGMTime(m_pSound.m_fCurPlayTime);
		}
		CleanScene();
		Application.LoadLevel("Inventory");
	}

	void CleanScene()
	{
		GlobalData.DestroyTexture((Texture[])m_pTexUI);
		GlobalData.DestroyTexture(m_pTexStar);
		GlobalData.CleanScene();
	}

	void OnTextureLoad()
	{
		m_pTextureMgr = new TextureManager("UI/Scene/WorldMap");

		m_pTexUI = new Texture2D[7];
		m_pTexUI[0] = m_pTextureMgr.GetTexture2D("ui_bg_worldmap.png");
		m_pTexUI[1] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_map_nor.png");
		m_pTexUI[2] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_map_on.png");
		m_pTexUI[3] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_map_lock.png");
		m_pTexUI[4] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_stage_nor.png");
		m_pTexUI[5] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_stage_on.png");
		m_pTexUI[6] = m_pTextureMgr.GetTexture2D("ui_btn_wmap_stage_lock.png");
		m_pTextureMgr.UnloadUnusedAssets();

		// The star of the clear screen.
		m_pTextureMgr = new TextureManager("UI/Scene/GameClear");
		m_pTexStar = m_pTextureMgr.GetTexture2D("ui_icon_star.png");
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
