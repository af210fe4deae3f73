using UnityEngine;
using System.Collections;

/// <summary>
/// Scene driver for one stage. Flow is AllStone_DropDown or Stone_DropDown, then Object_Setup,
/// Ready and Play, and End once GameOver runs. Status is kept as a byte and cast back to PlayStatus
/// in OnGameMainProcess.
/// </summary>
public class PlayGameMain : MonoBehaviour {												// PlayGameMain 클래스

	public GameObject				m_pBGObject;										// 배경 오브젝트
	public PlayGameUI				m_pPlayGameUI;										// GameUI 클래스
	public MapObject				m_pMapObject;										// MapObject 클래스
	public LoadingMain				m_pLoading;											// Loading 클래스
	public AnimationEffectMgr		m_pAnimationEffectMgr;								// AnimationEffectMgr 클래스
	public byte						m_bStatus;											// 상태
	public byte						m_bGameResult;										// 게임 결과 (None, 승리, 패배)
	ArrayList						m_listObstacleSpawnStone;
	ArrayList						m_MiniGameList;
	byte							m_bIceMiniGameUnitCount = 0;//얼음
	bool							m_flagMiniGameStart = false;						// 미니게임 시작
	bool							m_flagMiniGameSetupFinished = false;				// 미니게임 끝남
	byte							m_bIceMiniGameStoneCount = 0;
	public bool						m_flagVictory;
	public bool						m_flagEnd;
	ArrayList						m_listStonePos;										// 돌맹이 포즈 리스트
	float							m_fCurTime = 0.0f;									// 상태 경과 시간
	bool							m_flagStartBGM = false;								// BGM 시작 여부
	float							m_fDelay = 0.0f;									// 미니게임 생성 딜레이
	private float					m_fPower = 1f;

	// m_bStatus as MapObject writes and reads it, in PlayStatus values: PLAY is Play (5, as PlayGameUI
	// compares), GAMEOVER is End; HAPPEND (a stage played before) is overwritten by the setup at once.
	public enum STATUS_MAIN { HAPPEND = 0, PLAY = 5, GAMEOVER = 6 }
	// Effects MapObject plays through this scene: a stone shakes, the resource box grows, the end waits.
	public enum ANIMATION_BYTE { ALERT_LIGHT = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_VIBRATION, ALERT_RESOURCE_BOX = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BIG, GAME_OVER = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TIME }
	// Template variant of a played stage (MyObject passes 1 too).
	public enum PLAY_TYPE { PLAY = 1 }

	void Start ()																		// Start
	{
		// The pause flag is raised before any template or map loading. Nothing in this class
		// clears it again.
		GlobalData.g_flagPlaying = true;													// GlobalData.g_flagPlaying = true

		// GlobalData 로드
		GlobalData.OnLoadDataObjectTemplate();											// DataObjectTemplate 로드
		GlobalData.OnLoadDataSpriteTemplate();											// DataSpriteTemplate 로드
		GlobalData.OnLoadDefenceWeaponTemplateMgr();									// DefenceWeaponTemplateMgr 로드

		// PlayGameUI is added in code, so any value assigned in the inspector is replaced. It gets
		// a back reference before LoadMapData runs.
		m_pPlayGameUI = this.gameObject.AddComponent<PlayGameUI>();						// PlayGameUI 컴포넌트 추가
		m_pPlayGameUI.m_pPlayGameMain = this;
		m_pAnimationEffectMgr = new AnimationEffectMgr();

		// LoadMapData must run before the m_pStage check below, because it creates m_pMapObject
		// and sets it up.
		LoadMapData();																	// 맵 데이터 로드

		if( m_pMapObject.m_pStage.m_flagMiniGame )
		{
			// The list exists only in mini-game stages. LoadMushroom and CheckTouchMushroomObject
			// read it without a null check, so they need a mini-game stage.
			m_MiniGameList = new ArrayList();
		}

		m_pPlayGameUI.OnLoadPlayGameUI();
	}

	/// <summary>
	/// Only map 1, the tutorial, can take the staged drop. Every other map, and a tutorial with no
	/// stone lines, goes straight to AllStoneDropDown and Object_Setup.
	/// </summary>
	public void LoadMapData()															// 맵 데이터 로드 (튜토리얼 맵 체크)
	{
		GlobalData.LoadSoundTemplateData();												// 사운드 템플릿 로드
		// Status is set before the map exists. SetupDropDownStone can later overwrite it with
		// Stone_DropDown, and AllStoneDropDown with Object_Setup.
		ChangeStatus( (byte)PlayStatus.AllStone_DropDown );								// 상태 변경 (StonePositionList 셋팅 및 AllStone_DropDown)
		m_pMapObject = this.gameObject.AddComponent<MapObject>();						// MapObject 컴포넌트 추가
		if( m_pMapObject != null )
		{
			ushort wMapID = SingleTon.MyChar.m_wCurMapID;								// 계정 데이터에 저장되어있는 맵 index 을 얻어옴

			ushort wStageRefID = SingleTon.MyChar.m_wCurStageID;						// 계정 테이터의 현재 스테이지 인덱스
			m_pMapObject.SetUp( wMapID, wStageRefID );									// 맵 셋팅

			if( wMapID == 1 )															// 튜토리얼 맵일 경우
			{
				byte bStoneLineCount = m_pMapObject.m_pMapinfo.GetStoneLineCount();
				if( bStoneLineCount == 0 )												// 돌줄 개수가 0일 경우
				{
					AllStoneDropDown();													// 스톤들을 모두 떨어뜨림
				}
				else																	// 돌줄이 0개가 아닐경우
				{
					// The line count is passed as count minus one. The zero case is handled above,
					// so the byte never wraps to 255. SetupDropDownStone reads stages 1, 2 and 4
					// and ignores this argument.
					SetupDropDownStone( (byte)(bStoneLineCount-1) );					// 튜토리얼 떨어지는 돌맹이, StonePositionList 셋팅
					ChangeStatus( (byte)PlayStatus.Stone_DropDown );					// 상태 변경
				}
			}
			else																		// 튜토리얼 맵이 아닐경우
			{
				AllStoneDropDown();														// 모든 돌맹이 떨어뜨림
			}
		}
	}

