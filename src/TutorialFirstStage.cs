/*
 * Runs one of three scripted tutorials on the play screen as a step machine: unit placing and
 * removal, mushroom gathering, or lightning magic. SetTutorial chooses the type and shows an intro
 * tip panel. FixedUpdate moves steps forward on timers, and ClickProcess moves them forward on
 * taps inside fixed rectangles. Both share m_bTutorialNumber and m_fTime: a click usually advances
 * the step and resets the timer, and FixedUpdate then waits on that timer. A bobbing finger
 * sprite, placed through FingerMover, points at the next target. Each type finishes in
 * EndTutorial, which hands control to PlayGameUI.OnStartSet.
 */
using UnityEngine;

// 게임 처음 실행시 튜토리얼을 실행시킨다
public class TutorialFirstStage : MonoBehaviour {

	public UITemplate m_UIBG;
	public PlayGameUI m_pPlayGameUI;
	public MapObject m_pMapObject;

	TextureManager m_pTextureMgr;
	Texture m_pTexFinger;
	Texture m_pTexTipBG;
	Texture m_pTexTip;
	Texture m_pTexCloseNor;
	Texture m_pTexCloseOn;

	/// <summary>
	/// Hit areas that ClickProcess tests pointer positions against. They are built by InitRect, so
	/// they are only meaningful after SetTutorial has run.
	/// </summary>
	Rect m_RectSelectSlot;
	Rect m_RectSelectStone;
	Rect m_RectSelectReturn;
	Rect m_RectSelectResource;
	Rect m_RectSelectMagic;
	Rect m_RectCloseTip;
	Rect m_RectSelectStoneMagic;

	/// <summary>
	/// Step within the current type. It is 0 while the intro tip shows and becomes 1 in FingerOn.
	/// Clicks and timers then raise it; the final value (11 for type 1, 4 for types 2 and 3)
	/// matches no branch, so the tutorial goes idle.
	/// </summary>
	byte m_bTutorialNumber;
	/// <summary>
	/// FixedUpdate and ClickProcess only branch on 1, 2 and 3, so before SetTutorial (value 0) the
	/// only active part is the close-button check.
	/// </summary>
	byte m_bTutorialType;
	/// <summary>
	/// Seconds accumulated in FixedUpdate. Steps reset it when they begin a timed wait, and a
	/// close-button tap adds 15 to it.
	/// </summary>
	float m_fTime;

	/// <summary>
	/// Stays false until the intro tip of the chosen type has been dismissed; that dismissal
	/// happens only once.
	/// </summary>
	bool m_flagStart;
	/// <summary>
	/// Every type sets this to 15 seconds, which matches the 15 seconds a close tap adds, so a
	/// single tap ends any wait on it.
	/// </summary>
	float m_fShowTime;

	Vector3 m_vCameraPos;
	/// <summary>
	/// World x position at which the step 9 camera pan stops. It is computed once in Start.
	/// </summary>
	Vector3 m_vLimitPos;

	Transform m_pTipContainerTrans;

	SkillObject m_pSkillObj;
	/// <summary>
	/// True while a close button exists in the current tip. It keeps AddCloseBtn from stacking
	/// buttons and enables the close hit test. Every place that destroys the tip container clears
	/// it.
	/// </summary>
	bool m_flagBtnOn;

	GameObject m_pTipContainer;
	GameObject m_pTipBtn;

	Vector3 m_vTipTitlePos;
	Vector3 m_vTipTextPos;

	AnimationEffect m_pHeartAni;

