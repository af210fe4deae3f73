/*
 * Runs the on-screen interface of one played stage. It builds the top bar, item slots, magic
 * buttons, timers and popups, turns taps and clicks into building, magic and menu actions, and
 * plays the start, warning, result and bonus sequences. Start builds everything under status 5,
 * which blocks input. CheckTutorial then runs a tutorial or OnStartSet, and OnStartControl returns
 * the status to 0 when play begins. Update feeds input through TouchProcess or MouseProcess into
 * ClickProcess, which branches on m_bStatus. FixedUpdate advances timers and three banner state
 * machines that share m_fDelayTime, while ResultShow, StageClear and animation callbacks chain the
 * result screens until a Go method loads another scene and CleanScene frees the textures.
 */
using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	
	public class PlayGameUI : MonoBehaviour 
	{
		/// <summary>
		/// Owner of the play session: FixedUpdate and PopupControl read its status, and it is asked
		/// to load workers and ice trees, start BGM and run animation effects.
		/// </summary>
		public PlayGameMain m_pPlayGameMain			= null;
		public TutorialFirstStage m_pTutorial		= null;
		public UITemplateMgr m_UIT					= null;
		/// <summary>
		/// UI template 5. Its GetGameObject(0) is the base object that almost every sprite here is
		/// instantiated from, then sized with SizeControl.initObj and retextured with
		/// GlobalData.ChangeTexture. Several methods fetch the template again before use.
		/// </summary>
		public UITemplate m_UIBG					= null;
		
		/// <summary>
		/// Source of the stage data (m_pStage), the map ID and the calls that add effects,
		/// resources and play objects to the map.
		/// </summary>
		public MapObject m_pMapObject				= null;
		
		/// <summary>
		/// Root of the pause menu built by InitPopup. ClosePopup destroys it, after which it
		/// compares equal to null in Unity, so SelectTopUI may build a new one.
		/// </summary>
		private GameObject m_pPopupUI				= null;
		private GameObject pShowBtnFX				= null;		// fx sound setting button;
		private GameObject pShowBtnBGM				= null;		// bgm sound setting button;
		
		/// <summary>
		/// Pause-menu buttons in the same order as m_RectOption[0..2]: close, restart, world map.
		/// PopupControl retextures the pressed one by that shared index.
		/// </summary>
		private GameObject[] m_pShowBtn				= null;
		
		public GameObject m_pTopUIContainer			= null;
		public GameObject m_pDotContainer			= null;
		
		/// <summary>
		/// SlotContainer found under this object after the slot manager is set up, or created by
		/// OnCreateAdsSlot; StageClear slides it left when a result starts.
		/// </summary>
		private GameObject m_pSlotUIContainer		= null;
		
		/// <summary>
		/// Parent for the heart-count digits that ShowHeart draws.
		/// </summary>
		private GameObject m_pHeartContainer		= null;
		
		/// <summary>
		/// Parent of the result score digits; ScrollNumber gathers its children and retextures them
		/// with random values.
		/// </summary>
		private GameObject m_pResultScore			= null;
		/// <summary>
		/// Score shown on the result screen. On a bonus stage SetBonusScore adds the bonus to it
		/// before FixedUpdate draws the final value.
		/// </summary>
		private uint m_nResultScore					= 0;
		/// <summary>
		/// Half-open range [m_nMinimum, m_nMaximum) for the random numbers ScrollNumber shows.
		/// ShowScore sets it one digit longer than the score; SetBonusScore sets it to match the
		/// bonus.
		/// </summary>
		private int m_nMinimum						= 0;
		private int m_nMaximum						= 0;
		
		/// <summary>
		/// Progress marker on the minimap bar. Its texture also signals warnings (red) and is
		/// blanked when the result starts.
		/// </summary>
		private GameObject m_pNotice				= null;
		/// <summary>
		/// Stage play time from the stage template, used by InitNotice to set the marker speed.
		/// </summary>
		private ushort m_wPlayTime					= 0;
		/// <summary>
		/// Result score position in design pixels. StartMoveStar raises its z by 1.90 on each call,
		/// which changes the depth of later ShowScore drawings.
		/// </summary>
		private Vector3 m_vScorePos					= new Vector3 (  626, 265, 0);
		/// <summary>
		/// Marker position in design pixels; MoveNotice lowers its x toward m_fNoticeLimit.
		/// </summary>
		private Vector3 m_vNoticePos;
		private Vector3 m_vNoticeMiniMapPos;
		/// <summary>
		/// Marker speed in design pixels per second and the x where it stops, both set by
		/// InitNotice.
		/// </summary>
		private float m_fNoticeMove;
		private float m_fNoticeLimit;
		
		/// <summary>
		/// Current banner: ready/start text, warning, new dinosaur or final wave. Each banner start
		/// replaces the reference, and the running state machine destroys it when it ends.
		/// </summary>
		private GameObject m_pWave					= null;
		private float m_fShowTime;												// warning show time;
		private float m_fDisableTime;											// warning blank time;
		
		/// <summary>
		/// Index 0 runs OnWarningControl (warning or new-dino banner) and index 1 runs
		/// OnFinalControl. FixedUpdate checks them only when the start sequence is not running, and
		/// index 0 wins over index 1.
		/// </summary>
		private bool[] m_flagWaveOn					= null;
		/// <summary>
		/// Current step of whichever banner state machine is running.
		/// </summary>
		private byte m_bWaveType					= 0;
		
		/// <summary>
		/// Elapsed time shared by OnStartControl, OnWarningControl and OnFinalControl. Each banner
		/// start resets it, and only one of the three advances per FixedUpdate, so they never fight
		/// over it.
		/// </summary>
		private float m_fDelayTime 					= 0.0f;
		private float m_fTouchDelayTime 			= 0.0f;						// use estively to effect touch;
		/// <summary>
		/// Phase of the blinking touch icon in OnTouchControl.
		/// </summary>
		private bool m_flagTouchOn					= true;
		/// <summary>
		/// Set by InitNotice; FixedUpdate moves the marker only while it is true.
		/// </summary>
		private bool flagNoticeOn					= false;
		
		/// <summary>
		/// HeartBeat re-queues itself while this stays true, so clearing it ends the loop after the
		/// current pulse.
		/// </summary>
		public bool m_flagHeartBeat					= true;										// flag of heartbeat;
		
		// Result Show list public variable;
		public GameObject m_pResource				= null;										// resource for move to inventory envets;
		
		public GameObject m_pHeart					= null;										// param of heartbeat effect;
		public Vector3 m_vHeartScale;
		
		/// <summary>
		/// Resting scale of the resource icon, passed as the source scale of each bounce so the
		/// icon returns to its size.
		/// </summary>
		public Vector3 m_vResourceScale;
		
		// Result Show list;
		private Transform[] m_pTransStar			= null;
		
		/// <summary>
		/// Stars to show on the clear screen. ShowClear takes it from the stage, ShowEnd sets 0,
		/// and LoseStar lowers it but keeps at least 1. OnMoveStar animates this many stars.
		/// </summary>
		private int m_ResultStar					= 3;
		
		/// <summary>
		/// Mushrooms spawned by OnGetMushroom that have not been collected yet. nMushNum and
		/// nPangNum are separate read positions into it for GoMush and PangMush.
		/// </summary>
		private ArrayList m_pMushArr				= null;
		private int nMushNum						= 0;
		private int nPangNum						= 0;
		
		/// <summary>
		/// Lets ClickProcess accept result buttons; FixedUpdate sets it once the score scroll has
		/// finished.
		/// </summary>
		private bool m_flagBtnOn					= false;
		
		/// <summary>
		/// Set to null in Start; OnBGAnimation touches it only when it is not null.
		/// </summary>
		private RSEffect m_pEffect					= null;
		
		/// <summary>
		/// Design-pixel position of the resource counter digits.
		/// </summary>
		private Vector3 m_vBeansPos					= new Vector3 ( 280, 610, 3.5f );			// result bean position;
		
		// touch rect;
		public Rect m_RectTopUI;
		/// <summary>
		/// Pause-menu hit areas: [0] close, [1] restart, [2] world map, [3] BGM toggle, [4] FX
		/// toggle.
		/// </summary>
		private Rect[] m_RectOption					= null;
		/// <summary>
		/// Result hit areas: [0] retry and [1] next on the clear screen, [2] the End button on the
		/// new-unit screen, [3] retry on game over, [4] world map on both results, [5] shop.
		/// </summary>
		private Rect[] m_RectClear					= null;
		/// <summary>
		/// Area of the pause button, tested in SelectTopUI and drawn on each play step.
		/// </summary>
		private Rect m_RectMenuBtn;
		
		public SlotItemMgr m_pSlotItemMgr			= null;
		public SkillObjectMgr m_pSkillMgr			= null;
		public AnimationEffectMgr m_pAnimationEffectMgr	= null;
		
		/// <summary>
		/// Material handed to the map's resource and worker selection checks together with the
		/// selected slot.
		/// </summary>
		private Material m_matSelectSlot			= null;
		/// <summary>
		/// Game object of the selected slot. OnSelectSlot compares against it to toggle selection,
		/// and TouchProcess waits for release instead of acting on touch-down while it is set.
		/// </summary>
		private GameObject m_pSelectSlot			= null;						// instance of selected slot;
		
		/// <summary>
		/// Makes OnLoadPlayGameUI build the UI once; FixedUpdate skips its play logic until it is
		/// set.
		/// </summary>
		private bool m_flagPlayGameUI				= false;
		/// <summary>
		/// Other values used here: 3 game-over result, 4 new-unit screen, 5 start sequence or
		/// tutorial, during which Escape and taps are ignored.
		/// </summary>
		public byte m_bStatus						= 0;						// 0 : GamePlay; 1 : popup; 2 : result show;
		/// <summary>
		/// Names only PLAY; the other status values are used as plain numbers throughout.
		/// </summary>
		public enum STATUS_UI { PLAY = 0 }
		
		/// <summary>
		/// True while OnStartControl's ready/start sequence runs; FixedUpdate gives it priority
		/// over the warning and final banners.
		/// </summary>
		private bool m_flagStartOn					= false;
		
		/// <summary>
		/// Chapter and stage numbers for the start text. m_wStage first holds the stage ref ID for
		/// CheckTutorial, then OnStartSet reduces it to 1..10.
		/// </summary>
		private uint m_wChap;
		private uint m_wStage;
		
		// start info;
		GameObject m_pShowInfo						= null;
		
		// select effect;
		public Vector3	m_vMousePos					= Vector3.zero;
	
		/// <summary>
		/// Transforms of the horizontal and vertical highlight bars that OnStoneSelectEffect lines
		/// up with the chosen stone.
		/// </summary>
		private Transform m_pLightTransX			= null;
		private Transform m_pLightTransY			= null;
	
		// Star list;
		GameObject m_pShowStar1						= null;
		GameObject m_pShowStar2						= null;
		GameObject m_pShowStar3						= null;
		
		/// <summary>
		/// flagStageClear is set once a result screen is built; flagTheEnd once every earned star
		/// has landed, which unlocks the bonus and score steps.
		/// </summary>
		private bool flagStageClear					= false;
		private bool flagTheEnd						= false;
		
		/// <summary>
		/// Time driving each star's fall. Star 2 starts only after star 1 lands, and star 3 after
		/// star 2.
		/// </summary>
		private float m_fMoveStar1					= 0.0f;
		private float m_fMoveStar2					= 0.0f;
		private float m_fMoveStar3					= 0.0f;
		
		/// <summary>
		/// Fall progress of each star from 0 to 1, computed as sqrt(2 × time) and clamped.
		/// </summary>
		private float fMove1						= 0.0f;
		private float fMove2						= 0.0f;
		private float fMove3						= 0.0f;
		
		/// <summary>
		/// Parent of the result screen objects. ShowNextUnit destroys it and creates a new
		/// container for the unit screen.
		/// </summary>
		private GameObject m_pResultObject			= null;
		
		// exit check;
		public bool m_flagQuitPopup					= false;
		/// <summary>
		/// Parent of the resource counter digits, created on first use by OnDisplayResourceAmount.
		/// </summary>
		private GameObject m_NumbersContainer 		= null;
		
		// BG animation object;
		private GameObject m_pGameBGAniObject		= null;
		
		/// <summary>
		/// Quit confirmation popup. While it exists, ClickProcess handles only its two buttons.
		/// </summary>
		private GameObject m_pEscapePopup			= null;
		
		/// <summary>
		/// Object shown on the new-unit screen by OnDisplayObject.
		/// </summary>
		public BaseObject m_BaseObject				= null;
	
		// time element;
		private float m_fDelayAction				= 0.0f;
		/// <summary>
		/// Seconds of play, advanced on each play step. TimerControl subtracts it from m_fPlayTime
		/// for countdowns, and it is restarted at 0 as the clock of the score scroll phase.
		/// </summary>
		public float m_fCurTime						= 0.0f;
		public float m_fPlayTime					= 0.0f;
		
		/// <summary>
		/// Remaining seconds in a timed mini game, floored at 0.
		/// </summary>
		private float m_fCount						= 0.0f;
		private string m_szCount;
		
		//MiniGame numbers;
		private GameObject[] m_pLeft				= null;
		/// <summary>
		/// Digit sprites of the mini-game timer: m_pLeft shows whole seconds and m_pRight
		/// hundredths.
		/// </summary>
		private GameObject[] m_pRight				= null;
		/// <summary>
		/// Time since the marker last moved; MoveNotice runs once this passes 0.06 s.
		/// </summary>
		private float m_fNoticeMoveDelay			= 0.0f;
		
		/// <summary>
		/// Enables the blink in ActiveTimerBase; m_flagBaseOn is the current phase and
		/// m_fTimerBaseTime the time since the last toggle.
		/// </summary>
		private bool m_flagTimerBase				= false;
		private float m_fTimerBaseTime				= 0.0f;
		private bool m_flagBaseOn					= true;

		// bonus stage
		private bool m_flagIsBonus					= false;
		
		/// <summary>
		/// Set when the score scroll phase starts after the stars; FixedUpdate then times the
		/// scroll and the final score.
		/// </summary>
		private bool m_flagBonusTime				= false;
		
		/// <summary>
		/// Call counter for ScrollNumber; a new random number is drawn each time it passes the
		/// limit given to ScrollNumber.
		/// </summary>
		private int m_nScrollTime					= 0;
		/// <summary>
		/// Seconds into the score phase when scrolling starts.
		/// </summary>
		private float m_fScrollTime					= 0.0f;
		
		/// <summary>
		/// How long scrolling lasts before the real score replaces it.
		/// </summary>
		private float m_fShowScoreTime				= 0.0f;
		
		// sound system;
		private SoundTemplate m_pSoundTemplate		= null;
		/// <summary>
		/// Sound created by ShowClear; ShowScore stops it before drawing.
		/// </summary>
		private RSSound m_pRSSound					= null;
		
		// MiniPopup;
		private Vector3 m_vMiniPopup;
		/// <summary>
		/// True while a mini popup is on screen; m_fMiniPopupTime counts toward showing the next
		/// one or removing the current one.
		/// </summary>
		private bool m_flagMiniPopup				= false;
		private float m_fMiniPopupTime				= 0;
		
		//BackGround animation element;
		private Vector3[][] m_vBGAni;
		private bool[][] m_flagBGOn;
		private ArrayList m_pArrayBGAniList;
		
		//flag;
		private bool m_flagTimeOver					= false;
		
		// MiniPopup count;
		private byte m_bMiniPopupCount				= 0;
		
		// skill list;
		public ArrayList m_pSkillList				= null;
		
		// Tutorial externed object;
		private GameObject m_pTouchObject			= null;
		
		// TimerObject pointer;
		private GameObject m_pTimerObject			= null;
		/// <summary>
		/// Back plate of the mini-game timer bar. ShowTimeOver swaps its texture and
		/// ActiveTimerBase blinks it.
		/// </summary>
		private GameObject m_pTimerBase				= null;
		
		/// <summary>
		/// Transform of the timer bar; TimerControl narrows it with the remaining time.
		/// </summary>
		private Transform m_pTransTimerObject		= null;
		
		private Vector3 m_vPosMouse;
		
		/// <summary>
		/// Magic picked in the top bar. The next stone tap applies it through OnCheckSkill instead
		/// of building.
		/// </summary>
		private SkillObject m_pSelectSkill			= null;
		
		private bool m_flagBackHome					= false;		// flag of back to home;
		
		private GameObject m_pMushroom				= null;
		/// <summary>
		/// Running number that gives each spawned mushroom a distinct name.
		/// </summary>
		private int m_MushNumber					= 0;
		
		// Element of UI;
		private TextureManager m_pTextureMgr		= null;
		/// <summary>
		/// Result screen textures from OnGameClearTextureLoad, indexed by ClickProcess and the Show
		/// methods.
		/// </summary>
		private Texture2D[] m_pTexBtn				= null;
		/// <summary>
		/// Skill outline textures: [0] on, [1] normal.
		/// </summary>
		private Texture[] m_SkillTexure				= null;
		/// <summary>
		/// Pause-menu textures, loaded once by OnPopupTextureLoad.
		/// </summary>
		private Texture2D[] m_pTexPop				= null;
		/// <summary>
		/// Play screen textures from OnTextureLoad. Their indices are fixed and used throughout
		/// this class.
		/// </summary>
		private Texture2D[] m_pTexUI				= null;
		/// <summary>
		/// Banner texts from OnStartTextLoad: titles, ready and start, warning, final wave and time
		/// over.
		/// </summary>
		private Texture2D[] m_pTexText				= null;
		/// <summary>
		/// Monster name labels for the new-unit screen.
		/// </summary>
		private Texture2D[] m_pTexMobName			= null;
		/// <summary>
		/// Clear-bonus banner textures, loaded by SetBonusScore.
		/// </summary>
		private Texture2D[] m_pTexBonus				= null;
		
		/// <summary>
		/// Current mini popup, removed by DestroyMiniPopup.
		/// </summary>
		private GameObject m_pMiniPop				= null;
		
		/// <summary>
		/// Times the warning banner has been hidden; OnWarningControl ends after the third.
		/// </summary>
		private byte m_bBlankCount					= 0;
		
		/// <summary>
		/// Full scale and position of the ready banner, saved by OnStartSet so OnStartControl can
		/// grow it back to that size and place.
		/// </summary>
		private Vector3 m_vReady;
		private Vector3 m_vReadyPos;
		
		// Start param;
		private byte m_bStartType					= 0;
		
		/// <summary>
		/// Result buttons in creation order; ClickProcess picks them by index to show their pressed
		/// texture.
		/// </summary>
		private ArrayList m_arrBtnList				= null;
		/// <summary>
		/// Parent of the bonus banner; ShowNextUnit destroys it.
		/// </summary>
		private GameObject m_pBonusContainer		= null;
		
		/// <summary>
		/// Touch-down position. A release within 15 pixels of it on both axes counts as a tap at
		/// this position.
		/// </summary>
		private Vector3 m_vStartPos;												// start pos;
		
		private GameObject m_pLightObjectX			= null;
		private GameObject m_pLightObjectY			= null;
		/// <summary>
		/// Ghost of the object to be built, shown at the chosen stone by OnStoneSelectEffect.
		/// </summary>
		private BaseObject m_pPreviewObject			= null;
		
		/// <summary>
		/// Saved before BGM is muted for a result or for leaving, and written back to GlobalData by
		/// the Go methods and ShowNewChapter.
		/// </summary>
		private bool m_flagBGMSound					= false;					// flag of bgm backup;
		
		// shop promotion;
		private bool m_flagShop						= false;
		
		//timer param;
		private int[] m_nTime						= null;
		/// <summary>
		/// m_nOriginTime holds whole seconds (mod 100) and hundredths; m_nTime holds the four
		/// digits as text texture indices.
		/// </summary>
		private int[] m_nOriginTime					= null;
		
		//bean item texture;
		private Texture2D[] m_pTexBeanItem			= null;
		
		/// <summary>
		/// Cached transforms of the marker and the current banner, used by the per-step movers.
		/// </summary>
		private Transform m_pTransNotice			= null;
		private Transform m_pTransWave				= null;
		
		/// <summary>
		/// Score digit objects gathered on the first scrolling step, then retextured with random
		/// numbers.
		/// </summary>
		private ArrayList m_arrScrollNumber			= null;

		/// <summary>
		/// Keeps OnPopupTextureLoad from loading the menu textures a second time.
		/// </summary>
		private bool m_flagPopupLoad				= false;
		
		// Guarantee area introduce
		private void InitRect() //Size of object;	// rect System : x => 60; => y => 70;
		{
			//TopUIrect
			m_RectMenuBtn = SizeControl.GetWorldRect ( 880, 568, 79, 71);
			
			// Popup rect;
			m_RectOption = new Rect[5];
			// Rects are given in design pixels (x, y, width, height) and converted by
			// SizeControl.GetWorldRect before Contains tests them against input positions.
			m_RectOption[0] = SizeControl.GetWorldRect ( 656, 504, 50, 50);
			m_RectOption[1] = SizeControl.GetWorldRect (275, 410, 415, 70);
			m_RectOption[2] = SizeControl.GetWorldRect (275, 310, 415, 70);
			m_RectOption[3] = SizeControl.GetWorldRect (335, 160, 125, 120);
			m_RectOption[4] = SizeControl.GetWorldRect (495, 160, 125, 120);
			
			// clear rect;
			m_RectClear = new Rect[6];
			m_RectClear[0] = SizeControl.GetWorldRect ( 210, 55, 250, 70 ); //Retry
			m_RectClear[1] = SizeControl.GetWorldRect ( 510, 55, 250, 70 ); //Next
			m_RectClear[2] = SizeControl.GetWorldRect ( 320, 55, 645, 70 ); //Next
			m_RectClear[3] = SizeControl.GetWorldRect ( 355, 55, 250, 70 ); //Next
			m_RectClear[4] = SizeControl.GetWorldRect ( 830, 512, 128, 128 );
			m_RectClear[5] = SizeControl.GetWorldRect ( 532, 200, 256, 56 );
			
			// element init;
			m_flagWaveOn = new bool[2];
			
			// This fixed value is replaced at once by GameConfig's mini popup position.
			m_vMiniPopup = new Vector3( 225, 340, 0.6f );
			m_vMiniPopup = GameConfig.GetMiniPopup();
		}
		/// <summary>
		/// Fills background effect spawn points, one row per map; OnBGAnimation reads rows 0 and 1.
		/// Each row has ten slots, and slots that are not assigned stay at Vector3.zero.
		/// </summary>
		private void InitBGPos() //initialize backGround animation
		{
			m_vBGAni = new Vector3[6][];
			
			
			m_vBGAni[0] = new Vector3[10];
			m_vBGAni[0][0] = new Vector3(6.930383f, -0.712f, -1.9f);
			m_vBGAni[0][1] = new Vector3(23.65346f, -6.772f, -1.9f);
			m_vBGAni[0][2] = new Vector3(9.8095f, -6.0589f, -1.9f);
			m_vBGAni[0][3] = new Vector3(25.361f, 5.5682f, -1.9f);
			m_vBGAni[0][4] = new Vector3(3.2333f, 2.547f, -1.9f);
			m_vBGAni[0][5] = new Vector3(15.691f, -0.4958f, -1.9f);
			m_vBGAni[0][6] = new Vector3(872,564, 8f);
			m_vBGAni[0][7] = new Vector3(1199,581, 8f);
			m_vBGAni[0][8] = new Vector3(0, 0, -1.9f);
			m_vBGAni[0][9] = new Vector3(0, 0, -1.9f);
			
			m_vBGAni[1] = new Vector3[10];
			m_vBGAni[1][0] = new Vector3(-7.231745f, 9.224019f, -1.9f);
			m_vBGAni[1][1] = new Vector3(4.374191f, -5.421758f, -1.9f);
			m_vBGAni[1][2] = new Vector3(14.83883f, 3.355499f, -1.9f);
			m_vBGAni[1][3] = new Vector3(24.02166f, -2.586339f, -1.9f);
			
			m_vBGAni[2] = new Vector3[10];
			m_vBGAni[2][0] = new Vector3(-2.297188f, 7.196749f, -1.9f);
			m_vBGAni[2][1] = new Vector3(6.347582f, 7.570711f, -1.9f);
			
			m_vBGAni[3] = new Vector3[10];
			m_vBGAni[3][0] = new Vector3(-2.297188f, 7.196749f, -1.9f);
			m_vBGAni[3][1] = new Vector3(6.347582f, 7.570711f, -1.9f);
			m_vBGAni[3][2] = new Vector3(11.90752f, 7.723526f, -1.9f);
			m_vBGAni[3][3] = new Vector3(-2.292511f, 7.723526f, -1.9f);
			
			m_vBGAni[4] = new Vector3[10];
			m_vBGAni[4][0] = new Vector3(7.072326f, -6.191997f, -1.9f);
			m_vBGAni[4][1] = new Vector3(20.22882f, -9.553131f, -1.9f);
			
			m_vBGAni[5] = new Vector3[10];
			m_vBGAni[5][0] = new Vector3(1.347784f, 8.189976f, -1.9f);
			m_vBGAni[5][1] = new Vector3(-3.513674f, 10.14576f, -1.9f);
			m_vBGAni[5][2] = new Vector3(12.58087f, 8.97546f, -1.9f);
			m_vBGAni[5][3] = new Vector3(25.12906f, 9.04236f, -1.9f);
			m_vBGAni[5][4] = new Vector3(22.57689f, 9.971409f, -1.9f);
			m_vBGAni[5][5] = new Vector3(32.73872f, 10.17859f, -1.9f);
			// These screen-derived points replace the six entries of row 5 assigned just above.
			m_vBGAni[5][0] = SizeControl.WorldPoint(520, 585, 9.0f);
			m_vBGAni[5][1] = SizeControl.WorldPoint(375, 648, 9.0f);
			m_vBGAni[5][2] = SizeControl.WorldPoint(860, 610, 9.0f);
			m_vBGAni[5][3] = SizeControl.WorldPoint(1155, 648, 9.0f);
			m_vBGAni[5][4] = SizeControl.WorldPoint(1235, 623, 9.0f);
			m_vBGAni[5][5] = SizeControl.WorldPoint(1498, 614, 9.0f);
		}
		/// <summary>
		/// Unity's integer Range excludes nMax, so MakeRandom(0, 3) returns 0, 1 or 2.
		/// </summary>
		private int MakeRandom(int nMin, int nMax) // function type x : random;
		{
			return Random.Range ( nMin, nMax );
		}
		/// <summary>
		/// Runs on every FixedUpdate but acts only during main play with UI status 0. Each call
		/// draws one number in 0..499, and particular values spawn an effect, so each spawn has a 1
		/// in 500 chance per call. Maps 3 to 6 have no effects here.
		/// </summary>
		private void OnBGAnimation() // BackGround animation starter;
		{
			if (m_pPlayGameMain.GetPlayStatus() != (byte)PlayGameMain.STATUS_MAIN.PLAY) return;
			if( m_bStatus != 0 ) return;
			// Created on first need and used as the parent of every spawned background effect.
			if( m_pGameBGAniObject == null)
				m_pGameBGAniObject = new GameObject("AniBGContainer");
		
			// The map ID picks which background effects may spawn.
			int nMapID = m_pMapObject.m_wMapID;
			
			int nNumber = Random.Range(0, 500);
			switch(nMapID)
			{
				case 1:
					if (nNumber == 224)
					{
						m_pMapObject.OnAddEffect(100, m_vBGAni[0][0], m_pGameBGAniObject);
					}
					else if (nNumber == 124)
					{
						m_pMapObject.OnAddEffect(100, m_vBGAni[0][1], m_pGameBGAniObject);
					}
					else if (nNumber == 117)
					{
						m_pMapObject.OnAddEffect(101, m_vBGAni[0][2], m_pGameBGAniObject);
					}
					else if (nNumber == 94)
					{
						m_pMapObject.OnAddEffect(101, m_vBGAni[0][3], m_pGameBGAniObject);
					}
	
					break;
				case 2:
					if (nNumber == 10)
					{
						if (m_pEffect != null)
						{
							m_pEffect.m_fCurPlayTime = 0f;
						}
					}
					else if (nNumber == 193)
					{
						m_pMapObject.OnAddEffect(104, m_vBGAni[1][1], m_pGameBGAniObject);
					}
					else if (nNumber == 492)
					{
						m_pMapObject.OnAddEffect(104, m_vBGAni[1][2], m_pGameBGAniObject);
					}
					else if (nNumber == 385)
					{
						m_pMapObject.OnAddEffect(104, m_vBGAni[1][3], m_pGameBGAniObject);
					}
					break;
				case 3:
					break;
				case 4:
					break;
				case 5:
					break;
				case 6:
					break;
			}
		}
		
		
		/// <summary>
		/// Order matters. Play time is read before any timer runs, status 5 is set before the UI
		/// exists so input stays blocked until the start sequence ends, and ShowHeart must follow
		/// OnLoadPlayGameUI because it uses the heart objects built there.
		/// </summary>
		void Start () 
		{		
			// main camera move access control;
			GlobalData.g_flagGUIEnabled = false;
			m_pEffect = null;
			m_pAnimationEffectMgr = new AnimationEffectMgr ();
			
			// Total play time for countdowns and for the mini popup rule in MiniPopup.
			m_fPlayTime = m_pMapObject.m_pStage.m_pStageTemplate.m_wPlayTime;
			
			m_fCurTime = 0.0f;
			GlobalData.g_flagPlayEnd = false;
			InitRect();
			
			InitBGPos();
			
			m_bStatus = 0;	// Game Play;
			
			// Clears any pause that AllPause left, since Time.timeScale keeps its value across
			// scene loads.
			Time.timeScale = 1.0f;
			
			m_pMushArr = new ArrayList ();
			nMushNum = 0;
			nPangNum = 0;
			
			// Held for CheckTutorial, which compares it with stage IDs 1 and 2 before OnStartSet
			// reduces it to a number within the chapter.
			m_wStage = m_pMapObject.m_pStage.m_wRefID;

			ChangeStatus(5);
			if (!m_flagPlayGameUI)
				OnLoadPlayGameUI();
			
			ShowHeart ( m_pPlayGameMain.m_pMapObject.m_pStage.m_wHeart );		
			
			// local sound option load and settting
			GlobalData.OnLoadLocalSoundOption();
		}
		
		/// <summary>
		/// Handles the quit key first, then input: touch on mobile devices, otherwise mouse after a
		/// delay.
		/// </summary>
		void Update() 
		{	
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				// Escape is ignored during the start sequence or a tutorial.
				if( m_bStatus == 5 )
				{
					return;
				}
				
				// Escape toggles the quit popup and pauses or resumes with it, unless the pause
				// menu (status 1) keeps the play stopped. The popup is closed with the same key or
				// with its No button in ClickProcess.
				if( m_pEscapePopup != null )
				{
					if( m_bStatus != 1 ) AllPause();
					m_flagQuitPopup = false;
					Destroy ( m_pEscapePopup );
				}
				else
				{
					if( m_bStatus != 1 ) AllPause();
					m_flagQuitPopup = true;
					if( GameConfig.GetLanguage() == CLANGUAGE.CL_EN )
						m_pEscapePopup = GlobalData.OnPopup ( "Do you want Quit?", 1, 1 );
					else if( GameConfig.GetLanguage() == CLANGUAGE.CL_KO )
						m_pEscapePopup = GlobalData.OnPopup( "게임을 종료하시겠습니까?", 1, 1);
				}
			}
			// Touches are handled every frame, without the click delay that applies to the mouse.
			if (GlobalData.g_SystemInfo.IsMobileDevice())
			{
				TouchProcess(m_bStatus);
			}
			else
			{
				// MouseProcess resets m_fDelayAction after a click, so mouse input is ignored
				// until GameConfig.GetDelayTime() has passed again.
				if(m_fDelayAction < GameConfig.GetDelayTime())
				{
					m_fDelayAction += Time.deltaTime;
					
					// While paused, deltaTime is 0, so a fixed 0.02 is added per frame; without it
					// the delay would never pass and the pause menu could not be clicked.
					if (Time.deltaTime == 0)
					{
						m_fDelayAction += 0.02f;
					}
					
					return;
				}
				
				MouseProcess(m_bStatus);
			}
			
		}
		
		/// <summary>
		/// Steps timers and animations. The play logic below runs only after the UI is loaded and
		/// the main game is at least in PLAY status.
		/// </summary>
		void FixedUpdate()
		{
			OnTouchControl(); //processing of touch;
			// Play time and the touch icon blink advance only in status 0, so the pause menu,
			// results and start sequence freeze them.
			if (m_bStatus == 0)
			{
				m_fCurTime += Time.deltaTime; // Update in game time;
				m_fTouchDelayTime += Time.deltaTime;
				
				GlobalData.DrawRect ( m_RectMenuBtn );	// Draw a menu button in main screen;
			}
			// This manager runs the button presses started by OnClick, so it updates in every
			// status. FixedUpdate is not called while timeScale is 0, which is why menu actions
			// resume time before pressing.
			if (m_pAnimationEffectMgr != null)
			{
				m_pAnimationEffectMgr.OnUpdate ( Time.deltaTime );
			}
			if (!m_flagPlayGameUI)
				return;
			
			// game_pause
			if (m_pPlayGameMain.m_bStatus < (byte)PlayGameMain.STATUS_MAIN.PLAY)
				return;
			
			//onMoveNotice;
			m_fNoticeMoveDelay += Time.deltaTime;
			// The marker moves once at least 0.06 s of step time has gathered, using only the last
			// step's delta.
			if ( flagNoticeOn && m_fNoticeMoveDelay > 0.06f )
			{
				MoveNotice ( Time.deltaTime );
				m_fNoticeMoveDelay = 0.0f;
			}
			// The star fall runs from the clear result until all earned stars have landed.
			if ( flagStageClear && !flagTheEnd )
				OnMoveStar ( Time.deltaTime );
			
			
			// onControlWaveEvent
			if( m_flagStartOn )
			{
				// Only one banner sequence advances per step, start before warning before final
				// wave, because they share m_fDelayTime.
				OnStartControl ( Time.deltaTime );
			}
			else if( m_flagWaveOn[0])
			{
				OnWarningControl( Time.deltaTime );
			}
			else if( m_flagWaveOn[1])
			{
				OnFinalControl( Time.deltaTime );
			}
			
			OnBGAnimation();
			
			//bonus score count;
			if (m_flagBonusTime)
			{
				// In the score phase the clock restarts from 0, set in OnMoveStar or
				// SetBonusScore. With SetBonusScore's values, scrolling starts after 2 s and stops
				// after 3.5 s, when the real score is drawn and the buttons are enabled.
				m_fCurTime += Time.deltaTime;
				
				if (m_fCurTime > m_fScrollTime)
				{
					// Called on every step past the start; ScrollNumber itself redraws only every
					// few calls, per GameConfig.GetScrollTime().
					ScrollNumber(GameConfig.GetScrollTime() );
				}
				
				if (m_fCurTime > (m_fScrollTime + m_fShowScoreTime) )
				{
					// Clearing m_flagIsBonus and setting m_flagBtnOn lets ClickProcess accept
					// result buttons from now on.
					m_flagBonusTime = false;
					m_flagIsBonus = false;
					
					ShowScore ( (int)m_nResultScore );
					
					m_flagBtnOn = true;
				}
			}
			// Mushroom pickups, the mini-game timer and mini popups run on every step, whatever
			// banner is showing.
			CheckPangMush();
			
			//Timer countTimer;
			TimerControl();
			
			//MiniPopup;
			MiniPopup();
		}
		
		/// <summary>
		/// Reached once, when the countdown hits 0. It swaps the timer plate, shows the time-over
		/// text and sets m_flagTimeOver, which stops TimerControl and makes ClickProcess ignore
		/// play taps.
		/// </summary>
		void ShowTimeOver()
		{
			GlobalData.ChangeTexture ( m_pTimerBase, m_pTexUI[18], 0 ); //timerBase;
			
			GameObject pTimeOver = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pTimeOver, 224, 384, 4.10f, 512, 128 );
			pTimeOver.name = "TimerOver";
			GlobalData.ChangeTexture ( pTimeOver, m_pTexText[8], 0 );
			m_flagTimeOver = true;
			GlobalData.OnFXSoundPlay(993, Camera.mainCamera.gameObject, .6f );
		}
		
		/// <summary>
		/// Only mini-game stages 0, 3 and 5 create m_pTimerObject in SetupTopSlotUI, so other
		/// stages skip this method entirely.
		/// </summary>
		public void TimerControl()
		{
			if ( m_pTimerObject != null )
			{
				if ( m_flagTimeOver )
				{
					return;
				}
				if ( m_pMapObject.m_pStage == null )
				{
					return;
				}
				
				if ( m_pMapObject.m_pStage.m_flagMiniGame )
				{
					// Remaining time, floored at 0. Example: play time 60 with 15 s elapsed leaves
					// 45, and the bar becomes 340 × 45 / 60 = 255 pixels wide.
					m_fCount = m_fPlayTime - m_fCurTime;
					if ( m_fCount < 0.0f )
					{
						m_fCount = 0.0f;
					}
					ChangeGameTime (m_fCount );
					SizeControl.initObj ( m_pTransTimerObject, 335, 628, 4.0f, 340 * ( m_fCount / m_fPlayTime ), 64 );
					
					// The floor above makes the value exactly 0, so the time-over screen shows on
					// the first step after time runs out.
					if ( m_fCount == 0.0f )
					{
						ShowTimeOver();
					}
				}
				
				// The blink runs on any stage that has a timer, mini game or not.
				ActiveTimerBase(Time.deltaTime);
			}
			
		}
		
		/// <summary>
		/// Splits seconds into two whole-second digits and two hundredths digits, each turned into
		/// an index into GlobalData.TexText: a digit d becomes d + 52, and 0 becomes 62. Example:
		/// 12.5 gives 12 and 50, digits 1, 2, 5, 0, indices 53, 54, 57, 62. Only fTime % 100 is
		/// shown, so 100 s or more wraps around.
		/// </summary>
		public void ChangeGameTime (float fTime)
		{
			m_nOriginTime[0] = (int)(fTime % 100.0f);
			m_nOriginTime[1] = (int)(fTime * 100.0f % 100.0f);
			
			m_nTime[0] = m_nOriginTime[0] / 10;
			m_nTime[1] = m_nOriginTime[0] % 10;
			m_nTime[2] = m_nOriginTime[1] / 10;
			m_nTime[3] = m_nOriginTime[1] % 10;
			
			for ( int i = 0; i < 4; i++ )
			{
				if ( m_nTime[i] == 0 )
				{
					m_nTime[i] = 62;
				}
				else
				{
					m_nTime[i] = m_nTime[i] + 52;
				}
			}
			
			GlobalData.ChangeTexture ( m_pLeft[0], GlobalData.TexText[m_nTime[0]], 0 );
			GlobalData.ChangeTexture ( m_pLeft[1], GlobalData.TexText[m_nTime[1]], 0 );
			GlobalData.ChangeTexture ( m_pRight[0], GlobalData.TexText[m_nTime[2]], 0 );
			GlobalData.ChangeTexture ( m_pRight[1], GlobalData.TexText[m_nTime[3]], 0 );
		}
		
		/// <summary>
		/// Creates five sprites centred on x 490: two whole-second digits on the left (offsets -45
		/// and -20), a fixed texture in the middle and two hundredths digits on the right (+20 and
		/// +45). It must run before ChangeGameTime, which writes into these arrays.
		/// </summary>
		public void InitMiniGameTime()
		{
			m_pLeft = new GameObject[2];
			m_pRight = new GameObject[2];
			m_nTime = new int[4];
			m_nOriginTime = new int[2];
			
			Vector3 vPos = new Vector3 ( 490, 614, 3.97f );
			
			m_pLeft[0] = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pLeft[0], vPos.x - 45, vPos.y, vPos.z, 32, 32 );
			m_pLeft[0].transform.parent = m_pTopUIContainer.transform;
			
			m_pLeft[1] = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pLeft[1], vPos.x - 20, vPos.y, vPos.z, 32, 32 );
			m_pLeft[1].transform.parent = m_pTopUIContainer.transform;
			
			GameObject pShowNumber = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowNumber, vPos.x, vPos.y, vPos.z, 32, 32 );
			GlobalData.ChangeTexture ( pShowNumber, GlobalData.TexText[69], 0 );
			pShowNumber.transform.parent = m_pTopUIContainer.transform;
			
			m_pRight[0] = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pRight[0], vPos.x + 20, vPos.y, vPos.z, 32, 32 );
			m_pRight[0].transform.parent = m_pTopUIContainer.transform;
			
			m_pRight[1] = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pRight[1], vPos.x + 45, vPos.y, vPos.z, 32, 32 );
			m_pRight[1].transform.parent = m_pTopUIContainer.transform;
		}
		
		/// <summary>
		/// Puts the touch icon 2.5 world units above pParent and parents it there so it follows the
		/// object. The name Touch lets FingerPopup detect it.
		/// </summary>
		public void TouchPopup( Transform pParent )
		{
			GameObject pTouchPopup = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			Vector3 vPos = pParent.position;
			vPos.y = vPos.y + 2.5f;
			pTouchPopup.transform.position = vPos;
			pTouchPopup.transform.localScale = SizeControl.GetWorldScale ( 128, 64 );
			
			pTouchPopup.transform.parent = pParent;
			
			GlobalData.ChangeTexture ( pTouchPopup, m_pTexUI[32], 0 );
			
			pTouchPopup.name = "Touch";
		}
		/// <summary>
		/// Same as TouchPopup, but does nothing when pParent already has a Touch child, so repeated
		/// calls add one icon at most.
		/// </summary>
		public void FingerPopup( Transform pParent )
		{
			if (pParent.FindChild("Touch"))
				return;
			GameObject pTouchPopup = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			Vector3 vPos = pParent.position;
			vPos.y = vPos.y + 2.5f;
			pTouchPopup.transform.position = vPos;
			pTouchPopup.transform.localScale = SizeControl.GetWorldScale ( 128, 64 );
			
			pTouchPopup.transform.parent = pParent;
			
			GlobalData.ChangeTexture ( pTouchPopup, m_pTexUI[32], 0 );
			
			pTouchPopup.name = "Touch";
		}
		/// <summary>
		/// For stage ref IDs 2 to 10 with a play time of 100 s or less, repeats a two-part worker
		/// hint during play. Trace: after 30 s, if fewer than 6 workers exist, the first popup
		/// shows (count 1); 2.5 s later it closes; 1 s after that the second shows (count 2); 2.5 s
		/// later it closes and the count returns to 0, restarting the 30 s wait. With 6 or more
		/// workers the wait restarts from 0 instead.
		/// </summary>
		public void MiniPopup()
		{
			if( 1 < m_pMapObject.m_pStage.m_wRefID && 11 > m_pMapObject.m_pStage.m_wRefID)
			{
				if( m_bStatus != 0 ) return;
				if( m_fPlayTime > 100) return;
				
				// Time gathers before the mini-game check, but mini games return before any popup
				// can show.
				m_fMiniPopupTime += Time.deltaTime;
				
				
				if( m_pMapObject.m_pStage.m_flagMiniGame ) return;
				//MiniPopup;
				if( !m_flagMiniPopup && m_bMiniPopupCount == 0 && m_fMiniPopupTime > 30 )
				{
					int nWorkerObjectCount = m_pMapObject.m_pMapinfo.GetWorkerCount();
					if( nWorkerObjectCount < 6 )
					{
						OnMiniPopup ( "You need more Worker", m_vMiniPopup );
					}
					else
					{
						m_fMiniPopupTime = 0.0f;	
					}
				}
				// The second popup follows the first without checking the worker count again.
				if( !m_flagMiniPopup && m_bMiniPopupCount == 1 && m_fMiniPopupTime > 1 )
				{
					OnMiniPopup ( "You need more Worker", m_vMiniPopup );
				}
				if( m_flagMiniPopup && m_fMiniPopupTime > 2.5f )
				{
					DestroyMiniPopup();
					
					if(m_bMiniPopupCount == 2)
					{
						m_bMiniPopupCount = 0;
					}
				}
			}
			else
			{
				// On other stages popups come from callers such as the fire magic unlock, and this
				// only removes them 2.5 s after they show.
				if( m_flagMiniPopup )
				{
					m_fMiniPopupTime += Time.deltaTime;

					if( m_fMiniPopupTime > 2.5f)
					{
						DestroyMiniPopup();
					}
				}
			}
		}
		
		// create pointer object;
		public void PointerAlert( byte bLine )
		{
			if ( 1 == SingleTon.MyChar.m_wCurStageID )
			{
				return;
			}
			GameObject pPointerObj = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pPointerObj, 890, 110 + bLine * 100, 5.20f, 64, 64 );
			pPointerObj.name = "Pointer";
			pPointerObj.transform.parent = Camera.mainCamera.transform;
			GlobalData.ChangeTexture ( pPointerObj, m_pTexUI[36], 0 );
			PointerObject pointer = pPointerObj.AddComponent<PointerObject> ();
			pointer.InitPointer ( bLine, pPointerObj );
		}
		
		// for Timer blink;
		private void ActiveTimerBase( float fDelta )
		{
			// Every 0.4 s of gathered time swaps the timer plate between empty and normal, giving
			// a blink; the counter restarts after each swap.
			if ( !m_flagTimerBase )
			{
				return;
			}
			m_fTimerBaseTime += fDelta;
			
			if ( m_fTimerBaseTime > 0.4f )
			{
				
				if ( m_flagBaseOn )
				{
					
					GlobalData.ChangeTexture ( m_pTimerBase, GlobalData.g_TexNone, 0 );
					m_flagBaseOn = !m_flagBaseOn;
				}
				else
				{
					GlobalData.ChangeTexture ( m_pTimerBase, m_pTexUI[18], 0 );
					m_flagBaseOn = !m_flagBaseOn;
				}
				m_fTimerBaseTime = 0;
			}
		}
		
		/// <summary>
		/// Every status change passes through here or SetStatus; Update, ClickProcess and the
		/// per-step logic branch on the value.
		/// </summary>
		public void ChangeStatus ( byte bStatus )
		{
			m_bStatus = bStatus;
		}
		
		/// <summary>
		/// Instantiates pResouceObject, sizes it in design pixels, names it and parents it when a
		/// container is given; returns null when no prefab is given.
		/// </summary>
		private GameObject MakeUIGameObject(GameObject pResouceObject, string szName, Vector3 vPos, ushort wPiexelWidth, ushort wPiexelHeight, GameObject pContainer = null)
		{
			if(pResouceObject == null)
				return null;
			GameObject pUIObject = (GameObject)Instantiate(pResouceObject);
			SizeControl.initObj ( pUIObject, vPos, (float)wPiexelWidth, (float)wPiexelHeight);
			pUIObject.name = szName;
			if(pContainer != null)
				pUIObject.transform.parent = pContainer.transform;
			return pUIObject;
		}
		
		/// <summary>
		/// Builds the three skill buttons in a fixed order, so m_pSkillList[0] is cancel, [1]
		/// thunder and [2] fire; OnStartControl and the check below rely on these indices. It reads
		/// m_pTexUI and m_pTopUIContainer, so InitUI calls it after texture loading and
		/// SetupTopSlotUI.
		/// </summary>
		public void OnLoadSkillData()
		{
			m_pSkillMgr = new SkillObjectMgr ();
			m_pSkillMgr.m_pContainer.transform.parent = m_pTopUIContainer.transform;
			
			m_SkillTexure = new Texture[2];
			m_SkillTexure[0] = m_pTexUI[10]; //on;
			m_SkillTexure[1] = m_pTexUI[9]; //nor;
			
			m_pSkillList =new ArrayList ();
			
			ushort wStageIndex = m_pMapObject.m_pStage.m_wRefID;
			
			MakeCancelSkill();
			MakeThunerSkill();
			MakeFireSkill();
			
			// tutorial condition skip; miniStage;
			if ( GameConfig.GetMiniGameStage(0) == wStageIndex || GameConfig.GetMiniGameStage(3) == wStageIndex ||	GameConfig.GetMiniGameStage(5) == wStageIndex )
			{
				// In mini-game stages 0, 3 and 5 the cancel button is removed and both magics are
				// locked.
				SkillObject pSkillObject = null;
				pSkillObject = (SkillObject)m_pSkillList[0];
				pSkillObject.DestroySkill();
				
				pSkillObject = (SkillObject)m_pSkillList[1];
				pSkillObject.SetOpen(false, m_pTexUI[8]);
				
				pSkillObject = (SkillObject)m_pSkillList[2];
				pSkillObject.SetOpen(false, m_pTexUI[8]);
			}
		}
		
		public void MakeCancelSkill()
		{
			// The five textures are set on the manager right before MakeSkill, so each skill is
			// built after its own set.
			Texture[] skillTexture = new Texture[5];
			skillTexture[0] = m_pTexUI[7];
			skillTexture[1] = m_pTexUI[27];
			skillTexture[2] = GlobalData.g_TexNone;
			skillTexture[3] = GlobalData.g_TexNone;
			skillTexture[4] = m_pTexUI[28];
			m_pSkillMgr.SetSkillTexture(skillTexture);
			
			Vector3 vPos = new Vector3(620, 630, 3.55f);
			Vector2 size = new Vector2(64, 64);
			// Type 1 with cooldown 0. OnCheckSkill treats type 1 as the burn that removes
			// characters and defences from a tile.
			SkillObject skillObject = m_pSkillMgr.MakeSkill(1, vPos, size, 0);
			skillObject.SetOpen(true, GlobalData.g_TexNone);
			skillObject.m_pParentObject.transform.parent = m_pTopUIContainer.transform;
			
			m_pSkillList.Add ( skillObject );
		}
		public void MakeThunerSkill()
		{
			Texture[] skillTexture = new Texture[5];
			skillTexture[0] = m_pTexUI[7];
			skillTexture[1] = m_pTexUI[11];
			skillTexture[2] = m_pTexUI[10];
			skillTexture[3] = m_pTexUI[9];
			skillTexture[4] = m_pTexUI[16];
			m_pSkillMgr.SetSkillTexture(skillTexture);
			
			Vector3 vPos = new Vector3(705, 630, 3.55f);
			Vector2 size = new Vector2(64, 64);
			// Type 2 reaches OnCheckSkill's thunder case. It is open only on stages after
			// GameConfig's thunder open stage, otherwise shown with the lock texture.
			SkillObject skillObject = m_pSkillMgr.MakeSkill(2, vPos, size, GameConfig.GetThunderMagicCoolTime() );
			if ( SingleTon.MyChar.m_wCurStageID > GameConfig.GetThunderMagicOpenStage() )
			{
				skillObject.SetOpen(true, GlobalData.g_TexNone);
			}
			else
			{
				skillObject.SetOpen( false, m_pTexUI[8] );
			}
			skillObject.m_pParentObject.transform.parent = m_pTopUIContainer.transform;
			
			m_pSkillList.Add ( skillObject );
		}
		
		public void MakeFireSkill()
		{
			Texture[] skillTexture = new Texture[5];
			skillTexture[0] = m_pTexUI[7];
			skillTexture[1] = m_pTexUI[12];
			skillTexture[2] = m_pTexUI[10];
			skillTexture[3] = m_pTexUI[9];
			skillTexture[4] = m_pTexUI[16];
			m_pSkillMgr.SetSkillTexture(skillTexture);
			
			Vector3 vPos = new Vector3(790, 630, 3.55f);
			Vector2 size = new Vector2(64, 64);
			// Type 3 is fire. On its open stage it starts locked and OnStartControl unlocks it
			// when the start sequence ends.
			SkillObject skillObject = m_pSkillMgr.MakeSkill(3, vPos, size, GameConfig.GetFireMagicCoolTime() );
			if ( SingleTon.MyChar.m_wCurStageID > GameConfig.GetFireMagicOpenStage() )
			{
				skillObject.SetOpen(true, GlobalData.g_TexNone);
			}
			else
			{
				skillObject.SetOpen( false, m_pTexUI[8] );
			}
			skillObject.m_pParentObject.transform.parent = m_pTopUIContainer.transform;

			m_pSkillList.Add ( skillObject );
		}
		
		//SkillController
		public void OnCoolTimeEndSkill(byte bType)
		{
			// Types below 8 are slot indices: the slot leaves cooldown and slot affordability is
			// checked again, against 300 in mini games. Larger values address magic skills at
			// bType - 10, so 12 ends the cooldown of m_listMagic[2].
			if (bType < 8)
			{
				SlotItem pCoolTimeSlotItem = m_pSlotItemMgr.GetSlotItem(bType);
				if(pCoolTimeSlotItem != null)
					pCoolTimeSlotItem.m_flagCoolTime = false;
				
				if(m_pMapObject.m_pStage.m_flagMiniGame)
					m_pSlotItemMgr.OnCheckResource(300);
				else
					m_pSlotItemMgr.OnCheckResource(m_pMapObject.m_pStage.m_dwGainResource);
			}
			else
			{
				SkillObject pSkillObject = (SkillObject)m_pSkillMgr.m_listMagic[bType - 10];
				pSkillObject.DisableSkill();
			}
		}
		
		/// <summary>
		/// Textures load first because every builder below reads them. The skills and the heart
		/// container parent to m_pTopUIContainer, so SetupTopSlotUI must come before them.
		/// </summary>
		private void InitUI()
		{
			OnTextureLoad();
			OnStartTextLoad(); // in game start command;
			m_UIT = new UITemplateMgr();
			
			//---------------------------------------------UI
			
			m_UIBG =  GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			m_UIBG.OnLoadResource();
			
			SetupTopSlotUI();
			
			SetupSlotItemMgr();
			
			OnLoadSkillData();
			
			// main HEART; create parent object;
			m_pHeartContainer = new GameObject ( "HEART" );
			m_pHeartContainer.transform.parent = m_pTopUIContainer.transform;
		}

		/// <summary>
		/// Builds the slot column once. The slot count depends on the map: 6 below map 3, 7 on map
		/// 3, 8 above it. The stage type then decides what the slots hold.
		/// </summary>
		private void SetupSlotItemMgr()
		{
			if(m_pSlotItemMgr != null)
				return;
			
			ushort wMapIndex = SingleTon.MyChar.m_wCurMapID;
			ushort wStageIndex = SingleTon.MyChar.m_wCurStageID;
			Vector3 vPos = new Vector3(-13, 0, -4);
			
			byte bMaxNum = 0;

			if (wMapIndex < 3 )
				bMaxNum = 6;

			if ( wMapIndex == 3 )
				bMaxNum = 7;

			if (wMapIndex > 3)
				bMaxNum = 8;
			
			m_pSlotItemMgr = new SlotItemMgr (bMaxNum);
			GameObject pCoolTimePrefab = (GameObject)Resources.Load ( "Item/Prefab/SlotCoolTime" );
			GameObject pSlotPrefab = (GameObject)Resources.Load ( "Item/Prefab/ui_slot_nor" );
			GameObject pSlotSelectPrefab = (GameObject)Resources.Load ( "Item/Prefab/ui_slot_on" );
			GameObject pCostPrefab = (GameObject)Resources.Load ( "Item/Prefab/CostBG" );
			// The scale is set on the loaded prefab, so objects created from it start at 128 × 128
			// design pixels.
			pSlotSelectPrefab.transform.localScale = SizeControl.GetWorldScale ( 128, 128 );
			Material pSlotSelectMaterial =  (Material)Resources.Load ( "Item/Materials/ui_slot_on" );
			
			m_matSelectSlot = pSlotSelectMaterial;
			
			m_pSlotItemMgr.OnCreateContainerObject ( "SlotContainer", vPos, pSlotPrefab, pSlotSelectPrefab, pSlotSelectMaterial, pCostPrefab);
			m_pSlotItemMgr.OnSetCoolTimeObject ( pCoolTimePrefab );
			m_pSlotItemMgr.m_pContainer.transform.parent = Camera.mainCamera.transform;
			m_pSlotUIContainer = gameObject.transform.FindChild("SlotContainer").gameObject;
			
			m_pSlotItemMgr.OnCreateEmptySlot();
			ushort wStageID = SingleTon.MyChar.m_wCurStageID;
			Stage pStageData = SingleTon.MyChar.m_pStageMgr.GetStage( wStageID );
			bool flagAdSlot = true;
			// Mini-game stages rebuild the slot list and zero the gained resource, which from then
			// on counts bonus score.
			if( pStageData.m_flagMiniGame) // MiniGame Slot;
			{
				m_pMapObject.m_pStage.m_dwGainResource = 0;
				
				ArrayList pItemList;
				// Timed mini games (stages 0, 3 and 5) start with empty slots, a fixed camera and
				// no placeholder slot; stages 1, 2 and 4 get one fixed item in the first slot.
				if ( GameConfig.GetMiniGameStage ( 0 ) == wStageID )
				{
					InitMiniGameTime();
					pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					pItemList.Clear();
					m_pSlotItemMgr.SetupSlotItem(pItemList, 1, 2);
					
					m_pMapObject.m_pCameraObject.m_pCameraTrans.position = new Vector3 ( 8.2f, 0, -10 );
					m_pMapObject.m_pCameraObject.SetFixed ( true );
					flagAdSlot = false;
				}
				else if ( GameConfig.GetMiniGameStage ( 1 ) == wStageID )
				{
					pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					pItemList.Clear();
					ItemTemplate pItemTemplate = GlobalData.GetItemTemplate(1048);
					Item pItem = new Item(pItemTemplate);
					pItemList.Insert(0, pItem);
					m_pSlotItemMgr.SetupSlotItem(pItemList, 0, 2);
				}
				else if ( GameConfig.GetMiniGameStage ( 2 ) == wStageID )
				{
					pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					pItemList.Clear();
					ItemTemplate pItemTemplate = GlobalData.GetItemTemplate(1051);
					Item pItem = new Item(pItemTemplate);
					pItemList.Insert(0, pItem);
					m_pSlotItemMgr.SetupSlotItem(pItemList, 0, 2);
				}
				else if ( GameConfig.GetMiniGameStage ( 3 ) == wStageID )
				{
					InitMiniGameTime();
					pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					pItemList.Clear();
					m_pSlotItemMgr.SetupSlotItem(pItemList, 1, 2);
					
					m_pMapObject.m_pCameraObject.m_pCameraTrans.position = new Vector3 ( 11, 0, -10 );
					m_pMapObject.m_pCameraObject.SetFixed ( true );
					flagAdSlot = false;
					
					// This mini game spawns ten ice trees at the start.
					for ( int i = 0; i < 10; i++ )
					{
						m_pPlayGameMain.LoadIceTree();
					}
				}
				else if ( GameConfig.GetMiniGameStage ( 4 ) == wStageID )
				{
					pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					pItemList.Clear();
					ItemTemplate pItemTemplate = GlobalData.GetItemTemplate(1033);
					Item pItem = new Item(pItemTemplate);
					pItemList.Insert(0, pItem);
					m_pSlotItemMgr.SetupSlotItem(pItemList, 0, 2);
				}
				else if ( GameConfig.GetMiniGameStage ( 5 ) == wStageID )
				{
					InitMiniGameTime();
					pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					pItemList.Clear();
					m_pSlotItemMgr.SetupSlotItem(pItemList, 1, 2);
					
					m_pMapObject.m_pCameraObject.m_pCameraTrans.position = new Vector3 ( 11, 0, -10 );
					m_pMapObject.m_pCameraObject.SetFixed ( true );
					flagAdSlot = false;
				}
			}
			else
			{
				// Stages below 7 use only the items that the stage template allows, taken from the
				// sack inventory.
				if ( wStageID < 7 )
				{
					ArrayList pItemList1, pItemList;
					StageTemplate pStageTemplate = GlobalData.GetStageTemplate(wStageIndex, 1);
					if(pStageTemplate == null)
					{
						pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory.GetList();
					}
					else
					{
						//RefItemID
						pItemList1 = pStageTemplate.GetListUseRefItemID();
						// From stage 2 on, item 1000 is added to the allowed list when the
						// template lacks it.
						if(wStageIndex > 1 && !pStageTemplate.IsGetListUseRefItemID(1000))
						{
							pItemList1.Add((ushort)1000);
						}
						pItemList = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory.GetUseItemList(pItemList1);
						m_pSlotItemMgr.SetupSlotItem( pItemList, 1, 2 );
					}
				}
				else
				{
					ArrayList pItemListSlot = SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetList();
					
					
					m_pSlotItemMgr.SetupSlotItem( pItemListSlot, 1, 2 );
					
					// With fewer than 8 filled slots, a locked placeholder is added at the next
					// free position.
					if(m_pSlotItemMgr.m_bSlotCount < 8 && flagAdSlot == true)
					{
						OnCreateAdsSlot( m_pSlotItemMgr.m_bSlotCount, pSlotPrefab );
					}
				}
			}
		}
		
		/// <summary>
		/// Places a locked slot image at position nNum in the column, at y = 658 - 80 × nNum, so
		/// position 6 lands at y 178. It gets layer 20 and the name slot_N ADS; the container is
		/// created here if SetupSlotItemMgr left none.
		/// </summary>
		public void OnCreateAdsSlot( int nNum, GameObject pPrefab )
		{
			if(m_pSlotUIContainer == null)
			{
				m_pSlotUIContainer = new GameObject ( "SlotContainer" );
				m_pSlotUIContainer.transform.parent = Camera.mainCamera.transform;
			}
			
			float x = 3.0f;
			float y = 658;
			float gap = 80.0f;
			
			Vector3 vPos = new Vector3 ( x, y - nNum * gap, 5f );
			
			string szUnitName = "slot_" + nNum.ToString();
			GameObject pAdSlot = (GameObject)Instantiate ( pPrefab );
			SizeControl.initObj ( pAdSlot, vPos, 128, 128 );
			pAdSlot.name = szUnitName + " ADS";
			GlobalData.ChangeTexture ( pAdSlot, m_pTexUI[30], 0 );
			pAdSlot.layer = 20;
			
			pAdSlot.transform.parent = m_pSlotUIContainer.transform;
		}
		
		/// <summary>
		/// Builds the top bar under UIContainer and keeps the references used later: m_pHeart,
		/// m_pResource, the timer pieces and the two highlight bars. Mini-game stages 0, 3 and 5
		/// get a blinking touch icon, a blank heart and a timer; other stages get the inventory
		/// plate, heart icon and minimap.
		/// </summary>
		public void SetupTopSlotUI()
		{
			
			// Setup UI Container;
			m_pTopUIContainer = new GameObject ( "UIContainer" );
			m_pTopUIContainer.transform.position = new Vector3 ( 3.0f, 8.5f, -4);
			m_pTopUIContainer.transform.parent = m_pPlayGameMain.gameObject.transform;
			
			// For dot manager child container;
			m_pDotContainer = new GameObject ( "DotContainer" );
			m_pDotContainer.transform.parent = m_pPlayGameMain.gameObject.transform;
			
			// inventory open; change texture mapBG;
			GameObject pBaketObject = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBaketObject, 125, 360, 8, 128, 64 );
			GlobalData.ChangeTexture ( pBaketObject, m_pTexUI[29], 0 );
			pBaketObject.name = "Basket";
			
			ushort wStageID = m_pMapObject.m_pStage.m_wRefID;
			// check tutorial;
			if ( GameConfig.GetMiniGameStage(0) == wStageID || GameConfig.GetMiniGameStage(3) == wStageID ||	GameConfig.GetMiniGameStage(5) == wStageID )
			{
				GameObject pTouchObject = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				SizeControl.initObj ( pTouchObject, 7, 630, 3.6f, 128, 64 );
				pTouchObject.transform.parent = m_pTopUIContainer.transform;
				GlobalData.ChangeTexture ( pTouchObject, m_pTexUI[32], 0 );
				m_pTouchObject = pTouchObject;
			}
			else
			{
				GameObject pInventoryOpenObj = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				SizeControl.initObj ( pInventoryOpenObj, 330, 630, 3.6f, 128, 64 );
				pInventoryOpenObj.transform.parent = m_pTopUIContainer.transform;
				GlobalData.ChangeTexture ( pInventoryOpenObj, m_pTexUI[0], 0 );
			}
			
			//heart icon
			GameObject pHeart = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pHeart, 320, 630, 3.5f, 64, 64 );
			pHeart.transform.parent = m_pTopUIContainer.transform;
			// Scaled after initObj; m_vHeartScale keeps this scale so heart bounces return to it.
			pHeart.transform.localScale *= 0.9f;
			
			// tutorial camera ignore;
			if ( GameConfig.GetMiniGameStage(0) == wStageID || GameConfig.GetMiniGameStage(3) == wStageID ||	GameConfig.GetMiniGameStage(5) == wStageID )
			{
				GlobalData.ChangeTexture ( pHeart, GlobalData.g_TexNone, 0 );
			}
			else
			{
				GlobalData.ChangeTexture ( pHeart, m_pTexUI[20], 0 );
			}
			
			m_pHeart = pHeart;
			m_vHeartScale = pHeart.transform.localScale;
			
			// resource islandic;
			GameObject pResource = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pResource, 170, 630, 4.10f, 128, 64 );
			pResource.transform.parent = m_pTopUIContainer.transform;
			GlobalData.ChangeTexture ( pResource, m_pTexUI[1], 0 );
			
			GameObject pResourceIcon = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pResourceIcon, 140, 630, 4.0f, 64, 64 );
			pResourceIcon.transform.parent = m_pTopUIContainer.transform;
			pResourceIcon.transform.localScale *= 0.9f;
			pResourceIcon.name = "ResourceIcon";
			// Mini games show the bean icon, others the resource icon.
			if ( m_pMapObject.m_pStage.m_flagMiniGame)
			{
				GlobalData.ChangeTexture ( pResourceIcon, m_pTexUI[31], 0 );
			}
			else
			{
				GlobalData.ChangeTexture ( pResourceIcon, m_pTexUI[21], 0 );
			}
			
			m_pResource = pResourceIcon;
			m_vResourceScale = pResourceIcon.transform.localScale;
			
			//timer for MiniGame;
			if ( GameConfig.GetMiniGameStage(0) == wStageID || GameConfig.GetMiniGameStage(3) == wStageID ||	GameConfig.GetMiniGameStage(5) == wStageID )
			{
				// timer icon
				GameObject pTimerIcon = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				SizeControl.initObj ( pTimerIcon, 320, 635, 3.98f, 32, 64 );
				pTimerIcon.transform.parent = m_pTopUIContainer.transform;
				pTimerIcon.name = "TimerIcon";
				GlobalData.ChangeTexture ( pTimerIcon, m_pTexUI[13], 0 );
				
				GameObject pTimerFrame = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				SizeControl.initObj ( pTimerFrame, 250, 628, 3.99f, 512, 64 );
				pTimerFrame.transform.parent = m_pTopUIContainer.transform;
				pTimerFrame.name = "TimerFrame";
				GlobalData.ChangeTexture ( pTimerFrame, m_pTexUI[19], 0 );
				
					
				m_pTimerBase = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				SizeControl.initObj ( m_pTimerBase, 250, 628, 4.1f, 512, 64 );
				m_pTimerBase.transform.parent = m_pTopUIContainer.transform;
				m_pTimerBase.name = "TimerBase";
				GlobalData.ChangeTexture ( m_pTimerBase, m_pTexUI[18], 0 );
				
				// timer base object;
				m_pTimerObject = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				// The bar starts at its full 340-pixel width and TimerControl narrows it.
				SizeControl.initObj ( m_pTimerObject, 335, 628, 4.0f, 340, 64 );
				m_pTimerObject.transform.parent = m_pTopUIContainer.transform;
				m_pTimerObject.name = "Timer";
				GlobalData.ChangeTexture ( m_pTimerObject, m_pTexUI[23], 0 );
				
				m_pTransTimerObject = m_pTimerObject.transform;
			}
			else
			{
				// minimap icon;
				GameObject pMinimapIcon = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
				SizeControl.initObj ( pMinimapIcon, 400, 630, 4.0f, 256, 64 );
				pMinimapIcon.transform.parent = m_pTopUIContainer.transform;
				pMinimapIcon.name = "MiniMap";
				GlobalData.ChangeTexture ( pMinimapIcon, m_pTexUI[2], 0 ); 
			}
			
			
			// Stop Button;
			GameObject pMenuBtn = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pMenuBtn, 872, 632, 4.0f, 64, 64 );
			pMenuBtn.transform.parent = m_pTopUIContainer.transform;
			pMenuBtn.name = "MenuBtn";
			GlobalData.ChangeTexture ( pMenuBtn, m_pTexUI[14], 0 ); 
			
			// Screen-space area of the top bar. Taps inside it go to SelectTopUI instead of the
			// map.
			m_RectTopUI = new Rect ( GlobalData.CalScreenWidth ( 118 ), GlobalData.CalScreenHeight ( 556 ), GlobalData.CalScreenWidth ( 842 ), GlobalData.CalScreenHeight ( 80 ) );
			
			// The highlight bars span the full screen width and height, start with an empty
			// texture and are moved by OnStoneSelectEffect so they cross at the chosen stone.
			Vector3 vX = new Vector3 ( 0, 450, 8.1f );
			Vector2 pSizeX = new Vector2 ( (float)Screen.width, 100.0f );
			m_pLightObjectX = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			m_pLightObjectX.name = "Light-X";
			SizeControl.initObj ( m_pLightObjectX, vX, pSizeX);
			GlobalData.ChangeTexture ( m_pLightObjectX, GlobalData.g_TexNone, 0 );
			m_pLightObjectX.transform.parent = Camera.mainCamera.transform;
			m_pLightTransX = m_pLightObjectX.transform;
			
			Vector3 vY = new Vector3 ( 500, Screen.height - 100, 8.0f );
			Vector2 pSizeY = new Vector2 ( 100.0f, (float)Screen.height );
			m_pLightObjectY = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			m_pLightObjectY.name = "Light-Y";
			SizeControl.initObj ( m_pLightObjectY, vY, pSizeY );
			GlobalData.ChangeTexture ( m_pLightObjectY, GlobalData.g_TexNone, 0 );
			m_pLightObjectY.transform.parent = Camera.mainCamera.transform;
			m_pLightTransY = m_pLightObjectY.transform;
		}
		
		/// <summary>
		/// Builds the pause menu under POPUP. fBasicScale is passed as the depth argument, with
		/// buttons at 0.5 less and their icons and shades lower still. Each sound toggle keeps Mark
		/// and Shd children, and OnCheckBGM and OnCheckFX find the shade by the name Shd, so these
		/// names must stay.
		/// </summary>
		private void InitPopup()
		{
			UITemplate pUIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			pUIBG.OnLoadResource();

			m_pPopupUI = new GameObject ( "POPUP" );
			
			float fBasicScale = 3.0f;
			
			OnPopupTextureLoad();
			
			// setup popup background;
			GameObject pPopup= (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pPopup, 224, 576, fBasicScale, 512, 512 );
			pPopup.transform.parent = m_pPopupUI.transform;
			GlobalData.ChangeTexture ( pPopup, m_pTexPop[0], 0 );
			
			// Array positions follow m_RectOption[0..2], so PopupControl retextures the pressed
			// button by the same index.
			m_pShowBtn = new GameObject[3];
			
			m_pShowBtn[1] = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pShowBtn[1], 224, 506, fBasicScale - .5f, 512, 128 );
			m_pShowBtn[1].name = "Restart";
			m_pShowBtn[1].layer = 20;
			m_pShowBtn[1].transform.parent = pPopup.transform;
			GlobalData.ChangeTexture ( m_pShowBtn[1], m_pTexPop[1], 0 );
			
			m_pShowBtn[2] = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pShowBtn[2], 224, 406, fBasicScale - .5f, 512, 128 );
			m_pShowBtn[2].name = "WorldMap";
			m_pShowBtn[2].layer = 20;
			m_pShowBtn[2].transform.parent = pPopup.transform;
			GlobalData.ChangeTexture ( m_pShowBtn[2], m_pTexPop[3], 0 );
			
			m_pShowBtn[0] = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pShowBtn[0], 645, 557, fBasicScale - .5f, 64, 64 );
			m_pShowBtn[0].name = "Close";
			m_pShowBtn[0].layer = 20;
			
			m_pShowBtn[0].transform.parent = pPopup.transform;
			GlobalData.ChangeTexture ( m_pShowBtn[0], m_pTexPop[5], 0 );
			
			// set toggle for bgm turn on|off
			pShowBtnBGM = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnBGM, 335, 282, fBasicScale - .5f, 128, 128 );
			pShowBtnBGM.name = "BGM";
			pShowBtnBGM.layer = 20;
			pShowBtnBGM.transform.parent = pPopup.transform;
			GlobalData.ChangeTexture ( pShowBtnBGM, m_pTexPop[7], 0 );
			
			GameObject pShowBtnBGMMark = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnBGMMark, 335, 282, fBasicScale - 1f, 128, 128 );
			pShowBtnBGMMark.transform.parent = pShowBtnBGM.transform;
			pShowBtnBGMMark.name = "Mark";
			GlobalData.ChangeTexture ( pShowBtnBGMMark, m_pTexPop[9], 0 );
			
			GameObject pShowBtnBGMShd = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnBGMShd, 335, 282, fBasicScale - 1.5f, 128, 128 );
			pShowBtnBGMShd.transform.parent = pShowBtnBGM.transform;
			pShowBtnBGMShd.name = "Shd";
			GlobalData.ChangeTexture ( pShowBtnBGMShd, m_pTexPop[8], 0 );
			
			GameObject pShowBtnBGMtxt = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnBGMtxt, 365, 142, fBasicScale - .5f, 64, 32 );
			pShowBtnBGMtxt.transform.parent = pShowBtnBGM.transform;
			GlobalData.ChangeTexture ( pShowBtnBGMtxt, m_pTexPop[11], 0 );

			pShowBtnFX = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnFX, 495, 282, fBasicScale - .5f, 128, 128 );
			pShowBtnFX.name = "FX";
			pShowBtnFX.layer = 20;
			pShowBtnFX.transform.parent = pPopup.transform;
			GlobalData.ChangeTexture ( pShowBtnFX, m_pTexPop[7], 0 );
			
			GameObject pShowBtnFXMark = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnFXMark, 495, 282, fBasicScale - 1f, 128, 128 );
			pShowBtnFXMark.transform.parent = pShowBtnFX.transform;
			pShowBtnFXMark.name = "Mark";
			GlobalData.ChangeTexture ( pShowBtnFXMark, m_pTexPop[10], 0 );
			
			GameObject pShowBtnFXShd = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnFXShd, 495, 282, fBasicScale - 1.5f, 128, 128 );
			pShowBtnFXShd.transform.parent = pShowBtnFX.transform;
			pShowBtnFXShd.name = "Shd";
			GlobalData.ChangeTexture ( pShowBtnFXShd, m_pTexPop[8], 0 );
			
			GameObject pShowBtnFXtxt = (GameObject)Instantiate ( pUIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShowBtnFXtxt, 525, 142, fBasicScale - .5f, 64, 32 );
			pShowBtnFXtxt.transform.parent = pShowBtnFX.transform;
			GlobalData.ChangeTexture ( pShowBtnFXtxt, m_pTexPop[12], 0 );
			
			// Shades are set to match the current sound flags once the buttons exist.
			OnCheckBGM();
			OnCheckFX();
		}
		
		/// <summary>
		/// act when BGM on|off turned
		/// </summary>
		private void OnCheckBGM()
		{
			// With BGM on, the shade gets the blank texture; with it off, the dimmed one, so the
			// button looks switched off.
			if( GlobalData.g_flagBGMSound )
			{
				if ( pShowBtnBGM.transform.FindChild( "Shd" ) )
					GlobalData.ChangeTexture ( pShowBtnBGM.transform.FindChild( "Shd" ).gameObject, m_pTexPop[13], 0 );
			}
			else
			{
				if ( pShowBtnBGM.transform.FindChild( "Shd" ) )
					GlobalData.ChangeTexture ( pShowBtnBGM.transform.FindChild( "Shd" ).gameObject, m_pTexPop[8], 0 );
			}
		}
		
		/// <summary>
		/// act when FX on|off turned
		/// </summary>
		private void OnCheckFX()
		{	
			// Same shading rule as OnCheckBGM, for the effect sound flag.
			if( GlobalData.g_flagFXSound )
			{
				if ( pShowBtnFX.transform.FindChild( "Shd" ) )
					GlobalData.ChangeTexture ( pShowBtnFX.transform.FindChild( "Shd" ).gameObject, m_pTexPop[13], 0 );
			}
			else
			{
				if ( pShowBtnFX.transform.FindChild( "Shd" ) )
					GlobalData.ChangeTexture ( pShowBtnFX.transform.FindChild( "Shd" ).gameObject, m_pTexPop[8], 0 );
			}
		}
		
		/// <summary>
		/// Named as the callback of the close button press, so it runs after the press sound.
		/// Status 0 sends taps back to the map.
		/// </summary>
		public void ClosePopup()
		{
			m_bStatus = 0; 
			
			Destroy ( m_pPopupUI );
		}
		
		/// <summary>
		/// Runs only while the main game is in PLAY. Every option rect is tested; each hit either
		/// acts at once or starts a button press whose callback acts after the press sound.
		/// </summary>
		public void PopupControl(Vector3 vPosMouse)
		{
			if( m_pPlayGameMain.m_bStatus != (byte)PlayGameMain.STATUS_MAIN.PLAY ) return;
			
			int nNumber;

			for(nNumber = 0; nNumber < 5; nNumber++)
			{
				if(m_RectOption[nNumber].Contains(vPosMouse))
				{
					switch(nNumber)
					{
					case 0:	//closePopup
						// The press effect from OnClick advances in FixedUpdate, which does not
						// run while timeScale is 0, so time is toggled back on first or the
						// callback would never fire.
						AllPause();
						GlobalData.ChangeTexture ( m_pShowBtn[ nNumber ], m_pTexPop[6], 0);
						OnClick( 1, Camera.main.gameObject, "ClosePopup", 0.8f);
						
						break;
					case 1:// restartGame;
					    AllPause();
						m_flagBGMSound = GlobalData.g_flagBGMSound;	// GoInventory writes it back
						GlobalData.ChangeTexture ( m_pShowBtn[ nNumber ], m_pTexPop[2], 0);
						OnClick( 1, Camera.main.gameObject, "GoInventory", 0.8f);
						
						break;
					case 2: //WorldMap
						AllPause();
						m_flagBGMSound = GlobalData.g_flagBGMSound;	// GoWorldMap writes it back
						GlobalData.ChangeTexture ( m_pShowBtn[ nNumber ], m_pTexPop[4], 0);
						OnClick( 1, Camera.main.gameObject, "GoWorldMap", 0.8f);
						
						break;
					// BGM is switched off only when a BGM manager exists; switching it on saves
					// the option and asks the main object to start BGM again.
					case 3: //BGM sound on/off;
						if( GlobalData.g_flagBGMSound ) //now sound on?
						{
							if(GlobalData.g_BGMSoundMgr != null)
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
							m_pPlayGameMain.OnStartBGM();
						}
						OnCheckBGM();
						break;
					case 4: //FX sound on/off;
						if( GlobalData.g_flagFXSound ) // now sound on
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
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the UI once and draws the starting resource count; later calls return at once.
		/// </summary>
		public void OnLoadPlayGameUI()
		{
			if ( m_flagPlayGameUI == true )
				return;
			
			m_flagPlayGameUI = true;
			InitUI();
			int nResource = (int)m_pMapObject.m_pStage.m_dwGainResource;
			
			m_pPopupUI = null; // aysnc loading; 
			OnDisplayResourceAmount ( nResource );
		}
		
		/// <summary>
		/// Displays resource.
		/// </summary>
		/// <param name='nResourceAmount'>
		/// n resource amount.
		/// </param>
		public void OnDisplayResourceAmount(int nResourceAmount)
		{	
			// The resource number is redrawn only in play, popup or start status, so result screens
			// keep their own numbers.
			if( m_bStatus > 1 && m_bStatus < 5 ) return;
			
			if ( m_NumbersContainer == null )
			{
				string szUnitName = "ResourceContainer";
				m_NumbersContainer = new GameObject ( szUnitName );
				m_NumbersContainer.transform.position = SizeControl.GetNumberPostion ( m_vBeansPos );
				m_NumbersContainer.transform.parent = m_pTopUIContainer.transform;
			}
			
			if ( m_NumbersContainer != null )
			{
				// Each change bounces the resource icon 30 pixels up for 0.05 s, with its resting
				// scale given back afterwards.
				AnimationEffect pResourceEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( m_pResource, 3, 0.05f, true );
				Vector3 vPos = m_pResource.transform.position;
				pResourceEffect.m_vPosTarget = new Vector3 ( vPos.x, vPos.y + 30, vPos.z );
				pResourceEffect.m_fLifeTime = 0.05f;
				pResourceEffect.m_vScaleSrc = m_vResourceScale;
				
				GlobalData.ShowNumber((uint)nResourceAmount, m_vBeansPos, m_NumbersContainer, 3);
				// Statuses above 5 hide the digits just drawn.
				if(m_bStatus > 5)
					GlobalData.DisableNumber ( m_NumbersContainer );
			}
			
			if(m_pMapObject.m_pStage.m_flagMiniGame)
			{
				// The bean effect plays only during live play; slots are then checked against a
				// fixed 300, because in mini games the gained resource holds the score.
				if(m_bStatus == 0 && m_pPlayGameMain.m_bStatus == (byte)PlayGameMain.STATUS_MAIN.PLAY)
				{
					m_pMapObject.OnAddEffect(50, m_pResource, 0);
				}
				m_pSlotItemMgr.OnCheckResource(300);
			}
			else
				m_pSlotItemMgr.OnCheckResource (m_pMapObject.m_pStage.m_dwGainResource);
		}
		
		/// <summary>
		/// Handles a tap inside the top bar. Picking a skill resets the previously picked one and
		/// drops any slot selection, so at most one of skill or slot is active. The pause button
		/// pauses and opens the menu, and status 1 sends later taps to PopupControl.
		/// </summary>
		public void SelectTopUI(Vector2 vPos)
		{
			// to skill object check;
			SkillObject pSkillObject = m_pSkillMgr.OnSelectSkill ( vPos );
			if ( m_pSelectSkill != null && pSkillObject != m_pSelectSkill )
			{
				m_pSelectSkill.InitSkill();
			}
			m_pSelectSkill = pSkillObject;
			
			// disable slot;
			if ( m_pSelectSkill != null )
			{
				m_pSlotItemMgr.OnUnSelectSlotItem();
			}
			
			// to pause menu button;
			if ( m_RectMenuBtn.Contains ( vPos ) )
			{
				// Press sound, then the pause toggle; the menu is built only when none exists.
				GlobalData.OnFXSoundPlay( 1, m_NumbersContainer, 1.0f );
				
				AllPause();
				
				if ( m_pPopupUI == null )
				{
					InitPopup();
					m_bStatus = 1;	// pause main game;
				}
			}
		}
		
		/// <summary>
		/// Cancels the picked skill; OnSelectSlot calls it so choosing a slot drops the magic.
		/// </summary>
		private void OnDisableMagic()
		{
			if ( m_pSelectSkill != null )
			{
				m_pSelectSkill.DisableSkill();
				m_pSelectSkill = null;
			}
		}
		
		// about skill controller;
		private bool OnCheckSkill( Stone pStone )
		{
			// Applies the picked skill to the tapped stone. It returns true whenever a skill is
			// picked, even when the burn found nothing, so that tap never falls through to
			// building.
			if( m_pSelectSkill != null )
			{
				switch( m_pSelectSkill.m_bType )
				{
					//Volcano Effect;
					case 1:
						int nPlayObjectNumber = pStone.m_listPlayObject.Count;
						if ( nPlayObjectNumber > 0 )
						{
							bool flagBurn = false;
							// Walks the list from the end, so removing an object from the tile
							// keeps the indices still to visit valid.
							for( int i = nPlayObjectNumber - 1; i >= 0; --i )
							{
								try
								{
									BaseObject pPlayObject = (BaseObject)pStone.m_listPlayObject[i];
									// Type 1 (volcano) burns only characters (type 1) and defences
									// (type 3) on the tile, removing their minimap dot and object
									// and taking them off the map and the tile.
									// The magic is used up only if at least one was burned.
									if( pPlayObject.m_bType == (byte)BaseObject.OBJECTTYPE.CHARACTER || pPlayObject.m_bType == (byte)BaseObject.OBJECTTYPE.DEFENCE )
									{
										GlobalData.OnFXSoundPlay ( 1008, Camera.mainCamera.gameObject, 0.6f );								
										GlobalData.OnFXSoundPlay ( 997, Camera.mainCamera.gameObject, 0.6f );
										Destroy ( pPlayObject.m_Dot.m_pMiniMapObject );	// inner resistFix;
										Destroy ( pPlayObject.m_pGameObject );
										m_pMapObject.RemovePlayObject ( pPlayObject );
										flagBurn = true;
									}
								}
								catch( System.Exception e)
								{
									Debug.Log( "::PlayGameUI.OnCheckSkill Error : " + e );
								}
							}
							if( flagBurn )
							{
								m_pSelectSkill.OnUseSkill ( gameObject );
								m_pSelectSkill = null;
							}
						}
						break;
					//Thunder Magic;
					case 2:
						// Thunder and fire always act on the tile and are used up at once.
						m_pMapObject.OnAddSkill ( 0, pStone );
						GlobalData.OnFXSoundPlay ( 501, pStone.m_pGameObject, 0.8f );
						m_pSelectSkill.OnUseSkill ( gameObject );
						m_pSelectSkill = null;
						break;
					//Fire Magic;
					case 3:
						m_pMapObject.OnAddSkill ( 1, pStone );
						GlobalData.OnFXSoundPlay ( 500, pStone.m_pGameObject, 0.8f );
						m_pSelectSkill.OnUseSkill ( gameObject );
						m_pSelectSkill = null;
						break;
				}
				return true;
			}
			return false;
		}
		
		// About game element;
		
		// To pause;
		private void AllPause()
		{
			// Toggles time between running (1) and stopped (0); any other timeScale is left alone.
			// Two calls in a row leave time as it was, which the quit popup and pause menu rely
			// on.
			if ( Time.timeScale == 1.0f )
			{
				// Stop game;
				Time.timeScale = 0.0f;
				
			}
			else if( Time.timeScale == 0.0f )
			{
				// game resume;
				Time.timeScale = 1.0f;
				
			}
		}
		
		//MushRoom Gage Control;

		private void OnGetMushroom( Vector3 vPos )
		{
			// Spawns a mushroom reward at the tap: a resource object registered with the map and
			// queued in m_pMushArr, which CheckPangMush later collects. It pops 30 pixels up with
			// a bounce for 0.2 s.
			vPos.z = -5f;
			
			Vector3 vMushPos = SizeControl.WorldPoint ( vPos );
			ResourceTemplate pResourceData = GlobalData.LoadResourceTemplate ( 401 );
			GameObject pMush = pResourceData.CreateGameObject ( "Mush:" + m_MushNumber, vPos );
			m_MushNumber++;
			
			pMush.transform.localScale *= GameConfig.GetMushScale();
			GlobalData.ChangeTexture ( pMush, m_pTexUI[22], 0 );
			if(pMush != null)
			{
				Resource pRes = new Resource ( pMush, pResourceData );
				ResourceObject obj = pMush.AddComponent<ResourceObject>();
				obj.m_pResource = pRes;
				m_pMapObject.AddPlayObject(pRes);
				m_pMushArr.Add ( pRes );
				
				m_pMapObject.OnAddEffect(9,pMush,0);
				AnimationEffect pShowMushEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( pMush, 7, 0.05f, true );
				
				if ( pShowMushEffect == null )
					return;
				
				pShowMushEffect.m_vPosTarget = new Vector3 (vPos.x, vPos.y + 30, vMushPos.z);
				pShowMushEffect.SetBounceMove();
				pShowMushEffect.m_fLifeTime = 0.2f;
				
			}
		}
		
		/// <summary>
		/// On each step, for every queued mushroom: a move flag sends it toward the resource icon,
		/// passing world y 8.5 marks it collected, and a collected one pays its reward and leaves
		/// the queue.
		/// </summary>
		private void CheckPangMush()
		{
			if (m_pMushArr.Count > 0 )
			{
				for ( int i = 0; i < m_pMushArr.Count; i++ )
				{
					Resource pRes =  (Resource)m_pMushArr[i];
					if ( pRes.m_flagOnMove )
					{
						GoMushCheck ( pRes );
					}
					if ( pRes.m_pObjectTransform.position.y > 8.5f )
					{
						pRes.m_flagOnPang = true;
					}
					if ( pRes.m_flagOnPang )
					{
						PangMushCheck ( pRes );
					}
				}
			}
			else
			{
				return;
			}
		}
		
		/// <summary>
		/// Clears the move flag first so the flight starts once, then flies the mushroom to the
		/// resource icon.
		/// </summary>
		private void GoMushCheck ( Resource pMush )
		{
			if ( pMush != null )
			{
				pMush.m_flagOnMove = false;
				GameObject pWorkMush = pMush.m_pGameObject;
				AnimationEffect pGoMushEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( pWorkMush, 2, 0.01f, true );
				
				if ( pGoMushEffect == null )
					return;
				
				pGoMushEffect.SetTargetPosition ( m_pResource.transform.position );
			}
		}
		
		/// <summary>
		/// Pays GameConfig's boar reward times the player's double-bonus factor (a reward of 10
		/// with factor 2 adds 20), pushes the object to z 10, removes and destroys it, then drops
		/// it from the queue.
		/// </summary>
		private void PangMushCheck ( Resource pMush )
		{
			if ( pMush != null )
			{
				m_pMapObject.OnAddEffect ( 50, m_pResource, 0 );
				
				if ( m_pMapObject != null )
				{
					GlobalData.OnFXSoundPlay ( 1009, gameObject, 1.0f );
					uint dwBeansGain = GameConfig.GetWildBoarReward() * SingleTon.MyChar.m_dwDoubleBonus;					
					m_pMapObject.OnAddResource ( dwBeansGain );
				}
				
				pMush.m_wAIStatus = (ushort)AI_STATUS.AS_DIE;
				if ( pMush.m_pGameObject != null )
				{
					Vector3 vPos = pMush.m_pObjectTransform.position;
					vPos.z = 10;
					pMush.m_pObjectTransform.position = vPos;
					pMush.m_pGameObject.GetComponent<ResourceObject>().OnRemoveObject ( 0.0f );
					if(pMush != null)
						Destroy ( pMush.m_pGameObject );
				}
				m_pMushArr.Remove ( pMush );
			}
		}
		
		/// <summary>
		/// Sends the mushroom at nMushNum toward the resource icon. Range(15, 20) gives 15..19 and
		/// integer division by 10 gives 1, so the effect time is always 2. Its callback PangMush
		/// then pays for mushrooms in the same order.
		/// </summary>
		private void GoMush()
		{
			int nMrand = UnityEngine.Random.Range ( 15, 20 );
			
			Resource pMush = (Resource)m_pMushArr[nMushNum++];
			if ( pMush != null )
			{
				GameObject pWorkMush = pMush.m_pGameObject;
				AnimationEffect pGoMushEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( pWorkMush, 2, ( nMrand / 10 ) * 2, true );
				
				if ( pGoMushEffect == null )
					return;
				
				pGoMushEffect.SetTargetPosition ( m_pResource.transform.position );
				pGoMushEffect.m_pCallBackObject = gameObject;
				pGoMushEffect.m_szCallFunction = "PangMush";
			}
		}
		
		/// <summary>
		/// Unlike PangMushCheck, leaves the entry in m_pMushArr; GoMush and PangMush each walk the
		/// list with their own counter.
		/// </summary>
		private void PangMush()
		{
			Resource pMush = (Resource)m_pMushArr[nPangNum++];
			if ( pMush != null )
			{
				// An entry whose object is gone is skipped, and the counter advances a second
				// time.
				if ( pMush.m_pGameObject == null )
				{
					nPangNum++;
					return;
				}
				
				m_pMapObject.OnAddEffect ( 50, m_pResource, 0 );
				
				if ( m_pMapObject != null )
				{
					GlobalData.OnFXSoundPlay(1009, gameObject, 1.0f);
					uint dwBeansGain = GameConfig.GetWildBoarReward() * SingleTon.MyChar.m_dwDoubleBonus;					
					m_pMapObject.OnAddResource ( dwBeansGain );
				}
				
				pMush.m_wAIStatus = (ushort)AI_STATUS.AS_DIE;
				if ( pMush.m_pGameObject != null )
				{
					Vector3 vPos = pMush.m_pObjectTransform.position;
					vPos.z = 10;
					pMush.m_pObjectTransform.position = vPos;
					pMush.m_pGameObject.GetComponent<ResourceObject>().OnRemoveObject ( 0.0f );
					if(pMush != null)
						Destroy ( pMush.m_pGameObject );
				}
			}
		}
		
		/// <summary>
		/// Collects a mushroom tapped directly on the map. It plays effects on the icon and the
		/// mushroom, pays the same reward as PangMushCheck, lets the object remove itself after
		/// 0.01 s, and takes it out of m_pMushArr.
		/// </summary>
		private void AddGetMushroom( Resource pMush )
		{
			if ( pMush != null )
			{
				GameObject pWorkMush = pMush.m_pGameObject;
				m_pMapObject.OnAddEffect ( 50, m_pResource, 0 );
				m_pMapObject.OnAddEffect ( 50, pWorkMush, 0 );
				
				if ( m_pMapObject != null )
				{
					GlobalData.OnFXSoundPlay(1009, gameObject, 1.0f);
					uint dwBeansGain = GameConfig.GetWildBoarReward() * SingleTon.MyChar.m_dwDoubleBonus;					
					m_pMapObject.OnAddResource ( dwBeansGain );
				}
				
				pMush.m_wAIStatus = (ushort)AI_STATUS.AS_DIE;
				if ( pMush.m_pGameObject != null )
				{
					pMush.m_pGameObject.GetComponent<ResourceObject>().OnRemoveObject ( 0.01f );
				}
			}
			m_pMushArr.Remove ( pMush );
		}
		
		// On Operation select item pretty build;
		public Vector3 OnCheckSelectItem(Vector3 vWorldPos, Stone pStone)
		{
			// To skill object target;
			// Select skill item status;
			if(OnCheckSkill(pStone))
				return vWorldPos;
			// Handles a tap on a stone in order: an active skill, then an iced object on map 4,
			// then building from the selected slot. A tap on an iced object chips the ice instead
			// of building. A zero vector is returned only after an object has been placed; every
			// other path returns vWorldPos.
			if(m_pMapObject.m_wMapID == 4)
			{
				BaseObject pIceBaseObject = pStone.GetIcedObject();
				if(pIceBaseObject != null)
				{
					bool flagBreak = false;
					if(pIceBaseObject.m_bType == (byte)BaseObject.OBJECTTYPE.CHARACTER)
					{
						Character pCharacterObject = (Character)pIceBaseObject;
						m_pMapObject.OnAddEffect(39, vWorldPos, pIceBaseObject.m_pGameObject);
						flagBreak = pCharacterObject.OnIceBreak();
					}
					else
					{
						Defence pDefenceObject = (Defence)pIceBaseObject;
						m_pMapObject.OnAddEffect(39, vWorldPos, pIceBaseObject.m_pGameObject);
						flagBreak = pDefenceObject.OnIceBreak();
					}
					
					// Mini games add a bonus score to the gained resource for each completed ice
					// break.
					if(m_pMapObject.m_pStage.m_flagMiniGame && flagBreak)
					{
						uint dwScore = GameConfig.GetBonusScoreIcebreak();
						m_pMapObject.m_pStage.m_dwGainResource += dwScore;
						OnDisplayResourceAmount( (int)m_pMapObject.m_pStage.m_dwGainResource );
					}
					
					return vWorldPos;
				}
			}
			if( m_pSlotItemMgr.m_pSelectSlotItem != null)
			{
				SlotItem pSlotItem = m_pSlotItemMgr.m_pSelectSlotItem;
				Stone pObjectStone = pStone;
				Stage pStage = m_pMapObject.m_pStage;
				if(pStage == null)
					return vWorldPos;
				if(pStone != null)
				{
					// Items that cannot create an object, and empty slots, do nothing.
					if(!pSlotItem.IsCreateObject() || pSlotItem.m_pItem == null)
						return vWorldPos;
						
					Item pItem = pSlotItem.m_pItem;
					
					ushort wObjectID = pItem.m_pItemTemplate.GetRefObjectID();
					ObjectTemplate pObjectTemplate = GlobalData.GetObjectTemplate( wObjectID );
					
					if(pObjectTemplate == null) // Not found;
						return vWorldPos;
					
					// External skill process;
					// Ice attack x == 1063; Ice attack o == 1064;
					if(pItem.m_pItemTemplate.m_wRefID == 1063 || pItem.m_pItemTemplate.m_wRefID == 1064)
					{
						// Protection items do not build: they look for an unprotected object on
						// the stone and, once the cost is paid, give it the matching protection.
						BaseObject pProtectObject = null;
						bool flagProtectIceAttack = false;
						if(pItem.m_pItemTemplate.m_wRefID == 1063) // Ice attack X;
						{
							pProtectObject = pStone.GetNotProctectIce();
							
							flagProtectIceAttack = true;
						}
						else // Ice attack O;
						{
							pProtectObject = pStone.GetNotProctectPteraKing();
						}
						
						if(pProtectObject == null) // No protect target;
							return vWorldPos;
							
						// The cost is taken only when a target was found.
						if(pStage.OnUseResource( pObjectTemplate ))
						{
							if ( pProtectObject.m_bType == (byte)BaseObject.OBJECTTYPE.CHARACTER ) // Character;
							{
								Character pCharacter = (Character)pProtectObject;
								
								if ( flagProtectIceAttack )
								{
									pCharacter.OnProtectIceAttack();
								}
								else
								{
									pCharacter.OnProtectPteraKingAttack();
								}
							}
							else // Defence;
							{
								Defence pDefence = (Defence)pProtectObject;
								
								if ( flagProtectIceAttack )
								{
									pDefence.OnProtectIceAttack();
								}
								else
								{
									pDefence.OnProtectPteraKingAttack();
								}
							}
							
							OnDisableSlot();
							OnDisplayResourceAmount((int)pStage.m_dwGainResource);
						}
						return vWorldPos;
					}
					
					// tutorial control;
					if( pObjectTemplate.m_bObjectType == (byte)ObjectTemplate.OBJECTTYPE.DEFENCE )	// Go back;
					{
						// Statue defences need a blocking monster on the stone; other defences
						// need the stone free of other play objects.
						if( pObjectTemplate.IsStatueType() ) // go back to object form;
						{
							Monster pMonsterObject = (Monster)pStone.GetObstacleMonsterObject();
							if( pMonsterObject == null)
								return vWorldPos;
						}
						else
						{
							if( pStone.HaveOtherPlayObject(0) )
							{
								return vWorldPos;
							}
						}
					}
					
					// Not worker build in this stage;
					
					if(pSlotItem.m_pItem.IsWorkerObject())
						return vWorldPos;
					
					// Build limit;
					if ( m_bStatus == 5 || pStage.m_flagMiniGame || pStage.OnUseResource ( pObjectTemplate ) ) // inner resource check process
					{
						// Building is free during the start sequence or a tutorial (status 5) and
						// in mini games; the || keeps OnUseResource from running there, so nothing
						// is charged.
						OnDisableSelectEffect();
						
						// Cooldown variant: 1, 2 or 3 for mini-game stages 1, 2 and 4, and 0
						// otherwise.
						byte bType = 0;
						if(GameConfig.GetMiniGameStage(1) == pStage.m_wRefID)
						{
							bType = 1;
						}
						if(GameConfig.GetMiniGameStage(2) == pStage.m_wRefID)
						{
							bType = 2;
						}
						if(GameConfig.GetMiniGameStage(4) == pStage.m_wRefID)
						{
							bType = 3;
						}
						
						m_pSlotItemMgr.OnCoolTimeObject( gameObject , bType);
						m_pSlotItemMgr.OnUnSelectSlotItem();
						
						Vector3 vPos = pObjectStone.GetPosition();
						
						// Attacking characters appear at the line's spawn stone, not the tapped
						// one.
						if ( pObjectTemplate.m_bObjectType == (byte)ObjectTemplate.OBJECTTYPE.CHARACTER && pObjectTemplate.m_wAttackType > 0 )
						{
							pObjectStone = pObjectStone.m_pStoneLine.m_pSpawnStone;
							vPos = pObjectStone.GetPosition();
						}
						// Statues start at y 20 and drop onto the tapped stone.
						if( pObjectTemplate.IsStatueType() ) // statue type;
						{
							vPos.x -= 0.25f;
							vPos.y = 20.0f; // macro x;
							vPos.z -= 2;
							
							Defence pDefence = (Defence)m_pMapObject.LoadObjectData( pObjectTemplate, vPos, true);
							if(pDefence != null)
							{
								pStone.AddPlayObject(pDefence);
								pDefence.SetPlay(true);
								pDefence.OnDropDown();
							}
						}
						else
						{
							BaseObject pBaseObject = m_pMapObject.LoadObjectData( pObjectTemplate, vPos, true);
							if(pBaseObject != null)
							{
								pObjectStone.AddPlayObject(pBaseObject);
								pBaseObject.SetPlay(true);
								
								// The minimap dot joins the dot container; when that container is
								// gone (ResultShow destroys it on game over), the dot is
								// destroyed.
								if ( m_pDotContainer != null )
								{
									pBaseObject.m_Dot.m_pMiniMapObject.transform.parent = m_pDotContainer.transform;
								}
								else
								{
									pBaseObject.m_Dot.OnDestroy();
								}
								
								// On map 4, new defences and non-worker characters get ice attack.
								if(m_pMapObject.m_wMapID == 4)
								{
									if(pBaseObject.m_bType == (byte)BaseObject.OBJECTTYPE.CHARACTER)
									{
										Character pObject = (Character)pBaseObject;
										if ( !pObject.IsWokerObject() )
										{
											pObject.SetIceAttack(m_pMapObject.m_pIcePrefab);
										}
									}
									else
									{
										Defence pObject = (Defence)pBaseObject;
										pObject.SetIceAttack(m_pMapObject.m_pIcePrefab);
									}
								}
							}
						}
						OnDisableSlot();
						OnDisplayResourceAmount((int)pStage.m_dwGainResource);
						// Zero tells the caller that an object was placed.
						return new Vector3(0, 0, 0);
					}	
				}
				
			}
			return vWorldPos;
		}

		/// <summary>
		/// Handles a map tap in priority order: mushroom targets in mini-game stage 5, wild boars,
		/// then resources, workers and random mushrooms, and finally stones on PC. It returns
		/// vWorldPos when a step handles the tap or finds nothing, and a zero vector after the
		/// stone step or without a map object.
		/// </summary>
		public Vector3 GetPickWorldPosition(Vector3 vPos)
		{
			// vPos comes from a 2D tap in ClickProcess, so its z is 0 here.
			Vector3 vWorldPos = Camera.mainCamera.ScreenToWorldPoint(vPos);

			if(m_pMapObject != null)
			{
				if(m_pMapObject.m_pStage.m_flagMiniGame )	//in the tutorial can't use miniMap 
				{
					if( SingleTon.MyChar.m_wCurStageID == GameConfig.GetMiniGameStage(5))
					{
						// In mini-game stage 5 a tapped mushroom target dies and adds GameConfig's
						// mushroom bonus to the score.
						Defence mushroomObject = m_pPlayGameMain.CheckTouchMushroomObject(vWorldPos);
						if(mushroomObject != null)
						{
							mushroomObject.OnDie(1);
							
							uint dwScore = GameConfig.GetBonusScoreMushroom();
							m_pMapObject.m_pStage.m_dwGainResource += dwScore;
							OnDisplayResourceAmount( (int)m_pMapObject.m_pStage.m_dwGainResource );
							GlobalData.OnFXSoundPlay(994, Camera.main.transform.gameObject, 0.8f);
							m_pMapObject.OnAddEffect(50, mushroomObject.m_pGameObject, 0);
							m_pMapObject.OnAddEffect(9, mushroomObject.m_pGameObject, 0);
							return vWorldPos;
						}
					}
				}
					
				Monster pMonster = m_pMapObject.CheckTouchWildBoarObject(vWorldPos);
				if( pMonster != null)
				{
					// A boar with m_flagCickOut set skips this block and falls through to the
					// stone step.
					if(!pMonster.m_flagCickOut)
					{
						
						// Mush kick out -> break;
						if(pMonster.m_wAIStatus == BaseObject.AISTATUS_KICKOUT) // not accept if MushwasBreak;WasBreak;
							return vWorldPos;
						
						// On stage 1 the boar's child objects are destroyed before the kick-out.
						if(m_pMapObject.m_pStage.m_wRefID == 1)
						{
							for(int i=0;i<pMonster.m_pObjectTransform.childCount;i++)
							{
								GameObject pLinke = pMonster.m_pObjectTransform.GetChild(i).gameObject;
								Destroy(pLinke);
							}
						}
						
						pMonster.OnKickOut(1);
						// Mini games score the boar; normal stages drop two mushrooms instead.
						if(m_pMapObject.m_pStage.m_flagMiniGame)
						{
							GlobalData.OnFXSoundPlay(994, pMonster.m_pGameObject, 0.5f);
							
							uint dwScore = GameConfig.GetBonusScoreWildboar();
							m_pMapObject.m_pStage.m_dwGainResource += dwScore;
							m_pMapObject.OnAddEffect(9, pMonster.m_pGameObject, 0);
							OnDisplayResourceAmount( (int)m_pMapObject.m_pStage.m_dwGainResource );
						}
						else
						{
							GlobalData.OnFXSoundPlay(1008, pMonster.m_pGameObject, 0.5f);
							OnGetMushroom( vWorldPos );
							OnGetMushroom ( vWorldPos );
						}
						return vWorldPos;
					}
				}
				else
				{
                    // not worker select;
					if(m_pMapObject.OnCheckSelectResource(vWorldPos, m_pSlotItemMgr.m_pSelectSlotItem, m_matSelectSlot))
						return vWorldPos;
						
					// Worker select;
					if(m_pMapObject.OnCheckSelectWorker(vWorldPos, m_matSelectSlot))
						return vWorldPos;
					// Check RandomMushroom;
					Resource pMush = m_pMapObject.CheckTouchMushroomObject( vWorldPos );
					// A random mushroom tapped on the map is collected at once.
					if ( pMush != null )
					{
						AddGetMushroom( pMush );
						return vWorldPos;
					}
				}
				
				// On mobile devices the stone step is skipped here.
				if (GlobalData.g_SystemInfo.IsMobileDevice())
					return vWorldPos;

				Stone pStone = m_pMapObject.OnCheckSelectStone(vWorldPos);
				if(pStone == null)
					return vWorldPos;
            	// Building from a map tap happens only on the PC platform.
            	if (GlobalData.g_SystemInfo.IsPcPlatform())
			    OnCheckSelectItem(vWorldPos, pStone);	
			}
			return new Vector3(0, 0, 0);
		}
		
		// Destroy texture;
		private void DestroyTexture(Texture[] pTexture)
		{
			// Destroys every texture in the array at once.
			for(int i = 0; i < pTexture.Length; ++i)
				DestroyImmediate(pTexture[i]);
		}
		
		/// <summary>
		/// Frees this scene's texture arrays, the map's resources and global scene data. The Go
		/// methods and ShowNewChapter call it right after Application.LoadLevel.
		/// </summary>
		private void CleanScene()
		{    
			GlobalData.DestroyTexture ( m_SkillTexure );
			GlobalData.DestroyTexture ( m_pTexMobName );
			GlobalData.DestroyTexture ( m_pTexUI );
			GlobalData.DestroyTexture ( m_pTexBtn );
			GlobalData.DestroyTexture ( m_pTexPop );
			GlobalData.DestroyTexture ( m_pTexText );
			GlobalData.DestroyTexture ( m_pTexBonus );
			
			m_pMapObject.OnUnloadResource();
			GlobalData.CleanScene();
			
		}
		
		/// <summary>
		/// Loads the result screen textures. StageClear calls it, so m_pTexBtn exists only once a
		/// result has started; the index order is what ClickProcess and the Show methods expect.
		/// </summary>
		private void OnGameClearTextureLoad()
		{
			m_pTextureMgr = new TextureManager ( "UI/Scene/GameClear" );
			
			m_pTexBtn = new Texture2D[24];
			
			m_pTexBtn[0] = m_pTextureMgr.GetTexture2D ( "ui_btn_clear_next_nor.png" ); /*Next Button Image nor*/
			m_pTexBtn[1] = m_pTextureMgr.GetTexture2D ( "ui_btn_clear_next_on.png" ); /*Next Button on*/
			m_pTexBtn[2] = m_pTextureMgr.GetTexture2D ( "ui_btn_clear_retry_nor.png" ); /*Retry Button Image nor*/
			m_pTexBtn[3] = m_pTextureMgr.GetTexture2D ( "ui_btn_clear_retry_on.png" ); /*Retry Button Image on*/
			m_pTexBtn[4] = m_pTextureMgr.GetTexture2D ( "ui_btn_next_nextstage_nor.png" );	/*Next ChapterBG Image*/
			m_pTexBtn[5] = m_pTextureMgr.GetTexture2D ( "ui_btn_next_nextstage_on.png" );
			m_pTexBtn[6] = m_pTextureMgr.GetTexture2D ( "ui_bg_next_nor.png" );	/*Button on Image of newChatacter*/
			m_pTexBtn[7] = m_pTextureMgr.GetTexture2D ( "ui_bg_clear_popup_deco_l.png" ); /*left Uppder Ring*/
			m_pTexBtn[8] = m_pTextureMgr.GetTexture2D ( "ui_bg_clear_popup_deco_r.png" ); /*right Uppder Ring*/
			m_pTexBtn[9] = m_pTextureMgr.GetTexture2D ( "ui_bg_clear_popup.png" ); /*StageClear Popup BG*/
			m_pTexBtn[10] = m_pTextureMgr.GetTexture2D ( "ui_title_gameover.png" );/*GameOver_Popup_Texture*/
			m_pTexBtn[11] = m_pTextureMgr.GetTexture2D ( "ui_bg_gameover_img.png" );/*GameOver_Popup_BG*/
			m_pTexBtn[12] = m_pTextureMgr.GetTexture2D ( "ui_icon_star.png" );/*star*/
			m_pTexBtn[13] = m_pTextureMgr.GetTexture2D ( "ui_bg_common.png" );
			m_pTexBtn[14] = m_pTextureMgr.GetTexture2D ( "ui_btn_mainmenu_nor.png" );
			m_pTexBtn[15] = m_pTextureMgr.GetTexture2D ( "ui_btn_mainmenu_on.png" );
			m_pTexBtn[16] = m_pTextureMgr.GetTexture2D ( "ui_btn_get_nor.png" );
			m_pTexBtn[17] = m_pTextureMgr.GetTexture2D ( "ui_btn_get_on.png" );
			m_pTexBtn[18] = m_pTextureMgr.GetTexture2D ( "ui_bg_next.png" ); /*linke to newDino*/
			m_pTexBtn[19] = m_pTextureMgr.GetTexture2D ( "ui_icon_next_newdino.png" ); /*linke to newDino*/
			m_pTexBtn[20] = m_pTextureMgr.GetTexture2D ( "ui_btn_mode_bg_on.png" );
			m_pTexBtn[21] = m_pTextureMgr.GetTexture2D ( "ui_btn_mode_bg_off.png" );
			m_pTexBtn[22] = m_pTextureMgr.GetTexture2D ( "ui_btn_wmap_nor.png" );
			m_pTexBtn[23] = m_pTextureMgr.GetTexture2D ( "ui_btn_wmap_on.png" );
			m_pTextureMgr.UnloadUnusedAssets();
			
		}
		/// <summary>
		/// Guarded by m_flagPopupLoad, so reopening the pause menu reuses the loaded textures.
		/// </summary>
		private void OnPopupTextureLoad()
		{
			if(m_flagPopupLoad)
				return;
			
			m_pTextureMgr = new TextureManager ( "UI/Scene/Option" );
			
			m_pTexPop = new Texture2D[14];
			
			m_pTexPop[0] 	= m_pTextureMgr.GetTexture2D ( "ui_bg_option.png" ); /*popup BG*/
			m_pTexPop[1] 	= m_pTextureMgr.GetTexture2D ( "ui_btn_option_restart_nor.png" );
			m_pTexPop[2] 	= m_pTextureMgr.GetTexture2D ( "ui_btn_option_restart_on.png" );
			m_pTexPop[3] 	= m_pTextureMgr.GetTexture2D ( "ui_btn_option_wmap_nor.png" );
			m_pTexPop[4] 	= m_pTextureMgr.GetTexture2D ( "ui_btn_option_wmap_on.png" );
			m_pTexPop[5] 	= m_pTextureMgr.GetTexture2D ( "ui_btn_option_close_nor.png" ); /*popup close btn*/
			m_pTexPop[6] 	= m_pTextureMgr.GetTexture2D ( "ui_btn_option_close_on.png" );
			m_pTexPop[7] 	= m_pTextureMgr.GetTexture2D ( "ui_bg_option_sound.png" ); /*BGM Toggle BG*/
			m_pTexPop[8] 	= m_pTextureMgr.GetTexture2D ( "ui_bg_option_sound_dimm.png" ); /*BGM toggle*/
			m_pTexPop[9] 	= m_pTextureMgr.GetTexture2D ( "ui_icon_option_bgm.png" );
			m_pTexPop[10]	= m_pTextureMgr.GetTexture2D ( "ui_icon_option_fx.png" );
			m_pTexPop[11]	= m_pTextureMgr.GetTexture2D ( "ui_text_option_bgm.png" );
			m_pTexPop[12]	= m_pTextureMgr.GetTexture2D ( "ui_text_option_fx.png" );
			m_pTexPop[13]	= m_pTextureMgr.GetTexture2D ( "none.png" );
			
			m_pTextureMgr.UnloadUnusedAssets();	
			m_flagPopupLoad = true;
		}
		/// <summary>
		/// Loads the play screen textures before any builder runs. Each loader replaces
		/// m_pTextureMgr with a manager for its own folder.
		/// </summary>
		private void OnTextureLoad()
		{
			m_pTextureMgr = new TextureManager ( "UI/Scene/Play" );
			
			m_pTexUI = new Texture2D[41];
			
			m_pTexUI[0] = m_pTextureMgr.GetTexture2D ( "ui_bg_play_life.png" );		 	/* Open Inventory BG */
			m_pTexUI[1] = m_pTextureMgr.GetTexture2D ( "ui_bg_play_resource.png" );		/* ResourceBG */
			m_pTexUI[2] = m_pTextureMgr.GetTexture2D ( "ui_bg_play_minimap.png" );		/* MiniMap BG */
			m_pTexUI[3] = m_pTextureMgr.GetTexture2D ( "ui_icon_mini_green.png" );		/* MiniMap Icon*/
			m_pTexUI[4] = m_pTextureMgr.GetTexture2D ( "ui_icon_mini_red.png" );		/* MiniMap Icon */
			m_pTexUI[5] = m_pTextureMgr.GetTexture2D ( "ui_icon_mini_time_nor.png" );	/* Minimap Icon */
			m_pTexUI[6] = m_pTextureMgr.GetTexture2D ( "ui_icon_mini_time_red.png" );	/* Minimap Icon */
			m_pTexUI[7] = m_pTextureMgr.GetTexture2D ( "ui_btn_skill_bg.png" );			/* skill backGround;*/
			m_pTexUI[8] = m_pTextureMgr.GetTexture2D ( "ui_btn_skill_lock.png" );		/* skill lock button;*/
			m_pTexUI[9] = m_pTextureMgr.GetTexture2D ( "ui_btn_skill_outline_nor.png" );/* skill outLine for nor;*/
			m_pTexUI[10]= m_pTextureMgr.GetTexture2D ( "ui_btn_skill_outline_on.png" );	/* skill outLine for on;*/
			m_pTexUI[11]= m_pTextureMgr.GetTexture2D ( "ui_icon_skill_thunder.png" );	/* thunder skill;*/
			m_pTexUI[12]= m_pTextureMgr.GetTexture2D ( "ui_icon_skill_fire.png" );		/* fire skill;*/
			m_pTexUI[13]= m_pTextureMgr.GetTexture2D ( "ui_icon_timer.png" );			/* timer base;*/
			m_pTexUI[14]= m_pTextureMgr.GetTexture2D ( "ui_btn_stop_nor.png" );			/* stopButton Nor;*/
			m_pTexUI[15]= m_pTextureMgr.GetTexture2D ( "ui_btn_stop_press.png" );		/* stopButton press;*/
			m_pTexUI[16]= m_pTextureMgr.GetTexture2D ( "ui_btn_skill_outline_sel.png" );/* skill Selected outline;*/
			m_pTexUI[17]= m_pTextureMgr.GetTexture2D ( "ui_icon_sel.png" );				/* Selected outline for item;*/
			m_pTexUI[18]= m_pTextureMgr.GetTexture2D ( "ui_timer_base.png" );			/* Timer Base on|nor|off; */
			m_pTexUI[19]= m_pTextureMgr.GetTexture2D ( "ui_timer_frame.png" );			/* Timer Frame Show */
			m_pTexUI[20]= m_pTextureMgr.GetTexture2D ( "ui_icon_play_life.png" );		/* Heart icon in top menu bar;*/
			m_pTexUI[21]= m_pTextureMgr.GetTexture2D ( "ui_icon_play_resource.png" );	/* bean icon in top menu bar;*/
			m_pTexUI[22]= m_pTextureMgr.GetTexture2D ( "ui_icon_reward_mush.png" );		/* use tutorial only;*/
			m_pTexUI[23]= m_pTextureMgr.GetTexture2D ( "ui_timer_gagebar.png" );		/* use tutorial only;*/		
			m_pTexUI[24]= m_pTextureMgr.GetTexture2D ( "ui_icon_mini_linemarker.png" );	/* Minimap in Line Board;*/
			m_pTexUI[25]= m_pTextureMgr.GetTexture2D ( "ui_bg_play_dinocoming.png" );	/* New Dinosaur coming;*/
			m_pTexUI[26]= m_pTextureMgr.GetTexture2D ( "Select.png" );					/* Default object Select;*/
			m_pTexUI[27]= m_pTextureMgr.GetTexture2D ( "ui_btn_play_cancel_nor.png" );	/* MagicCancel nor;*/
			m_pTexUI[28]= m_pTextureMgr.GetTexture2D ( "ui_btn_play_cancel_on.png" );	/* MagicCancel on;*/
			m_pTexUI[29]= m_pTextureMgr.GetTexture2D ( "ui_mushroom_bag.png" );			/* inventoryOpen;*/
			m_pTexUI[30]= m_pTextureMgr.GetTexture2D ( "ui_slot_lock.png" );			/* Ads Frame;*/
			m_pTexUI[31]= m_pTextureMgr.GetTexture2D ( "ui_icon_play_bean.png" );		/* iceBreak Benas Icon;*/
			m_pTexUI[32]= m_pTextureMgr.GetTexture2D ( "ui_icon_touch.png" );			/* touch icon;*/
			m_pTexUI[33]= m_pTextureMgr.GetTexture2D ( "ui_icon_fingerpoint.png" );		/* finger Pointer;*/
			m_pTexUI[34]= m_pTextureMgr.GetTexture2D ( "ui_bg_black.png" );				/* Black shade;*/
			m_pTexUI[36]= m_pTextureMgr.GetTexture2D ( "ui_icon_pointer.png" );			/* Pointer;*/
			m_pTexUI[37]= m_pTextureMgr.GetTexture2D ( "ui_text_tip.png" );				/* Tip;*/
			m_pTexUI[38]= m_pTextureMgr.GetTexture2D ( "ui_bg_tip.png" );				/* Tip;*/
			m_pTexUI[39]= m_pTextureMgr.GetTexture2D ( "ui_bg_minipopup.png" );			/* miniPopup BG;*/
			m_pTexUI[40]= m_pTextureMgr.GetTexture2D ( "Black.png" );					/* miGame Reward;*/
			
			m_pTextureMgr.UnloadUnusedAssets();
		}
		
		/// <summary>
		/// Loads banner texts: 0 to 3 and 9 to 11 are mini-game titles, 4 and 5 ready and start, 6
		/// and 7 warning and final wave, 8 time over.
		/// </summary>
		private void OnStartTextLoad()
		{
			m_pTextureMgr = new TextureManager ( "UI/Scene/PlayStart" );
			
			m_pTexText = new Texture2D[12];
			
			//Initial;
			m_pTexText[0]	= m_pTextureMgr.GetTexture2D ( "ui_text_play_bonus-stage.png" );
			m_pTexText[1]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_hunt-wildboar.png" );
			m_pTexText[2]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_ice-break.png" );
			m_pTexText[3]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_remove-toadstool.png" );
			
			
			//GamePlayUI;
			m_pTexText[4]	= m_pTextureMgr.GetTexture2D ( "ui_text_play_ready.png" );
			m_pTexText[5]	= m_pTextureMgr.GetTexture2D ( "ui_text_play_start.png" );
			
			//Warning;
			m_pTexText[6]	= m_pTextureMgr.GetTexture2D ( "ui_text_play_warning.png" );
			m_pTexText[7]	= m_pTextureMgr.GetTexture2D ( "ui_text_play_finalwave.png" );
			
			//BonusScore;
			m_pTexText[8]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_timeover.png" );
			
			m_pTexText[9]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_clam.png" );
			m_pTexText[10]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_eggbomb.png" );
			m_pTexText[11]	= m_pTextureMgr.GetTexture2D ( "ui_text_bonus_skycannibal.png" );
			
			m_pTextureMgr.UnloadUnusedAssets();
		}
		/// <summary>
		/// Loads monster name labels for the new-unit screen; LoadObjectData indexes them from the
		/// monster ref ID.
		/// </summary>
		private void OnTextureNameLoad()
		{
			m_pTextureMgr = new TextureManager ( "UI/Scene/Unitname" );
			
			m_pTexMobName = new Texture2D[9];
			
			m_pTexMobName[0] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_king.png" );
			m_pTexMobName[1] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_rare.png" );
			m_pTexMobName[2] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_raptor.png" );
			m_pTexMobName[3] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_trice.png" );
			m_pTexMobName[4] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_brachio.png" );
			m_pTexMobName[5] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_dilopho.png" );
			m_pTexMobName[6] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_paki.png" );
			m_pTexMobName[7] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_ptera.png" );
			m_pTexMobName[8] = m_pTextureMgr.GetTexture2D ( "ui_text_dino_tyranno.png" );
			
			m_pTextureMgr.UnloadUnusedAssets();
		}
		/// <summary>
		/// Fills one array from two folders: item icons in 0 to 2 and shop icons in 3 and 4.
		/// </summary>
		private void OnBeanItemTextureLoad()
		{	
			//Bean Icon Item for result;
			m_pTextureMgr = new TextureManager ( "Item/Item" );
			
			m_pTexBeanItem = new Texture2D[5];
			m_pTexBeanItem[ 0 ] = m_pTextureMgr.GetTexture2D ( "ui_slot_Clam_01.png");
			m_pTexBeanItem[ 1 ] = m_pTextureMgr.GetTexture2D ( "ui_slot_EggBomb_01.png");
			m_pTexBeanItem[ 2 ] = m_pTextureMgr.GetTexture2D ( "ui_slot_Skyeatplants_01.png");
			
			m_pTextureMgr.UnloadUnusedAssets();
			
			m_pTextureMgr = new TextureManager ( "UI/Scene/Shop" );
			
			m_pTexBeanItem[ 3 ] = m_pTextureMgr.GetTexture2D ( "ui_icon_bean_big.png");
			m_pTexBeanItem[ 4 ] = m_pTextureMgr.GetTexture2D ( "ui_icon_shop_i_bonus.png");
			
			m_pTextureMgr.UnloadUnusedAssets();
		}
		
		/// <summary>
		/// on miniPopup;
		/// </summary>
		/// <param name="szScript">
		/// SzScript.
		/// </param>
		public void OnMiniPopup ( string szScript, Vector3 vPos )
		{
			// Shows one popup at a time; a call while one is showing is ignored. The text sits 60
			// pixels right, 11 down and slightly in front of the background. The count and the
			// reset timer feed MiniPopup's two-part cycle.
			if(m_flagMiniPopup)
				return;
			
			m_fMiniPopupTime = 0.0f;
			m_pMiniPop = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ));
			SizeControl.initObj ( m_pMiniPop, vPos, 512, 64 );

			GlobalData.ChangeTexture ( m_pMiniPop, m_pTexUI[39], 0 );
			m_pMiniPop.transform.parent = m_pTopUIContainer.transform;
			vPos = new Vector3 ( vPos.x + 60, vPos.y - 11, vPos.z - 0.01f);
			GlobalData.ShowText ( szScript, vPos, m_pMiniPop, 0 );
			
			m_flagMiniPopup = true;
			
			m_bMiniPopupCount += 1;
		}
		
		/// <summary>
		/// destroy miniPopup;
		/// </summary>
		public void DestroyMiniPopup()
		{
			// Resets the timer, so MiniPopup measures the gap to the next popup from this moment.
			m_fMiniPopupTime = 0.0f;
			m_flagMiniPopup = false;
			DestroyObject ( m_pMiniPop );
		}
		
		/// <summary>
		/// Deselects in the slot manager and forgets the local slot object, which also ends
		/// release-to-place for touches.
		/// </summary>
		private void OnDisableSlot()
		{
			m_pSlotItemMgr.OnUnSelectSlotItem();
			m_pSelectSlot = null;
		}
		
		/// <summary>
		/// Choosing a slot cancels any magic, and choosing the same slot again deselects it.
		/// </summary>
		public void OnSelectSlot(SlotItem pSlotItem)
		{	
			OnDisableMagic();
			
			if(m_pSelectSlot == pSlotItem.GetGameObject())
			{
				OnDisableSlot();
				return;
			}
			
			m_pSelectSlot = pSlotItem.GetGameObject();
			
			// External process;
			Item pItem = pSlotItem.m_pItem;
			if(pItem == null)
				return;
			
			// DisplayRefObject;
			
			if ( 2 == SingleTon.MyChar.m_wCurStageID )
			{
				// On stage 2, items with a ref object ID below 4 show the resource hint on the
				// map; others clear it.
				if ( pItem.GetRefObjectID() < 4 )
				{
					m_pMapObject.OnNotifyResource ();
				}
				else
				{
					m_pMapObject.DestroyNotifyResource();
				}
			}
		}

		//Create worker building;
		public void OnCreateWorkerObject(SlotItem pSlotItem, GameObject pResourceObject)
		{	
			// Builds a worker on a resource object, for worker items only and only when the cost
			// is paid. The slot is deselected afterwards whether or not the build happened.
			if(!pSlotItem.IsCreateObject())
				return;
			
			Stage pStage = m_pMapObject.m_pStage;
			
			if(pStage == null)
				return;
			
			Item pItem = pSlotItem.m_pItem;
			if ( pItem != null && pItem.IsWorkerObject() )
			{
				ushort wObjectID = pItem.m_pItemTemplate.GetRefObjectID();
				ObjectTemplate pObjectTemplate = GlobalData.GetObjectTemplate( wObjectID );
				
				if(pObjectTemplate == null) 
				{
					return;
				}
				
				if(pStage.OnUseResource( pObjectTemplate ))
				{
					GlobalData.OnFXSoundPlay ( 997, Camera.mainCamera.gameObject, 0.6f );
					m_pMapObject.LoadWorkerObject(pItem.m_pItemTemplate.m_wRefObjectID, pResourceObject);
					m_pSlotItemMgr.OnCoolTimeObject(gameObject, 0);
					OnDisplayResourceAmount((int)pStage.m_dwGainResource);
				}
				OnDisableSlot();
			}
		}
		
		/// <summary>
		/// Stops the selection animation on the chosen slot.
		/// </summary>
		public void OnSlotStopAnimationEffect()
		{
			if ( m_pSelectSlot != null )
			{
				m_pPlayGameMain.OnStopAnimationEffect( m_pSelectSlot );
			}
		}
		
		
		/// <summary> when you pushed button , you will get the animation effect;
		/// </summary>
		/// <param name='uid'>
		/// Number for pushed button sound;
		/// </param>
		private void OnClick( ushort uid, GameObject pGameObject, string szCall = "", float fVolume = 0.8f )
		{
			// Plays a button sound and uses its play time as the length of a press effect on
			// pGameObject, naming szCall on this object as the effect's callback, so the action
			// waits for the sound. The callback is a string, so renaming a target method such as
			// GoRetry breaks the link.
			float fPlayTime = GlobalData.OnFXSoundPlay( uid, pGameObject, fVolume );
			AnimationEffect pEffect = m_pAnimationEffectMgr.AddAnimationEffect( pGameObject, 8, fPlayTime, true );
			pEffect.m_pCallBackObject = this.gameObject;
			pEffect.m_szCallFunction = szCall;
		}
		
		/// <summary>
		/// Results the show.
		/// </summary>
		/// <param name='nResult'>
		/// result random value for miGame;
		/// </param>
		public void ResultShow(int nResult, ushort wHeart, int nScore = 0)
		{
			// Starts the result: nResult 1 is game over, with the minimap dots removed, and 2 is a
			// clear. On a bonus stage the clear shows 0 at first and keeps the real score for the
			// later count-up; otherwise the score is drawn at once.
			if(nResult == 1)
				Destroy ( m_pDotContainer );
			
			StageClear((byte)nResult);	// showResult;
			
			if(nResult == 2)	// currState clear; -> edit star effect;
			{
				if(m_flagIsBonus)
				{
					ShowScore ( 0 );
					m_nResultScore = (uint)nScore;
				}
				else
				{
					ShowScore ( nScore );
				}	
			}
		}
		
		/// <summary>
		/// Updates the heart count with a bounce and a sound, except on mini-game stages 0, 3 and 5
		/// and on result statuses 2 and 3.
		/// </summary>
		public void ShowHeart(ushort wHeart)
		{
			ushort wStageIndex = m_pMapObject.m_pStage.m_wRefID;
			// tutoria skip control;
			if ( GameConfig.GetMiniGameStage(0) == wStageIndex || GameConfig.GetMiniGameStage(3) == wStageIndex ||	GameConfig.GetMiniGameStage(5) == wStageIndex )
			{
				return;
			}
			
			if ( 2 == m_bStatus || 3 == m_bStatus )
			{
				return;
			}
			
			// The heart bounces 30 pixels up for 0.05 s and returns to its stored scale.
			AnimationEffect pHeartEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( m_pHeart, 3, 0.05f, true );
			Vector3 vPos = m_pHeart.transform.position;
			
			//aniTarget for Bounce;
			pHeartEffect.m_vPosTarget = new Vector3 ( vPos.x, vPos.y + 30, vPos.z );
			pHeartEffect.m_fLifeTime = 0.05f;
			pHeartEffect.m_vScaleSrc = m_vHeartScale;
			
			Vector3 vShowPos = new Vector3 ( 415, 610, 3.0f);
			GlobalData.OnFXSoundPlay ( 996, m_pHeartContainer, 0.6f );
			GlobalData.ShowNumber(wHeart, vShowPos, m_pHeartContainer, 3);
		}
		
		
		/// <summary>
		/// To show heart on left-top;
		/// </summary>
		public void HeartBeat()
		{
			// Starts a 0.8 s pulse of the heart icon whose callback is HeartBeat itself, so it
			// loops until m_flagHeartBeat is cleared.
			if ( m_flagHeartBeat )
			{
				// Attack effect;
				AnimationEffect effect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( m_pHeart, 3, 0.4f, true );
				
				if ( effect == null )
					return;
				
				Vector3 vPos = m_pHeart.transform.position;
				effect.m_vPosTarget = new Vector3 ( vPos.x, vPos.y + 30, vPos.z );
				effect.m_vScaleSrc = m_vHeartScale;
				effect.m_pCallBackObject = gameObject;
				effect.m_szCallFunction = "HeartBeat";
				effect.m_fLifeTime = 0.8f;
				effect.m_fCurTime = 0;
			}
		}
		
		/// <summary>
		/// Losts the star.
		/// </summary>
		public void LoseStar()
		{
			// Lowers the star count by one but never below 1.
			if(m_ResultStar > 1)
				m_ResultStar--;
		}
		
		/// <summary>
		/// Inits the notice.
		/// </summary>
		/// <param name='wStartTime'>
		/// W start time.
		/// </param>
		public void InitNotice(ushort wStartTime)
		{
			// Starts the progress marker, except on mini-game stages 0, 3 and 5 or when one
			// already exists. It starts at x 595 and moves left to 450, so its speed is 145 /
			// (play time - wStartTime) pixels per second; 120 s with a start of 5 gives about
			// 1.26.
			ushort wStageIndex = m_pMapObject.m_pStage.m_wRefID;
			// tutorial skip control;
			if ( GameConfig.GetMiniGameStage(0) == wStageIndex || GameConfig.GetMiniGameStage(3) == wStageIndex ||	GameConfig.GetMiniGameStage(5) == wStageIndex )
			{
				return;
			}
			if ( m_pNotice != null )
				return;
			
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			m_pNotice = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			m_pNotice.name = "Notice";
			GlobalData.ChangeTexture ( m_pNotice, m_pTexUI[5], 0 );
			
			m_pTransNotice = m_pNotice.transform;
			
			//Down move ball;
			m_vNoticePos = new Vector3 ( 450, 640, 3.5f );
			// This first placement at 450 is replaced by the one at 595 below.
			SizeControl.initObj ( m_pTransNotice, m_vNoticePos, 16, 16 );
			
			// Up to down;
			m_fNoticeLimit = 450;
			m_vNoticePos = new Vector3 ( 595, 640, 3.5f );
			SizeControl.initObj ( m_pTransNotice, m_vNoticePos, 16, 16 );
			
			m_wPlayTime = m_pPlayGameMain.m_pMapObject.m_pStage.m_pStageTemplate.GetPlayTime ( m_pPlayGameMain.m_pMapObject.m_pStage.m_wRefID );
			
			m_fNoticeMove = (m_vNoticePos.x - m_fNoticeLimit) / (m_wPlayTime - wStartTime);
			GameObject pParent = m_pTopUIContainer.transform.gameObject;
			m_pTransNotice.parent = pParent.transform;

			flagNoticeOn = true;
		}
		
		/// <summary>
		/// Moves the notice.
		/// </summary>
		/// <param name='fTime'>
		/// F time.
		/// </param>
		public void MoveNotice(float fTime)
		{
			// Moves the marker left by speed × fTime × 3 design pixels, clamps it at the limit and
			// follows the camera's x. While the UI status is not 0 it stays where it is.
			if ( m_pNotice == null )
				return;
			if( m_bStatus != 0 )
				return;
			
			if ( m_pTransNotice.position.x == m_fNoticeLimit )
				return;
			
			float fMove = m_fNoticeMove * fTime * 3f;
			m_vNoticePos.x -= fMove;
			
			if ( m_fNoticeLimit > m_vNoticePos.x )
			{
				m_vNoticePos.x = m_fNoticeLimit;
			}
			m_vNoticeMiniMapPos = m_vNoticePos;
			m_vNoticeMiniMapPos.x += Camera.mainCamera.transform.position.x;
			m_pTransNotice.position = m_vNoticeMiniMapPos;
			SizeControl.initObj ( m_pTransNotice, m_vNoticePos, 16, 16 );
		}
		
		/// <summary>
		/// for flag animation;
		/// </summary>
		public void OnFinalWave()
		{	
			// Turns the marker red and shows the final wave banner three times too large, for
			// OnFinalControl to shrink. Skipped when InitNotice never ran.
			if( m_pNotice == null )
				return; // for better initialization;
			// red flag
			GlobalData.ChangeTexture ( m_pNotice, m_pTexUI[6], 0 );
			// on top of the screen
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			
			m_pWave = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			m_pWave.transform.parent = Camera.mainCamera.transform;
			m_pTransWave = m_pWave.transform;
			SizeControl.initObj ( m_pWave, GameConfig.GetFinalPosition(), 1024, 128);
			GlobalData.ChangeTexture ( m_pWave, m_pTexText[7], 0 );
			m_pWave.transform.localScale *= 3f;
			m_flagWaveOn[1] = true;
			m_bWaveType = 1;
			m_fDelayTime = 0.0f;
			System.GC.Collect();
		}
		/// <summary>
		/// On Final Control to remove wave;
		/// </summary>
		/// <param name='fDeltaTime'>
		/// F delta time.
		/// </param>
		public void OnFinalControl(float fDeltaTime)
		{
			// Step 1 multiplies the scale by (1 - elapsed) on every call, so the banner shrinks
			// faster over time until its y scale reaches 1, then plays a sound. Step 2 waits until
			// 2.5 s after the banner started, since the timer is not reset between steps, and step
			// 4 destroys it and stops the sequence.
			m_fDelayTime += fDeltaTime;
			
			switch( m_bWaveType )
			{
			case 1: // show scale smaller;
				m_pTransWave.localScale *= ( 1 - m_fDelayTime );
				if ( m_pTransWave.localScale.y <= 1.0f )
				{
					m_bWaveType = 2;
					GlobalData.OnFXSoundPlay(1004, m_pWave, 1.0f);
				}
				break;
			case 2: // show for 2.5sec;
				if( m_fDelayTime >= 2.5f )
				{
					m_bWaveType = 4;
				}
				break;
			case 3: // off show scale show bigger;
				if ( m_pTransWave.localScale.y <= 0.1f )
				{
					m_bWaveType = 4;
				}
				m_pTransWave.localScale *= 0.9f;
				break;
			case 4: // remove object;
				m_flagWaveOn[1] = false;
				Destroy(m_pWave);
				break;
			
			}
		}
		
		/// <summary>
		/// Shows the new dinosaur banner with the item's icon and runs it through the warning
		/// blink, using the dino show and blank times.
		/// </summary>
		public void OnNewDino(ushort wRefID)
		{
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			if( m_UIBG == null )
				return;
			m_UIBG.OnLoadResource();
			
			m_pWave = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pWave, 645, 420, 5.1f, 256, 256 );
			GlobalData.ChangeTexture ( m_pWave, m_pTexUI[25], 0 );			//use tutorial coming dinosaur;
			m_pWave.transform.parent = Camera.mainCamera.transform;
			m_pTransWave = m_pWave.transform;
			
			GameObject pNewDinoIcon = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pNewDinoIcon, 696, 344, 5f, 128, 128 );
			pNewDinoIcon.transform.parent = m_pWave.transform;
			ItemTemplate pItemTemplate = GlobalData.GetItemTemplate ( wRefID );
			GlobalData.ChangeTexture ( pNewDinoIcon, pItemTemplate.m_IconTexture, 0 );

			m_fShowTime = GameConfig.GetDinoShowTime();			// warning show time;
			m_fDisableTime = GameConfig.GetDinoDisableTime();	// warning blank time;
			
			m_flagWaveOn[0] = true;
			m_bWaveType = 1;
			m_fDelayTime = 0.0f;
			m_bBlankCount = 0;
		}
		/// <summary>
		/// Turns the marker red and starts a blinking warning banner that OnWarningControl drives.
		/// </summary>
		public void OnWarningWave()
		{	
			if( m_pNotice == null )
				return; // for better initialization;
			
			// red flag
			GlobalData.ChangeTexture ( m_pNotice, m_pTexUI[6], 0 );
			// on top of the screen
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			
			m_pWave = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			m_pWave.transform.parent = Camera.mainCamera.transform;
			m_pTransWave = m_pWave.transform;
			SizeControl.initObj ( m_pWave, GameConfig.GetWarningPosition(), 512, 128);
			GlobalData.ChangeTexture ( m_pWave, m_pTexText[6], 0 );

			m_flagWaveOn[0] = true;
			m_bWaveType = 1;
			m_fDelayTime = 0.0f;
			m_bBlankCount = 0;
			
			m_fShowTime = GameConfig.GetWarningShowTime();			// warning show time;
			m_fDisableTime = GameConfig.GetWarningDisableTime();	// warning blank time;
			GlobalData.OnFXSoundPlay(1003, m_pWave, 1.0f);
		}
		
		/// <summary>
		/// On Warning Control to remove wave;
		/// </summary>
		/// <param name='fDeltaTime'>
		/// F delta time.
		/// </param>
		public void OnWarningControl(float fDeltaTime)
		{
			// Alternates showing for m_fShowTime and hiding for m_fDisableTime by moving the
			// banner 10 units along z and back. Each hide is counted; once the count passes 2 the
			// next step ends it, so the banner is seen three times. Step 3 restores the normal
			// marker texture and destroys the banner.
			m_fDelayTime += fDeltaTime;

			switch( m_bWaveType )
			{
			case 1:
				if( m_fDelayTime >= m_fShowTime )
				{
					Vector3 temp = m_pTransWave.position;
					temp.z += -10.0f;
					m_pTransWave.position = temp;
					
					m_bWaveType = 2;
					m_bBlankCount++;
					m_fDelayTime = 0.0f;
				}
				break;
			case 2:
				if( m_fDelayTime >= m_fDisableTime)
				{
					Vector3 temp = m_pTransWave.position;
					temp.z -= -10.0f;
					m_pTransWave.position = temp;
					
					m_bWaveType = 1;
					m_fDelayTime = 0.0f;
				}
				if( m_bBlankCount > 2 )
				{
					m_bWaveType = 3;
				}
				break;
			case 3:
				m_flagWaveOn[0] = false;
				GlobalData.ChangeTexture ( m_pNotice, m_pTexUI[5], 0 );
				Destroy(m_pWave);
				break;
			}
		}
		
		/// <summary>
		/// On Touch Control, touch effect;
		/// </summary>
		public void OnTouchControl ()
		{
			// Blinks the touch icon: the icon comes back after 0.3 s hidden and goes away after
			// 0.8 s shown. The timer advances only in status 0.
			if ( m_pTouchObject == null )
			{
				return;
			}
			if ( m_flagTouchOn && m_fTouchDelayTime > 0.30f )
			{
				GlobalData.ChangeTexture ( m_pTouchObject, m_pTexUI[32], 0 );
				m_fTouchDelayTime = 0.0f;
				m_flagTouchOn = !m_flagTouchOn;
			}
			if ( !m_flagTouchOn && m_fTouchDelayTime > 0.80f )
			{
				GlobalData.ChangeTexture ( m_pTouchObject, GlobalData.g_TexNone, 0 );
				m_fTouchDelayTime = 0.0f;
				m_flagTouchOn = !m_flagTouchOn;
			}
		}

		/// <summary>
		/// For chech tutorial;
		/// </summary>
		public void CheckTutorial()
		{
			// Chooses how play begins: tutorials on stages 1 and 2 and on the thunder open stage,
			// a camera move for mini games 1, 2 and 4, otherwise the start banners straight away.
			// The tutorial path reaches OnStartSet later through EndTutorial.
			if ( m_wStage == 1 )
			{
				StartTutorial ( 1 );
			}
			else if ( m_wStage == 2 )
			{
				StartTutorial ( 2 );
			}
			else if ( m_pMapObject.m_pStage.m_wRefID == GameConfig.GetThunderMagicOpenStage() )
			{
				StartTutorial ( 3 );
			}
			else if (GameConfig.GetMiniGameStage(1) == m_wStage|| GameConfig.GetMiniGameStage(2) == m_wStage|| GameConfig.GetMiniGameStage(4) == m_wStage)
			{
				OnMoveCamera();
			}

			else
			{
				OnStartSet();
			}
		}
		/// <summary>
		/// for move main rendering camera;
		/// </summary>
		public void OnMoveCamera()
		{
			// Moves the camera to a fixed design point before the start banners.
			Vector3 v = SizeControl.WorldPoint(1056, 320, 0);
			Camera.mainCamera.transform.position = v;
			
			OnStartSet();
		}
		
		

		
		
		/// <summary>
		/// initial data for Wave; Start Will Ready?
		/// </summary>
		public void OnStartSet()
		{	
			// Prepares the start sequence. The stage number is the ref ID mod 10 with 0 shown as
			// 10, so ref ID 30 on map 3 reads STAGE 3-10. Mini games show a title and begin at
			// start step 0; other stages show the stage text and begin at step 1.
			m_wChap = m_pMapObject.m_wMapID; 				// chapter number;
			m_wStage = (uint)(m_pMapObject.m_pStage.m_wRefID % 10);	// stage number;
			
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			m_pWave = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );

			if(m_pMapObject.m_pStage.m_flagMiniGame)
			{
				Vector3 vPos = GameConfig.GetReadyPosition();
				SizeControl.initObj ( m_pWave, new Vector3(vPos.x - 60, vPos.y, vPos.z), 512, 128);
			}
			else
			{
				Vector3 vPos = GameConfig.GetReadyPosition();
				if ( 1 == SingleTon.MyChar.m_wCurStageID )
				{
					vPos.x -= 60;
				}
				SizeControl.initObj ( m_pWave, vPos, 512, 128);
				m_pWave.name = "Ready";
			}
			
			GlobalData.ChangeTexture ( m_pWave, m_pTexText[4], 0 );
			
			m_vReady = m_pWave.transform.localScale;
			m_vReadyPos = m_pWave.transform.position; 	//initial position store for later;
			
			// Starts at half scale; step 2 of OnStartControl grows it back to m_vReady.
			m_pWave.transform.localScale *= 0.5f;
			m_pWave.transform.parent = Camera.mainCamera.transform;
			m_pTransWave = m_pWave.transform;
			
			if ( m_pMapObject.m_pStage.m_flagMiniGame )
			{
				// show bonus stage;
				m_pShowInfo = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ));
				SizeControl.initObj ( m_pShowInfo, 224, 384, 3.0f, 512, 128 );
				GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[0], 0 );
				m_pShowInfo.name = "Title";
				
				m_flagStartOn = true;
				m_bStartType = 0;
			}
			else
			{
				if(m_wStage == 0)
					m_wStage = 10;
				string szStageInfo = "STAGE " + m_wChap.ToString() + "-" + m_wStage.ToString();
				
				int nLength = szStageInfo.Length;
				float fFixPos = 0;
				if ( 1 == SingleTon.MyChar.m_wCurStageID )
				{
					fFixPos = 40;
				}
				// Text x is 635 - offset - 22 × length. STAGE 1-1 has 9 characters: 635 - 198 =
				// 437, 40 less on stage 1 gives 397, and 200 less again for chapter 1 stage 1
				// gives 197.
				Vector3 vStagePos = new Vector3 (635 - fFixPos - (22 * nLength), 340, 6.0f );
				if ( m_wStage == 1 && m_wChap == 1 )
				{
					vStagePos.x -= 200;
				}
				m_pShowInfo = new GameObject("StartInfo");
				m_pShowInfo.transform.parent = Camera.mainCamera.transform;
				
				GlobalData.ShowText ( szStageInfo, vStagePos, m_pShowInfo, 0);
				m_pShowInfo.transform.localScale *= 1.5f;
				
				m_flagStartOn = true;
				m_bStartType = 1;
			}
		}
		
		/// <summary>
		/// start Control for Wave; Start Will / Ready / Magic Skill Open;
		/// </summary>
		public void OnStartControl(float fDeltaTime)
		{
			// Start state machine on m_bStartType: 0 shows the mini-game title for 1.5 s, then its
			// description; 1 keeps the info up for 2 s, then brings in the ready banner; 2 grows
			// it; 3 waits 1 s and swaps to the start text; 6 waits 1 s and ends the sequence; 7 is
			// idle. Step 3 goes straight to 6, so steps 4 and 5 are not entered from it.
			if(m_bStartType == 7)
				return;
			
			m_fDelayTime += fDeltaTime;
			
			switch( m_bStartType )
			{
				case 0:
					if ( m_fDelayTime > 1.5f )
					{
						Destroy ( m_pShowInfo );
						m_bStartType = 1;
						m_fDelayTime = 0;
						
						m_pShowInfo = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ));
						if ( GameConfig.GetMiniGameStage(0) == m_pMapObject.m_pStage.m_wRefID )
						{
							SizeControl.initObj ( m_pShowInfo, -32, 384, 3.0f, 1024, 128 );
							GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[1], 0 );
						}
						else if ( GameConfig.GetMiniGameStage(3) == m_pMapObject.m_pStage.m_wRefID ) //for tutorial
						{
							SizeControl.initObj ( m_pShowInfo, 224, 384, 3.0f, 512, 128 );
							GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[2], 0 );
						}
						else if ( GameConfig.GetMiniGameStage(5) == m_pMapObject.m_pStage.m_wRefID )
						{
							SizeControl.initObj ( m_pShowInfo, -32, 384, 3.0f, 1024, 128 );
							GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[3], 0 );
						}
						else if ( GameConfig.GetMiniGameStage(1) == m_pMapObject.m_pStage.m_wRefID )
						{
							SizeControl.initObj ( m_pShowInfo, -32, 352, 3.0f, 1024, 64 );
							GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[9], 0 );
						}
						else if ( GameConfig.GetMiniGameStage(2) == m_pMapObject.m_pStage.m_wRefID )
						{
							SizeControl.initObj ( m_pShowInfo, -32, 352, 3.0f, 1024, 64 );
							GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[10], 0 );
						}
						else if ( GameConfig.GetMiniGameStage(4) == m_pMapObject.m_pStage.m_wRefID )
						{
							SizeControl.initObj ( m_pShowInfo, -32, 352, 3.0f, 1024, 64 );
							GlobalData.ChangeTexture ( m_pShowInfo, m_pTexText[11], 0 );
						}
					}
					break;
				case 1:	
					if ( m_fDelayTime > 2.0f )
					{
						Destroy ( m_pShowInfo );
						m_bStartType = 2;
						
						// Puts the ready banner back at its saved x and y, at depth -4, before it
						// grows.
						m_pTransWave.position = new Vector3 ( m_vReadyPos.x, m_vReadyPos.y, -4.0f );
						
						m_fDelayTime = 0;
					}
					break;	
				// Grows by 1.1 per step from half scale: after eight steps the scale is about
				// 1.07, past full, so the next call snaps it to full size and plays the sound.
				case 2:
					if ( m_pTransWave.localScale.x > m_vReady.x )
					{
						GlobalData.OnFXSoundPlay(1000, m_pWave, 0.6f);
						m_pTransWave.localScale = m_vReady;
						m_bStartType = 3;
						m_fDelayTime = 0;
					}
					else
						m_pWave.transform.localScale *= 1.1f;
					break;
				case 3:
					if ( m_fDelayTime > 1.0f )
					{
						GlobalData.OnFXSoundPlay(999, m_pWave, 0.6f);
						
						GlobalData.ChangeTexture ( m_pWave, m_pTexText[5], 0 );
						m_pTransWave.localScale *= 1.25f;
						m_fDelayTime = 0.0f;
						m_bStartType = 6;
					}
					break;
				case 4:
					if ( m_pTransWave.localScale.x < m_vReady.x * 1.2f )
					{
						m_pTransWave.localScale *= 1.1f;
					}
					else
					{
						m_bStartType = 5;
					}
					break;
				case 5:
					if ( m_pTransWave.localScale.x > m_vReady.x )
					{
						m_pTransWave.localScale *= 0.9f;
					}
					else
					{
						m_bStartType = 6;
						m_fDelayTime = 0;
					}
					break;
				case 6: //GameObjectRemove
					// On the fire magic open stage the fire skill is unlocked here with effects
					// and a popup.
					if( m_fDelayTime > 1.0f )
					{
						Destroy( m_pWave );
						if ( m_pMapObject.m_pStage.m_wRefID == GameConfig.GetFireMagicOpenStage() )
						{
							SkillObject pSkillObject = (SkillObject)m_pSkillList[2];
							OnClick( 500, pSkillObject.m_pGameObject, string.Empty, 0.8f );
							
							m_pMapObject.OnAddEffect( 50, pSkillObject.m_pGameObject, 0 );
							m_pMapObject.OnAddEffect( 51, pSkillObject.m_pGameObject, 0 );
							
							pSkillObject.SetOpen( true, GlobalData.g_TexNone );
							
							OnMiniPopup( "Meteor Magic is Open !!", m_vMiniPopup );
						}
						
						m_fDelayTime = 0;
						m_bStartType = 7;
						// Play begins here: status 0 enables map taps and play time, and workers
						// load.
						ChangeStatus(0);
						m_flagStartOn = false;
						m_pPlayGameMain.LoadWorkerObject();
					}
					break;
			}
			
		}
		
		/// <summary>
		/// start Tutorial.
		/// </summary>
		private void StartTutorial( byte bNum )
		{
			// Blocks input with status 5 and adds the tutorial component, handing it this UI and
			// the map. EndTutorial later removes it and starts the banners.
			SetStatus(5);
			m_pTutorial = gameObject.AddComponent<TutorialFirstStage>();
			m_pTutorial.m_pPlayGameUI = this;
			m_pTutorial.m_pMapObject = m_pMapObject;
			m_pTutorial.SetTutorial( bNum );
		}
		
		/// <summary>
		/// end Tutorial.
		/// </summary>
		public void EndTutorial( byte bType )
		{
			// Removes the tutorial, opens status 0 and starts the banners; OnStartControl sets
			// status 0 again when they end.
			Destroy(m_pTutorial);
			ChangeStatus(0);
			OnStartSet();
		}
		

		/// <summary>
		/// Same effect as ChangeStatus; the second assignment repeats it.
		/// </summary>
		private void SetStatus ( byte bType )
		{
			ChangeStatus ( bType );
			m_bStatus = bType;
		}

		/// <summary>
		/// Draws nScore on the result and sets the scroll range one digit longer than the score.
		/// Example: 345 has 3 digits, so the range is 1000 to 10000; 0 gives 10 to 100.
		/// </summary>
		public void ShowScore(int nScore)
		{
			if(m_pRSSound != null)
				m_pRSSound.OnStop();
			
			m_nResultScore = (uint)nScore;
			int nLength = nScore;
			int nDigit = 1;
			while ( nLength > 9 )
			{
				nLength /= 10;
				nDigit++;
			}
			m_nMinimum = 1;
			m_nMaximum = 1;
			for ( int i = 0; i < nDigit; i++ )
			{
				m_nMinimum *= 10;
				m_nMaximum *= 10;
			}
			m_nMaximum *= 10;
			
			
			if ( m_pResultScore == null )
			{
				m_pResultScore = new GameObject ( "Score" );
				// Created on the first call under the result container, so StageClear must have
				// run before.
				m_pResultScore.transform.parent = m_pResultObject.transform;
			}
			GlobalData.ShowNumber(m_nResultScore, m_vScorePos, m_pResultScore, 2);
			if(m_bStatus > 5)
				GlobalData.DisableNumber(m_pResultScore);
		}
		
		// situation Result Show;
		public void StageClear( byte bEnd )
		{	//trans button;

			// Loads the result textures, mutes BGM while saving its flag for the Go methods,
			// removes minimap dots and slides the top bar up and the slots left by 5 units. When
			// the top bar's slide ends, its callback is ShowEnd (bEnd 1) or ShowClear (bEnd 2). A
			// last stage marks the clear as a bonus.
			OnGameClearTextureLoad();
			OnTextureNameLoad();
			
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			if( m_UIBG == null )
					return;
			
			m_UIBG.OnLoadResource();
			
			m_arrBtnList = new ArrayList ();
			
			//disable notice texture;
			if( m_pNotice != null )
			{
				GlobalData.ChangeTexture ( m_pNotice, GlobalData.g_TexNone, 0 );
			}
			
			// main result container container;
			m_pResultObject = new GameObject ( "ResultContainer" );
			m_pResultObject.transform.parent = Camera.mainCamera.transform;
			
			// Saved before muting so GoRetry, GoInventory and the others restore the player's
			// setting.
			m_flagBGMSound = GlobalData.g_flagBGMSound;
			GlobalData.g_flagBGMSound = false;
			GlobalData.g_BGMSoundMgr.AllStop();
			
			//remove all dots;
			for ( int i = 0; i < m_pDotContainer.transform.GetChildCount (); i++ )
			{
				GameObject pDot = m_pDotContainer.transform.GetChild ( i ).gameObject;
				Destroy ( pDot );
			}

			// Hide transform info;
			Vector3 vTopUIPos = m_pTopUIContainer.transform.position;
			vTopUIPos.y += 5;
			Vector3 vNUIPos = vTopUIPos;
			
			AnimationEffect pTopUIEffect = m_pPlayGameMain.OnAnimationEffect ( m_pTopUIContainer, 2 );
			pTopUIEffect.m_fSpeed = 0.5f;
			pTopUIEffect.SetTargetPosition( vNUIPos );
			
			Vector3 vSUIPos  = m_pSlotUIContainer.transform.position;
			vSUIPos.x -= 5;
			Vector3 vVSUIPos = vSUIPos;
			AnimationEffect pSlotUIEffect = m_pPlayGameMain.OnAnimationEffect ( m_pSlotUIContainer, 2 );
			pSlotUIEffect.m_fSpeed = 0.5f;
			pSlotUIEffect.SetTargetPosition( vVSUIPos );
			
			// control flow;
			pTopUIEffect.m_pCallBackObject = this.gameObject;
			if ( bEnd == 1 )
			{
				pTopUIEffect.m_szCallFunction = "ShowEnd";
			}
			if ( bEnd == 2 )
			{
				pTopUIEffect.m_szCallFunction = "ShowClear";
			}
			
			if(m_pMapObject.m_pStage.m_pStageTemplate.m_flagLastStage)
				m_flagIsBonus = true;
			
		}
		
		/// <summary>
		/// Builds the game over screen. Buttons enter m_arrBtnList as Retry, WorldMap, WorldMapBG,
		/// the order ClickProcess status 3 expects. It sets no stars and status 3.
		/// </summary>
		public void ShowEnd()
		{
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			if( m_UIBG == null )
					return;
			
			m_UIBG.OnLoadResource();
			
			// background shade;
			GameObject pShade = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShade, -5, 645, 3.0f, 970, 650 );
			GlobalData.ChangeTexture ( pShade, m_pTexUI[34], 0 );
			pShade.name = "Shade";
			
			// game over background;
			GameObject pBuildObject = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject, 220, 390, 2.00f, 512, 256 );
			pBuildObject.transform.parent = m_pResultObject.transform;
			GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[11], 0 );
		
			
			GameObject pBuildObject2 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject2, -34, 500, 2.00f, 1024, 128 );
			pBuildObject2.transform.parent = m_pResultObject.transform;
			
			GlobalData.ChangeTexture ( pBuildObject2, m_pTexBtn[10], 0 );

		

			//RookieRetryBtn;
			GameObject pBuildObject3 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ));
			SizeControl.initObj ( pBuildObject3, 349, 150, 2.00f, 256, 128 );
			pBuildObject3.name = "Retry";
			pBuildObject3.layer = 20;
			pBuildObject3.transform.parent = m_pResultObject.transform;
			GlobalData.ChangeTexture ( pBuildObject3, m_pTexBtn[2], 0 );
			m_arrBtnList.Add ( pBuildObject3 );
			
			//world
			GameObject pBuildObject4 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ));
			SizeControl.initObj ( pBuildObject4, 830, 638, 2.00f, 128, 128 );
			pBuildObject4.name = "WorldMap";
			pBuildObject4.layer = 20;
			pBuildObject4.transform.parent = m_pResultObject.transform;
		
			GlobalData.ChangeTexture ( pBuildObject4, m_pTexBtn[20], 0 );
			m_arrBtnList.Add ( pBuildObject4 );

			
			//worldWhite;
			GameObject pBuildObject5 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ));
			SizeControl.initObj ( pBuildObject5, 830, 638, 1.999f, 128, 128 );
			pBuildObject5.name = "WorldMapBG";
			pBuildObject5.layer = 20;
			pBuildObject5.transform.parent = m_pResultObject.transform;
		
			GlobalData.ChangeTexture ( pBuildObject5, m_pTexBtn[22], 0 );
			m_arrBtnList.Add ( pBuildObject5 );
			
			flagStageClear = true;
			m_ResultStar = 0;
			SetStatus(3);
			
			GlobalData.OnFXSoundPlay(1002, pBuildObject, 1.0f);
			GlobalData.g_flagBGMSound = false;
			
		}
		
		// result clear;
		public void ShowClear()
		{
			// Builds the clear screen. Buttons enter as Retry, Next, WorldMap, WorldMapBG for
			// ClickProcess status 2, and ShowNextUnit later adds End at index 4. Stars start above
			// the panel and StartMoveStar begins their fall.
			m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate ( 5 );
			if( m_UIBG == null )
					return;
			
			m_UIBG.OnLoadResource();
			
			// background shade;
			GameObject pShade = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pShade, -5, 645, 3.0f, 970, 650 );
			GlobalData.ChangeTexture ( pShade, m_pTexUI[34], 0 );
			pShade.name = "Shade";
			pShade.transform.parent = Camera.mainCamera.transform;
			
			// background;
			GameObject pInfomationBg = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pInfomationBg, 223, 627, 2, 512, 512 );
			pInfomationBg.transform.parent = m_pResultObject.transform;
			GlobalData.ChangeTexture ( pInfomationBg, m_pTexBtn[9], 0 );
			pInfomationBg.name = "ClearBG";
				
			// left shine ring;
			GameObject pLeftShine = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pLeftShine, 163, 277, 2.1f, 128, 128 );
			pLeftShine.transform.parent = pInfomationBg.transform;
			GlobalData.ChangeTexture ( pLeftShine, m_pTexBtn[7], 0 );
			
			// right shine ring;
			GameObject pRightShine = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pRightShine, 673, 277, 2.1f, 128, 128 );
			pRightShine.transform.parent = pInfomationBg.transform;
			GlobalData.ChangeTexture ( pRightShine, m_pTexBtn[8], 0 );
			
			// retry;
			GameObject pBuildObject2 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject2, 206, 150, 2.00f, 256, 128 );
			GlobalData.ChangeTexture ( pBuildObject2, m_pTexBtn[2], 0 );
			pBuildObject2.transform.parent = m_pResultObject.transform;
			pBuildObject2.name = "Retry";
			pBuildObject2.layer = 20;
			m_arrBtnList.Add ( pBuildObject2 );
			
			Vector3 vRetryPos = SizeControl.GetWorldPostion ( 206, 150, 2f, 256, 128 );
			AnimationEffect pRetryEffect = m_pPlayGameMain.OnAnimationEffect ( pBuildObject2, 2 );
			pRetryEffect.m_fSpeed = 0.5f;
			pRetryEffect.SetTargetPosition ( vRetryPos );
			
			// next;
			GameObject pBuildObject1 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject1, 496, 150, 2.00f, 256, 128 );
			GlobalData.ChangeTexture ( pBuildObject1, m_pTexBtn[0], 0 );
			pBuildObject1.transform.parent = m_pResultObject.transform;
			pBuildObject1.name = "Next";
			pBuildObject1.layer = 20;
			m_arrBtnList.Add ( pBuildObject1 );
			
			//world;
			GameObject pBuildObject3 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject3, 830, 638, 2.00f, 128, 128 );
			pBuildObject3.name = "WorldMap";
			pBuildObject3.layer = 20;
			pBuildObject3.transform.parent = m_pResultObject.transform;
			GlobalData.ChangeTexture ( pBuildObject3, m_pTexBtn[20], 0 );
			m_arrBtnList.Add ( pBuildObject3 );
			
			//worldWhite;
			GameObject pBuildObject4 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject4, 830, 638, 1.999f, 128, 128 );
			pBuildObject4.name = "WorldMapBG";
			pBuildObject4.layer = 20;
			pBuildObject4.transform.parent = m_pResultObject.transform;
			GlobalData.ChangeTexture ( pBuildObject4, m_pTexBtn[22], 0 );
			m_arrBtnList.Add ( pBuildObject4 );
			
			// moving next, retry btn;
			Vector3 vNextPos = SizeControl.GetWorldPostion ( 496, 150, 2f, 256, 128 );
			AnimationEffect pNextEffect = m_pPlayGameMain.OnAnimationEffect ( pBuildObject1, 2 );
			pNextEffect.m_fSpeed = 0.5f;
			pNextEffect.SetTargetPosition ( vNextPos );
			
			// star;
			m_pShowStar1 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pShowStar1, 341, 784, 1.00f, 128, 128 );
			m_pShowStar1.transform.Rotate ( 0, -12, 0 );
			m_pShowStar1.transform.parent = m_pResultObject.transform;
			m_pShowStar1.name = "Star1";
			GlobalData.ChangeTexture ( m_pShowStar1, m_pTexBtn[12], 0 );
			
			m_pShowStar2 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( m_pShowStar2, 434, 794, 1.00f, 128, 128 );
			m_pShowStar2.transform.parent = m_pResultObject.transform;
			m_pShowStar2.name = "Star2";
			m_pShowStar3 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			GlobalData.ChangeTexture ( m_pShowStar2, m_pTexBtn[12], 0 );
			SizeControl.initObj ( m_pShowStar3, 527, 784, 1.00f, 128, 128 );
			m_pShowStar3.transform.Rotate ( 0, 12, 0 );
			m_pShowStar3.transform.parent = m_pResultObject.transform;
			m_pShowStar3.name = "Star3";
			GlobalData.ChangeTexture ( m_pShowStar3, m_pTexBtn[12], 0 );
			
			m_pTransStar = new Transform[3];
			m_pTransStar[0] = m_pShowStar1.transform;
			m_pTransStar[1] = m_pShowStar2.transform;
			m_pTransStar[2] = m_pShowStar3.transform;
			
			StartMoveStar();
			
			m_ResultStar = m_pMapObject.m_pStage.m_wStar;
			
			SetStatus(2);
			
			GlobalData.OnFXSoundPlay(1001, pInfomationBg, 1.0f);
			GlobalData.g_flagBGMSound = false;
			
			// Gives the player the stage's monster and notice items.
			SingleTon.MyChar.AddNewItem ( m_pMapObject.m_pStage.m_pStageTemplate.m_MobRefID );
			SingleTon.MyChar.AddNewItem ( m_pMapObject.m_pStage.m_pStageTemplate.m_NoticeRefID );
			
			// sound effect for star show up;
			m_arrScrollNumber = new ArrayList ();
			
			m_pSoundTemplate = GlobalData.g_SoundTemplateMgr.GetSoundTemplate(990);
			m_pRSSound = new RSSound(Camera.mainCamera.gameObject, m_pSoundTemplate);
			m_pRSSound.m_bType = 1;
		}
		
		/// <summary>
		/// Starts the move star.
		/// </summary>
		public void StartMoveStar()
		{
			// Redraws the stored score and starts the star fall. The z change affects only later
			// ShowScore calls.
			ShowScore ( (int)m_nResultScore );
			
			flagStageClear = true;
			m_vScorePos.z += 1.90f;
		}
		
		/// <summary>
		/// Each star's time grows by 2 × delta and its progress is sqrt(2 × time) clamped to 1, so
		/// a star lands after 0.25 s; the next starts only when the previous has landed, up to
		/// m_ResultStar stars. Its size is 128 × (1 / progress), capped at 5 times, so each star
		/// falls from large to normal.
		/// </summary>
		public void OnMoveStar(float fdelta)
		{
			if( m_bStatus != 2 ) return;
			
			if ( flagTheEnd )
				return;
			
			if ( m_ResultStar > 0 )
				m_fMoveStar1 += fdelta * 2f;
			if( fMove1 == 1.0f && m_ResultStar > 1 )
				m_fMoveStar2 += fdelta * 2f;
			if( fMove2 == 1.0f && m_ResultStar > 2 )
				m_fMoveStar3 += fdelta * 2f;
	 
			fMove1 = Mathf.Clamp01 ( Mathf.Sqrt ( m_fMoveStar1 * 2 ) );
			fMove2 = Mathf.Clamp01 ( Mathf.Sqrt ( m_fMoveStar2 * 2 ) );
			fMove3 = Mathf.Clamp01 ( Mathf.Sqrt ( m_fMoveStar3 * 2 ) );
			
			float fBeginX = 500.0f;
			float fBeginY = 600.0f;
			
			// At progress 0 the division gives infinity, which the cap turns into 5.
			float fSizeFactor1 = 1.0f / fMove1;
			
			if ( fSizeFactor1 > 5 )
			{
				fSizeFactor1 = 5;
			}
			
			float fSizeFactor2 = 1.0f / fMove2;
			
			if ( fSizeFactor2 > 5 )
			{
				fSizeFactor2 = 5;
			}
			
			float fSizeFactor3 = 1.0f / fMove3;
			
			if ( fSizeFactor3 > 5 )
			{
				fSizeFactor3 = 5;
			}
			
			// Landing effects play while time is between 0.5 and 0.55, the first steps after a
			// star lands.
			if ( fMove1 == 1.0f && m_fMoveStar1 < 0.55f )
			{
				GlobalData.OnFXSoundPlay(991, Camera.mainCamera.gameObject, 0.6f);
				m_pMapObject.OnAddEffect(9, m_pShowStar1, 0);
			}
			
			if ( fMove2 == 1.0f && m_fMoveStar2 < 0.55f )
			{
				GlobalData.OnFXSoundPlay(991, Camera.mainCamera.gameObject, 0.6f);
				m_pMapObject.OnAddEffect(9, m_pShowStar2, 0);
			}
			
			if ( fMove3 == 1.0f && m_fMoveStar3 < 0.55f )
			{
				GlobalData.OnFXSoundPlay(991, Camera.mainCamera.gameObject, 0.6f);
				m_pMapObject.OnAddEffect(9, m_pShowStar3, 0);
			}
			
			if ( fMove1 > 0 )
			{
				// At progress 0.5, star 1 is at x 322 - 250 = 72 and y 403 + 300 = 703, drawn 256
				// pixels wide.
				SizeControl.initObj ( m_pTransStar[0], 322 - (fBeginX - fBeginX * fMove1 ), 403 + (fBeginY - fBeginY * fMove1), 1.95f, 128 * fSizeFactor1, 128 * fSizeFactor1 );
				m_pTransStar[0].Rotate ( 0, -12, 0 );
			}
			if ( fMove2 > 0 )
			{
				SizeControl.initObj ( m_pTransStar[1], 415 - (fBeginX - fBeginX * fMove2 )/ 16, 413 + (fBeginY - fBeginY * fMove2), 1.95f, 128 * fSizeFactor2, 128 * fSizeFactor2 );
			}
			if ( fMove3 > 0 )
			{
				SizeControl.initObj ( m_pTransStar[2], 508 + ( fBeginX - fBeginX * fMove3 ), 403 + (fBeginY - fBeginY * fMove3), 1.95f, 128 * fSizeFactor3, 128 * fSizeFactor3 );
				m_pTransStar[2].Rotate ( 0, 12, 0 );
			}
			
			// With no stars to show, the sequence ends at once.
			if ( m_ResultStar == 0 )
			{
				flagTheEnd = true;
			}
			if ( m_ResultStar == 1 && fMove1 == 1.0f )
			{
				flagTheEnd = true;
			}
			else if ( m_ResultStar == 2 && fMove2 == 1.0f )
			{
				flagTheEnd = true;
			}
			else if ( m_ResultStar == 3 && fMove3 == 1.0f )
			{
				flagTheEnd = true;
			}

			if ( flagTheEnd == true )
			{
				// A bonus stage flies the result container toward the resource icon for 2 s with
				// SetBonusScore as callback; otherwise the score scroll starts with a 0.5 s wait
				// and 0.5 s of scrolling.
				if(m_flagIsBonus)
				{
					AnimationEffect pEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect ( m_pResultObject, 8, 2.0f, true );
					
					if ( pEffect == null )
						return;
					
					pEffect.SetTargetPosition( m_pResource.transform.position);
					pEffect.m_pCallBackObject = this.gameObject;
					pEffect.m_szCallFunction = "SetBonusScore";
				}
				else
				{
					m_flagBonusTime = true;
					m_fCurTime = 0f;
					m_fScrollTime = 0.5f;
					m_fShowScoreTime = 0.5f;
				}
			}
		}
		
		private void OnBonusTextureLoad()
		{
			m_pTextureMgr = new TextureManager ( "UI/Scene/GameClearBonus" );
			
			m_pTexBonus = new Texture2D[5];
			
			m_pTexBonus[0] = m_pTextureMgr.GetTexture2D ( "ui_icon_clear_bonus.png" );
			m_pTexBonus[1] = m_pTextureMgr.GetTexture2D ( "ui_icon_clear_bonus_horn.png" );
			m_pTexBonus[2] = m_pTextureMgr.GetTexture2D ( "ui_icon_clear_bonus_plus.png" );
			m_pTexBonus[3] = m_pTextureMgr.GetTexture2D ( "ui_icon_clear_bonus_100.png" );
			m_pTexBonus[4] = m_pTextureMgr.GetTexture2D ( "ui_icon_clear_bonus_0.png" );
			
			m_pTextureMgr.UnloadUnusedAssets();
		}
		/// <summary>
		/// Shows the clear bonus banner and adds the bonus to the score and to the player's money,
		/// then saves: 1000 normally, 10000 when the current stage ID minus 1 is 60, which also
		/// gets one more 0 sprite. The scroll then starts 2 s in and runs for 1.5 s.
		/// </summary>
		private void SetBonusScore()
		{	
			m_flagIsBonus = false;
			OnBonusTextureLoad();
			
			m_pBonusContainer = new GameObject("BonusContainer");
			GlobalData.OnFXSoundPlay(992, m_pBonusContainer, 0.6f);
			
			GameObject pBonus = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonus, 220, 520, 1.9f, 512, 256);
			pBonus.transform.parent = m_pBonusContainer.transform;
			GlobalData.ChangeTexture(pBonus, m_pTexBonus[0], 0);
			pBonus.name = "BonusTitle";
			
			m_pMapObject.OnAddEffect(9, pBonus, 0 );
			
			GameObject pBonusboo1 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonusboo1, -25, 370, 1.9f, 256, 256);
			pBonusboo1.transform.parent = m_pBonusContainer.transform;
			Vector3 vScale = pBonusboo1.transform.localScale;
			vScale.x *= -1.0f;
			pBonusboo1.transform.localScale = vScale;
			GlobalData.ChangeTexture(pBonusboo1, m_pTexBonus[1], 0);
			pBonusboo1.name = "BonusBoo1";
			m_pMapObject.OnAddEffect(9, pBonusboo1, 0 );
			
			GameObject pBonusboo2 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonusboo2, 725, 370, 1.9f, 256, 256);
			pBonusboo2.transform.parent = m_pBonusContainer.transform;
			GlobalData.ChangeTexture(pBonusboo2, m_pTexBonus[1], 0);
			pBonusboo2.name = "BonusBoo2";
			m_pMapObject.OnAddEffect(9, pBonusboo2, 0 );
			
			Vector3 vScorePos = new Vector3 (415, 328, 1.8f ); 
			if ( SingleTon.MyChar.m_wCurStageID - 1 != 60 )
			{
				GameObject pBonusPlus = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pBonusPlus, vScorePos, 64, 64);
				pBonusPlus.transform.parent = m_pBonusContainer.transform;
				GlobalData.ChangeTexture(pBonusPlus, m_pTexBonus[2], 0);
				pBonusPlus.name = "BonusPlus";
				GameObject pBonus100 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pBonus100, vScorePos.x + 60, vScorePos.y, vScorePos.z, 128, 64);
				pBonus100.transform.parent = m_pBonusContainer.transform;
				GlobalData.ChangeTexture(pBonus100, m_pTexBonus[3], 0);
				pBonus100.name = "Bonus100";
			}
			else
			{
				GameObject pBonusPlus = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pBonusPlus, vScorePos.x - 42, vScorePos.y, vScorePos.z, 64, 64);
				pBonusPlus.transform.parent = m_pBonusContainer.transform;
				GlobalData.ChangeTexture(pBonusPlus, m_pTexBonus[2], 0);
				pBonusPlus.name = "BonusPlus";
				GameObject pBonus100 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pBonus100, vScorePos.x + 17, vScorePos.y, vScorePos.z, 128, 64);
				pBonus100.transform.parent = m_pBonusContainer.transform;
				GlobalData.ChangeTexture(pBonus100, m_pTexBonus[3], 0);
				pBonus100.name = "Bonus100";
				GameObject pBonus0 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pBonus0, vScorePos.x + 127, vScorePos.y, vScorePos.z, 64, 64);
				pBonus0.transform.parent = m_pBonusContainer.transform;
				GlobalData.ChangeTexture(pBonus0, m_pTexBonus[4], 0);
				pBonus0.name = "Bonus00";
			}
			GameObject pBonus0s = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonus0s, vScorePos.x + 170, vScorePos.y, vScorePos.z, 64, 64);
			pBonus0s.transform.parent = m_pBonusContainer.transform;
			GlobalData.ChangeTexture(pBonus0s, m_pTexBonus[4], 0);
			pBonus0s.name = "Bonus0";
			
			// Decoration stars get random offsets of 0 to 99 pixels on each axis.
			int xPos = UnityEngine.Random.Range (0, 100);
			int yPos = UnityEngine.Random.Range (0, 100);
			GameObject pBonusStar1 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonusStar1, 20 + xPos, 540 + yPos, 1.8f, 128, 128);
			pBonusStar1.transform.parent = m_pBonusContainer.transform;
			pBonusStar1.transform.localScale *= 0.8f;
			pBonusStar1.transform.Rotate(0, 15, 0);
			GlobalData.ChangeTexture(pBonusStar1, m_pTexBtn[12], 0);
			pBonusStar1.name = "BonusStar1";
			
			m_pMapObject.OnAddEffect(9, pBonusStar1, 0 );

			xPos = UnityEngine.Random.Range (0, 100);
			yPos = UnityEngine.Random.Range (0, 100);
			GameObject pBonusStar2= (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonusStar2, 0 + xPos, 420 + yPos, 1.8f, 128, 128);
			pBonusStar2.transform.parent = m_pBonusContainer.transform;
			pBonusStar2.transform.localScale *= 0.9f;
			pBonusStar2.transform.Rotate(0, 37, 0);
			GlobalData.ChangeTexture(pBonusStar2, m_pTexBtn[12], 0);
			pBonusStar2.name = "BonusStar2";
			
			m_pMapObject.OnAddEffect(9, pBonusStar2, 0 );

			xPos = UnityEngine.Random.Range (0, 100);
			yPos = UnityEngine.Random.Range (0, 100);
			GameObject pBonusStar3 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonusStar3, 700 + xPos, 540 + yPos, 1.8f, 128, 128);
			pBonusStar3.transform.parent = m_pBonusContainer.transform;
			pBonusStar3.transform.localScale *= 0.8f;
			pBonusStar3.transform.Rotate(0, 52, 0);
			GlobalData.ChangeTexture(pBonusStar3, m_pTexBtn[12], 0);
			pBonusStar3.name = "BonusStar3";
			
			m_pMapObject.OnAddEffect(9, pBonusStar3, 0 );
			
			xPos = UnityEngine.Random.Range (0, 100);
			yPos = UnityEngine.Random.Range (0, 100);
			GameObject pBonusStar4 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pBonusStar4, 740 + xPos, 420 + yPos, 1.8f, 128, 128);
			pBonusStar4.transform.parent = m_pBonusContainer.transform;
			pBonusStar4.transform.localScale *= 0.9f;
			pBonusStar4.transform.Rotate(0, 79, 0);
			GlobalData.ChangeTexture(pBonusStar4, m_pTexBtn[12], 0);
			pBonusStar4.name = "BonusStar4";
			
			m_pMapObject.OnAddEffect(9, pBonusStar4, 0 );
			

			m_flagBonusTime = true;
			m_fCurTime = 0f;
			m_fScrollTime = 2f;	//wait for change signal;
			m_fShowScoreTime = 1.5f; //scroll for number change animation;
			
			// The scroll range matches the size of the bonus, four digits or five.
			if ( SingleTon.MyChar.m_wCurStageID - 1 != 60 )
			{
				m_nResultScore += 1000;
				m_nMinimum = 1000;
				m_nMaximum = 10000;
				
				SingleTon.MyChar.OnChangeMoney( 1000, true );
				SingleTon.MyChar.OnSaveStageMgr();
			}
			else
			{
				m_nResultScore += 10000;
				m_nMinimum = 10000;
				m_nMaximum = 100000;
				
				SingleTon.MyChar.OnChangeMoney( 10000, true ); 
				SingleTon.MyChar.OnSaveStageMgr();
			}
			
			
		}
		
		/// <summary>
		/// Adds another Next button to the result, appended to m_arrBtnList.
		/// </summary>
		private void ShowBonusEffect()
		{
			GameObject pBuildObject1 = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
			SizeControl.initObj ( pBuildObject1, 496, 150, 2.00f, 256, 128 );
			GlobalData.ChangeTexture ( pBuildObject1, m_pTexBtn[0], 0 );
			pBuildObject1.transform.parent = m_pResultObject.transform;
			pBuildObject1.name = "Next";
			pBuildObject1.layer = 20;
			m_arrBtnList.Add ( pBuildObject1 );
		}
		
		// for remove ScoreScrollObject;
		public void ScrollNumber( int nScrollTime )
		{
			// Counts calls and acts when the count passes nScrollTime, so it acts every
			// nScrollTime + 1 calls. The first time it gathers the score digit objects and moves
			// them 1.5 along z; later times it shows a random number in [m_nMinimum, m_nMaximum)
			// on them.
			m_nScrollTime = m_nScrollTime + 1;
			
			if(nScrollTime < m_nScrollTime )
			{
				int nRandom = UnityEngine.Random.Range ( m_nMinimum, m_nMaximum );
				
				if ( m_arrScrollNumber.Count == 0 )
				{
					for ( int i = 0; i < m_pResultScore.transform.childCount; i++ )
					{
						GameObject pNumberObj = m_pResultScore.transform.GetChild ( i ).gameObject;
						if ( pNumberObj != null )
						{
							Vector3 vPos = pNumberObj.transform.position;
							vPos.z += 1.50f;
							pNumberObj.transform.position = vPos;
							m_arrScrollNumber.Add ( pNumberObj );
						}
					}
				}
				else
				{
					GlobalData.ChangeNumber(nRandom,m_arrScrollNumber);
				}
				m_nScrollTime = 0;
			}
		}
		/// <summary>
		/// Leaves the result. After the stage whose ID minus 1 is 60 it goes to the epilogue. After
		/// a map's last stage it marks that map's scene as seen and shows the map's synopsis image
		/// and sound for 6 s, then calls GoWorldMap. Otherwise it goes to the inventory. Sound
		/// options are reloaded first, and the direct scene loads restore the saved BGM flag.
		/// </summary>
		public void ShowNewChapter()
		{
			GlobalData.OnLoadLocalSoundOption();
			GlobalData.g_flagPlayEnd = false;
			DestroyImmediate ( m_pResultObject );
			if ( SingleTon.MyChar.m_wCurStageID - 1 == 60 )
			{
				GlobalData.g_flagGUIEnabled = true;
				GlobalData.g_flagBGMSound = m_flagBGMSound;
				Application.LoadLevel ("Epilogue");
				
				CleanScene();
			}
			else
			{
				ushort wMapIndex = SingleTon.MyChar.m_wCurMapID;
				if(m_pPlayGameMain.m_pMapObject.m_pStage.m_pStageTemplate.m_flagLastStage)
				{	
					SingleTon.MyChar.m_flagScene[wMapIndex - 1] = true;
					SingleTon.MyChar.OnSaveScene();
					GlobalData.g_BGMSoundMgr.AllStop();
					GlobalData.g_flagBGMSound = false;
					
					GameObject pMapBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
					SizeControl.initObj(pMapBG, 0, 640, 0.5f, 960, 640);
					Texture texMapImg;
					// The path includes the map index, so map 3 loads UI/03_synopsis/03_960.
					string szStr = "UI/03_synopsis/0" + wMapIndex.ToString() + "_960";
					texMapImg = (Texture)Resources.Load(szStr);
					GlobalData.ChangeTexture ( pMapBG, texMapImg, 0 );
					switch( wMapIndex )
					{
					case 2:
						GlobalData.OnFXSoundPlay ( 401, pMapBG, 1.0f );
						break;
					case 3:
						GlobalData.OnFXSoundPlay ( 402, pMapBG, 0.9f );
						break;
					case 4:
						GlobalData.OnFXSoundPlay ( 403, pMapBG, 1.0f );
						break;
					case 5:
						GlobalData.OnFXSoundPlay ( 404, pMapBG, 1.0f );
						break;
					case 6:
						GlobalData.OnFXSoundPlay ( 405, pMapBG, 1.0f );
						break;
					}
					AnimationEffect pWMapMoveEffect = m_pPlayGameMain.OnAnimationEffect ( pMapBG, 8 );
					pWMapMoveEffect.m_fLifeTime = 6.0f;
					pWMapMoveEffect.m_pCallBackObject = this.gameObject;
					pWMapMoveEffect.m_szCallFunction = "GoWorldMap";
				}
				else
				{
					GlobalData.g_flagGUIEnabled = true;
					GlobalData.g_flagBGMSound = m_flagBGMSound;
					Application.LoadLevel ("Inventory");
					
					CleanScene();
				}
			}
		}
		
		/// <summary>
		/// Shows the next unit.
		/// </summary>
		public void ShowNextUnit()
		{
			// Shows the unit unlocked by this stage (its notice ref ID), or goes on to
			// ShowNewChapter when there is none. Status 4 makes ClickProcess watch the End and
			// shop buttons.
			ushort wRefID = m_pMapObject.m_pStage.m_pStageTemplate.m_NoticeRefID;
			if( m_pBonusContainer != null)
				DestroyImmediate(m_pBonusContainer);
			if(wRefID == 0)
				ShowNewChapter();
				
			// new object info load;	
			if(wRefID > 0)
			{
				GlobalData.OnFXSoundPlay(1017, m_pPlayGameMain.gameObject, 0.6f);
				SetStatus(4);
				if(m_pResultObject != null)
					Destroy(m_pResultObject);
				m_pResultObject = new GameObject("NextUnit");

				ItemTemplate pItemTemplate = GlobalData.GetItemTemplate(wRefID);
				Item pItem = new Item(pItemTemplate);
				
				bool flagIsWorkerObject = false;
				bool flagIsBoss = false;
				float fPosY = 435.0f;
				float fScale = 256.0f;
				
				// Boss test: a ref ID above 1200 with (ID - 1200) % 3 == 2, such as 1205 or 1208.
				// Bosses use a taller name plate at y 520.
				if ( wRefID > 1200 && ( wRefID - 1200 ) % 3 == 2 )
				{
					flagIsBoss = true;
					fPosY = 520.0f;
					fScale = 372.0f;
				}
				
				if(pItemTemplate != null)
				{
					// For beanIcon;
					if(wRefID > 1059 && wRefID < 1065)
					{
						// Item ref IDs 1060 to 1064 show an icon in a slot frame instead of a
						// model.
						pItemTemplate.OnIconLoad(null);
						Texture texTemp = pItemTemplate.m_IconTexture;
						
						GameObject pResultImage = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
						SizeControl.initObj( pResultImage, 220, 385, 0.6f, 128, 128 );
						pResultImage.transform.parent = m_pResultObject.transform;
						GlobalData.ChangeTexture ( pResultImage, texTemp, 0 );
						pResultImage.name = "NextItem";
						
						GameObject pSlotPrefab = (GameObject)Resources.Load ( "Item/Prefab/ui_slot_nor" );
						GameObject ResultSlot = (GameObject)Instantiate ( pSlotPrefab );
						SizeControl.initObj( ResultSlot, 220, 385, 0.61f, 128, 128 );
						ResultSlot.transform.parent = m_pResultObject.transform;
						ResultSlot.name = "NextSlot";
						
						flagIsWorkerObject = true;
					}
					// For boss;
					else if ( flagIsBoss )
					{
						flagIsWorkerObject = OnDisplayObject(pItem, 1);
					}
					else
					{
						flagIsWorkerObject = OnDisplayObject(pItem, 0);
					}
				}
				GameObject pName = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(pName, -25, fPosY, 0.8f, 1024, fScale);
				pName.transform.parent = m_pResultObject.transform;
				GlobalData.ChangeTexture(pName, m_pTexBtn[18], 0);
				GlobalData.OnFXSoundPlay(1017, pName, 0.6f);
				
				// put King's title here;
				if ( flagIsBoss )
				{
					GameObject pTempBossResource = (GameObject)Resources.Load ( "UI/08_GameClear/Prefab/BossAttack" );
					GameObject pBossName = (GameObject)Instantiate ( pTempBossResource );
					SizeControl.initObj ( pBossName, 20, 640, 0.7f, 512, 512 );
					pBossName.transform.parent = m_pResultObject.transform;
					pBossName.name = "KingAppear";
				}
				
				// flagIsWorkerObject is true when an icon or a model was shown; when neither was,
				// the shop promotion panel is shown instead.
				if( !flagIsWorkerObject )
				{
					//information popup;
					Vector3 vNameTxtPos = new Vector3(550, 430, 0.7f);
					Vector3 vInfoTxtPos = new Vector3(600, 300, 0.7f);
					GameObject pObjectInfo = new GameObject("Info");
					
					// slot prefab;
					GameObject pSlotBgPrefab = (GameObject)Resources.Load ( "Item/Prefab/ui_slot_nor" );
					
					// bonusBean for Shopping;
					OnBeanItemTextureLoad();
					
					GameObject beanInfo = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
					SizeControl.initObj(beanInfo, 550, 315, 0.6f, 64, 64 );
					beanInfo.transform.parent = m_pResultObject.transform;
					GlobalData.ChangeTexture(beanInfo, m_pTexBeanItem[3], 0);
					m_flagShop = true;
					
					// Which promotion panel shows depends on the current stage ID matching one of
					// GameConfig's promotion stages, and g_bShop records which one.
					if ( SingleTon.MyChar.m_wCurStageID == GameConfig.GetDoubleRewardPromotionStageID() )
					{
						GlobalData.ChangeTexture(beanInfo, GlobalData.g_TexNone, 0);
						GameObject pBeanObj = (GameObject)Instantiate ( pSlotBgPrefab );
						SizeControl.initObj ( pBeanObj, 160, 370, 0.6f, 128, 128 );
						pBeanObj.transform.localScale *= 1.3f;
						pBeanObj.transform.parent = m_pResultObject.transform;
						GlobalData.ChangeTexture ( pBeanObj, m_pTexBeanItem[4], 0 );
						
						vNameTxtPos.x -= 25;
						vNameTxtPos.y -= 15;
						if ( GameConfig.GetLanguage() == CLANGUAGE.CL_EN )
						{
							GlobalData.ShowText("Boars Bonus Double", vNameTxtPos, pName, 0);
							
							string szText = "This makes the boars bonus double.";
							szText = GlobalData.FormatString(szText, 20);
							vInfoTxtPos.y += 57;
							vInfoTxtPos.x -= 70;
							GlobalData.ShowText(szText, vInfoTxtPos, pObjectInfo, 0);
						}
						else if ( GameConfig.GetLanguage() == CLANGUAGE.CL_KO )
						{
							GameObject pTextMeshName = GlobalData.InitGUIText ( "멧돼지리워드X2", 35, 0 );
							vNameTxtPos.y += 5;
							vNameTxtPos.x += 5;
							Vector3 vTextMeshPos = GlobalData.GUITextPos ( vNameTxtPos );
							pTextMeshName.transform.position = vTextMeshPos;
							pTextMeshName.transform.parent = m_pResultObject.transform;
							
							GameObject pTextMesh = GlobalData.InitGUIText ( "멧돼지 리워드가 2배로 늘어납니다.", 30, 18 );
							vInfoTxtPos.y += 55;
							vInfoTxtPos.x -= 60;
							pTextMesh.transform.position = GlobalData.GUITextPos ( vInfoTxtPos );
							pTextMesh.transform.parent = m_pResultObject.transform;
						}
						GlobalData.g_bShop = 2;
					}
					if ( SingleTon.MyChar.m_wCurStageID == GameConfig.GetEggBombPromotionStageID() )
					{
						GameObject pEggPopperCharprefab = (GameObject)Resources.Load ( "UI/08_GameClear/Prefab/EggPopper" );
						GameObject pEggPopper = (GameObject)Instantiate ( pEggPopperCharprefab );
						SizeControl.initObj ( pEggPopper, 53, 610, 0.6f, 512,512 );
						pEggPopper.transform.parent = m_pResultObject.transform;
						GameObject pEggBomb = (GameObject)Instantiate ( pSlotBgPrefab );
						SizeControl.initObj ( pEggBomb, 590, 410, 0.6f, 128, 128 );
						pEggBomb.transform.parent = m_pResultObject.transform;
						GlobalData.AddTexture ( pEggBomb, m_pTexBeanItem[1], 0 );
						GlobalData.ShowText("EGG-BOMB", vNameTxtPos, pName, 0);
						GlobalData.ShowText("150,000", vInfoTxtPos, pObjectInfo, 0);
						GlobalData.g_bShop = 5;
					}
					else if ( SingleTon.MyChar.m_wCurStageID == GameConfig.GetClamTrapPromotionStageID() )
					{
						GameObject pClamTrapCharprefab = (GameObject)Resources.Load ( "UI/08_GameClear/Prefab/ClamTrap" );
						GameObject pClamTrap = (GameObject)Instantiate ( pClamTrapCharprefab );
						SizeControl.initObj ( pClamTrap, 53, 610, 0.6f, 512,512 );
						pClamTrap.transform.parent = m_pResultObject.transform;
						GameObject pClam = (GameObject)Instantiate ( pSlotBgPrefab );
						SizeControl.initObj ( pClam, 590, 410, 0.6f, 128, 128 );
						pClam.transform.parent = m_pResultObject.transform;
						GlobalData.AddTexture ( pClam, m_pTexBeanItem[0], 0 );
						GlobalData.ShowText("CLAM-TRAP", vNameTxtPos, pName, 0);
						GlobalData.ShowText("90,000", vInfoTxtPos, pObjectInfo, 0);
						GlobalData.g_bShop = 4;
					}
					else if ( SingleTon.MyChar.m_wCurStageID == GameConfig.GetSkyCannivalPromotionStageID() )
					{
						GameObject pSkyCannibalCharprefab = (GameObject)Resources.Load ( "UI/08_GameClear/Prefab/SkyCannibal" );
						GameObject pSkyCannibalCharacter = (GameObject)Instantiate ( pSkyCannibalCharprefab );
						SizeControl.initObj ( pSkyCannibalCharacter, 53, 610, 0.6f, 512,512 );
						pSkyCannibalCharacter.transform.parent = m_pResultObject.transform;
						GameObject pSkyCannibal = (GameObject)Instantiate ( pSlotBgPrefab );
						SizeControl.initObj ( pSkyCannibal, 590, 410, 0.6f, 128, 128 );
						pSkyCannibal.transform.parent = m_pResultObject.transform;
						GlobalData.AddTexture ( pSkyCannibal, m_pTexBeanItem[2], 0 );
						GlobalData.ShowText("SKY-CANNIBAL", vNameTxtPos, pName, 0);
						GlobalData.ShowText("50,000", vInfoTxtPos, pObjectInfo, 0);
						GlobalData.g_bShop = 3;
					}
					
					// for go shop Button;
					GameObject pGoBtn = (GameObject)Instantiate ( m_UIBG.GetGameObject ( 0 ) );
					SizeControl.initObj ( pGoBtn, 530, 260, 0.7f, 256, 64 );
					pGoBtn.transform.parent = m_pResultObject.transform;
					GlobalData.ChangeTexture ( pGoBtn, m_pTexBtn[16], 0 );
					pGoBtn.name = "GoShop";
				}
				else
				{
					ushort wObjectID = pItem.m_pItemTemplate.GetRefObjectID();
					ObjectTemplate pObjectTemplate = GlobalData.GetObjectTemplate( wObjectID );
					
					string szText = string.Empty;
					
					if(flagIsWorkerObject && pObjectTemplate != null && !flagIsBoss)
					{
						if( GameConfig.GetLanguage() == CLANGUAGE.CL_EN)
						{
							szText = pObjectTemplate.m_szDescription[0];
							szText = GlobalData.FormatString(szText, 27);
							Vector3 vPosObj = new Vector3( 430, 400, 0.7f);
							GlobalData.ShowText(szText, vPosObj, pName, 0);
						}
						else if( GameConfig.GetLanguage() == CLANGUAGE.CL_KO)
						{
							szText = pObjectTemplate.m_szDescription[1];
							Vector3 vPosObj = new Vector3( 430, 400, 0.7f);
							GameObject pTextMesh = GlobalData.InitGUIText ( szText, 30, 22 );
							pTextMesh.transform.position = GlobalData.GUITextPos ( vPosObj );
							pTextMesh.transform.parent = pName.transform;
						}
					}
				}
				
				//goBtn;
				GameObject pGoBtn1 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				// End is added after the result buttons, at index 4 after ShowClear's four, which
				// ClickProcess status 4 reads.
				SizeControl.initObj(pGoBtn1, 220, 150, 0.7f, 512, 128);
				GlobalData.ChangeTexture(pGoBtn1, m_pTexBtn[4], 0);
				pGoBtn1.transform.parent = m_pResultObject.transform;
				pGoBtn1.name = "End";
				pGoBtn1.layer = 20;	
				m_arrBtnList.Add ( pGoBtn1 );
			}
		}
		
		// new on Display style for item;
		public bool OnDisplayObject(Item pItem, byte bType = 0)
		{
			// Places the unit left of centre, or right of it for bosses, adjusts the spot for the
			// object, follows the camera x and loads it at z -9.4. Returns whether an object was
			// made.
			Vector3 vPos;
			if ( bType == 0 )
			{
				vPos = new Vector3 ( -6.3f, -0.5f, 0.0f );
			}
			else
			{
				vPos = new Vector3 ( 6.3f, -0.5f, 0.0f ); // for boss;
			}
			vPos = GlobalData.FixObjectPosition ( pItem.GetRefObjectID(), vPos );
			
			vPos.x += Camera.mainCamera.transform.position.x;
			vPos.z = -9.4f;
			ushort wObjectID = pItem.m_pItemTemplate.m_wRefObjectID;
			m_BaseObject = LoadObjectData( wObjectID, vPos);
			
			if(m_BaseObject == null)
				return false;

			return true;
		}
		
		// load instant object for result;
		public BaseObject LoadObjectData( ushort wRefID, Vector3 vPos)
		{
			// Creates a display-only copy of an object for the result screen, standing and
			// playing, parented to the result container; defences are set unable to attack. An
			// unknown template, a failed creation or another object type returns null.
			ObjectTemplate pObjectTemplate = GlobalData.GetObjectTemplate ( wRefID );
			
			if ( pObjectTemplate == null )
			{
				return null;
			}
			
			pObjectTemplate.OnStandLoad ( string.Empty );
			
			GameObject pObject = pObjectTemplate.CreateGameObject ( pObjectTemplate.m_szName, vPos);
			
			if(pObject == null)
				return null;
			
			switch( pObjectTemplate.m_bObjectType )
			{
			case (byte)ObjectTemplate.OBJECTTYPE.CHARACTER:
				Character pCharacter = new Character ( pObject, (CharacterTemplate)pObjectTemplate, false );
				CharacterObject pCharacterObject = pObject.AddComponent<CharacterObject>();
				pCharacterObject.m_pCharacter = pCharacter;
				
				pCharacter.OnStand(1);
				pCharacter.SetPlay(true);

				pObject.transform.parent = m_pResultObject.transform;
				return pCharacter;

			case (byte)ObjectTemplate.OBJECTTYPE.DEFENCE:
				Defence pDefence = new Defence ( pObject, (DefenceTemplate)pObjectTemplate, false );
				DefenceObject pDefenceObject = pObject.AddComponent<DefenceObject>();
				pDefenceObject.m_pDefence = pDefence;
				
				pDefence.OnStand(1);
				pDefence.SetPlay(true);
				
				pDefence.m_flagCannotAttack = true;	// cannot attack;
				pObject.transform.parent = m_pResultObject.transform;
				return pDefence;
			case (byte)ObjectTemplate.OBJECTTYPE.MONSTER:
				// Monsters come in threes from ref ID 100: (ID - 100) % 3 gives 0 plain, 1 rare, 2
				// king. Example 107: rank 1 shows the rare label, and the name index is 7 / 3 + 2
				// = 4.
				Vector3 vInfoPos = new Vector3 ( 160, 230, 0.65f );
				if ( ( wRefID - 100 ) % 3 != 2 )
				{
					GameObject pResultImage = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
					SizeControl.initObj( pResultImage, 120, 500, 0.65f, 128, 128 );
					GlobalData.ChangeTexture ( pResultImage, m_pTexBtn[19], 0 );
					pResultImage.transform.parent = m_pResultObject.transform;
				}
				else
				{
					vInfoPos.x = 560;
				}
				
				// for boss only;
				if ( ( wRefID - 100 ) % 3 == 2 )
				{
					if ( wRefID == 120 )
					{
						vInfoPos.x -= 100;
					}
					GameObject pResultImage = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
					SizeControl.initObj( pResultImage, vInfoPos, 128, 32 );
					GlobalData.ChangeTexture ( pResultImage, m_pTexMobName[0], 0 );
					pResultImage.transform.parent = m_pResultObject.transform;
					
					GlobalData.OnFXSoundPlay ( 131, pResultImage, 0.6f );
				}
				else if ( ( wRefID - 100 ) % 3 == 1 )
				{
					GameObject pResultImage = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
					SizeControl.initObj( pResultImage, vInfoPos, 128, 32 );
					GlobalData.ChangeTexture ( pResultImage, m_pTexMobName[1], 0 );
					pResultImage.transform.parent = m_pResultObject.transform;
				}
				else
				{
					vInfoPos.x -= 50;
				}
				
				// Ref IDs 100 to 120 give name indices 2 to 8, within the nine loaded names.
				int i = ( wRefID - 100 ) / 3;
				GameObject pResultName = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj( pResultName, vInfoPos.x + 100, vInfoPos.y, vInfoPos.z, 128, 32 );
				GlobalData.ChangeTexture ( pResultName, m_pTexMobName[i+2], 0 );
				pResultName.transform.parent = m_pResultObject.transform;
				
				Monster pMonster = new Monster ( pObject, (MobTemplate)pObjectTemplate, false );
				MonsterObject pMonsterObject = pObject.AddComponent<MonsterObject>();
				pMonsterObject.m_pMonster = pMonster;
				
				pMonster.OnStand(1);
				pMonster.SetPlay(true);
				
				// for mushroom boss - child remove;
				if ( wRefID == 120 )
				{
					// Ref ID 120 loses its child objects and moves to a fixed point.
					for ( int j = 0; j < pObject.transform.childCount; ++j )
					{
						GameObject pObj = pObject.transform.GetChild(j).gameObject;
						Destroy(pObj);
					}
					Vector3 vNewPos = SizeControl.WorldPoint ( 700, 360, 0.6f );
					pObject.transform.position = vNewPos;
				}
				
				pObject.transform.parent = m_pResultObject.transform;
				return pMonster;
			}
			return null;
		}
		//Process events;
		private void TouchProcess(byte bStatus)
		{
			// Each touch-down records its position; with no slot selected it clicks at once and
			// stops. A release within 15 pixels of the start clicks at the start position, so with
			// a slot selected a tap acts on release and a drag does nothing. ClickProcess drops
			// the second click when both fire at the same spot.
			if ( bStatus == 5 )
				return;
			
			if ( Input.touchCount == 0 )
			{ 
				return; 
			}
			
			if ( Input.touchCount > 0 )
			{
				for ( int i = 0; i < Input.touchCount; i++ )
				{
					
					Touch mytouch = Input.GetTouch(i);
					if(mytouch.phase == TouchPhase.Began)
					{
						m_vStartPos = mytouch.position;
						
						if ( m_pSelectSlot == null )
						{
							ClickProcess ( bStatus, m_vStartPos );
							return;
						}
					}
					
					if ( mytouch.phase == TouchPhase.Ended || mytouch.phase == TouchPhase.Canceled )
					{
					 	if(Mathf.Abs(m_vStartPos.x - mytouch.position.x) < 15.0f)
						{
							if(Mathf.Abs(m_vStartPos.y - mytouch.position.y) < 15.0f)
							{
							ClickProcess ( bStatus, m_vStartPos );
							}
						}
					}
				}
			}
			
			// Touch input also resets the mouse delay.
			m_fDelayAction = 0.0f;
		}
		
		public byte GetUIStatus()
		{
			return m_bStatus;
		}
		
		/// <summary>
		/// Fires on every frame the left button is held. ClickProcess ignores repeats at the same
		/// position, and the delay reset here makes Update wait before the next mouse click.
		/// </summary>
		private void MouseProcess(byte bStatus)
		{
			if ( bStatus == 5 )
				return;
			
			if(Input.GetKey(KeyCode.Mouse0)) // left click;
			{
				m_fDelayAction = 0f;//delayAction;
				
				Vector3 vPosMouse = Input.mousePosition;
				ClickProcess(bStatus, vPosMouse);
				
			}
			else
			{
				return;
			}
		}
		
		/// <summary>
		/// Routes a click by status. A click at exactly the last position is ignored, which turns a
		/// held button or a tap's down and up into one click. While the quit popup exists it takes
		/// all input.
		/// </summary>
		private void ClickProcess( byte bStatus, Vector3 vPosMouse)
		{
			if ( m_vMousePos.x == vPosMouse.x && m_vMousePos.y == vPosMouse.y )
			{
				return;
			}
			m_vMousePos = vPosMouse;
			Vector2 vPos = new Vector2(vPosMouse.x, vPosMouse.y);
			
			if ( m_pEscapePopup != null )	// excape popup;
			{
				// The first popup button quits the application; the second closes the popup and
				// resumes time unless the pause menu is open.
				if(GlobalData.g_RectPopupBtn[0].Contains( vPosMouse ))
				{
					Application.Quit();
				}
				else if(GlobalData.g_RectPopupBtn[1].Contains( vPosMouse ))
				{
					if(m_pEscapePopup != null)
					{
						Destroy ( m_pEscapePopup );
						m_flagQuitPopup = false;
						if( m_bStatus != 1 ) AllPause();
					}
				}
				
				return;
			}
			
			
				
			
			switch( bStatus )
			{
			case 0: //Play
				if ( m_flagTimeOver )
					return;
				
				
				// Slot column first, then the top bar, then the map.
				SlotItem pSlotItem = m_pSlotItemMgr.OnSelectSlotItem(vPos); // select slot item;
				
				if( pSlotItem != null)
					OnSelectSlot(pSlotItem);
				else
				{
					if ( m_RectTopUI.Contains(vPos) )
					{
						SelectTopUI(vPos);
					}
					else
						GetPickWorldPosition( vPos );
				}
				break;
			case 1: // popup
				
				PopupControl(vPosMouse);
				break;
			case 2: // all finish; // event object check;
				// Result buttons respond only after the stars have landed, any bonus has been
				// applied and the score scroll has finished.
				if ( !flagTheEnd )
					return;
				if ( m_flagIsBonus )
					return;
				
				if ( !m_flagBtnOn )
					return;
				
				GameObject pBuildObject; //for btn Change;
				
				// to retry;
				if( m_RectClear[0].Contains(vPos))	//button2 retry
				{
					pBuildObject = (GameObject)m_arrBtnList[0];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[3], 0 );
					// Each press retextures the button and then acts in the callback after the
					// press sound.
					OnClick ( 1, m_pResource, "GoRetry", 0.8f );
				}
				
				// to go next unit;
				if(m_RectClear[1].Contains(vPos))	//button2 next
				{
					pBuildObject = (GameObject)m_arrBtnList[1];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[1], 0 );
					OnClick ( 1, Camera.mainCamera.gameObject, "GoNextUnit", 0.8f );
				}
				
				// to go worldmap;
				if(m_RectClear[4].Contains(vPos))
				{
					GlobalData.g_flagPlayEnd = false;
					pBuildObject = (GameObject)m_arrBtnList[2];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[21], 0 );
					pBuildObject = (GameObject)m_arrBtnList[3];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[23], 0 );
					
					OnClick ( 1, Camera.main.gameObject, "GoWorldMap", 0.8f );
				}
				break;
			case 3: //all fail
				// Game over retry goes back to the inventory scene.
				if(m_RectClear[3].Contains(vPos))	//button2 retry;
				{
					GlobalData.g_flagPlayEnd = false;
					pBuildObject = (GameObject)m_arrBtnList[0];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[3], 0 );
					OnClick ( 1, Camera.main.gameObject, "GoInventory", 0.8f );
				}
				if(m_RectClear[4].Contains(vPos))	//button worldMap;
				{
					GlobalData.g_flagPlayEnd = false;
					pBuildObject = (GameObject)m_arrBtnList[1];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[21], 0 );
					pBuildObject = (GameObject)m_arrBtnList[2];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[23], 0 );
					
					OnClick ( 1, Camera.main.gameObject, "GoWorldMap", 0.8f );
				}
				break;
			case 4: //show next unit;;
				if(m_RectClear[2].Contains(vPos))	//button next;
				{
					pBuildObject = (GameObject)m_arrBtnList[4];
					GlobalData.ChangeTexture ( pBuildObject, m_pTexBtn[5], 0 );
					OnClick ( 1, Camera.mainCamera.gameObject, "GoNewChapter", 0.8f );
				}
				if(m_RectClear[5].Contains(vPos))
				{
					// The shop button works only when a promotion panel was shown.
					if( !m_flagShop )
						return;
					
					OnClick ( 1, Camera.mainCamera.gameObject, "GoShop", 0.8f );
				}
				break;
			}
			
		}
		
		/// <summary>
		/// Restores the GUI and BGM flags, calls OnBeforeStage on the player, loads the inventory
		/// scene and frees this scene.
		/// </summary>
		private void GoRetry()
		{
			GlobalData.g_flagPlayEnd = false;
			GlobalData.g_flagGUIEnabled = true;
			GlobalData.OnFXSoundPlay(1, m_pPlayGameMain.gameObject, 0.6f);
			SingleTon.MyChar.OnBeforeStage();
			GlobalData.g_flagBGMSound = m_flagBGMSound;
			Application.LoadLevel("Inventory");
			
			CleanScene();
		}
		
		private void GoNextUnit()
		{
			// Callback target named in ClickProcess for the Next button.
			ShowNextUnit();
		}
		
		private void GoShop()
		{
			// The Go methods share one pattern: set the GUI flag for OnGUI, restore the saved BGM
			// flag, load the scene, then CleanScene.
			GlobalData.g_flagGUIEnabled = true;
			GlobalData.OnFXSoundPlay(1, m_pPlayGameMain.gameObject, 0.6f);
			GlobalData.g_flagBGMSound = m_flagBGMSound;
			Application.LoadLevel("Shop");
			
			CleanScene();
		}
		
		private void GoInventory()
		{
			GlobalData.g_flagGUIEnabled = true;
			GlobalData.OnFXSoundPlay(1, m_pPlayGameMain.gameObject, 0.6f);
			GlobalData.g_flagBGMSound = m_flagBGMSound;
			Application.LoadLevel("Inventory");
			
			CleanScene();
		}
		
		private void GoWorldMap()
		{
			GlobalData.g_flagGUIEnabled = true;
			GlobalData.OnFXSoundPlay(1, m_pPlayGameMain.gameObject, 0.6f);
			GlobalData.g_flagBGMSound = m_flagBGMSound;
			Application.LoadLevel("WorldMap");
			
			CleanScene();
		}
		
		private void GoNewChapter()
		{
			GlobalData.OnFXSoundPlay(1, m_pPlayGameMain.gameObject, 0.6f);
			ShowNewChapter();
		}
		
		//for select effect;
		public void OnDisableSelectEffect()
		{
			// Hides both highlight bars and removes the preview ghost; building calls it before
			// placing.
			GlobalData.ChangeTexture( m_pLightObjectX, GlobalData.g_TexNone, 0 );
			GlobalData.ChangeTexture( m_pLightObjectY, GlobalData.g_TexNone, 0 );
			
			if ( m_pPreviewObject != null )
			{
				Destroy ( m_pPreviewObject.m_pGameObject );
				m_pPreviewObject = null;
			}
		}
		
		/// <summary>
		/// Previews building at pStone for the selected slot. It returns false with no slot, no
		/// stone, too few resources or an object ID below 4. IDs above 99 also show the vertical
		/// bar, and IDs 4 to 99 preview 3.5 left of the line's first stone.
		/// </summary>
		public bool OnStoneSelectEffect(Stone pStone)
		{
			bool flagUpdate = false;
			
			if(m_pSelectSlot == null)
			{
				return false;
			}
			
			if ( pStone == null )
			{
				OnDisableSelectEffect();
			}
			else
			{
				flagUpdate = true;
			}
			
			if(flagUpdate)
			{
				// ready for update;
				Stage pStage = m_pMapObject.m_pStage;
				Vector3 vPos = pStone.GetPosition();
				
				ushort wObjectID = m_pSlotItemMgr.m_pSelectSlotItem.m_pItem.GetRefObjectID();

				ObjectTemplate pObjectTemplate = GlobalData.GetObjectTemplate( wObjectID );

				if( pStage.IsEnoughResource(pObjectTemplate))
				{
					GlobalData.ChangeTexture( m_pLightObjectX, m_pTexUI[26], 0 );
					
					if ( wObjectID < 4 )
					{
						OnDisableSelectEffect();
						return false;
					}
					else if ( wObjectID > 99 )
					{
						GlobalData.ChangeTexture( m_pLightObjectY, m_pTexUI[26], 0 );
					}
					else
					{
						Stone pFirst = pStone.m_pStoneLine.GetFirstStone();
						vPos = pFirst.GetPosition();
						vPos.x -= 3.50f;
					}
				}
				else
				{
					return false;
				}
				
				Vector3 vSelectPos;
				
				vSelectPos = GlobalData.FixObjectPosition(wObjectID, vPos);
				vSelectPos.z += 1;
				
				//make image;
				if(m_pPreviewObject == null)
				{
					// The preview is loaded once, with m_flagPreview set, and afterwards only
					// moved.
					pObjectTemplate.m_flagPreview = true;
					m_pPreviewObject = m_pMapObject.LoadObjectData ( pObjectTemplate, vSelectPos, false );
				}
				
				m_pPreviewObject.m_pObjectTransform.position = vSelectPos;
				m_pLightTransX.position = new Vector3 ( m_pLightTransX.position.x, vPos.y, m_pLightTransX.position.z );
				m_pLightTransY.position = new Vector3 ( vPos.x, m_pLightTransY.position.y, m_pLightTransY.position.z );
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Draws a full-screen texture on each GUI pass: g_TexNone while the GUI flag is off,
		/// g_TexBlack once a Go method or ShowNewChapter sets it before loading another scene.
		/// </summary>
		void OnGUI () 
		{
			if ( !GlobalData.g_flagGUIEnabled )
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GlobalData.g_TexNone);
			}
			else
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GlobalData.g_TexBlack);
			}
		}
	}