	/// <summary>
	/// The stone line lists are fetched by stage, but nothing is stored. m_listStonePos stays an
	/// empty list after the call.
	/// </summary>
	public void AllStonePosSave()														// 모든 돌맹이 포즈 저장
	{
		m_listStonePos = new ArrayList();												// 돌맹이 포즈 리스트 생성
		ushort wStageRefID = SingleTon.MyChar.m_wCurStageID;							// 계정테이터에 저장되어 있는 현재 스테이지 ID

		ArrayList listStoneLine01 = null;
		ArrayList listStoneLine02 = null;
		if( wStageRefID == 1 )															// 1스테이지 일경우
		{
			listStoneLine01 = m_pMapObject.m_pMapinfo.GetListStone( 2 );				// 돌줄 리스트를 가져옴 ( index 2 )
		}
		else if( wStageRefID == 2 )														// 2스테이지 일경우
		{
			listStoneLine01 = m_pMapObject.m_pMapinfo.GetListStone( 1 );				// 돌줄 리스트를 가져옴 ( index 1 & 3 )
			listStoneLine02 = m_pMapObject.m_pMapinfo.GetListStone( 3 );
		}
		else if( wStageRefID == 4 )														// 4스테이지 일경우
		{
			listStoneLine01 = m_pMapObject.m_pMapinfo.GetListStone( 0 );				// 돌줄 리스트를 가져옴 ( index 0 & 4 )
			listStoneLine02 = m_pMapObject.m_pMapinfo.GetListStone( 4 );
		}
	}

	/// <summary>
	/// Each stone is lifted to y = 20 and animated back to its real position. At the end the effect
	/// manager calls AllStoneDropDown on this object by name.
	/// </summary>
	public void SetupDropDownStone( byte bStoneLineCount )								// 스테이지마다 떨어지는 스톤 셋팅
	{
		byte bOff = 0;
		ArrayList listStoneLine01 = null;
		ArrayList listStoneLine02 = null;
		ushort wStageRefID = SingleTon.MyChar.m_wCurStageID;							// 계정테이터의 현재 스테이지 ID
		Stone pStone = null;
		GameObject pObject = null;
		Vector3 vPosition = new Vector3();
		Vector3 vStartPosition = new Vector3();

		float fStartTime = 0.0f;
		AnimationEffect pAnimationEffect = null;										// AnimationEffect 클래스

		Stone pStone2 = null;
		GameObject pObject2 = null;
		Vector3 vPosition2 = new Vector3();
		Vector3 vStartPosition2 = new Vector3();

		AnimationEffect pAnimationEffect2 = null;


		if( wStageRefID == 1 )															// 1스테이지 일경우
		{
			listStoneLine01 = m_pMapObject.m_pMapinfo.GetListStone( 2 );
		}
		else if( wStageRefID == 2 )														// 2스테이지 일경우
		{
			listStoneLine01 = m_pMapObject.m_pMapinfo.GetListStone( 1 );
			listStoneLine02 = m_pMapObject.m_pMapinfo.GetListStone( 3 );
		}
		else if( wStageRefID == 4 )														// 4스테이지 일경우
		{
			listStoneLine01 = m_pMapObject.m_pMapinfo.GetListStone( 0 );
			listStoneLine02 = m_pMapObject.m_pMapinfo.GetListStone( 4 );
		}
		
		// Stages 3 and 5 and above get no lines, so nothing is queued. Only the notify below is
		// set.
		if( (listStoneLine01 != null) && (wStageRefID < 5) )
		{
			for( ushort wIndex = 0 ; wIndex < listStoneLine01.Count ; wIndex++ )
			{
				// Start times are staggered by 0.25 s per stone. bOff is always 0, so stone 4
				// starts at 1.0 s. A nonzero bOff would add 3 s per step.
				fStartTime = ((float)wIndex * 0.25f) + (((float)bOff * 3.0f));

				pStone = (Stone)listStoneLine01[wIndex];
				pObject = pStone.m_pGameObject;
				vPosition = pObject.transform.position;
				vStartPosition = new Vector3( vPosition.x, 20.0f, vPosition.z );
				pObject.transform.position = vStartPosition;

				pAnimationEffect =	m_pAnimationEffectMgr.AddAnimationEffect( pObject
																			, (byte)AnimationEffectStatus.FadeIn
																			, fStartTime
																			, true );
				pAnimationEffect.m_fLifeTime = 0.35f;
				pAnimationEffect.SetTargetPosition( vPosition );						// 타겟 포지션 설정
				// The callback is named by string, so renaming OnAnimationResult silently breaks
				// it. Only stones on the first line get it.
				pAnimationEffect.m_szCallFunction = "OnAnimationResult";
				pAnimationEffect.m_pCallBackObject = this.gameObject;					// 콜백 오브젝트

				if( listStoneLine02 != null )
				{
					// The second line is indexed with the first line's index. It must hold at
					// least as many stones, or this throws ArgumentOutOfRange.
					pStone2 = (Stone)listStoneLine02[wIndex];
					pObject2 = pStone2.m_pGameObject;
					vPosition2 = pObject2.transform.position;
					vStartPosition2 = new Vector3( vPosition2.x, 20.0f, vPosition2.z );
					pObject2.transform.position = vStartPosition2;

					pAnimationEffect2 =	m_pAnimationEffectMgr.AddAnimationEffect(pObject2
																				, (byte)AnimationEffectStatus.FadeIn
																				, fStartTime
																				, true );
					pAnimationEffect2.m_fLifeTime = 0.35f;								// 에니메이션 효과 유지 시간
					pAnimationEffect2.SetTargetPosition( vPosition2 );
				}
			}
		}

		// The completion hook is registered even when no stone was animated. When it fires depends
		// on how AnimationEffectMgr treats an empty queue.
		m_pAnimationEffectMgr.SetNotify( this.gameObject, "AllStoneDropDown" );
	}