	/// <summary>
	/// Converts fixed layout coordinates into rectangles through SizeControl.GetWorldRect. The
	/// magic target rectangle is wider than the stone rectangle around the same area, so a
	/// lightning cast accepts looser taps than unit placement.
	/// </summary>
	void InitRect()
	{
		m_RectSelectSlot = SizeControl.GetWorldRect(15f, 564f, 105f, 80f);
		m_RectSelectStone = SizeControl.GetWorldRect(500f, 240f, 80f, 50f);
		m_RectSelectStoneMagic = SizeControl.GetWorldRect(450f, 190f, 180f, 150f);
		m_RectSelectReturn = SizeControl.GetWorldRect(620f, 566f, 64f, 64f);
		m_RectSelectResource = SizeControl.GetWorldRect(260f, 115f, 120f, 260f);
		m_RectSelectMagic = SizeControl.GetWorldRect(705f, 566f, 64f, 64f);
		m_RectCloseTip = SizeControl.GetWorldRect(705f, 381f, 64f, 64f);

		// Layout positions for the title and body text in the Korean branches. They are converted
		// by GlobalData.GUITextPos.
		m_vTipTitlePos = new Vector3(310f, 420f, 5f);
		m_vTipTextPos = new Vector3(310f, 370f, 5f);
	}

	/// <summary>
	/// Loads template 3 and the textures before FingerInit, because FingerInit instantiates from
	/// m_UIBG and applies m_pTexFinger.
	/// </summary>
	void Start ()
	{
		GlobalData.OnLoadDataObjectTemplate();
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(3);
		OnTextureLoad();
		FingerInit();

		Vector3 vPos = new Vector3(67f, 564f, 3f);
		// This second assignment is the one used. It parks the finger at (0, -20), the same
		// resting spot that later steps return it to.
		vPos = new Vector3(0f, -20f, 3f);

		m_vLimitPos = SizeControl.WorldPoint(new Vector3(1056f, 0f, 0f));

		FingerMover(vPos);
	}

