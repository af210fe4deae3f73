/*
 * Builds and runs the game's title screen: a background, title art, a Play button, and an
 * egg-shaped options drawer that slides open to show a credits button and BGM and FX toggles.
 * Start loads saved sound options, templates and textures, builds the object tree in InitTitle and
 * starts the title music. Update and FixedUpdate then poll input, step the drawer and credits
 * animations and tick the effect manager. Clicks pass through OnClick, which plays a sound and
 * queues a timed effect that calls back a method by name (GoPrologue, GoWorldMap, EndCredit) on
 * this object when it ends. The credits screen replaces the title tree and scrolls upward until
 * EndCredit rebuilds the title.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity drives this component: Start once, Update every frame for input and the drawer slide,
/// FixedUpdate every physics step for the credits scroll and effects, and OnGUI for the full-screen
/// overlay.
/// </summary>
public class GameTitleUI : MonoBehaviour
{
    public GameTitleMain m_pGameTitleMain;
    /// <summary>
    /// Set only through SetUp, together with m_szCallBackFunction.
    /// </summary>
    public GameObject m_pLoader;
    public string m_szCallBackFunction;
    public GameObject m_pMainBG;
    public GameObject m_pMain;

    /// <summary>
    /// UI template 2 from the global template manager. Its resource object becomes the background,
    /// and its first game object is cloned for every sprite on the title and credits screens.
    /// </summary>
    public UITemplate m_UIBG;

    /// <summary>
    /// Credit text lines and their matching x positions. InitCredit indexes both arrays with the
    /// same i, so they must keep the same length (27).
    /// </summary>
    private string[] m_szCredit;
    private float[] m_fPosX;
    /// <summary>
    /// True while the credits screen is up. It sends clicks to the exit button only, turns on drag
    /// scrolling in Update and the automatic scroll in FixedUpdate.
    /// </summary>
    private bool m_flagCredit;
    private Vector3 vPushSize;
    private Vector3 vPushPos;

    public RSSoundMgr m_pSoundMgr;

    /// <summary>
    /// Position of the last click accepted by ClickProcess. A new click at exactly the same x and y
    /// is ignored.
    /// </summary>
    private Vector3 m_vMousePos = Vector3.zero;

    private TextureManager m_pTextureMgr;

    /// <summary>
    /// Textures indexed by slot, filled in OnBtnTextureLoad. For example, 3 and 4 are Play normal
    /// and pressed, 5 and 6 are unchecked and checked, and 16 and 17 are close normal and pressed.
    /// </summary>
    private Texture2D[] m_pTexMain;

    private AnimationEffectMgr m_pAnimationEffectMgr;

    /// <summary>
    /// Root of the credits screen. Moving it scrolls every credit line and image parented to it.
    /// </summary>
    private GameObject m_pCREDIT;
    /// <summary>
    /// Parent of both egg halves, so the vibration effect added to it shakes the whole drawer.
    /// </summary>
    private GameObject m_pOptionEgg; 
    private GameObject m_pBtnPlay;
    private GameObject m_pBtnCredit;
    private GameObject m_pBtnExit;

    /// <summary>
    /// Top egg half. The dino panel and its buttons are parented under it, so moving this one
    /// object in OnMoveOption slides the whole options panel.
    /// </summary>
    private GameObject m_pShowBtnUp;
    private GameObject m_pShowBtnDown;
    private GameObject m_pShowBtnBG;
    private GameObject m_pShowDinoBG;

    private GameObject m_pShowBtnHome;
    private GameObject m_pShowBtnBGM;
    private GameObject m_pShowBtnFX;

    private GameObject m_pOptionBtnInfo;

    /// <summary>
    /// Screen hit areas, computed once in OnInitRect. They stay fixed while the panel slides.
    /// Clicks on credit, BGM and FX are gated only by m_bFlagOption.
    /// </summary>
    private Rect m_rectPlay;
    private Rect m_rectCredit;
    private Rect m_rectExit;
    private Rect m_rectOption;
    private Rect m_rectBGM;
    private Rect m_rectFX;

    private GameObject m_pGUIText;

    /// <summary>
    /// While this is not null the quit popup is modal: ClickProcess handles only its two buttons.
    /// </summary>
    private GameObject m_pEscapePopup;

    /// <summary>
    /// Drawer openness from 0 (closed) to 1 (open), clamped in OnMoveOption.
    /// </summary>
    private float m_fDelta;
    /// <summary>
    /// Time of the current Update while the slide runs. Subtracting m_fDelaytime, the time the
    /// option button was pressed, gives the elapsed slide time.
    /// </summary>
    private float m_fPlaytime;
    private float m_fDelaytime;
    /// <summary>
    /// True while the drawer is sliding. OnMoveOption clears it once m_fDelta passes 0 or 1.
    /// </summary>
    private bool m_bTimeAct;
    private bool m_bFlagOption;
    private bool flagVibeEgg;
    /// <summary>
    /// Summed in FixedUpdate. Once it passes 2 seconds the egg vibration starts (once).
    /// </summary>
    private float m_fEggVibrationTime;
    /// <summary>
    /// Time since the last accepted mouse click. MouseProcess waits until it reaches
    /// GameConfig.GetDelayTime().
    /// </summary>
    private float m_fDelayAction;
    /// <summary>
    /// Pending vertical drag for the credits. Update applies a fifth of it and then zeroes it, so
    /// each amount is used once.
    /// </summary>
    private float m_fMoveY;
    /// <summary>
    /// Credits scroll per FixedUpdate step. From the root's start at y 0, reaching the end
    /// threshold of 65 takes 1300 steps without dragging.
    /// </summary>
    private float m_fSpeed = 0.05f;

    //=============================================================================================

    public void SetUp(GameObject pLoader, string szCallBackFunction)
    {
        // Only stores its arguments; nothing else happens here.
        m_pLoader = pLoader;
        m_szCallBackFunction = szCallBackFunction;
    }

	//=============================================================================================

	public void OnInitRect()
    {
        // Converts layout coordinates into world-space rectangles through SizeControl. It must run
        // before any click is processed.
        m_rectPlay = SizeControl.GetWorldRect(300, 85, 334, 114);
        m_rectOption = SizeControl.GetWorldRect(30, 20, 90, 60);
        m_rectCredit = SizeControl.GetWorldRect(50, 284, 60, 60);
        m_rectBGM = SizeControl.GetWorldRect(50, 202, 60, 60);
        m_rectFX = SizeControl.GetWorldRect(50, 120, 60, 60);
        m_rectExit = SizeControl.GetWorldRect(875, 550, 80, 80);
    }

    //=============================================================================================
    
    public void InitTitle()
    {
        // Rebuilds the whole title tree. Start and EndCredit both call it, so it reloads the
        // template manager each time and needs m_pTexMain to be loaded already.
        GlobalData.OnLoadUITemplateMgr();

        m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(2);

        // If the template or its instance is missing, the method stops before any title object is
        // made. Later code that touches m_pShowBtnBGM or m_pShowBtnUp relies on a full build.
        if(m_UIBG == null)
        {
            return;
        }

        m_UIBG.OnLoadResource();

        m_pMainBG = (GameObject)Instantiate(m_UIBG.m_pResourceObject);

        if (m_pMainBG == null)
        {
            return;
        }

        SizeControl.initObj(m_pMainBG, 0, 640, 10, 960, 640);

        m_pMainBG.transform.position = new Vector3(0, 0, 0);

        // Root of the title tree. InitCredit destroys this single object to remove the title, Play
        // button and drawer together.
        m_pMain = new GameObject("MainTitle");
        GameObject pTitle = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pTitle, -32, 599, 5, 1024, 256);
        pTitle.transform.parent = m_pMain.transform;
        GlobalData.ChangeTexture(pTitle, m_pTexMain[1]);
        pTitle.name = "Title";

        m_pBtnPlay = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pBtnPlay, 224, 182, 5, 512, 128);
        GlobalData.ChangeTexture(m_pBtnPlay, m_pTexMain[3]);
        m_pBtnPlay.name = "Play";
        // Layer 20 is set only on the Play button.
        m_pBtnPlay.layer = 20;
        m_pBtnPlay.transform.parent = m_pMain.transform;

        m_pOptionEgg = new GameObject("OptionEgg");
        m_pOptionEgg.transform.parent = m_pMain.transform;

        // Placed at y 476, which equals the fully open slide position 136 + 340 × 1. Start then
        // moves it to the closed position 136. After EndCredit it stays open, matching
        // m_bFlagOption, which is still true because credits can only be reached with the drawer
        // open.
        m_pShowBtnUp = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pShowBtnUp, 10, 476, 3, 128, 64);
        m_pShowBtnUp.name = "OptionUp";
        GlobalData.ChangeTexture(m_pShowBtnUp, m_pTexMain[7]);
        m_pShowBtnUp.transform.parent = m_pOptionEgg.transform;

        m_pShowBtnDown = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pShowBtnDown, 10, 95, 3, 128, 64);
        m_pShowBtnDown.name = "OptionDown";
        GlobalData.ChangeTexture(m_pShowBtnDown, m_pTexMain[8]);
        m_pShowBtnDown.transform.parent = m_pOptionEgg.transform;

        GameObject pCover = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pCover, 0, 64, 3, 128, 64);
        GlobalData.ChangeTexture(pCover, m_pTexMain[15]);
        pCover.transform.parent = m_pMain.transform;
        pCover.name = "Cover";

        m_pShowBtnBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pShowBtnBG, 10, 98, 5.1f, 128, 64);
        GlobalData.ChangeTexture(m_pShowBtnBG, m_pTexMain[9]);
        m_pShowBtnBG.name = "OptionBG";
        // The egg background hangs under the bottom half, so it stays put when the top half
        // slides.
        m_pShowBtnBG.transform.parent = m_pShowBtnDown.transform;

        m_pShowDinoBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pShowDinoBG, 10, 512, 5, 128, 512);
        GlobalData.ChangeTexture(m_pShowDinoBG, m_pTexMain[2]);
        m_pShowDinoBG.name = "Dino";
        // The dino panel, and everything parented to it below, follows the top egg half.
        m_pShowDinoBG.transform.parent = m_pShowBtnUp.transform;

        m_pOptionBtnInfo = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pOptionBtnInfo, 43, 340, 3.4f, 64, 64);
        GlobalData.ChangeTexture(m_pOptionBtnInfo, m_pTexMain[12]);
        m_pOptionBtnInfo.name = "ShowInfo";
        m_pOptionBtnInfo.transform.parent = m_pShowDinoBG.transform;

        m_pShowBtnBGM = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pShowBtnBGM, 43, 258, 3.4f, 64, 64);
        m_pShowBtnBGM.name = "ChangeBGM";
        GlobalData.ChangeTexture(m_pShowBtnBGM, m_pTexMain[10]);
        m_pShowBtnBGM.transform.parent = m_pShowDinoBG.transform;

        m_pShowBtnFX = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pShowBtnFX, 43, 176, 3.4f, 64, 64);
        m_pShowBtnFX.name = "ChangeFX";
        GlobalData.ChangeTexture(m_pShowBtnFX, m_pTexMain[11]);
        m_pShowBtnFX.transform.parent = m_pShowDinoBG.transform;

        GameObject pInfoTop = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pInfoTop, 45, 362, 3.5f, 64, 32);
        GlobalData.ChangeTexture(pInfoTop, m_pTexMain[13]);
        pInfoTop.name = "StringTop";

        GameObject pInfoBG1 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pInfoBG1, 45, 280, 3.5f, 16, 32);
        GlobalData.ChangeTexture(pInfoBG1, m_pTexMain[14]);
        pInfoBG1.name = "Strings";

        GameObject pInfoBG2 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pInfoBG2, 92, 280, 3.5f, 16, 32);
        GlobalData.ChangeTexture(pInfoBG2, m_pTexMain[14]);
        pInfoBG2.name = "Strings";

        GameObject pInfoBG3 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pInfoBG3, 45, 198, 3.5f, 16, 32);
        GlobalData.ChangeTexture(pInfoBG3, m_pTexMain[14]);
        pInfoBG3.name = "Strings";

        GameObject pInfoBG4 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pInfoBG4, 92, 198, 3.5f, 16, 32);
        GlobalData.ChangeTexture(pInfoBG4, m_pTexMain[14]);
        pInfoBG4.name = "Strings";

        // The info strips and option boards are parented after creation so they move with the dino
        // panel.
        pInfoTop.transform.parent = m_pShowDinoBG.transform;
        pInfoBG1.transform.parent = m_pShowDinoBG.transform;
        pInfoBG2.transform.parent = m_pShowDinoBG.transform;
        pInfoBG3.transform.parent = m_pShowDinoBG.transform;
        pInfoBG4.transform.parent = m_pShowDinoBG.transform;

        GameObject pOption1 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pOption1, 12, 370, 3.8f, 128, 128);
        GlobalData.ChangeTexture(pOption1, m_pTexMain[0]);
        pOption1.name = "Board1";

        GameObject pOption2 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pOption2, 12, 288, 3.8f, 128, 128);
        GlobalData.ChangeTexture(pOption2, m_pTexMain[0]);
        pOption2.name = "Board2";

        GameObject pOption3 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pOption3, 12, 206, 3.8f, 128, 128);
        GlobalData.ChangeTexture(pOption3, m_pTexMain[0]);
        pOption3.name = "Board3";

        pOption1.transform.parent = m_pShowDinoBG.transform;
        pOption2.transform.parent = m_pShowDinoBG.transform;
        pOption3.transform.parent = m_pShowDinoBG.transform;
	}

    //=============================================================================================

	void Start () 
    {
        // False makes OnGUI draw g_TexNone; GoPrologue and GoWorldMap set it true to switch to
        // g_TexBlack.
        GlobalData.g_flagGUIEnabled = false;
        m_pAnimationEffectMgr = new AnimationEffectMgr();
        flagVibeEgg = false;

        GlobalData.OnLoadLocalSoundOption();

        GlobalData.OnLoadItemTemplateMgr();
        GlobalData.LoadSoundTemplateData();

        // Order matters here: rects and textures must exist before InitTitle builds the sprites,
        // and OnCheckBGM and OnCheckFX need the BGM and FX buttons that InitTitle creates.
        OnInitRect();
        OnBtnTextureLoad();

        m_fPlaytime = Time.time;
        InitTitle();

        // Starts the drawer closed (m_fDelta 0 gives y 136), matching m_bFlagOption being false.
        SizeControl.initObj(m_pShowBtnUp, 10, 136, 3, 128, 64);
        m_flagCredit = false;

        m_pSoundMgr = new RSSoundMgr(null);

        // Starts the music only if the loaded option has BGM on, then sets the check icons from
        // the saved flags.
        OnStartBGM();

        OnCheckBGM();
        OnCheckFX();
    }

	void OnBtnTextureLoad()
    {
        // Loads the textures from the UI/Scene/Main folder.
        m_pTextureMgr = new TextureManager("UI/Scene/Main");
        m_pTexMain = new Texture2D[20];

        m_pTexMain[0] = m_pTextureMgr.GetTexture2D("ui_bg_mainoption.png");

        // Slot 1, the title art, is chosen by language: a Korean image for KOR and the default for
        // ENG.
        if (GameConfig.GetLanguage() == (byte)Language.NATION.KOR)
            m_pTexMain[1] = m_pTextureMgr.GetTexture2D("ui_title_main_k.png");
        else if (GameConfig.GetLanguage() == (byte)Language.NATION.ENG)
            m_pTexMain[1] = m_pTextureMgr.GetTexture2D("ui_title_main.png");

        m_pTexMain[2] = m_pTextureMgr.GetTexture2D("ui_bg_mainoption_dino.png");
        m_pTexMain[3] = m_pTextureMgr.GetTexture2D("ui_btn_main_play_nor.png");
        m_pTexMain[4] = m_pTextureMgr.GetTexture2D("ui_btn_main_play_on.png");
        m_pTexMain[5] = m_pTextureMgr.GetTexture2D("ui_icon_nonecheck.png");
        m_pTexMain[6] = m_pTextureMgr.GetTexture2D("ui_icon_check.png");

        m_pTexMain[7] = m_pTextureMgr.GetTexture2D("ui_btn_mainoption_egg_01.png");
        m_pTexMain[8] = m_pTextureMgr.GetTexture2D("ui_btn_mainoption_egg_02.png");
        m_pTexMain[9] = m_pTextureMgr.GetTexture2D("ui_btn_mainoption_egg_03.png");

        m_pTexMain[10] = m_pTextureMgr.GetTexture2D("ui_icon_mainoption_s_bgm.png");
        m_pTexMain[11] = m_pTextureMgr.GetTexture2D("ui_icon_mainoption_s_fx.png");
        m_pTexMain[12] = m_pTextureMgr.GetTexture2D("ui_icon_mainoption_s_info.png");

        m_pTexMain[13] = m_pTextureMgr.GetTexture2D("ui_icon_mainoption_string_01.png");
        m_pTexMain[14] = m_pTextureMgr.GetTexture2D("ui_icon_mainoption_string_02.png");
        m_pTexMain[15] = m_pTextureMgr.GetTexture2D("ui_bg_main_option.png");
        m_pTexMain[16] = m_pTextureMgr.GetTexture2D("ui_btn_close_nor.png");
        m_pTexMain[17] = m_pTextureMgr.GetTexture2D("ui_btn_close_on.png");
        m_pTexMain[18] = m_pTextureMgr.GetTexture2D("wildboar_run.png");

        m_pTexMain[19] = m_pTextureMgr.GetTexture2D("ui_icon_option_fx.png");
        m_pTextureMgr.UnloadUnusedAssets();
    }

    /// <summary>
    /// Runs when leaving for another scene: destroys every loaded texture and the background
    /// instance, then asks Unity to unload the assets left unreferenced.
    /// </summary>
    void DestroyTexture()
    {
        for (int i = 0; i < m_pTexMain.Length; i++)
        {
            DestroyImmediate(m_pTexMain[i]);
        }
        DestroyImmediate(m_pMainBG);
        Resources.UnloadUnusedAssets();
    }

    void VibrationEgg()
    {
        // The flag makes the shake effect be added only once, even though FixedUpdate calls this
        // every step after 2 seconds.
        if (flagVibeEgg == true)
            return;

        AnimationEffect pAnimation = m_pAnimationEffectMgr.AddAnimationEffect(m_pOptionEgg, AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_LEFT_RIGHT, 0.01f, true);
        pAnimation.SetMoveLR(0.3f, 0.05f, 0);
        flagVibeEgg = true;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step length, so this counts real
        // physics time.
        m_fEggVibrationTime += Time.deltaTime;

        if (m_fEggVibrationTime > 2.0f)
            VibrationEgg();

        OnShowCredit();
        if (m_pAnimationEffectMgr != null)
        {
            m_pAnimationEffectMgr.OnUpdate(Time.deltaTime);
        }
    }
    //=============================================================================================

    void ClickProcess(Vector3 vClickPos)
    {
        // The same position twice in a row is treated as one click. This matters for MouseProcess,
        // which calls in again while the button is held.
        if (m_vMousePos.x == vClickPos.x && m_vMousePos.y == vClickPos.y)
            return;

        m_vMousePos = vClickPos;

        if (m_pEscapePopup != null)
        {
            // Slot 0 of the shared popup button rects quits the application and slot 1 closes the
            // popup. Any click returns here, so the screen behind stays inert.
            if (GlobalData.g_RectPopupBtn[0].Contains(vClickPos))
            {
                Application.Quit();
            }
            else if (GlobalData.g_RectPopupBtn[1].Contains(vClickPos) && m_pEscapePopup != null)
            {
                Destroy(m_pEscapePopup);
            }
            return;
        }

        // In credits mode only the exit button reacts. Its pressed texture (17) is shown, and
        // EndCredit runs when the timed effect on the camera finishes.
        if (m_flagCredit)
        {
            if (m_rectExit.Contains(vClickPos))
            {
                OnClick(1, Camera.mainCamera.gameObject);
                GlobalData.ChangeTexture(m_pBtnExit, m_pTexMain[17]);
                OnClick(1, Camera.mainCamera.gameObject, "EndCredit", 0.8f);
            }
        }
        else
        {
            if (m_rectPlay.Contains(vClickPos))
            {
                // The first OnClick only plays the click sound on the camera. The second one
                // animates the button and calls GoPrologue (until the prologue is seen) or
                // GoWorldMap when it ends, so the pressed texture shows before the scene changes.
                OnClick(1, Camera.mainCamera.gameObject);
                GlobalData.ChangeTexture(m_pBtnPlay, m_pTexMain[4]);

                OnClick(1, m_pBtnPlay, SingleTon.MyChar.m_flagScene[0] ? "GoWorldMap" : "GoPrologue", 0.8f);
            }
            else if (m_rectOption.Contains(vClickPos))
            {
                OnClick(1, Camera.mainCamera.gameObject);
                m_fDelaytime = Time.time;
                // Each press flips the drawer's target state and restarts the slide clock.
                // OnMoveOption measures elapsed time from m_fDelaytime.
                m_bFlagOption = !m_bFlagOption;
                m_bTimeAct = true;
            }
            else
            {
                if (m_bFlagOption)
                {
                    // Credit returns at once, because InitCredit has just destroyed the title tree
                    // these buttons belong to.
                    if (m_rectCredit.Contains(vClickPos))
                    {
                        OnClick(1, Camera.mainCamera.gameObject);
                        InitCredit();
                        return;
                    }
                    if (m_rectBGM.Contains(vClickPos))
                    {
                        // Turning BGM off stops and clears the playing music before saving.
                        // Turning it on saves the flag and restarts the track through OnStartBGM.
                        // Either way the check icon is refreshed afterwards.
                        if (GlobalData.g_flagBGMSound)
                        {
                            if (GlobalData.g_BGMSoundMgr != null)
                            {
                                GlobalData.g_BGMSoundMgr.AllStop();
                                GlobalData.g_BGMSoundMgr.RemoveAll();
                                GlobalData.g_flagBGMSound = false;
                                GlobalData.OnSaveLocalSoundOption();
                            }
                        }
                        else
                        {
                            GlobalData.g_flagBGMSound = true;
                            GlobalData.OnSaveLocalSoundOption();
                            OnStartBGM();
                        }
                        OnCheckBGM();
                    }
                    if (m_rectFX.Contains(vClickPos))
                    {
                        // FX only flips and saves the flag; the click sound plays after the flip,
                        // so OnFXSoundPlay sees the new setting.
                        if (GlobalData.g_flagFXSound)
                        {
                            GlobalData.g_flagFXSound = false;
                            GlobalData.OnSaveLocalSoundOption();
                        }
                        else
                        {
                            GlobalData.g_flagFXSound = true;
                            GlobalData.OnSaveLocalSoundOption();
                        }
                        OnCheckFX();
                        OnClick(1, Camera.mainCamera.gameObject);
                    }
                }
            }
        }
    }
    //=============================================================================================

    void TouchProcess()
    {
        if (Input.touchCount > 0)
        {
            Touch pTouch = Input.GetTouch(0);

            // Only the first touch counts, and only in its Began phase, so a held finger fires
            // once and no extra delay is needed.
            if (pTouch.phase == TouchPhase.Began)
            {
                ClickProcess(pTouch.position);
            }
        }
    }

    //=============================================================================================

	void MouseProcess()
    {
        // This throttles clicks: Update raises m_fDelayAction each frame up to the delay, and a
        // click resets it to 0. Holding the button calls ClickProcess at most once per delay
        // period.
        if (m_fDelayAction < GameConfig.GetDelayTime())
            return;

		if ( Input.GetKey(KeyCode.Mouse0) )
		{
            m_fDelayAction = 0;
            ClickProcess(Input.mousePosition);
		}
    }

    void Update()
    {
        if (m_fDelayAction < GameConfig.GetDelayTime())
            m_fDelayAction += Time.deltaTime;

        // The global BGM manager is ticked every frame.
        GlobalData.g_BGMSoundMgr.OnUpdate(Time.deltaTime);

        if (GlobalData.g_SystemInfo.IsMobileDevice())
            TouchProcess();
        else
            MouseProcess();

        // The Escape key toggles the quit popup, but only in the Windows player. The popup text is
        // chosen by language.
        if(Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                if (m_pEscapePopup != null)
                {
                    Destroy(m_pEscapePopup);
                }
                else
                {
                    if(GameConfig.GetLanguage() == (byte)Language.NATION.ENG)
                    {
                        m_pEscapePopup = GlobalData.OnPopup("Do you want Quit?", 1, 1);
                    }
                    else if(GameConfig.GetLanguage() == (byte)Language.NATION.KOR)
                    {
                        m_pEscapePopup = GlobalData.OnPopup("게임을 종료하시겠습니까?", 1, 1);
                    }
                }
            }
        }

        // Drag scrolling applies only while credits are showing.
        if(m_flagCredit && m_fMoveY > 0)
        {
            Vector3 vPos = m_pCREDIT.transform.position;
            vPos.y += m_fMoveY / 5.0f;
            m_fMoveY = 0;
            m_pCREDIT.transform.position = vPos;
        }

        if (m_bTimeAct)
        {
            // While sliding, m_fPlaytime tracks the current time, so OnMoveOption sees the time
            // elapsed since the option button was pressed.
            m_fPlaytime = Time.time;
            OnMoveOption(m_bFlagOption);
        }
    }

    //=============================================================================================

    public void OnStartBGM()
    {
        // Does nothing when BGM is turned off.
        if (!GlobalData.g_flagBGMSound)
            return;

        if (GlobalData.g_BGMSoundMgr != null)
        {
            GlobalData.g_BGMSoundMgr.AllStop();
            GlobalData.g_BGMSoundMgr.RemoveAll();
        }

        // The BGM manager is attached to this object before the track from sound template 10000 is
        // created on it.
        GlobalData.SetBGMSoundMgr(gameObject);

        SoundTemplate pTemplate = GlobalData.g_SoundTemplateMgr.GetSoundTemplate(10000);
        if (pTemplate != null)
        {
            RSSound new_se = GlobalData.g_BGMSoundMgr.CreateRSSound(pTemplate);
            new_se.m_bType = 1;
            new_se.OnPlay(0.6f, 1.0f, 0);
        }
        else
        {
            print("NOt Sound Play:" + 100);
        }

        GlobalData.OnSaveLocalSoundOption();
    }


    /// <summary>
    /// Plays sound uid on pGameObject and uses the returned time as the length of a timed effect.
    /// When that effect ends, the method named in szCall is called on this component, so scene
    /// changes wait for the click sound.
    /// </summary>
    void OnClick(ushort uid, GameObject pGameObject, string szCall = "", float fVolume = 0.8f)
    {
        float fTime = GlobalData.OnFXSoundPlay(uid, pGameObject, fVolume);

        AnimationEffect pAnim = m_pAnimationEffectMgr.AddAnimationEffect(pGameObject, AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TIME, fTime, true);
        pAnim.m_pCallBackObject = gameObject;
        pAnim.m_szCallFunction = szCall;
    }
    void GoPrologue()
    {
        // Switches the OnGUI overlay to black and saves a BGM time of 0 before loading the
        // Prologue scene and freeing this screen's textures. GoWorldMap below does the same for
        // WorldMap.
        GlobalData.g_flagGUIEnabled = true;
        SingleTon.MyChar.OnSaveBGMTime(0);
        Application.LoadLevel("Prologue");
        DestroyTexture();
    }

    void GoWorldMap()
    {
        GlobalData.g_flagGUIEnabled = true;
        SingleTon.MyChar.OnSaveBGMTime(0);
        Application.LoadLevel("WorldMap");
        DestroyTexture();
    }


    /// <summary>
    /// Shows texture 6 (checked) or 5 (unchecked) on the BGM button, matching the current global
    /// flag. OnCheckFX does the same for the FX button.
    /// </summary>
    void OnCheckBGM()
    {
        if (GlobalData.g_flagBGMSound)
            GlobalData.ChangeMaterial(m_pShowBtnBGM, m_pTexMain[6], 2);
        else
            GlobalData.ChangeMaterial(m_pShowBtnBGM, m_pTexMain[5], 2);
    }

    void OnCheckFX()
    {
        if (GlobalData.g_flagFXSound)
            GlobalData.ChangeMaterial(m_pShowBtnFX, m_pTexMain[6], 2);
        else
            GlobalData.ChangeMaterial(m_pShowBtnFX, m_pTexMain[5], 2);
    }

    void OnMoveOption(bool flagOption)
    {
        if (flagOption)
        {
            // Eases out with a square root of elapsed time. For example, opening after 0.25 s
            // gives sqrt(0.25) × 1.5 = 0.75, so y = 136 + 340 × 0.75 = 391. The slide reaches 1
            // after about 0.44 s. Closing uses 1 minus the same curve.
            m_fDelta = Mathf.Sqrt(m_fPlaytime - m_fDelaytime) * 1.5f;
        }
        else
        {
            m_fDelta = 1.0f - Mathf.Sqrt(m_fPlaytime - m_fDelaytime) * 1.5f;
        }

        // The slide stops only once the value goes past 0 or 1. It is then pinned to the end, so
        // the last frame lands exactly on 136 or 476.
        if (m_fDelta < 0)
        {
            m_fDelta = 0;
            m_bTimeAct = false; 
        }
        else if (m_fDelta > 1)
        {
            m_fDelta = 1;
            m_bTimeAct = false;
        }

        SizeControl.initObj(m_pShowBtnUp, 10, 136 + 340 * m_fDelta, 3, 128, 64);
    }

    /// <summary>
    /// Makes a GUI text with a fixed string, colors it black, then replaces its text at size 20.
    /// </summary>
    void ChangeText()
    {
        m_pGUIText = GlobalData.InitGUIText("글로벌 텍스트 출력 테스트", 35, 0);
        m_pGUIText.guiText.material.color = Color.black;
        GlobalData.ChangeGUIText(m_pGUIText, "변경하기", 20, 0);
    }

    void InitCredit()
    {
        // Removes the whole title tree, which includes the drawer buttons, before the credits are
        // built.
        Destroy(m_pMain);

        m_pCREDIT = new GameObject("CREDIT");

        GameObject pCreditBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pCreditBG, -32, 529, 5, 1024, 256);
        pCreditBG.transform.localScale *= 0.6f;
        pCreditBG.transform.parent = m_pCREDIT.transform;

        // The exit button is not parented to m_pCREDIT, so it stays in place while the credits
        // scroll.
        m_pBtnExit = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pBtnExit, 850, 650, 5, 128, 128);
        GlobalData.ChangeTexture(m_pBtnExit, m_pTexMain[16]);

        GameObject pBtn = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pBtn, 440, -431, 5, 128, 128);
        GlobalData.ChangeTexture(pBtn, m_pTexMain[18]);
        pBtn.transform.parent = m_pCREDIT.transform;

        GameObject pPlayObj = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pPlayObj, 435, -766, 5, 128, 128);
        GlobalData.ChangeTexture(pPlayObj, m_pTexMain[19]);
        pPlayObj.transform.parent = m_pCREDIT.transform;

        m_szCredit = new string[27];

        m_szCredit[0] = "PRODUCER   ALEX MORGAN";
        m_szCredit[1] = "ART DESIGN   JORDAN BLAKE";
        m_szCredit[2] = "CASEY REED";
        m_szCredit[3] = "PROGRAMMERS   TAYLOR QUINN";
        m_szCredit[4] = "ALEX MORGAN";
        m_szCredit[5] = "SOUND DIRECTOR   ECHOBEAT";
        m_szCredit[6] = "SOUND DESIGNER   LUMEN";
        m_szCredit[7] = "TECH ADVISOR   ROBIN HALE";
        m_szCredit[8] = "";
        m_szCredit[9] = "";
        m_szCredit[10] = "SPECIAL THANKS   MIA & ELLA";
        m_szCredit[11] = "SAM PARKER";
        m_szCredit[12] = "DANA FOSTER";
        m_szCredit[13] = "CODE CLUB";
        m_szCredit[14] = "";
        m_szCredit[15] = "";
        m_szCredit[16] = "";
        m_szCredit[17] = "COCOPOCUS The Dino hunters";
        m_szCredit[18] = "AND";
        m_szCredit[19] = "GAME CHARACTERS ARE";
        m_szCredit[20] = "TRADEMARKS OF SAMPLE GAMES INC.";
        m_szCredit[21] = "ALL RIGHTS RESERVED.";
        m_szCredit[22] = "";
        m_szCredit[23] = "";
        m_szCredit[24] = "SAMPLE GAMES INC.";
        m_szCredit[25] = "";
        m_szCredit[26] = "THANK YOU!";

        m_fPosX = new float[27];

        m_fPosX[0] = 300;
        m_fPosX[1] = 275;
        m_fPosX[2] = 510;
        m_fPosX[3] = 238;
        m_fPosX[4] = 510;
        m_fPosX[5] = 188;
        m_fPosX[6] = 188;
        m_fPosX[7] = 233;
        m_fPosX[8] = 0;
        m_fPosX[9] = 0;
        m_fPosX[10] = 188;
        m_fPosX[11] = 510;
        m_fPosX[12] = 510;
        m_fPosX[13] = 510;
        m_fPosX[14] = 0;
        m_fPosX[15] = 0;
        m_fPosX[16] = 0;
        m_fPosX[17] = 250;
        m_fPosX[18] = 465;
        m_fPosX[19] = 300;
        m_fPosX[20] = 70;
        m_fPosX[21] = 300;
        m_fPosX[22] = 350;
        m_fPosX[23] = 0;
        m_fPosX[24] = 250;
        m_fPosX[25] = 0;
        m_fPosX[26] = 390;

        Vector3 vPos;
        Vector3 v = new Vector3(50, -50, 6);

        for (int i = 0; i < m_szCredit.Length; i++)
        {
            vPos = new Vector3(m_fPosX[i], v.y -(i * 50), v.z);
            GameObject pGImage = new GameObject("LINE:" + i);
            GlobalData.ShowText(m_szCredit[i],vPos, pGImage);
            pGImage.transform.parent = m_pCREDIT.transform;
        }

        m_flagCredit = true;
    }

    void EndCredit()
    {
        // Both the exit callback and the automatic scroll can call this method. The flag makes the
        // teardown run only once.
        if (!m_flagCredit)
            return;

        Destroy(m_pCREDIT);
        Destroy(m_pBtnExit);
        // The background is destroyed too, because InitTitle makes a new one. OnCheckBGM and
        // OnCheckFX then put the check textures back over the icons InitTitle assigned.
        Destroy(m_pMainBG);
        m_flagCredit = false;
        InitTitle();
        OnCheckBGM();
        OnCheckFX();
    }

    void OnShowCredit()
    {
        if (!m_flagCredit)
            return;

        Vector3 vPos = m_pCREDIT.transform.position;
        vPos.y += m_fSpeed;
        m_pCREDIT.transform.position = vPos;

        // Once the root passes y 65 the credits close by themselves, the same as pressing exit.
        if (m_pCREDIT.transform.position.y > 65)
        {
            EndCredit();
        }
    }

    void OnGUI()
    {
        // The full-screen texture is drawn on every GUI pass: g_TexNone while the title is active,
        // and g_TexBlack once a scene change has begun.
        if (!GlobalData.g_flagGUIEnabled)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GlobalData.g_TexNone);
        }

        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GlobalData.g_TexBlack);
        }

    }
}