	private void ChangeStatus( byte bStatus )
	{
		m_bStatus = bStatus;															// 상태변경
	}

	public byte GetPlayStatus()
	{
		return m_bStatus;																// 현재 상태
	}

	/// <summary>
	/// Any BGM that is playing is stopped and cleared before the manager is rebound to this object.
	/// This keeps the previous scene's track from overlapping. The mini-game uses sound 10003 at
	/// volume 0.45. Other stages use 10002 at 0.5.
	/// </summary>
	public void OnStartBGM()
	{
		if( false == GlobalData.g_flagBGMSound )										
		{
			return;
		}

		if( GlobalData.g_BGMSoundMgr != null )
		{
			GlobalData.g_BGMSoundMgr.AllStop();
			GlobalData.g_BGMSoundMgr.RemoveAll();
		}

		// The manager is re-created on this object. OnBGMSoundProcess reads it right after this
		// call without a null check.
		GlobalData.SetBGMSoundMgr( this.gameObject );

		ushort wSoundID = 10002;														// Play 사운드 
		if( m_pMapObject.m_pStage.m_flagMiniGame )										// MiniGame 이라면
		{
			wSoundID = 10003;															// MiniGame  사운드 
		}

		SoundTemplate pSoundTemplate = GlobalData.g_SoundTemplateMgr.GetSoundTemplate( wSoundID );

		if( pSoundTemplate != null )
		{
			RSSound pRSSound = GlobalData.g_BGMSoundMgr.CreateRSSound( pSoundTemplate );
			pRSSound.m_bType = (byte)RSSoundType.BGM;
			if( m_pMapObject.m_pStage.m_flagMiniGame )
			{
				pRSSound.OnPlay(0.45f, 1.0f, 0.0f);
			}
			else
			{
				pRSSound.OnPlay(0.5f, 1.0f, 0.0f);
			}
			
		}
	}

	public void LoadResourceData()														// 스테이지 별 오브젝트 리소스 로드
	{
		ushort wDefenceRefID = 400;														// 400번 오브젝트
		m_pMapObject.LoadResourceData( wDefenceRefID );									// 로드
	}

	public void LoadWorkerObject()														// 스테이지 별 생산 오브젝트 (워커) 로드
	{
		m_pMapObject.m_pStage.OnSpawnStart();											// 스테이지 시작 (캐릭터 생산)
	}

	public void OnAnimationResult()														// 애니메이션 결과 콜백
	{
	}

	/// <summary>
	/// Effects are ticked before the state machine, so a callback fired this frame sees the state
	/// from before this frame's transition.
	/// </summary>
	void Update () {																	// 갱신 
		if( m_pAnimationEffectMgr != null )												// m_pAnimationEffectMgr != null
		{
			m_pAnimationEffectMgr.OnUpdate( Time.deltaTime );							// 애니메이션 갱신
		}

		OnGameMainProcess();															// GameMainProcess 상태 갱신
		OnBGMSoundProcess();															// BGM 갱신
	}

	private void OnGameMainProcess()													// GameMainProcess 상태 갱신
	{
		switch( (PlayStatus)m_bStatus )													// 현재 상태 (Play Status)
		{
			case PlayStatus.Object_Setup:												// 오브젝트 셋팅일 경우
			{
				m_fCurTime += Time.deltaTime;											// 시간 체크

				// From Object_Setup to Play takes at least about 0.55 s: 0.25 s, then 0.3 s in
				// Ready. The timer is reset at each step, so the two waits do not add up inside
				// one counter.
				if( 0.25f < m_fCurTime )												// 0.25초 후에
				{
					m_pPlayGameUI.CheckTutorial();
					ChangeStatus( (byte)PlayStatus.Ready );								// 준비 단계로 이동
					m_fCurTime = 0.0f;													// 시간 리셋
				}
			}break;
			case PlayStatus.Ready:														// 준비 일 경우
			{
				m_fCurTime += Time.deltaTime;											// 시간 체크

				if( 0.3f < m_fCurTime )													// 0.3초 후에
				{
					ChangeStatus( (byte)PlayStatus.Play );								// 시작 상태로 변경
					m_fCurTime = 0.0f;													// 시간 초기화
				}
			}break;
			case PlayStatus.Play:														// 시작 상태
			{
			}break;
			case PlayStatus.End:														// 종료 상태
			{
			}break;
		}
	}