	/// <summary>
	/// Resets the timer and step, then builds the intro tip for the type. English text is wrapped
	/// by FormatString and passed to InitTutorial. Korean first builds an empty panel, then adds
	/// GUIText objects under m_pTipContainerTrans, which that InitTutorial call has just set.
	/// Languages other than these two get no panel, but the timer still ends the intro after
	/// m_fShowTime.
	/// </summary>
	public void SetTutorial(byte bType)
	{
		InitRect();
		m_bTutorialType = bType;
		m_fTime = 0;
		m_bTutorialNumber = 0;

		if(m_bTutorialType == 1)
		{
			m_bTutorialNumber = 0;
			m_fShowTime = 15f;
			if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.ENGLISH)
			{
				string szText = "Select and place your Units in order to defend yourself against the Dinos.";
				szText = GlobalData.FormatString(szText, 26);
				InitTutorial("PLACE THE UNITS", szText);
			}
			else if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.KOREA)
			{
				InitTutorial(string.Empty, string.Empty);
				GameObject go = GlobalData.InitGUIText("유닛배치", 35, 0);
				Vector3 vPos = GlobalData.GUITextPos(m_vTipTitlePos);
				go.transform.position = vPos;
				go.transform.parent = m_pTipContainerTrans;

				GameObject go1 = GlobalData.InitGUIText("공룡의 공격을 막아내도록 유닛을 선택하시고, 타일에 배치해보세요.", 30, 18);
				go1.transform.position = GlobalData.GUITextPos(m_vTipTextPos);
				go1.transform.parent = m_pTipContainerTrans;
			}
		}

		if(m_bTutorialType == 2)
		{
			m_bTutorialNumber = 0;
			m_fShowTime = 15f;

			if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.ENGLISH)
			{
				string sayText;
				sayText = "Tap the Worker Slot first and the Mushrooms later, and then you can gather it!";
				sayText = GlobalData.FormatString(sayText, 25);
				InitTutorial("GATHERING MUSHROOM", sayText);
			}
			else if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.KOREA)
			{
				InitTutorial(string.Empty, string.Empty);
				GameObject go = GlobalData.InitGUIText("버섯모으기", 35, 0);
				Vector3 vPos = GlobalData.GUITextPos(m_vTipTitlePos);
				go.transform.position = vPos;
				go.transform.parent = m_pTipContainerTrans;

				GameObject go1 = GlobalData.InitGUIText("버섯은 유닛을 만드는데 필요합니다. 일꾼 선택하신 후, 버섯을 클릭하면 버섯을 모을 수 있어요. ", 30, 20);
				go1.transform.position = GlobalData.GUITextPos(m_vTipTextPos);
				go1.transform.parent = m_pTipContainerTrans;

			}
		}

		if(m_bTutorialType == 3)
		{
			m_bTutorialNumber = 0;
			m_fShowTime = 15f;
		 	

			if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.ENGLISH)
			{
				string szText = "Use powerful magic when emergency situation.";
				szText = GlobalData.FormatString(szText, 26);
				szText += "\nLet's try!!";
				InitTutorial("POWERFUL MAGIC", szText);
			}
			else if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.KOREA)
			{
				InitTutorial(string.Empty, string.Empty);
				GameObject go = GlobalData.InitGUIText("마법사용", 35, 0);
				Vector3 vPos = GlobalData.GUITextPos(m_vTipTitlePos);
				go.transform.position = vPos;
				go.transform.parent = m_pTipContainerTrans;

				GameObject go1 = GlobalData.InitGUIText("번개마법이 열렸습니다. 한번 따라해 보세요.", 30, 18);
				go1.transform.position = GlobalData.GUITextPos(m_vTipTextPos);
				go1.transform.parent = m_pTipContainerTrans;
			}

			// Type 3 uses entry 1 of the skill list. FixedUpdate later opens it and changes its
			// cooldown.
			m_pSkillObj = (SkillObject)m_pPlayGameUI.m_pSkillList[1];
		}
	}

	/// <summary>
	/// Replaces any previous tip with a new container and a 512x256 background. The title goes at
	/// (307, 423, 5) and the text at (307, 388, 4), one unit closer in z and scaled by 0.9.
	/// Textures are reloaded on every call.
	/// </summary>
	void InitTutorial(string szTitle, string szText)
	{
		if(m_pTipContainer != null)
		{
			Destroy(m_pTipContainer);
		}
		m_pTipContainer = new GameObject("TipTitle");
		m_pTipContainerTrans = m_pTipContainer.transform;
		Vector3 vPos = new Vector3(250f, 460f, 5f);

		OnTextureLoad();
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(3);
		GameObject goB = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(goB, vPos.x, vPos.y, vPos.z + 0.1f, 512f, 256f);
		GlobalData.ChangeTexture(goB, m_pTexTipBG);
		goB.transform.parent = m_pTipContainer.transform;
		goB.name = "TipBG";

		
		vPos.x += 57f;
		vPos.y -= 37f;
		GlobalData.ShowText(szTitle, vPos, m_pTipContainer); // 타이틀

		GameObject go = new GameObject("TipText");
		go.transform.parent = m_pTipContainer.transform;
		vPos.y -= 35f;
		vPos.z -= 1;

		GlobalData.ShowText(szText, vPos, go); // 텍스트
		go.transform.localScale *= 0.9f;


	}

	/// <summary>
	/// Title-less variant, used for the English heart tip. The text takes the title's spot at (307,
	/// 423) and is parented to the container itself.
	/// </summary>
	void InitTutorial(string szText)
	{
		if(m_pTipContainer != null)
		{
			Destroy(m_pTipContainer);
		}
		m_pTipContainer = new GameObject("TipTitle");
		Vector3 vPos = new Vector3(250f, 460f, 5f);
		
		OnTextureLoad();
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(3);
		GameObject goB = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(goB, vPos.x, vPos.y, vPos.z + 0.1f, 512f, 256f);
		GlobalData.ChangeTexture(goB, m_pTexTipBG);
		goB.transform.parent = m_pTipContainer.transform;
		goB.name = "TipBG";
		
		
		vPos.x += 57f;
		vPos.y -= 37f;
		
		GameObject go = new GameObject("TipText");
		go.transform.parent = m_pTipContainer.transform;

		GlobalData.ShowText(szText, vPos, m_pTipContainer); // 텍스트
		go.transform.localScale *= 0.9f;
	}

	/// <summary>
	/// Worker advice panel shown after the first mushroom tap. Besides the background, it adds a
	/// 128x64 tip label 30 units right of the panel origin.
	/// </summary>
	void InitTip()
	{
		m_pTipContainer = new GameObject("Tip");
		m_pTipContainerTrans = m_pTipContainer.transform;
		Vector3 vPos = new Vector3(250f, 460f, 5f);

		OnTextureLoad();
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(3);
		GameObject goB = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(goB, vPos.x, vPos.y, vPos.z + 0.1f, 512f, 256f);
		GlobalData.ChangeTexture(goB, m_pTexTipBG);
		goB.transform.parent = m_pTipContainerTrans;
		goB.name = "TipBG";

		GameObject goT = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(goT, vPos.x + 30f, vPos.y, vPos.z, 128f, 64f);
		GlobalData.ChangeTexture(goT, m_pTexTip);
		goT.transform.parent = m_pTipContainerTrans;
		goT.name = "Tip";

		if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.ENGLISH)
		{
			// The English text sits at (288, 388).
			vPos.x += 38f;
			vPos.y -= 72f;
			
			GlobalData.ShowText("produce as many worker as\nas possible earlier, you\nwill have more advantage", vPos, m_pTipContainer); // 텍스트
		}
		else if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.KOREA)
		{
			GameObject go = GlobalData.InitGUIText("일꾼을 가급적 빨리! 많이! 만드셔야 유리합니다.", 30, 18);
			go.transform.position = GlobalData.GUITextPos(m_vTipTextPos);
			go.transform.parent = m_pTipContainerTrans;
		}
	}

	/// <summary>
	/// FixedUpdate calls this on every tick once 2 seconds have passed while a tip exists, so the
	/// flag makes it run once per tip. The button is parented to the container so that destroying
	/// the tip removes it too. It is placed 0.1 in front in z.
	/// </summary>
	void AddCloseBtn()
	{
		if(m_flagBtnOn == true)
			return;

		Vector3 vPos = new Vector3(705f, 445f, 5f);

		m_pTipBtn = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(m_pTipBtn, vPos.x, vPos.y, vPos.z - 0.1f, 64f, 64f);
		GlobalData.ChangeTexture(m_pTipBtn, m_pTexCloseNor);
		m_pTipBtn.transform.parent = m_pTipContainer.transform;
		m_pTipBtn.name = "TipBTN";

		m_flagBtnOn = true;
		
	}

	// Update is called once per frame
	void Update () 
	{
		// Mobile devices go through touches and everything else through the mouse; both end in
		// ClickProcess.
		if(GlobalData.g_SystemInfo.IsMobileDevice() == true)
			TouchProcess();
		else
			MouseProcess();
	}

	/// <summary>
	/// Unity returns the fixed timestep for Time.deltaTime inside FixedUpdate, so the timers and
	/// the finger animation advance in fixed-step increments.
	/// </summary>
	void FixedUpdate()
	{
		FingerAnimation(Time.deltaTime);

		m_fTime += Time.deltaTime;

		if(m_pTipContainer != null)
		{
			// The timer is reset when most tips appear, so the close button shows about 2 seconds
			// after each one.
			if(m_fTime > 2f)
			{
				AddCloseBtn();
			}
		}

		if(m_bTutorialType == 1)
		{
			// The intro ends at 15 seconds, or on the next tick after a close tap pushes the timer
			// past 15. FingerOn then starts step 1.
			if(m_flagStart == false && m_fTime > m_fShowTime)
			{
				Destroy(m_pTipContainer);
				m_flagBtnOn = false;
				m_flagStart = true;
				FingerOn();

			}
			
			// Step 3 is set by the placement tap, which also zeroes the timer, so the removal tip
			// appears 1.5 seconds after the unit is placed.
			if(m_bTutorialNumber == 3 && m_fTime > 1.5f)
			{
				m_fTime = 0f;

				if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.ENGLISH)
				{
					string szText = "If you want to remove your unit, you can do it like this.";
					szText = GlobalData.FormatString(szText, 25);
					InitTutorial("REMOVE THE UNITS", szText);
				}
				else if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.KOREA)
				{
					InitTutorial(string.Empty, string.Empty);
					GameObject go = GlobalData.InitGUIText("유닛제거", 35, 0);
					Vector3 vPos = GlobalData.GUITextPos(m_vTipTitlePos);
					go.transform.position = vPos;
					go.transform.parent = m_pTipContainerTrans;
					
					GameObject go1 = GlobalData.InitGUIText("필요없는 유닛은 소환유닛을 사용해서 제거할 수 있어요. 한번 해볼까요.", 30, 18);
					go1.transform.position = GlobalData.GUITextPos(m_vTipTextPos);
					go1.transform.parent = m_pTipContainerTrans;
				}

				m_bTutorialNumber = 4;

			}

			// After the removal tip's show time, the finger points at the return button and step 5
			// waits for that tap.
			if(m_bTutorialNumber == 4)
			{
				if(m_fTime > m_fShowTime)
				{
					Destroy(m_pTipContainer);
					m_flagBtnOn = false;
					Vector3 vPos = new Vector3(650f, 570f);
					FingerMover(vPos);
					m_bTutorialNumber = 5;

				}
			}

			// Step 7 is set when the unit is removed, with m_fTime reset, so the heart tip
			// follows 2.5 seconds later.
			if(m_bTutorialNumber == 7)
			{
				if(m_fTime > 2.5f)
				{
					Destroy(m_pTipContainer);
					m_flagBtnOn = false;
					Vector3 vPos = new Vector3(0f, -10f);
					FingerMover(vPos);
					m_bTutorialNumber = 8;

					m_fTime = 0f;

					if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.ENGLISH)
					{
						string szText;
						szText = "Each time you let the dinos break in your camp, you lose a heart. Have a care not to lose all of the hearts.";
						szText = GlobalData.FormatString(szText, 25);
						InitTutorial(szText);
					}
					else if(GameConfig.GetLanguage() == CGlobalVoice.LANGUAGE.KOREA)
					{
						InitTutorial(string.Empty, string.Empty);
						GameObject go = GlobalData.InitGUIText("하트", 35, 0);
						Vector3 vPos2 = GlobalData.GUITextPos(m_vTipTitlePos);
						go.transform.position = vPos2;
						go.transform.parent = m_pTipContainerTrans;

						GameObject go1 = GlobalData.InitGUIText("공룡을 막아내지 못하면 하트가 하나씩 줄어듭니다. 하트를 모두 잃지 않도록 조심하세요.", 30, 18);
						go1.transform.position = GlobalData.GUITextPos(m_vTipTextPos);
						go1.transform.parent = m_pTipContainerTrans;
					}

					// The heart animation started here is stopped in step 8 by clearing
					// m_flagHeartBeat.
					m_pPlayGameUI.HeartBeat(); 
	
				}
			}

			if(m_bTutorialNumber == 8 )
			{
				if(m_fTime > m_fShowTime)
				{
					m_pPlayGameUI.m_flagHeartBeat = false;
					Destroy(m_pTipContainer);
					m_flagBtnOn = false;
					Vector3 vPos = new Vector3(0f, -20f);
					FingerMover(vPos);
					m_bTutorialNumber = 9;

				}
			}

			// Pans the camera right by 0.1 world units per fixed tick. Once it reaches
			// m_vLimitPos.x it is clamped there, step 10 starts and the timer is zeroed.
			if(m_bTutorialNumber == 9 )
			{
				m_vCameraPos = Camera.mainCamera.transform.position;
				if(m_vCameraPos.x >= m_vLimitPos.x)
				{
					m_vCameraPos.x = m_vLimitPos.x;
					Camera.mainCamera.transform.position = m_vCameraPos;
					m_bTutorialNumber = 10;
					m_fTime = 0f;
				}
				else
				{
					m_vCameraPos.x += 0.1f;
					Camera.mainCamera.transform.position = m_vCameraPos;
				}
			}


			// One second after the pan stops, the tutorial ends.
			if(m_bTutorialNumber == 10)
			{
				if(m_fTime > 1f)
				{
					EndTutorial();
					m_bTutorialNumber = 11;
				}		
				
			}

		}

		if(m_bTutorialType == 2)
		{
			if(m_flagStart == false && m_fTime > m_fShowTime)
			{
				Destroy(m_pTipContainer);
				m_flagBtnOn = false;
				m_flagStart = true;
				FingerOn();
			}

			// Step 3 comes from the mushroom tap, which resets the timer, so the worker tip stays
			// up for 5 seconds unless a close tap adds 15.
			if(m_fTime > 5f)
			{
				if(m_bTutorialNumber == 3 )
				{
					if(m_pTipContainer != null)
					{
						DestroyObject(m_pTipContainer);
					}
					EndTutorial();
					m_bTutorialNumber = 4;
				}
			}
		}

		if(m_bTutorialType == 3)
		{
			// When the intro ends, the lightning icon gets two effects, opens with a short
			// 3-second cooldown, and the finger moves from FingerOn's slot position to the magic
			// button.
			if(m_flagStart == false && m_fTime > m_fShowTime)
			{
				m_pMapObject.OnAddEffect((ushort)GamePlayConfig.EFFECT_ID.HIT_SEVEN, m_pSkillObj.m_pGameObject, 0);
				m_pMapObject.OnAddEffect((ushort)GamePlayConfig.EFFECT_ID.HIT_EIGHT, m_pSkillObj.m_pGameObject, 0);
				m_pSkillObj.SetOpen(true, GlobalData.g_TexNone); // 번개마법 활성
				m_pSkillObj.m_fCoolTime = 3f;

				Destroy(m_pTipContainer);
				m_flagBtnOn = false;
				m_flagStart = true;
				FingerOn();
				Vector3 vPos2 = new Vector3(735f, 570f);
				FingerMover(vPos2);
			}
			// Two seconds after the cast (step 3, timer reset), the configured lightning cooldown
			// is restored before the tutorial ends.
			if(m_fTime > 2f)
			{
				if(m_bTutorialNumber == 3  )
				{
					if(m_pTipContainer != null)
					{
						DestroyObject(m_pTipContainer);
						m_flagBtnOn = false;
					}

					m_pSkillObj.m_fCoolTime = GameConfig.GetThunderMagicCoolTime();
					EndTutorial();
					m_bTutorialNumber = 4;
				}
			}
		}
	}

	/// <summary>
	/// vPos is a screen position. A close tap adds 15 seconds, so any wait on m_fShowTime passes on
	/// the next tick; for example, 3 s becomes 18 s, which is more than 15. It also passes the
	/// 5-second and 2-second waits.
	/// </summary>
	void ClickProcess(Vector2 vPos)
	{
		if(m_flagBtnOn == true)
		{
			if(m_RectCloseTip.Contains(vPos) == true)
			{
				m_fTime += 15f;
				if(m_pTipBtn != null)
				{
					GlobalData.ChangeTexture(m_pTipBtn, m_pTexCloseOn);
				}

			}
		}

		if(m_bTutorialType == 1)
		{
			// Each step accepts taps only inside its own rectangle and ignores the rest. The
			// tutorial forwards an accepted tap to PlayGameUI itself, so the game still acts on
			// it.
			if(m_bTutorialNumber == 1)
			{
				if(m_RectSelectSlot.Contains(vPos) == true)
				{
					SlotItem pSlotItem = m_pPlayGameUI.m_pSlotItemMgr.OnSelectSlotItem(vPos);
					if(pSlotItem != null)
					{
						m_pPlayGameUI.OnSelectSlot(pSlotItem);
						m_bTutorialNumber = 2;
						Vector3 vPos2 = new Vector3(540f, 240f);
						FingerMover(vPos2);
					}
				}
			}


			else if(m_bTutorialNumber == 2)
			{
				if(m_RectSelectStone.Contains(vPos) == true)
				{
					// vPos widens to a Vector3 with z 0 before the screen-to-world conversion.
					Vector3 pWorldPos = Camera.mainCamera.ScreenToWorldPoint(vPos);

					Stone pStone = m_pMapObject.OnCheckSelectStone(pWorldPos);
					m_pPlayGameUI.OnCheckSelectItem(pWorldPos, pStone);

					// Zeroing the timer starts the 1.5-second wait that FixedUpdate uses before
					// showing the removal tip.
					m_bTutorialNumber = 3;
					m_fTime = 0;
					Vector3 vPos2 = new Vector3(0f, -20f);
					FingerMover(vPos2);
				}	
			
			}

			else if(m_bTutorialNumber == 5)
			{
				if(m_RectSelectReturn.Contains(vPos) == true)
				{
					// The return-button tap is forwarded through SelectTopUI, and the finger goes
					// back to the stone so the placed unit can be removed.
					m_bTutorialNumber = 6;
					Vector3 vPos2 = new Vector3(540f, 240f);
					FingerMover(vPos2);
					m_pPlayGameUI.SelectTopUI(vPos);
				}
			}

			else if(m_bTutorialNumber == 6)
			{
				if(m_RectSelectStone.Contains(vPos) == true)
				{
					Vector3 pWorldPos = Camera.mainCamera.ScreenToWorldPoint(vPos);
					
					Stone pStone = m_pMapObject.OnCheckSelectStone(pWorldPos);
					m_pPlayGameUI.OnCheckSelectItem(pWorldPos, pStone);
					m_bTutorialNumber = 7;
					m_fTime = 0;
				}
			}

		}

		if(m_bTutorialType == 2)
		{
			if(m_bTutorialNumber == 1)
			{
				if(m_RectSelectSlot.Contains(vPos) == true)
				{
					// As in type 1, a tap that selects no slot leaves the step as it is.
					SlotItem pSlotItem = m_pPlayGameUI.m_pSlotItemMgr.OnSelectSlotItem(vPos);
					if(pSlotItem != null)
					{
						m_bTutorialNumber = 2;
						Vector3 vPos2 = new Vector3(320f, 150f);
						FingerMover(vPos2);

						m_pPlayGameUI.OnSelectSlot(pSlotItem);
					}
					
				}
			}

			else if(m_bTutorialNumber == 2)
			{
				// The tap is forwarded as a pick position, the finger is parked, and the worker
				// tip appears. The timer reset starts the 5-second wait in FixedUpdate.
				if(m_RectSelectResource.Contains(vPos) == true)
				{

					m_bTutorialNumber = 3;
					m_pPlayGameUI.GetPickWorldPosition(vPos);
					Vector3 vPos2 = new Vector3(-10f, -10f);
					FingerMover(vPos2);
					InitTip();

					m_fTime = 0f;
				}
			}
		}

		if(m_bTutorialType == 3)
		{
			if(m_bTutorialNumber == 1)
			{
				// A tap on the magic button is forwarded through SelectTopUI, and the finger then
				// points at the stone area for the cast.
				if(m_RectSelectMagic.Contains(vPos) == true)
				{
					m_bTutorialNumber = 2;
					Vector3 vPos2 = new Vector3(540f, 240f);
					FingerMover(vPos2);
					m_pPlayGameUI.SelectTopUI(vPos);
				}
			}
			
			
			else if(m_bTutorialNumber == 2)
			{
				if(m_RectSelectStoneMagic.Contains(vPos) == true)
				{
					Vector3 pWorldPos = Camera.mainCamera.ScreenToWorldPoint(vPos);
					
					Stone pStone = m_pMapObject.OnCheckSelectStone(pWorldPos);
					m_pPlayGameUI.OnCheckSelectItem(pWorldPos, pStone);

					Vector3 vPos2 = new Vector3(0f, -20f);
					FingerMover(vPos2);

					m_bTutorialNumber = 3;
					m_fTime = 0;
				}	
				
			}

		}
	}

	/// <summary>
	/// Input.GetKey stays true while the left button is held, so ClickProcess runs on every such
	/// frame. TouchProcess, by contrast, reacts only when a touch begins.
	/// </summary>
	void MouseProcess()
	{
	
		if(Input.GetKey(KeyCode.Mouse0))
		{
			
			Vector3 vPos = Input.mousePosition;
			ClickProcess(vPos);
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// Only the first touch counts, and only in its Began phase, so each tap is handled once.
	/// </summary>
	void TouchProcess()
	{
		if(Input.touchCount == 0)
			return;

		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
			{
				ClickProcess(touch.position);
			}
		}
	}

	/// <summary>
	/// Destroys the finger, calls PlayGameUI.OnStartSet, and frees the finger, tip background and
	/// tip label textures.
	/// </summary>
	void EndTutorial()
	{
		Resources.UnloadUnusedAssets();
		Destroy(m_pFingerObject);
		m_pPlayGameUI.OnStartSet();

		GlobalData.DestroyTexture(m_pTexFinger);
		GlobalData.DestroyTexture(m_pTexTipBG);
		GlobalData.DestroyTexture(m_pTexTip);
	}

	/// <summary>
	/// Builds a new TextureManager on each call. Start and every tip builder call it, so the
	/// texture fields are refreshed before each use.
	/// </summary>
	void OnTextureLoad()
	{
		m_pTextureMgr = new TextureManager("UI/Scene/Play");

		m_pTexFinger = m_pTextureMgr.GetTexture2D("ui_icon_fingerpoint.png");
		m_pTexTipBG = m_pTextureMgr.GetTexture2D("ui_bg_tip.png");
		m_pTexTip = m_pTextureMgr.GetTexture2D("ui_text_tip.png");
		m_pTexCloseNor = m_pTextureMgr.GetTexture2D("ui_btn_tip_close_nor.png");
		m_pTexCloseOn = m_pTextureMgr.GetTexture2D("ui_btn_tip_close_on.png");
		
		m_pTextureMgr.UnloadUnusedAssets();
	}

	GameObject m_pFingerObject;
	/// <summary>
	/// Direction of the bob: +1 moves up, -1 moves down.
	/// </summary>
	int m_nFingerUpDown = 1;
	Vector3 m_vFingerPos;
	/// <summary>
	/// Seconds spent in the current half of the bob cycle.
	/// </summary>
	float m_fFingerMove;

	void FingerInit()
	{
		m_pFingerObject = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(m_pFingerObject, 20f, 80f, 7.7f, 128f, 128f);
		m_pFingerObject.name = "Finger";
		GlobalData.ChangeTexture(m_pFingerObject, m_pTexFinger);
	}

	/// <summary>
	/// Points the finger at the first slot and enters step 1. Callers rely on it to end the intro
	/// phase.
	/// </summary>
	void FingerOn()
	{
		GlobalData.ChangeTexture(m_pFingerObject, m_pTexFinger);
		Vector3 vPos = new Vector3(67f, 564f, 3f);
		FingerMover(vPos);

		m_bTutorialNumber = 1;
	}

	/// <summary>
	/// Shifts the target by +40 x and -45 y before the world conversion; for example, (540, 240)
	/// becomes (580, 195). It then fixes z at -8 and restarts the bob cycle at the new spot.
	/// </summary>
	void FingerMover(Vector3 vPos, byte bType = 0)
	{
		vPos.x += 40f;
		vPos.y -= 45f;
		vPos = SizeControl.WorldPoint(vPos);
		vPos.z = -8f;

		m_vFingerPos = vPos;
		m_fFingerMove = 0f;
	}

	/// <summary>
	/// Moves the finger by fDelta times the direction on each tick and flips direction after more
	/// than 0.4 s. It therefore drifts about 0.4 world units each way around the point set by
	/// FingerMover.
	/// </summary>
	void FingerAnimation(float fDelta)
	{
		if(m_pFingerObject == null)
			return;

		m_fFingerMove += fDelta;
		m_vFingerPos.y += fDelta * m_nFingerUpDown;
		m_pFingerObject.transform.position = m_vFingerPos;

		if(m_fFingerMove > 0.4f)
		{
			m_fFingerMove = 0f;
			m_nFingerUpDown *= (-1);
		}

	}
}
