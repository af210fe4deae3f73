/*
 * Runs a browsing screen that lists the items of one of two inventories in a scrollable slot grid.
 * When a slot is tapped or clicked, it shows that object's animated model, name plate and
 * description in a detail panel. Start loads data and textures, builds the fixed frame in InitUI
 * and fills the grid through SetSlot. Update turns touches and mouse presses into drags, which
 * scroll either the slot container or the m_pDetailInfo root, and into clicks handled by
 * ClickProcess. FixedUpdate advances the button push effects and starts the background music. The
 * back button's effect names GoInventory as its callback, which frees textures, saves the music
 * position and loads the Inventory scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity component that owns the whole screen. Its Start, Update, FixedUpdate and OnGUI callbacks
/// share the fields below, so the order in which Start initialises them matters.
/// </summary>
public class AlmanacUI : MonoBehaviour {
    public AlmanacMain m_pAlmanacMain;
    public GameObject m_pBGObject;
    public GameObject m_pMainBG;
    public UITemplate m_UIBG;

    /// <summary>
    /// Runs the push animations started by OnClick. FixedUpdate updates it each step, and a push
    /// can carry a callback name such as "GoInventory".
    /// </summary>
    private AnimationEffectMgr m_pAnimationEffectMgr;

    /// <summary>
    /// Index of the top grid row, set by SetSlot to the line count minus one. SelectSlot subtracts
    /// from it because screen y grows upward while rows are counted from the top.
    /// </summary>
    private int m_nLine = 0;
    /// <summary>
    /// Number of '\n' characters in the current English description. GetDetailHeight maps it to the
    /// detail scroll limit, and it stays at its last value when Korean text is shown.
    /// </summary>
    private int m_nCount = 0;

    /// <summary>
    /// Holder object that LoadObjectData destroys and recreates under m_pDetailInfo each time a new
    /// object is shown.
    /// </summary>
    private GameObject pInfoObject;

    private GameObject m_pBtnBack;
    private GameObject pShowBtn2;

    private GameObject m_pContainer;
    private GameObject m_pInfoScriptContainer;
    private GameObject m_pDetailText;
    private GameObject m_pShowAniObject;
    private GameObject m_pDetailInfo;
    /// <summary>
    /// Non-null only while the quit popup is open. While it is open, ClickProcess handles nothing
    /// but the popup's two buttons.
    /// </summary>
    private GameObject m_pEscapePopup = null;

    private SlotItemMgr m_pSlotItemMgr;

    /// <summary>
    /// Set when a touch begins inside the list area, so Moved phases scroll the slot container. It
    /// is cleared when the touch ends or is cancelled.
    /// </summary>
    private bool m_flagTouchMoveOn = false;
    /// <summary>
    /// Set when a touch begins inside the detail area, so Moved phases scroll m_pDetailInfo. The
    /// list flag has priority if both are set.
    /// </summary>
    private bool m_flagDetail = false;

    private bool m_flagStartBGM = false;
    public RSSoundMgr m_pSoundMgr;
    private RSSound m_pSound = null;

    /// <summary>
    /// Screen position where the current touch began. A Moved phase resets it to zero, and because
    /// ClickProcess ignores a zero position, a touch that moved never counts as a tap.
    /// </summary>
    private Vector2 m_vStartPos = new Vector2();
    /// <summary>
    /// Largest movement in pixels, on each axis separately, for which a touch still counts as a
    /// tap. A touch that ends 10 px right and 20 px up from its start is not a tap.
    /// </summary>
    private float m_fTouchDistance = 15f;

    /// <summary>
    /// Screen rectangle of the slot grid, returned by OnCreateSlot. SelectSlot measures click
    /// offsets from its corner.
    /// </summary>
    private Rect m_RectSlot = new Rect();
    private Rect m_RectLDrag = new Rect();
    private Rect m_RectExit = new Rect();
    private Rect m_RectDino = new Rect();
    private Rect m_RectCocos = new Rect();
    private Rect m_RectDetail = new Rect();

    private Vector3 m_vContainPos = new Vector3();
    private Vector3 m_vLimitPos = new Vector3();
    private Vector3 m_vDetailInfoPos = new Vector3();

    /// <summary>
    /// Filled only by SetDino with the items it creates.
    /// </summary>
    private ArrayList listDinoItem;

    /// <summary>
    /// Holds the two tab objects: index 0 is the first tab and index 1 the second. SetSlot reads
    /// them by position to swap their textures, so InitUI must add them in that order.
    /// </summary>
    private ArrayList m_arrTribeType;

    /// <summary>
    /// Ref ID of the object currently on display. LoadObjectData skips rebuilding when asked for
    /// the same ID again. Because it starts at 0, a request for ID 0 is also skipped.
    /// </summary>
    private ushort m_wBeforeRefID = 0;

    /// <summary>
    /// Music start timer. Starting at -1 and firing above 1.0 gives about two seconds of
    /// accumulated fixed steps before OnStartBGM runs.
    /// </summary>
    private float m_fStartBMGTime = -1f;

    /// <summary>
    /// Time gathered since the last accepted mouse click. It is compared with
    /// GameConfig.GetDelayTime().
    /// </summary>
    private float m_fDelayAction = 0f;

    private ObjectTemplate m_pObjectTemplate;

    /// <summary>
    /// Replaced by each texture loading method, so it only ever refers to the manager of the last
    /// folder loaded.
    /// </summary>
    private TextureManager m_pTextureMgr;
    private Texture2D[] m_pTexUI;
    private Texture2D m_pTexKing;
    private Texture2D m_pTexRare;
    private Texture2D[] m_pTexDino;
    private Texture2D[] m_pTexCoco;
    private Texture2D[] m_pTexItemIcon;

    /// <summary>
    /// Initialisation order matters here: templates are loaded before any selection calls
    /// GlobalData.GetObjectTemplate, and m_pDetailInfo exists before InitUI's slot setup or any
    /// selection parents objects under it.
    /// </summary>
    void Start() {
        Resources.UnloadUnusedAssets();

        // While this flag is false, OnGUI covers the screen with g_TexNone. GoInventory sets it
        // back to true so OnGUI draws g_TexBlack during the scene change.
        GlobalData.g_flagGUIEnabled = false;
        m_pAnimationEffectMgr = new AnimationEffectMgr();

        GlobalData.OnLoadDataObjectTemplate();

        m_pDetailInfo = new GameObject("DetailInfo");

        SetRect();
        InitUI();

        // The Korean description is drawn through a GUI text object created here. ShowDetailScript
        // uses m_pDetailText only in its Korean branch, so the object never needs to exist for
        // English.
        if (GameConfig.GetLanguage() == (byte)Language.NATION.KOR) {
            InitDetailInfo();
        }

        GlobalData.LoadSoundTemplateData();

        m_pSoundMgr = new RSSoundMgr(null);
    }

    /// <summary>
    /// Hit rectangles are given in the screen's design layout and converted once by
    /// SizeControl.GetWorldRect. m_RectSlot is filled later by SetSlot.
    /// </summary>
    void SetRect() {
        m_RectExit = SizeControl.GetWorldRect(820f, 507f, 160f, 128f);
        m_RectDino = SizeControl.GetWorldRect(270f, 505f, 250f, 180f);
        m_RectCocos = SizeControl.GetWorldRect(10f, 505f, 250f, 180f);
        m_RectDetail = SizeControl.GetWorldRect(545f, 30f, 400f, 235f);
        m_RectLDrag = SizeControl.GetWorldRect(20f, 20f, 492f, 470f);
    }


    /// <summary>
    /// Handles one click or tap at a screen position. The open popup takes priority over everything
    /// else, then the rectangles are tested in order, so the first one that contains the point
    /// wins.
    /// </summary>
    void ClickProcess(Vector3 vClickPos) {
        // A zero position stands for a touch that turned into a drag (see m_vStartPos), so it is
        // dropped here.
        if (vClickPos == Vector3.zero) return;

        // While the popup is open, popup button 0 quits the application, button 1 closes the
        // popup, and any other click is swallowed.
        if (m_pEscapePopup != null) {
            if (GlobalData.g_RectPopupBtn[0].Contains(vClickPos)) {
                Application.Quit();
            } else if (GlobalData.g_RectPopupBtn[1].Contains(vClickPos)) {
                if (m_pEscapePopup != null) {
                    Destroy(m_pEscapePopup);
                }
            }
            return;
        }

        // The back button switches to its pressed texture, and its push effect carries
        // "GoInventory" as the function to call when it finishes. The scene therefore changes only
        // after the animation, not on this click.
        if (m_RectExit.Contains(vClickPos)) {
            GlobalData.ChangeTexture(m_pBtnBack, m_pTexUI[10]);
            OnClick(1, m_pBtnBack, "GoInventory", 0.8f);
        } else if (m_RectLDrag.Contains(vClickPos)) {
            SelectSlot((Vector2)vClickPos);
        } else if (m_RectCocos.Contains(vClickPos)) {
            SetSlot(1);
        } else if (m_RectDino.Contains(vClickPos)) {
            SetSlot(2);
        }
    }

    /// <summary>
    /// Sends the first touch to ClickProcess on its Began phase. Unlike Update, it applies no
    /// tap-distance test.
    /// </summary>
    void TouchProcess() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                Touch pTouch = Input.GetTouch(0);
                ClickProcess(pTouch.position);
            }
        }
    }

    /// <summary>
    /// Accepts a click only after the delay has built up. Holding the button down then repeats the
    /// click once per delay interval.
    /// </summary>
    void MouseProcess() {
        m_fDelayAction += Time.deltaTime;
        if (m_fDelayAction < GameConfig.GetDelayTime()) return;
        if (Input.GetKey(KeyCode.Mouse0)) {
            m_fDelayAction = 0.0f;
            ClickProcess(Input.mousePosition);
        }
    }

    /// <summary>
    /// Called by name as the back button's push-effect callback.
    /// </summary>
    void GoInventory() {
        GlobalData.g_flagGUIEnabled = true;

        CleanScene();
        // Stores how far the music has played. OnStartBGM in the next scene can pass that time to
        // OnPlay through OnLoadBGMTime, so the music continues instead of restarting.
        if (m_pSound != null) {
            SingleTon.MyChar.OnSaveBGMTime(m_pSound.m_fCurPlayTime);
        }
        Application.LoadLevel("Inventory");
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the fixed time step, so both the effects and the music
    /// timer advance by fixed amounts.
    /// </summary>
    void FixedUpdate() {
        if (m_pAnimationEffectMgr != null) {
            m_pAnimationEffectMgr.OnUpdate(Time.deltaTime);
        }

        // Waits for the timer to pass 1.0 and then starts the music once. If the music manager
        // later reports no sounds, the flag clears and the timer goes back to -1, so the music
        // restarts after the same wait.
        if (!m_flagStartBGM) {
            m_fStartBMGTime += Time.deltaTime;
            if (m_fStartBMGTime > 1.0f) {
                m_fStartBMGTime = 0.0f;
                m_flagStartBGM = true;
                OnStartBGM();
            }
        }
        else {
            GlobalData.g_BGMSoundMgr.OnUpdate(Time.deltaTime);
            if (GlobalData.g_BGMSoundMgr.GetCount() == 0) {
                m_flagStartBGM = false;
                m_fStartBMGTime = -1.0f;
            }
        }
    }

    /// <summary>
    /// Scroll limit for the detail panel in world units, chosen from the description's newline
    /// count: 6 newlines give 1.2, 7 give 2.4, and any other count gives 0, which leaves the panel
    /// fixed.
    /// </summary>
    float GetDetailHeight() {
        float fResult = 0.0f;

        switch (m_nCount) {
            default:
                fResult = 0f;
                break;
            case 6:
                fResult = 1.2f;
                break;
            case 7:
                fResult = 2.4f;
                break;
        }
        return fResult;
    }


    /// <summary>
    /// Scrolls either the slot container or the detail root by the vertical finger movement. The
    /// new height is clamped between 0 and a limit that depends on the content.
    /// </summary>
    void OnMoveObject(Touch pTouch, byte bType) {
        if (bType == (byte)Touch_Moving_Type.TOUCH_TYPE_NONE) return;
        int nLine = m_pSlotItemMgr.GetLine();

        float fLimitPos = 0f;
        GameObject t_Object;
        switch (bType) {
            case (byte)Touch_Moving_Type.TOUCH_TYPE_SLOT:
                // The grid scrolls only when it has more than five lines. For 8 lines the limit is
                // 0.7 + 2.5 * (8 - 6) = 5.7 world units; with five or fewer it stays at 0.
                if (nLine > 5) {
                    fLimitPos = 0.7f + 2.5f * (nLine - 6);
                }

                t_Object = m_pContainer;
                break;
            case (byte)Touch_Moving_Type.TOUCH_TYPE_DETAIL_INFO:
                t_Object = m_pDetailInfo;
                fLimitPos = GetDetailHeight();
                break;
            default:
                t_Object = null;
                break;
        }

        if (t_Object == null) return;

        Vector3 vSlotContainerPos = t_Object.transform.position;
        // Each pixel of finger movement moves the object 0.05 world units, so a 40 px drag up
        // raises it by 2.
        vSlotContainerPos.y += pTouch.deltaPosition.y * 0.05f;
        // The upper clamp comes first and the lower one last. When the limit is 0, the result is
        // always 0.
        if (vSlotContainerPos.y > fLimitPos) vSlotContainerPos.y = fLimitPos;
        if (vSlotContainerPos.y < 0) vSlotContainerPos.y = 0;

        t_Object.transform.position = vSlotContainerPos;
    }

    /// <summary>
    /// Handles the Android back key first, then mobile touches, then delayed mouse clicks on PC.
    /// The delay check returns early, but the touch handling above it has already run by then.
    /// </summary>
    void Update() {

        // The back key opens the quit popup, or closes it if it is already open. A popup is
        // created only for English and Korean, so for any other language nothing appears.
        if (Application.platform == RuntimePlatform.Android &&
            Input.GetKeyUp(KeyCode.Escape)) {
            if (m_pEscapePopup != null) {
                Destroy(m_pEscapePopup);
            }
            else {
                if (GameConfig.GetLanguage() == (byte)Language.NATION.ENG) {
                    m_pEscapePopup = GlobalData.OnPopup("Do you want Quit?", 1, 1);
                }
                else if (GameConfig.GetLanguage() == (byte)Language.NATION.KOR) {
                    m_pEscapePopup = GlobalData.OnPopup("게임을 종료하시겠습니까?", 1, 1);
                }
            }
        }

        // A touch that begins inside a scroll area arms either the list drag or the detail drag.
        // Moved phases then scroll the chosen object, and the touch's end decides whether it was a
        // tap.
        if (GlobalData.g_SystemInfo.IsMobileDevice()) {
            if (Input.touchCount > 0) {
                Touch pTouch = Input.GetTouch(0);
                if (pTouch.phase == TouchPhase.Moved) {
                    // Clearing the start position marks this touch as a drag. The end-of-touch
                    // check below can then only pass ClickProcess a zero position, which it
                    // ignores.
                    m_vStartPos = Vector3.zero;
                    byte bType = (byte)Touch_Moving_Type.TOUCH_TYPE_NONE;
                    if (m_flagTouchMoveOn) {
                        bType = (byte)Touch_Moving_Type.TOUCH_TYPE_SLOT;
                    } else if(m_flagDetail) {
                        bType = (byte)Touch_Moving_Type.TOUCH_TYPE_DETAIL_INFO;
                    }

                    OnMoveObject(pTouch, bType);
                } else if (pTouch.phase == TouchPhase.Began) {
                    m_vStartPos = pTouch.position;

                    // The list area is checked before the detail area, so if the two overlapped,
                    // the list would win.
                    if (m_RectLDrag.Contains(pTouch.position)) {
                        m_flagTouchMoveOn = true;
                    }
                    else if (m_RectDetail.Contains(pTouch.position)) {
                        m_flagDetail = true;
                    }
                }

                // Both flags are cleared on every end or cancel. A touch that stayed within
                // m_fTouchDistance of its start is replayed as a click at its starting point.
                if (pTouch.phase == TouchPhase.Ended || pTouch.phase == TouchPhase.Canceled) {
                    m_flagTouchMoveOn = false;
                    m_flagDetail = false;
                    if (Mathf.Abs(m_vStartPos.x - pTouch.position.x) < m_fTouchDistance) {
                        if (Mathf.Abs(m_vStartPos.y - pTouch.position.y) < m_fTouchDistance) {
                            ClickProcess(m_vStartPos);
                        }
                    }
                }
            }
        }

        // Mouse clicks are accepted only after the configured delay has built up; each click
        // starts it again.
        if (m_fDelayAction < GameConfig.GetDelayTime()) {
            m_fDelayAction += Time.deltaTime;
            return;
        }

        // Input.GetKey is true for as long as the button is held, so it is the delay above that
        // turns holding into one click per interval.
        if (GlobalData.g_SystemInfo.IsPcPlatform() && Input.GetKey(KeyCode.Mouse0)) {
            m_fDelayAction = 0f;
            ClickProcess(Input.mousePosition);
        }
    }

    /// <summary>
    /// Loads the screen's textures, then instantiates copies of UI template 5's first child object
    /// as the fixed frame pieces, and finally builds the grid showing source 1. If the template or
    /// its main object is missing, the method stops before creating any of them.
    /// </summary>
    public void InitUI() {
        OnTextureLoad();
        OnTextureNameLoad();

        // The textures must be loaded before this point because every piece below is given one of
        // the m_pTexUI entries.
        m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(5);
        if (m_UIBG == null) return;
        m_UIBG.OnLoadResource();

        m_pMainBG = (GameObject)Instantiate(m_UIBG.m_pResourceObject);
        if (m_pMainBG == null) return;
        SizeControl.initObj(m_pMainBG, 0f, 640f, 10f, 960f, 640f);
        m_pMainBG.transform.position = new Vector3(0f, 0f, 0f);

        // The back button uses texture 9 while idle. ClickProcess swaps in texture 10 when it is
        // pressed.
        m_pBtnBack = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(m_pBtnBack, 880f, 625f, 8f, 64f, 64f);
        m_pBtnBack.name = "BtnBack";
        m_pBtnBack.layer = 20; // GUI!!!
        GlobalData.ChangeTexture(m_pBtnBack, m_pTexUI[9]);

        GameObject pTitleObject = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pTitleObject, -90f, 627f, 8f, 512f, 64f);
        pTitleObject.name = "Title";
        pTitleObject.layer = 20; // GUI!!!
        GlobalData.ChangeTexture(pTitleObject, m_pTexUI[8]);

        // The tabs are created and stored in this order so that SetSlot finds the first tab at
        // index 0 and the second at index 1.
        m_arrTribeType = new ArrayList();
        GameObject pBoardCocos = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pBoardCocos, 8f, 555f, 9.1f, 256f, 64f);
        pBoardCocos.name = "Cocos";
        pBoardCocos.layer = 20; // GUI!!!
        GlobalData.ChangeTexture(pBoardCocos, m_pTexUI[5]);

        GameObject pBoardDino = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pBoardDino, 264f, 555f, 9.1f, 256f, 64f);
        pBoardDino.name = "Dino";
        pBoardDino.layer = 20; // GUI!!!
        GlobalData.ChangeTexture(pBoardDino, m_pTexUI[6]);

        m_arrTribeType.Add(pBoardCocos);
        m_arrTribeType.Add(pBoardDino);

        GameObject pListFrame = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pListFrame, 7f, 514f, 6f, 512f, 512f);
        GlobalData.ChangeTexture(pListFrame, m_pTexUI[2]);
        pListFrame.name = "ListFrame";

        GameObject pListBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pListBG, 19f, 496f, 8.5f, 495f, 485f);
        GlobalData.ChangeTexture(pListBG, m_pTexUI[11]);
        pListBG.name = "ListBG";

        GameObject pDetailInfoFrame = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pDetailInfoFrame, 488f, 565f, 7.12f, 512f, 512f);
        GlobalData.ChangeTexture(pDetailInfoFrame, m_pTexUI[0]);
        pDetailInfoFrame.name = "DetailInfoFrame";

        GameObject pDetailInfoTitle = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pDetailInfoTitle, 488f, 55f, 7.11f, 512f, 64f);
        GlobalData.ChangeTexture(pDetailInfoTitle, m_pTexUI[1]);
        pDetailInfoTitle.name = "DetailInfoFrame";

        GameObject pDetailInfoBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pDetailInfoBG, 542f, 280f, 9.5f, 401f, 259f);
        GlobalData.ChangeTexture(pDetailInfoBG, m_pTexUI[11]);
        pDetailInfoBG.name = "DetailInfoBG";

        GameObject pInfoCover = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pInfoCover, 0f, 20f, 6.5f, 960f, 20f);
        GlobalData.ChangeTexture(pInfoCover, m_pTexUI[12]);
        pInfoCover.name = "InfoCover";

        GameObject pShowAniBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
        SizeControl.initObj(pShowAniBG, 610f, 525f, 7.1f, 256f, 256f);
        GlobalData.ChangeTexture(pShowAniBG, m_pTexUI[3]);
        pShowAniBG.name = "CharAniBG";

        pInfoObject = new GameObject("Info");

        // MakeSlot creates the slot manager that SetSlot needs. SetSlot then clears it and calls
        // MakeSlot again.
        MakeSlot();
        SetSlot(1);
    }

    /// <summary>
    /// Creates a new SlotItemMgr and its container object from the slot prefabs and the
    /// selected-slot material. m_pContainer is refreshed so that scrolling and SelectSlot act on
    /// the current container.
    /// </summary>
    void MakeSlot() {
        m_pSlotItemMgr = new SlotItemMgr(8);

        GameObject pItemNormal = (GameObject)Resources.Load("Item/Prefab/ui_slot_nor");
        GameObject pItemSelect = (GameObject)Resources.Load("Item/Prefab/ui_slot_on");
        pItemSelect.transform.localScale = SizeControl.GetWorldScale(128f, 128f);
        Material pItemMat = (Material)Resources.Load("Item/Materials/ui_slot_on");
        GameObject pCostBG = (GameObject)Resources.Load("Item/Prefab/CostBG");

        // World-space starting position of the container. OnMoveObject later changes only its y.
        Vector3 vContainerPos = new Vector3(-13f, 0f, -4f);
        m_pSlotItemMgr.OnCreateContainerObject("SlotContainer", vContainerPos, pItemNormal, pItemSelect, pItemMat, pCostBG);
        m_pContainer = m_pSlotItemMgr.m_pContainer;
    }

    /// <summary>
    /// Deletes local inventory data of kind 3u, then creates 21 local items with object IDs 1200 to
    /// 1220. Each item goes into the first empty position of the dino inventory and is also
    /// recorded in listDinoItem.
    /// </summary>
    void SetDino() {
        listDinoItem = new ArrayList();
        SingleTon.MyChar.m_InventoryMgr.OnDelLocalData(3u);

        for (int i = 0; i < 21; i++) {
            Item pItem = SingleTon.MyChar.m_InventoryMgr.NewLocalItem((ushort)(1200 + i), 1);
            byte bPos = SingleTon.MyChar.m_InventoryMgr.m_pDinoInventory.GetEmptyPos();
            SingleTon.MyChar.OnAddItem(SingleTon.MyChar.m_InventoryMgr.m_pDinoInventory, pItem, bPos);
            listDinoItem.Add(pItem);
        }
    }

    /// <summary>
    /// Rebuilds the grid for one source: 1 uses the sack inventory and 2 the dino inventory. The
    /// tab textures are swapped to show which one is active. Any other value clears and recreates
    /// the manager but creates no slots.
    /// </summary>
    void SetSlot(byte bType=1) {
        // The old selection, items and slots are removed before MakeSlot replaces the manager, so
        // nothing from the previous tab is left behind.
        m_pSlotItemMgr.RemoveSelectItem();
        m_pSlotItemMgr.ClearAllSlotItem();
        m_pSlotItemMgr.DelAllSlot();

        GameObject pNowCocos= ((GameObject)m_arrTribeType[0]);
        GameObject pNowDino = ((GameObject)m_arrTribeType[1]);

        ArrayList listItem = new ArrayList();
        MakeSlot();

        // Position in design coordinates of the grid's first slot. It is passed to OnCreateSlot
        // together with the item count.
        Vector3 vContainerPos = new Vector3(22f, 507f, 7f);

        switch (bType) {
            case 1:
                GlobalData.ChangeTexture(pNowCocos, m_pTexUI[5]);
                GlobalData.ChangeTexture(pNowDino, m_pTexUI[6]);
                
                listItem = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory.GetList();
                m_RectSlot = m_pSlotItemMgr.OnCreateSlot(vContainerPos, listItem.Count);
                // Stores the top row index that SelectSlot uses to count rows from the top of the
                // grid.
                m_nLine = m_pSlotItemMgr.GetLine() - 1;

                m_pSlotItemMgr.SetupSlotItem(listItem, 0, 1);
                break;
            case 2:
                GlobalData.ChangeTexture(pNowCocos, m_pTexUI[4]);
                GlobalData.ChangeTexture(pNowDino, m_pTexUI[7]);

                listItem = SingleTon.MyChar.m_InventoryMgr.m_pDinoInventory.GetList();
                m_RectSlot = m_pSlotItemMgr.OnCreateSlot(vContainerPos, listItem.Count);
                m_nLine = m_pSlotItemMgr.GetLine() - 1;

                m_pSlotItemMgr.SetupSlotItem(listItem, 0, 1);
                break;
        }

    }

    /// <summary>
    /// Converts a click inside the list into a slot index in a grid four columns wide. If a slot
    /// exists there, it plays the push effect, resets the detail scroll and loads the detail for
    /// the slot's item.
    /// </summary>
    void SelectSlot(Vector2 vPos) {
        // The container's current scroll height, multiplied by a fixed factor, is subtracted from
        // the click height so that scrolled rows map to the right slots.
        float fContainerPos_y = m_pContainer.transform.position.y * 34.782608f;
        // Integer division truncates toward zero, so x offsets from 0 up to one cell width minus
        // one all give column 0.
        int nCol = (int)(vPos.x - m_RectSlot.x) / GlobalData.CalScreenWidth(120f);
        // Example: with cells of 120 by 80, m_nLine = 2, no scroll and a click 250 right and 90 up
        // from the grid corner, nCol = 2 and nRow = 2 - 90 / 80 = 1.
        int nRow = m_nLine - (int)(vPos.y - m_RectSlot.y - fContainerPos_y) / GlobalData.CalScreenHeight(80f);

        // Continuing the example, nPos = 2 + 1 * 4 = 6, the third slot of the second row.
        int nPos = nCol + nRow * 4;

        SlotItem pSlotItem = m_pSlotItemMgr.OnSelectSlotItem(nPos);
        if (pSlotItem != null) {
            OnClick(1, pSlotItem.m_pGameObject);
            // Each new selection brings the detail panel back to the top of its scroll range.
            m_pDetailInfo.transform.position = Vector3.zero;

            ushort wObjectRefID = pSlotItem.m_pItem.GetRefObjectID();
            LoadDetailInfo(wObjectRefID);
        }
    }

    /// <summary>
    /// Creates the Korean description text object with empty text at design position (555, 260).
    /// </summary>
    void InitDetailInfo() {
        m_pDetailText = GlobalData.InitGUIText(string.Empty, 28, 17);

        m_vDetailInfoPos = new Vector3(555f, 260f, 0f);
        m_pDetailText.transform.position = GlobalData.GUITextPos(m_vDetailInfoPos);
    }

    /// <summary>
    /// Loads the template for the ref ID, shows its model and description at a fixed design point,
    /// and converts that point with SizeControl.WorldPoint.
    /// </summary>
    void LoadDetailInfo(ushort wObjectRefID) {
        Vector3 vPos = SizeControl.WorldPoint(740, 360, 6.1f);
        m_pObjectTemplate = GlobalData.GetObjectTemplate(wObjectRefID);

        LoadObjectData(wObjectRefID, vPos);
        ShowDetailScript(m_pObjectTemplate);
    }

    /// <summary>
    /// Description index 0 holds the English text and index 1 the Korean text. The English text
    /// sets m_nCount and is drawn under the info container, which is parented to m_pDetailInfo so
    /// that it scrolls with detail drags. The Korean text goes to the separate GUI text object.
    /// </summary>
    void ShowDetailScript(ObjectTemplate pObjectTemplate) {
        string szDetailInfo = string.Empty;

        if (m_pInfoScriptContainer == null) {
            m_pInfoScriptContainer = new GameObject("InfoScript");
        }

        // The container stays under m_pDetailInfo, so moving that root in OnMoveObject moves the
        // text too.
        m_pInfoScriptContainer.transform.parent = m_pDetailInfo.transform;

        if (pObjectTemplate != null) {
            if (GameConfig.GetLanguage() == (byte)Language.NATION.ENG) {
                szDetailInfo = pObjectTemplate.m_szDescription[0];
                szDetailInfo = GlobalData.FormatString(szDetailInfo);
                // The newline count is taken after formatting, so the scroll limit follows the
                // final text.
                m_nCount = CountNewLine(szDetailInfo);

                Vector3 vPosition = new Vector3(550f, 260f, 8f);
                GlobalData.ShowText(szDetailInfo, vPosition, m_pInfoScriptContainer);
            }
            else if (GameConfig.GetLanguage() == (byte)Language.NATION.KOR) {
                GlobalData.ChangeGUIText(m_pDetailText, pObjectTemplate.m_szDescription[1]);
            }
        }
    }

    /// <summary>
    /// Builds the animated preview of the current template and returns its game-logic wrapper. It
    /// returns null if there is no template, if the ID is already shown, if creation fails, or if
    /// the object type is not one of the three handled below.
    /// </summary>
    public BaseObject LoadObjectData(ushort wRefID, Vector3 vPos) {
        if (m_pObjectTemplate == null) return null;
        // The ID is recorded before anything is built, so a second request for the same ID returns
        // at once.
        if (m_wBeforeRefID == wRefID) return null;
        m_wBeforeRefID = wRefID;

        m_pObjectTemplate.OnStandLoad();

        // The previous preview and info holder are destroyed first, so only one preview is ever
        // shown.
        if (pInfoObject != null) Destroy(pInfoObject);
        if (m_pShowAniObject != null) Destroy(m_pShowAniObject);


        pInfoObject = new GameObject("Info");
        pInfoObject.transform.parent = m_pDetailInfo.transform;

        vPos = GlobalData.FixObjectPosition(m_pObjectTemplate.m_wRefID, vPos);
        // Ref ID 120 gets special handling: it is moved down by 3.3 units, shown at half scale and
        // has its LifeBar child removed.
        if (m_pObjectTemplate.m_wRefID == 120) {
            vPos.y -= 3.3f;
        }

        m_pShowAniObject = m_pObjectTemplate.CreateGameObject(m_pObjectTemplate.m_szName, vPos);
        
        if (m_pObjectTemplate.m_wRefID == 120) {
            m_pShowAniObject.transform.localScale *= 0.5f;
            if (m_pShowAniObject.transform.FindChild("LifeBar")) {
                GameObject LifeBar = m_pShowAniObject.transform.FindChild("LifeBar").gameObject;
                Destroy(LifeBar);
            }
        }

        // Ref IDs 351 and 352 are given texture 13 and texture 14 from m_pTexUI.
        if (m_pObjectTemplate.m_wRefID == 351) {
            GlobalData.ChangeTexture(m_pShowAniObject, m_pTexUI[13]);

        }
        if (m_pObjectTemplate.m_wRefID == 352) {
            GlobalData.ChangeTexture(m_pShowAniObject, m_pTexUI[14]);
        }

        if (m_pShowAniObject == null) return null;

        // Every branch parents its name plates to the preview. Destroying the preview on the next
        // selection therefore also removes them, since Unity destroys child objects with their
        // parent.
        switch (m_pObjectTemplate.m_bObjectType) {
            case (byte)BaseObject.OBJECT_TYPE.OT_COCOS:
                GameObject pPlayerName = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                SizeControl.initObj(pPlayerName, 610f, 540f, 6.1f, 256f, 32f);
                pPlayerName.name = "UnitName";
                pPlayerName.transform.parent = m_pShowAniObject.transform;
                ShowName(pPlayerName, wRefID);

                // The wrapper is created with the preview and the template, then stored on an
                // added component, and put into its stand animation and set playing.
                Character pPlayer = new Character(m_pShowAniObject, (CharacterTemplate)m_pObjectTemplate, false);
                CharacterObject pPlayerObject = m_pShowAniObject.AddComponent<CharacterObject>();
                pPlayerObject.m_pCharacter = pPlayer;

                pPlayer.OnStand((byte)BaseObject.STATUS.STATUS_ID);
                pPlayer.SetPlay(true);

                return pPlayer;
            case (byte)BaseObject.OBJECT_TYPE.OT_DEFENCE:
                GameObject pDefenceName = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                SizeControl.initObj(pDefenceName, 610f, 540f, 6.1f, 256f, 32f);
                pDefenceName.name = "UnitName";
                pDefenceName.transform.parent = m_pShowAniObject.transform;
                ShowName(pDefenceName, wRefID);

                Defence pDefence = new Defence(m_pShowAniObject, (DefenceTemplate)m_pObjectTemplate, false);
                DefenceObject pDefenceObject = m_pShowAniObject.AddComponent<DefenceObject>();
                pDefenceObject.m_pDefence = pDefence;

                pDefence.OnStand((byte)BaseObject.STATUS.STATUS_ID);

                pDefence.SetPlay(true);
                // The preview defence is also marked as unable to attack.
                pDefence.m_flagCannotAttack = true;

                return pDefence;
            case (byte)BaseObject.OBJECT_TYPE.OT_MONSTER:
                // Monster IDs fall into three tiers by (wRefID - 100) % 3. A remainder of 0 gets
                // only a name plate at x 674. A remainder of 1 adds the m_pTexRare image, and 2
                // adds the m_pTexKing image, each with the name moved to x 720. For example, 104
                // gives 4 % 3 = 1.
                if ((wRefID - 100) % 3 == 0) {
                    GameObject pNameNormal = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                    SizeControl.initObj(pNameNormal, 674f, 540f, 6.1f, 128f, 32f);
                    pNameNormal.name = "UnitName";
                    pNameNormal.transform.parent = m_pShowAniObject.transform;
                    ShowName(pNameNormal, wRefID);
                } else if ((wRefID - 100) % 3 == 1) {
                    GameObject pNameRare = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                    SizeControl.initObj(pNameRare, 720f, 540f, 6.1f, 128f, 32f);
                    pNameRare.name = "UnitName";
                    pNameRare.transform.parent = m_pShowAniObject.transform;
                    ShowName(pNameRare, wRefID);

                    GameObject pRareImage = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                    SizeControl.initObj(pRareImage, 610f, 540f, 6.1f, 128f, 32f);
                    pRareImage.name = "UnitRare";
                    pRareImage.transform.parent = m_pShowAniObject.transform;
                    GlobalData.ChangeTexture(pRareImage, m_pTexRare);
                }

                if ((wRefID - 100) % 3 == 2) {
                    GameObject pNameNoarmal = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                    SizeControl.initObj(pNameNoarmal, 720f, 540f, 6.1f, 128f, 32f);
                    pNameNoarmal.name = "UnitName";
                    pNameNoarmal.transform.parent = m_pShowAniObject.transform;
                    ShowName(pNameNoarmal, wRefID);

                    GameObject pKingImage = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
                    SizeControl.initObj(pKingImage, 610f, 540f, 6.1f, 128f, 32f);
                    pKingImage.name = "UnitKing";
                    pKingImage.transform.parent = m_pShowAniObject.transform;
                    GlobalData.ChangeTexture(pKingImage, m_pTexKing);
                }

                Monster pMonster = new Monster(m_pShowAniObject, (MobTemplate)m_pObjectTemplate, false);
                MonsterObject pMonsterObject = m_pShowAniObject.AddComponent<MonsterObject>();
                pMonsterObject.m_pMonster = pMonster;

                pMonster.OnStand((byte)BaseObject.STATUS.STATUS_ID);
                pMonster.SetPlay(true);

                return pMonster;
        }

        // Any other object type leaves the preview on screen without a wrapper.
        return null;
    }

    /// <summary>
    /// Counts newline characters. For example, "a\nb\nc" gives 2 and an empty string gives 0.
    /// </summary>
    int CountNewLine(string szString) {
        char[] chString = szString.ToCharArray();
        int nCount = 0;

        for (int i = 0; i < chString.Length; i++) {
            if (chString[i] == '\n') ++nCount;
        }

        return nCount;
    }

    /// <summary>
    /// Picks a name texture index from the ref ID. IDs below 20 or above 299 index m_pTexCoco, and
    /// IDs from 20 to 299 index m_pTexDino. For example, 104 maps to 4, which gives m_pTexDino[4],
    /// and 321 maps to 16, which gives m_pTexCoco[16]. IDs not listed keep index 0.
    /// </summary>
    void ShowName(GameObject pGameObject, ushort wRefID) {

        byte bUV = 0;
        switch (wRefID) {
            case 1: case 2: case 3: bUV = 0; break;
            case 4: case 5: case 6: bUV = 4; break;
            case 7: case 8: case 9: bUV = 8; break;
            case 10: case 11: case 12: bUV = 14; break;
            case 100: case 101: case 102: bUV = 0; break;
            case 103: case 104: case 105: bUV = 4; break;
            case 106: case 107: case 108: bUV = 3; break;
            case 109: case 110: case 111: bUV = 2; break;
            case 112: case 113: case 114: bUV = 1; break;
            case 115: case 116: case 117: bUV = 5; break;
            case 118: case 119: case 120: bUV = 6; break;
            case 300: case 301: case 302: bUV = 1; break;
            case 303: case 304: case 305: bUV = 6; break;
            case 306: case 307: case 308: bUV = 11; break;
            case 309: case 310: case 311: bUV = 10; break;
            case 312: case 313: case 314: bUV = 7; break;
            case 315: case 316: case 317: bUV = 5; break;
            case 318: case 319: case 320: bUV = 9; break;
            case 321: bUV = 16; break;
            case 322: case 323: bUV = 17; break;
            case 324: case 325: case 326: bUV = 12; break;
            case 327: case 328: case 329: bUV = 18; break;
            case 333: case 334: case 335: bUV = 15; break;
            case 336: case 337: case 338: bUV = 13; break;
            case 339: bUV = 2; break;
            case 340: case 341: bUV = 3; break;
            case 342: case 343: case 344: bUV = 19; break;
            case 345: case 346: case 347: bUV = 20; break;
            case 348: bUV = 21; break;
            case 349: bUV = 22; break;
            case 350: bUV = 23; break;
            case 351: bUV = 24; break;
            case 352: bUV = 25; break;
        }

        // The dino array has 7 entries, so IDs in this range must map to indices 0 to 6, as 100 to
        // 120 do.
        if (wRefID < 20 || wRefID > 299) {
            GlobalData.ChangeTexture(pGameObject, m_pTexCoco[bUV]);
        } else {
            GlobalData.ChangeTexture(pGameObject, m_pTexDino[bUV]);
        }
    }

    /// <summary>
    /// Releases the arrays and single textures loaded by OnTextureLoad and OnTextureNameLoad, then
    /// runs the shared scene cleanup. GoInventory calls it before the scene changes.
    /// </summary>
    void CleanScene() {
        GlobalData.DestroyTexture((Texture[])m_pTexUI);
        GlobalData.DestroyTexture((Texture[])m_pTexDino);
        GlobalData.DestroyTexture((Texture[])m_pTexCoco);
        GlobalData.DestroyTexture(m_pTexKing);
        GlobalData.DestroyTexture(m_pTexRare);
        GlobalData.CleanScene();
    }

    /// <summary>
    /// Loads the 15 screen textures from one folder. Their indices are fixed: 0 to 3 are panel
    /// backgrounds, 4 to 7 the tab states, 8 the title, 9 and 10 the back button states, 11 the
    /// shared background, 12 the bottom cover, and 13 and 14 the textures for IDs 351 and 352.
    /// </summary>
    void OnTextureLoad() {
        m_pTextureMgr = new TextureManager("UI/Scene/almanac");

        m_pTexUI = new Texture2D[15];
        m_pTexUI[0] = m_pTextureMgr.GetTexture2D("ui_bg_almanac_info_01.png");
        m_pTexUI[1] = m_pTextureMgr.GetTexture2D("ui_bg_almanac_info_02.png");
        m_pTexUI[2] = m_pTextureMgr.GetTexture2D("ui_bg_almanac_list.png");
        m_pTexUI[3] = m_pTextureMgr.GetTexture2D("ui_bg_almanac_view_01.png");
        m_pTexUI[4] = m_pTextureMgr.GetTexture2D("ui_btn_almanac_cocopo_off.png");
        m_pTexUI[5] = m_pTextureMgr.GetTexture2D("ui_btn_almanac_cocopo_on.png");
        m_pTexUI[6] = m_pTextureMgr.GetTexture2D("ui_btn_almanac_dino_off.png");
        m_pTexUI[7] = m_pTextureMgr.GetTexture2D("ui_btn_almanac_dino_on.png");
        m_pTexUI[8] = m_pTextureMgr.GetTexture2D("ui_title_almanac.png");
        m_pTexUI[9] = m_pTextureMgr.GetTexture2D("ui_btn_option_close_nor.png");
        m_pTexUI[10] = m_pTextureMgr.GetTexture2D("ui_btn_option_close_on.png");
        m_pTexUI[11] = m_pTextureMgr.GetTexture2D("ui_bg_common.png");
        m_pTexUI[12] = m_pTextureMgr.GetTexture2D("ui_bg_almanac_scrollcover_bottom.png");
        m_pTexUI[13] = m_pTextureMgr.GetTexture2D("ui_aura_fire.png");
        m_pTexUI[14] = m_pTextureMgr.GetTexture2D("ui_aura_rope.png");

        // Asks the manager to drop assets that are no longer needed once all the textures are
        // held.
        m_pTextureMgr.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loads the name-plate textures used by ShowName and LoadObjectData from a second folder. This
    /// replaces m_pTextureMgr.
    /// </summary>
    void OnTextureNameLoad() {
        m_pTextureMgr = new TextureManager("UI/Scene/Unitname");

        m_pTexKing = m_pTextureMgr.GetTexture2D("ui_text_dino_king.png");
        m_pTexRare = m_pTextureMgr.GetTexture2D("ui_text_dino_rare.png");

        // Seven entries, indexed 0 to 6 by ShowName for IDs from 20 to 299.
        m_pTexDino = new Texture2D[7];
        m_pTexDino[0] = m_pTextureMgr.GetTexture2D("ui_text_dino_raptor.png");
        m_pTexDino[1] = m_pTextureMgr.GetTexture2D("ui_text_dino_paki.png");
        m_pTexDino[2] = m_pTextureMgr.GetTexture2D("ui_text_dino_dilopho.png");
        m_pTexDino[3] = m_pTextureMgr.GetTexture2D("ui_text_dino_brachio.png");
        m_pTexDino[4] = m_pTextureMgr.GetTexture2D("ui_text_dino_trice.png");
        m_pTexDino[5] = m_pTextureMgr.GetTexture2D("ui_text_dino_ptera.png");
        m_pTexDino[6] = m_pTextureMgr.GetTexture2D("ui_text_dino_tyranno.png");

        // Twenty-six entries, indexed 0 to 25 by ShowName for all other IDs.
        m_pTexCoco = new Texture2D[26];
        m_pTexCoco[0] = m_pTextureMgr.GetTexture2D("ui_text_cha_worker.png");
        m_pTexCoco[1] = m_pTextureMgr.GetTexture2D("ui_text_cha_barricade.png");
        m_pTexCoco[2] = m_pTextureMgr.GetTexture2D("ui_text_cha_carrot.png");
        m_pTexCoco[3] = m_pTextureMgr.GetTexture2D("ui_text_cha_sting.png");
        m_pTexCoco[4] = m_pTextureMgr.GetTexture2D("ui_text_cha_stonewarrior.png");
        m_pTexCoco[5] = m_pTextureMgr.GetTexture2D("ui_text_cha_gluetree.png");
        m_pTexCoco[6] = m_pTextureMgr.GetTexture2D("ui_text_cha_birdpooper.png");
        m_pTexCoco[7] = m_pTextureMgr.GetTexture2D("ui_text_cha_mushroom.png");
        m_pTexCoco[8] = m_pTextureMgr.GetTexture2D("ui_text_cha_pigwarrior.png");
        m_pTexCoco[9] = m_pTextureMgr.GetTexture2D("ui_text_cha_cannibal.png");
        m_pTexCoco[10] = m_pTextureMgr.GetTexture2D("ui_text_cha_pumpkin.png");
        m_pTexCoco[11] = m_pTextureMgr.GetTexture2D("ui_text_cha_coconut.png");
        m_pTexCoco[12] = m_pTextureMgr.GetTexture2D("ui_text_cha_spore.png");
        m_pTexCoco[13] = m_pTextureMgr.GetTexture2D("ui_text_cha_bowman.png");
        m_pTexCoco[14] = m_pTextureMgr.GetTexture2D("ui_text_cha_bigwarrior.png");
        m_pTexCoco[15] = m_pTextureMgr.GetTexture2D("ui_text_cha_chilltree.png");
        m_pTexCoco[16] = m_pTextureMgr.GetTexture2D("ui_text_cha_skull.png");
        m_pTexCoco[17] = m_pTextureMgr.GetTexture2D("ui_text_cha_mace.png");
        m_pTexCoco[18] = m_pTextureMgr.GetTexture2D("ui_text_cha_skycannibal.png");
        m_pTexCoco[19] = m_pTextureMgr.GetTexture2D("ui_text_cha_giantclam.png");
        m_pTexCoco[20] = m_pTextureMgr.GetTexture2D("ui_text_cha_eggpopper.png");
        m_pTexCoco[21] = m_pTextureMgr.GetTexture2D("ui_text_cha_stonestsatue.png");
        m_pTexCoco[22] = m_pTextureMgr.GetTexture2D("ui_text_cha_ironstatue.png");
        m_pTexCoco[23] = m_pTextureMgr.GetTexture2D("ui_text_cha_icestatue.png");
        m_pTexCoco[24] = m_pTextureMgr.GetTexture2D("ui_text_cha_antifreezecircle.png");
        m_pTexCoco[25] = m_pTextureMgr.GetTexture2D("ui_text_cha_bindcircle.png");
        
        m_pTextureMgr.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loads 56 slot and icon textures from the item folder into m_pTexItemIcon. This replaces
    /// m_pTextureMgr.
    /// </summary>
    void OnItemIconTextureLoad() {
        m_pTextureMgr = new TextureManager("UI/Scene/Item");

        m_pTexItemIcon = new Texture2D[56];
        m_pTexItemIcon[0] = m_pTextureMgr.GetTexture2D("ui_slot_nor.png");
        m_pTexItemIcon[1] = m_pTextureMgr.GetTexture2D("ui_slot_on.png");
        m_pTexItemIcon[2] = m_pTextureMgr.GetTexture2D("ui_slot_costbg.png");
        m_pTexItemIcon[3] = m_pTextureMgr.GetTexture2D("ui_slot_Worker_01.png");
        m_pTexItemIcon[4] = m_pTextureMgr.GetTexture2D("ui_slot_Stone_01.png");
        m_pTexItemIcon[5] = m_pTextureMgr.GetTexture2D("ui_slot_Pig_01.png");
        m_pTexItemIcon[6] = m_pTextureMgr.GetTexture2D("ui_slot_Big_01.png");
        m_pTexItemIcon[7] = m_pTextureMgr.GetTexture2D("ui_slot_Obstacle_01.png");
        m_pTexItemIcon[8] = m_pTextureMgr.GetTexture2D("ui_slot_Obstacle_02.png");
        m_pTexItemIcon[9] = m_pTextureMgr.GetTexture2D("ui_slot_Obstacle_03.png");
        m_pTexItemIcon[10] = m_pTextureMgr.GetTexture2D("ui_slot_Egg_01.png");
        m_pTexItemIcon[11] = m_pTextureMgr.GetTexture2D("ui_slot_Egg_02.png");
        m_pTexItemIcon[12] = m_pTextureMgr.GetTexture2D("ui_slot_Egg_03.png");
        m_pTexItemIcon[13] = m_pTextureMgr.GetTexture2D("ui_slot_Coconut_01.png");
        m_pTexItemIcon[14] = m_pTextureMgr.GetTexture2D("ui_slot_Coconut_02.png");
        m_pTexItemIcon[15] = m_pTextureMgr.GetTexture2D("ui_slot_Coconut_03.png");
        m_pTexItemIcon[16] = m_pTextureMgr.GetTexture2D("ui_slot_Pumpkin_01.png");
        m_pTexItemIcon[17] = m_pTextureMgr.GetTexture2D("ui_slot_Pumpkin_02.png");
        m_pTexItemIcon[18] = m_pTextureMgr.GetTexture2D("ui_slot_Pumpkin_03.png");
        m_pTexItemIcon[19] = m_pTextureMgr.GetTexture2D("ui_slot_PoisonMush_01.png");
        m_pTexItemIcon[20] = m_pTextureMgr.GetTexture2D("ui_slot_GumTree_01.png");
        m_pTexItemIcon[21] = m_pTextureMgr.GetTexture2D("ui_slot_Eatplants_01.png");
        m_pTexItemIcon[22] = m_pTextureMgr.GetTexture2D("ui_slot_Catapult_01.png");
        m_pTexItemIcon[23] = m_pTextureMgr.GetTexture2D("ui_slot_Catapult_02.png");
        m_pTexItemIcon[24] = m_pTextureMgr.GetTexture2D("ui_slot_Catapult_03.png");
        m_pTexItemIcon[25] = m_pTextureMgr.GetTexture2D("ui_slot_Spore_01.png");
        m_pTexItemIcon[26] = m_pTextureMgr.GetTexture2D("ui_slot_Skyeatplants_01.png");
        m_pTexItemIcon[27] = m_pTextureMgr.GetTexture2D("ui_slot_IceTree_01.png");
        m_pTexItemIcon[28] = m_pTextureMgr.GetTexture2D("ui_slot_Bow_01.png");
        m_pTexItemIcon[29] = m_pTextureMgr.GetTexture2D("ui_slot_Bow_02.png");
        m_pTexItemIcon[30] = m_pTextureMgr.GetTexture2D("ui_slot_Bow_03.png");
        m_pTexItemIcon[31] = m_pTextureMgr.GetTexture2D("ui_slot_Sting_01.png");
        m_pTexItemIcon[32] = m_pTextureMgr.GetTexture2D("ui_slot_Sting_02.png");
        m_pTexItemIcon[33] = m_pTextureMgr.GetTexture2D("ui_slot_Sting_03.png");
        m_pTexItemIcon[34] = m_pTextureMgr.GetTexture2D("ui_slot_Clam_01.png");
        m_pTexItemIcon[35] = m_pTextureMgr.GetTexture2D("ui_slot_EggBomb_01.png");
        m_pTexItemIcon[36] = m_pTextureMgr.GetTexture2D("ui_slot_Raptor_01.png");
        m_pTexItemIcon[37] = m_pTextureMgr.GetTexture2D("ui_slot_Raptor_02.png");
        m_pTexItemIcon[38] = m_pTextureMgr.GetTexture2D("ui_slot_Raptor_03.png");
        m_pTexItemIcon[39] = m_pTextureMgr.GetTexture2D("ui_slot_Trice_01.png");
        m_pTexItemIcon[40] = m_pTextureMgr.GetTexture2D("ui_slot_Trice_02.png");
        m_pTexItemIcon[41] = m_pTextureMgr.GetTexture2D("ui_slot_Trice_03.png");
        m_pTexItemIcon[42] = m_pTextureMgr.GetTexture2D("ui_slot_Brakio_01.png");
        m_pTexItemIcon[43] = m_pTextureMgr.GetTexture2D("ui_slot_Brakio_02.png");
        m_pTexItemIcon[44] = m_pTextureMgr.GetTexture2D("ui_slot_Brakio_03.png");
        m_pTexItemIcon[45] = m_pTextureMgr.GetTexture2D("ui_slot_Dilopho_01.png");
        m_pTexItemIcon[46] = m_pTextureMgr.GetTexture2D("ui_slot_Dilopho_02.png");
        m_pTexItemIcon[47] = m_pTextureMgr.GetTexture2D("ui_slot_Dilopho_03.png");
        m_pTexItemIcon[48] = m_pTextureMgr.GetTexture2D("ui_slot_Paki_01.png");
        m_pTexItemIcon[49] = m_pTextureMgr.GetTexture2D("ui_slot_Paki_02.png");
        m_pTexItemIcon[50] = m_pTextureMgr.GetTexture2D("ui_slot_Paki_03.png");
        m_pTexItemIcon[51] = m_pTextureMgr.GetTexture2D("ui_slot_Ptera_01.png");
        m_pTexItemIcon[52] = m_pTextureMgr.GetTexture2D("ui_slot_Ptera_02.png");
        m_pTexItemIcon[53] = m_pTextureMgr.GetTexture2D("ui_slot_Tyranno_01.png");
        m_pTexItemIcon[54] = m_pTextureMgr.GetTexture2D("ui_slot_Tyranno_02.png");
        m_pTexItemIcon[55] = m_pTextureMgr.GetTexture2D("ui_slot_Tyranno_03.png");

        m_pTextureMgr.UnloadUnusedAssets();
    }

    /// <summary>
    /// Starts the screen's music through a fresh global BGM manager attached to this object. It
    /// does nothing while music is turned off.
    /// </summary>
    public void OnStartBGM() {
        // FixedUpdate still marks the music as started when this returns early.
        if (GlobalData.g_flagBGMSound == false) return;

        if (GlobalData.g_BGMSoundMgr != null) {
            GlobalData.g_BGMSoundMgr.AllStop();
            GlobalData.g_BGMSoundMgr.RemoveAll();
        }

        // Any previous music is stopped and removed above before the manager is set up here, so
        // tracks from the earlier scene do not overlap.
        GlobalData.SetBGMSoundMgr(this.gameObject);

        SoundTemplate pSoundTemplate = GlobalData.g_SoundTemplateMgr.GetSoundTemplate(10001);
        if (pSoundTemplate != null) {
            RSSound pSound = GlobalData.g_BGMSoundMgr.CreateRSSound(pSoundTemplate);
            pSound.m_bType = 1;
            // Plays at volume 0.6 from the time returned by OnLoadBGMTime, which is where
            // GoInventory's save lets the track continue across scenes.
            pSound.OnPlay(0.6f, 1, SingleTon.MyChar.OnLoadBGMTime());

            m_pSound = pSound;
        }

        GlobalData.OnSaveLocalSoundOption();
    }

    /// <summary>
    /// Plays a sound effect on the object and starts a push effect that lasts as long as the sound.
    /// szCall names the function to call on this object when the effect ends; an empty name, as
    /// used by slot selection, gives no callback.
    /// </summary>
    void OnClick(ushort uid, GameObject pGameObject, string szCall="", float fVolume=0.8f) {
        float fPlayTime = GlobalData.OnFXSoundPlay(uid, pGameObject, fVolume);

        AnimationEffect pAnimationEffect = m_pAnimationEffectMgr.AddAnimationEffect(pGameObject, (byte)AnimationEffect.EFFECT_TYPE.EFT_PUSH, fPlayTime, true);
        // The callback target is this component's game object, which is where GoInventory is
        // defined.
        pAnimationEffect.m_pCallBackObject = this.gameObject;
        pAnimationEffect.m_szCallFunction = szCall;
    } 

    /// <summary>
    /// Draws a full-screen texture every GUI pass: g_TexNone while the screen is active, and
    /// g_TexBlack once GoInventory has set the flag back to true.
    /// </summary>
    void OnGUI() {
        if (GlobalData.g_flagGUIEnabled == false) {
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GlobalData.g_TexNone);
        } else {
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GlobalData.g_TexBlack);
        }
    }
}