	/// <summary>
	/// BGM is restarted whenever the manager reports zero sounds. Setting the flag back to false
	/// makes the next frame call OnStartBGM again, so the track loops.
	/// </summary>
	private void OnBGMSoundProcess()													// BGM 갱신
	{
		if( false == GlobalData.g_flagBGMSound )										// BGM을 사용하지 않을 경우
		{
			return;																		// 종료
		}

		if( m_flagStartBGM == false )													// BGM이 실행 되지 않았을 경우
		{
			m_flagStartBGM = true;														// BGM 실행
			OnStartBGM();
		}
		else																			// BGM이 실행 된 상태일 경우
		{
			GlobalData.g_BGMSoundMgr.OnUpdate( Time.deltaTime );						// SoundMgr Update

			if( GlobalData.g_BGMSoundMgr.GetCount() == 0 )								// 사운드가 없을 경우
			{
				m_flagStartBGM = false;													// 다시 사운드 플레이 시작
			}
		}
	}

	private void FixedUpdate()															// 고정 갱신
	{
		if( m_pMapObject == null )														// m_pMapObject == null
		{
			return;																		// 종료
		}

		if( m_pMapObject.m_pStage == null )												// m_pMapObject.m_pStage == null
		{
			return;																		// 종료
		}

		// Only mini-game stages 5 and 3 spawn anything. m_fDelay keeps growing in other mini-game
		// stages and is never read there.
		if( m_pMapObject.m_pStage.m_flagMiniGame )										// 미니게임 일경우
		{
			m_fDelay += Time.deltaTime;

			if( m_pMapObject.m_pStage.m_wRefID == GameConfig.GetMiniGameStage( 5 ) ||
			   m_pMapObject.m_pStage.m_wRefID == GameConfig.GetMiniGameStage( 3 ))
			{
				
				// The multiplier shrinks as the UI timer climbs, so spawns speed up. Under 10 s
				// the wait is 7 x GetMushDelay(). From 38 to 44 s it is 2x. After 44 s it stays at
				// the last value set, 2.
				if(m_pPlayGameUI.m_fCurTime < 10)
					m_fPower = 7f;
				else if( m_pPlayGameUI.m_fCurTime < 15)
					m_fPower = 6f;
				else if( m_pPlayGameUI.m_fCurTime < 22)
					m_fPower = 5f;
				else if( m_pPlayGameUI.m_fCurTime < 31)
					m_fPower = 4f;
				else if( m_pPlayGameUI.m_fCurTime < 38)
					m_fPower = 3f;
				else if( m_pPlayGameUI.m_fCurTime < 44)
					m_fPower = 2f;

				// This is the only early return. Once the delay passes, m_fDelay is reset below
				// even when the status or UI state blocks the spawn. A blocked tick therefore
				// waits a full interval again.
				if( m_fDelay < (GameConfig.GetMushDelay()*m_fPower) ) 					// GameConfig.GetMushDelay() 시간이 넘지 않았을 경우
				{
					return;																// 종료
				}	

				if( m_bStatus == (byte)PlayStatus.Play &&								// 상태 = Play 이고
				    m_pPlayGameUI.m_bStatus == (byte)PlayGameUIStatus.None )			// PlayGameUI 상태가 None 일 경우
				{
					if( m_pMapObject.m_pStage.m_wRefID == GameConfig.GetMiniGameStage(3) )
					{
						if( m_flagMiniGameSetupFinished == false )						// 미니게임이 종료 되지 않았을 경우
						{
							// Ice trees stop after setup is finished. Mushrooms in other stages
							// keep spawning, and LoadMushroom is guarded by list size.
							LoadIceTree();												// 얼음 Defence 오브젝트 로드
						}
					}
					else
					{
						LoadMushroom();													// 버섯 Defence 오브젝트 로드
					}
				}

				m_fDelay = 0.0f;
			}
		}
	}

	/// <summary>
	/// Reached either directly or as the animation notify. It loads resource 400, moves to
	/// Object_Setup and places the opening obstacles (type 0).
	/// </summary>
	public void AllStoneDropDown()														// 모든 돌이 떨어지고 상태가 변경 될 경우
	{
		LoadResourceData();																// 리소스 데이터 로드
		ChangeStatus( (byte)PlayStatus.Object_Setup );									// 오브젝트 셋팅 상태로 변경
		LoadObstacleMonster( 0, SingleTon.MyChar.m_wCurMapID );							// 물체의 몬스터 로드
	}

	public void OnAlertDisplay( byte bType )											// 알림 표시
	{
		switch( bType )
		{
			case 1:																		// 마지막 웨이브 일경우
			{
				OnFinalWave();															// FinalWave를 표시
				// On the final wave, LoadObstacleMonster is called again. On map 6, where the list
				// already exists, this removes craters instead of placing them.
				LoadObstacleMonster( 1, m_pMapObject.m_wMapID );						// 장애물 몬스터 로드
			}break;
			case 2:																		// 경고 웨이브 일경우
			{
				OnWarningWave();														// WarningWave 표시
			}break;
		}
	}

	public void OnFinalWave()															// 마지막 웨이브 일경우
	{
		if( m_pPlayGameUI == null )														// m_pPlayGameUI  == null
		{
			return;																		// 종료
		}

		m_pPlayGameUI.OnFinalWave();													// 값 갱신
	}

	public void OnWarningWave()															// 경고 웨이브
	{
		if( m_pPlayGameUI == null )														// m_pPlayGameUI  == null
		{
			return;																		// 종료
		}

		m_pPlayGameUI.OnWarningWave();													// 값 갱신
	}

	public void OnNewDino( ushort wRefID ) {											// 새로운 몬스터
		if( m_pPlayGameUI == null )														// m_pPlayGameUI  == null
			return;																		// 종료

		m_pPlayGameUI.OnNewDino( wRefID );												// 값 갱신
	}


	/// <summary>
	/// Places at most one frozen tree per call, on a random free obstacle stone. It sets finished
	/// once the count of placed trees reaches the stone count.
	/// </summary>
	public void LoadIceTree()															// 얼음 Defence 오브젝트 로드
	{
		ushort wDefenceID = 333;														// 얼어붙은 트리의 Defence index
		Stone pStone;
		if( m_flagMiniGameStart == false )												// 미니 게임이 시작 되지 않았을 경우
		{
			// The spawn list and count are captured once per scene. Later calls reuse them even if
			// stones have become occupied.
			m_listObstacleSpawnStone = m_pMapObject.m_pMapinfo.GetListSpawnStone(0, (byte)SpawnArray.Obstacle);// Spawn이 가능한 공간의 리스트를 얻어옴
			m_bIceMiniGameStoneCount = (byte)m_listObstacleSpawnStone.Count;
			m_flagMiniGameStart = true;													// 미니게임 시작
		}

		byte bIndex = 0;
		byte bCount = 0;

		while(true)																		// 조건 무한반복
		{
		
			// The count is widened to int before subtracting. With zero stones, 0 > -1 holds and
			// setup finishes without indexing.
			if( m_bIceMiniGameUnitCount > (m_bIceMiniGameStoneCount-1) )
			{
				m_flagMiniGameSetupFinished = true;										// 미니게임 끝 
				break;																	// 종료
			}
			
			bIndex = (byte)Random.Range(0, m_bIceMiniGameStoneCount);					// Random한 Stone Index
			pStone = (Stone)m_listObstacleSpawnStone[bIndex];							// Stone 리스트
			if( pStone.HaveOtherPlayObject( 0 ) )										// Stone에 이미 오브젝트가 있을경우
			{
				// Random probing can pick the same occupied stone again. The retry cap, about the
				// stone count plus two, ends the call without placing anything. It does not mark
				// the game finished.
				if(bCount++ > m_bIceMiniGameStoneCount)
				{
					break;																// 종료
				}
				
				continue;																// 계속 반복
			}
			
			Vector3 vPosition = pStone.GetPosition();									// Stone 의 포지션 값
			vPosition = GlobalData.FixObjectPosition( wDefenceID, vPosition );

			Defence pDefence = (Defence)m_pMapObject.LoadDefenceData( wDefenceID				// Defence 오브젝트 로드
																	,vPosition
																	,true );
			if( pDefence != null )
			{
				pDefence.m_fIceTime = Random.Range(GameConfig.GetIceTimeMin(),GameConfig.GetIceTimeMax());
				m_bIceMiniGameUnitCount++;
				pStone.AddPlayObject( pDefence );										// Defence 오브젝트 추가
				pDefence.SetPlay( true );												// 셋업
				pDefence.m_Dot.OnDestroy();
				pDefence.SetIceAttack( m_pMapObject.m_pIcePrefab );
			}
			break;
		}
	}


	/// <summary>
	/// The cap is the number of live mushrooms in m_MiniGameList, not the total ever spawned.
	/// Mushrooms removed by touch free their slot for new ones.
	/// </summary>
	public void LoadMushroom()															// 버섯 Defence 오브젝트 로드
	{
		ushort wDefenceID = 312;														// 버섯의 Defence index

		Stone pStone;
		bool flagFirst = !m_flagMiniGameStart;											// the first spawn of the game
		if( m_flagMiniGameStart == false )												// 미니 게임이 시작 되지 않았을 경우
		{
			m_listObstacleSpawnStone = m_pMapObject.m_pMapinfo.GetListSpawnStone(0, (byte)SpawnArray.Obstacle);// Spawn이 가능한 공간의 리스트를 얻어옴
			m_bIceMiniGameStoneCount = (byte)m_listObstacleSpawnStone.Count;
			m_flagMiniGameStart = true;													// 미니게임 시작
		}

		byte bIndex = 0;
		byte bCount = 0;

		int iGeneration = m_MiniGameList.Count;

		while(true)																		// 조건 무한반복
		{
		
			if( iGeneration > (m_bIceMiniGameStoneCount-1) )
			{
				m_flagMiniGameSetupFinished = true;										// 미니게임 끝 
				break;																	// 종료
			}
			
			bIndex = (byte)Random.Range(0, m_bIceMiniGameStoneCount);					// Random한 Stone Index
			pStone = (Stone)m_listObstacleSpawnStone[bIndex];							// Stone 리스트
			if( pStone.HaveOtherPlayObject( 0 ) )										// Stone에 이미 오브젝트가 있을경우
			{
				if(++bCount > m_bIceMiniGameStoneCount)
				{
					break;																// 종료
				}
				
				continue;																// 계속 반복
			}

			// On the first spawn, mob 121 is created once, and the loop runs again to place a
			// second mushroom. The opening wave is therefore two.
			if(iGeneration==0 && flagFirst)												// 처음 등장 할 때
			{
				MobTemplate pMobTemplate = GlobalData.g_TemplateMgr.m_MobTemplateMgr.GetMobTemplate( 121 );
				m_pPlayGameUI.m_pMapObject.OnCreateMobObject(pMobTemplate);				// 몬스터 생성
			}

			Vector3 vPosition = pStone.GetPosition();									// Stone 의 포지션 값
			vPosition = GlobalData.FixObjectPosition( wDefenceID, vPosition );

			BaseObject pDefence = m_pMapObject.LoadDefenceData( wDefenceID				// Defence 오브젝트 로드
																	,vPosition
																	,true );
			if( pDefence != null )
			{
				m_MiniGameList.Add(pDefence);
				pStone.AddPlayObject( pDefence );										// Defence 오브젝트 추가
				pDefence.SetPlay( true );												// 셋업
				pDefence.m_Dot.OnDestroy();
				iGeneration++;
				if(iGeneration==1)														// 첫 생성 시 한 마리 더 생성
					continue;
			}
			break;
		}
	}


	/// <summary>
	/// Only x and y take part in the hit test. The first hit is removed from the list, so one touch
	/// takes at most one mushroom.
	/// </summary>
	public Defence CheckTouchMushroomObject( Vector3 vWorldPos )						// 버섯 체크
	{
		Vector2 vPosition;
		vPosition.x = vWorldPos.x;
		vPosition.y = vWorldPos.y;
		for( byte bIndex = 0 ; bIndex < m_MiniGameList.Count ; bIndex++ )				// 리스트
		{
			Defence pDefence = (Defence)m_MiniGameList[bIndex];
			if( pDefence.IsHitted( vWorldPos ) )										// 맞은 경우
			{
				m_MiniGameList.RemoveAt(bIndex);
				return pDefence;														// 버섯 리턴
			}
		}
		return null;
	}


	public void LoadObstacleMonster( byte bType									    // 몬스터 장애물 로드
									, ushort wMapID )
	{
		// Maps 1, 4 and 5 and any mini-game stage get no obstacles. This also stops the final-wave
		// call there.
		if( wMapID == 1 ||																// 튜토리얼 맵일 경우
		    wMapID == 4 ||																// 스톤 & 미니게임 맵일 경우
		    wMapID == 5 )																// 미니게임 맵일 경우
		{
			return;																		// 종료
		}

		if( m_pMapObject.m_pStage.m_flagMiniGame )										// 미니게임 일경우
		{
			return;																		// 종료
		}

		bool flagNewList = false;															// 장애물 스폰 스톤 리스트를 새로 얻었는지 여부
		// The list is fetched only on the first call. flagNewList marks that call, and map 6 uses it
		// to tell initial placement from the final-wave removal.
		if( m_listObstacleSpawnStone == null )											// 장애물 스폰 스톤 리스트가 없을 경우
		{
			m_listObstacleSpawnStone = m_pMapObject.m_pMapinfo.GetListObstacleSpawnStone();// 장애물 스폰 스톤 리스트를 얻어옴
			flagNewList = true;															// 새로 얻음
		}

		byte bStumpCount = m_pMapObject.m_pStage.m_pStageTemplate.m_bStumpCount;		// 그루터기 수 = Stage Template
		byte bRockCount = m_pMapObject.m_pStage.m_pStageTemplate.m_bRockCount;			// 바위 수 = Stage Template
		byte bCraterCount = m_pMapObject.m_pStage.m_pStageTemplate.m_bCraterCount;		// 분화구 수 = Stage Template

		ushort wMobID = 122;															// 그루터기 ID = 122
		byte bLineCount = 0;
		byte bStoneCount = (byte)m_listObstacleSpawnStone.Count;						// 스톤 카운트 = 스톤 리스트 카운트
		byte bStoneMaxCount = bStoneCount;												// 최고 스톤 카운트 = 스톤 리스트 카운트
		byte[] bLineCounts = { 0, 0, 0, 0, 0, };										// bLineCounts[ 5 ] = 최대 돌 줄 개수
		byte bIndex = 0;
		byte bLoop = 0;
		byte bTemp = 0;

		switch( wMapID )																// 맵 별 할당
		{
			case 2:																		// 정글 맵
			{
				for( byte bCount = 0; bCount < bStumpCount ; bCount++ )					// 그루터기 수 만큼 반복
				{
					// bLoop counts rejected picks across the whole loop. After as many rejections
					// as there are stones, placement stops early. bCount-- undoes the increment,
					// so a rejection does not count toward the total.
					if( bLoop > bStoneMaxCount-1)										// 맵 이탈 예상시 종료
					{
						break;
					}

					bTemp = (byte)Random.Range(0,2);									// 그루터기 또는 꽃양배추
					if( bTemp == 0 )
					{
						wMobID = 122;													// 그루터기 ID = 122
					}
					else
					{
						wMobID = 129;													// 꽃양배추 ID = 129
					}

					bIndex = (byte)Random.Range(0, bStoneCount);						// 스톤 인덱스 무작위 생성
					Stone pStone = (Stone)m_listObstacleSpawnStone[bIndex];				// 무작위한 스톤 저장
					bLineCount = bLineCounts[pStone.m_pStoneLine.m_bLineNumber];		// 선택한 스톤의 라인 개수 저장
					// At most two obstacles go on any one stone line in this pass. The increment
					// only takes effect on the line that is stored below.
					if( pStone.HaveOtherPlayObject( 0 ) ||								// 스톤 라인에 다른 오브젝트가 존재할 경우
					    (++bLineCount) > 2 )											// 돌줄에 넣은 개수가 2보다 클 경우
					{
						bLoop++;														// bLoop++
						bCount--;														// 생성한 그루터기 수 감소
						continue;														// 다시 위 과정 반복
					}

					bLineCounts[pStone.m_pStoneLine.m_bLineNumber] = bLineCount;		// 돌줄 개수 증감

					Vector3 vPosition = pStone.GetPosition();
					vPosition = GlobalData.FixObjectPosition( wMobID, vPosition );

					BaseObject pBaseObject = m_pMapObject.LoadMobData( wMobID, vPosition );
					// The chosen stone leaves the list even when LoadMobData returns null.
					// bStoneCount follows the list size so later indices stay in range.
					m_listObstacleSpawnStone.Remove( pStone );
					bStoneCount--;
					if( pBaseObject != null )
					{
						pStone.AddPlayObject( pBaseObject );										// 오브젝트 추가
						pBaseObject.SetPlay( true );												// 오브젝트 셋팅
					}
				}
			}break;
			case 3:																		// 얼음 맵
			{
				for( byte bCount = 0; bCount < bStumpCount ; bCount++ )					// 그루터기 만큼 생성
				{
					if( bLoop > bStoneMaxCount-1)										// 맵 벗어날 경우
					{
						break;															// 종료
					}

					bTemp = (byte)Random.Range(0,2);									// 그루터기, 꽃양배추 2종류
					if( bTemp == 0 )													
					{
						wMobID = 122;													// 그루터기 ID = 122
					}
					else
					{
						wMobID = 129;													// 꽃양배추 ID = 129
					}
					
					bIndex = (byte)Random.Range(0, bStoneCount);						// 돌 인덱스 무작위 생성
					Stone pStone = (Stone)m_listObstacleSpawnStone[bIndex];				// 무작위한 스톤 저장
					bLineCount = bLineCounts[pStone.m_pStoneLine.m_bLineNumber];		// 선택한 스톤의 라인 개수 저장
					if( pStone.HaveOtherPlayObject( 0 ) ||								// 스톤 라인에 다른 오브젝트가 존재할 경우
					    (++bLineCount) > 2 )											// 돌줄에 넣은 개수가 2보다 클 경우
					{
						bLoop++;														// bLoop++
						bCount--;														// 생성한 그루터기 수 감소
						continue;														// 다시 위 과정 반복
					}

					bLineCounts[pStone.m_pStoneLine.m_bLineNumber] = bLineCount;		// 돌줄 개수 증감

					Vector3 vPosition = pStone.GetPosition();
					vPosition = GlobalData.FixObjectPosition( wMobID, vPosition );

					BaseObject pBaseObject = m_pMapObject.LoadMobData( wMobID, vPosition );
					m_listObstacleSpawnStone.Remove( pStone );
					bStoneCount--;
					if( pBaseObject != null )
					{
						pStone.AddPlayObject( pBaseObject );										// 오브젝트 추가
						pBaseObject.SetPlay( true );												// 오브젝트 셋팅
					}
				}

				wMobID = 123;																	// 바위 ID = 123
				bLoop = 0;
				// Rocks use a fresh per-line counter with a limit of one. Stumps already on a line
				// do not count toward the rock limit, but an occupied stone is still skipped.
				byte[] bLineCounts2 = { 0, 0, 0, 0, 0, };										// bLineCounts2[ 5 ] = 최대 돌 줄 개수
				for( byte bCount = 0; bCount < bRockCount ; bCount++ )							// 바위 수 만큼 반복
				{
					if( bLoop > bStoneMaxCount-1)
					{
						break;
					}
					
					bTemp = (byte)Random.Range(0,2);											// 바위 2가지 종류
					if( bTemp == 0 )															// 바위 ID = 123
					{
						wMobID = 123;
					}
					else																		// 바위 ID = 124
					{
						wMobID = 124;
					}
					
					bIndex = (byte)Random.Range(0, bStoneCount);								// 돌 인덱스 무작위 생성
					Stone pStone = (Stone)m_listObstacleSpawnStone[bIndex];						// 무작위한 스톤 저장
					bLineCount = bLineCounts2[pStone.m_pStoneLine.m_bLineNumber];				// 선택한 스톤의 라인 개수 저장
		
					if( pStone.HaveOtherPlayObject( 0 ) ||										// 스톤 라인에 다른 오브젝트가 존재할 경우
					    (++bLineCount) > 1 )													// 돌줄에 넣은 개수가 1보다 클 경우
					{
						bLoop++;																// bLoop++
						bCount--;																// 생성한 바위 수 감소
						continue;																// 다시 위 과정 반복
					}

					bLineCounts2[pStone.m_pStoneLine.m_bLineNumber] = bLineCount;				// 돌줄 개수 증감
					
					Vector3 vPosition = pStone.GetPosition();
					vPosition = GlobalData.FixObjectPosition( wMobID, vPosition );
					
					BaseObject pBaseObject = m_pMapObject.LoadMobData( wMobID, vPosition );
					m_listObstacleSpawnStone.Remove( pStone );
					bStoneCount--;
					if( pBaseObject != null )														// 오브젝트가 null이 아닐 경우
					{
						pStone.AddPlayObject( pBaseObject );										// 오브젝트 추가
						pBaseObject.SetPlay( true );												// 오브젝트 셋팅
					}
				}
			}break;
			case 6:																		// 분화구 맵
			{
				if( flagNewList == false )												// 이미 장애물이 배치된 경우
				{
					ArrayList listCrator = m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObjectType.Mob);// 리스트를 가져옴

					for( ushort wIndex = 0 ; wIndex < listCrator.Count ; wIndex++ )	// 리스트의 개수만큼 돌림
					{
						Monster pMonster = (Monster)listCrator[wIndex];
						if( pMonster == null )
						{
							continue;
						}
						if( pMonster.IsCrator() )										// 분화구 일경우
						{
							pMonster.OnDie(1);												// 몬스터 삭제
						}
					}

					return;
				}

				wMobID = 128;															// 분화구 ID = 128
				for( byte bCount = 0; bCount < bCraterCount ; bCount++ )				// 지정한 횟수만큼 반복
				{
					if( bLoop > bStoneMaxCount-1)
					{
						break;
					}

					bIndex = (byte)Random.Range(0, bStoneCount);						// 돌 인덱스 무작위 생성
					Stone pStone = (Stone)m_listObstacleSpawnStone[bIndex];				// 무작위한 스톤 저장
					bLineCount = bLineCounts[pStone.m_pStoneLine.m_bLineNumber];		// 선택한 스톤의 라인 개수 저장

					if( pStone.HaveOtherPlayObject( 0 ) ||								// 스톤 라인에 다른 오브젝트가 존재할 경우
					    (++bLineCount) > 1 )											// 돌줄에 넣은 개수가 1보다 클 경우
					{
						bLoop++;														// bLoop++
						bCount--;														// 생성한 분화구 수 감소
						continue;														// 다시 위 과정 반복
					}

					bLineCounts[pStone.m_pStoneLine.m_bLineNumber] = bLineCount;		// 돌줄 개수 증감

					Vector3 vPosition = pStone.GetPosition();
					vPosition = GlobalData.FixObjectPosition( wMobID, vPosition );

					BaseObject pBaseObject = m_pMapObject.LoadMobData( wMobID, vPosition );
					m_listObstacleSpawnStone.Remove( pStone );
					bStoneCount--;
					if( pBaseObject != null )
					{
						pStone.AddPlayObject( pBaseObject );										// 오브젝트 추가
						pBaseObject.SetPlay( true );												// 오브젝트 셋팅

						// Each crater is given an action time from 15 up to 25 s, which staggers
						// them.
						pBaseObject.SetAction( 15.0f + Random.Range(0.0f, 10.0f) );
					}
				}
			}break;

		}
	}

	/// <summary>
	/// Queues a horizontal vibration effect 0.05 s from now with right-pointing velocity 0.15 and
	/// acceleration 0.025. OnStopAnimationEffect ends it.
	/// </summary>
	public AnimationEffect OnAnimationEffect(GameObject pGameObject										// 에니메이션 효과
											,byte bType = (byte)AnimationEffectStatus.FlickFlick)
	{
		AnimationEffect pAnimationEffect = m_pAnimationEffectMgr.AddAnimationEffect( pGameObject
																		, bType				// 풀림
																		, 0.05f
																		, false );
		if( pAnimationEffect != null )
		{
			pAnimationEffect.m_fCurTime = 0.0f;											// 설정된 시간
			pAnimationEffect.m_flagEnd = false;											// 종료 여부 false
			pAnimationEffect.m_vDir = Vector3.right * 0.15f;							// 방향
			pAnimationEffect.m_vAcc = Vector3.right * 0.025f;							// Acceleration
		}

		return pAnimationEffect;
	}

	public void OnStopAnimationEffect( GameObject pGameObject )							// 에니메이션 관련
	{
		AnimationEffect pAnimationEffect = m_pAnimationEffectMgr.GetAnimationEffect( pGameObject );

		if( pAnimationEffect != null )
		{
			pAnimationEffect.OnStopVibrateionEffect();									// 에니메이션 종료
		}
	}

	/// <summary>
	/// m_flagEnd makes the result run once. Later calls do nothing, so money is not added twice.
	/// </summary>
	public void ShowWinLose()															// 승리 & 패배 출력
	{
		if( m_flagEnd == false )														// 종료여부
		{
			GameOver( m_flagVictory );
		}

		m_flagEnd = true;
	}

	public void GameOver( bool flagVictory )
	{
		ChangeStatus( (byte)PlayStatus.End );
		GlobalData.g_flagPlayEnd = true;

		if( flagVictory == true )
		{
			m_bGameResult = (byte)PlayGameResult.Victory;
		}
		else
		{
			m_bGameResult = (byte)PlayGameResult.Defeat;
		}

		if( flagVictory == true )														// 승리일 경우
		{
			// The score is both shown and added as money. Saving the stage happens before
			// advancing, so the stored progress matches the stage just cleared.
			int iValue = m_pMapObject.m_pStage.CalScore();								// 점수 계산

			m_pPlayGameUI.ResultShow(2, m_pMapObject.m_pStage.m_wHeart, iValue);		// 승리 표시
			
			SingleTon.MyChar.OnChangeMoney((uint)iValue , true);						// 돈 증가
			SingleTon.MyChar.OnSaveStageMgr();
			SingleTon.MyChar.OnNextStage();												// 맵 이동 여부 확인
		}
		else																			// 패배일 경우
		{
			m_pPlayGameUI.ShowHeart( m_pMapObject.m_pStage.m_wHeart );
			m_pPlayGameUI.ResultShow(1, m_pMapObject.m_pStage.m_wHeart, 0);
		}
	}

	void OnDestroy()																	// 제거
	{
	}
}
