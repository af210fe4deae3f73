/*
 * Plays a timed prologue. Start loads the prologue textures and builds three background strips, a
 * skip button fixed to the camera, and fourteen text sprites. FixedUpdate then adds time to
 * m_fTime and, from 2.5 s, pans the camera right until it passes the world x of pixel 2816. A
 * chain of time thresholds reveals sprites one at a time, pairing a one-shot m_flagCall gate with
 * m_flagAniOn, which picks the OnPlayAnimation cases run each step. At 21 s, or on a click inside
 * m_RectSkip, EndPrologue sets and saves scene flag 0, frees the scene and loads WorldMap.
 */
using UnityEngine;
using System.Collections;

//Prologue Scene은 UITemplateManagementClass 다운로드 없이 바로 출력하므로 Main에서 직접 UI Template 호출
public class PrologueMain : MonoBehaviour
{
	public UITemplate m_UIBG;
	SlotItemMgr         m_pSlotItemMgr;
	GameObject          m_pSlotUIContainer = null;
	private GameObject  m_pMainBG;//BG 담당
	private Vector3     m_vCamPos;

	/// <summary>
	/// Set once m_fTime passes 2.5 s and never cleared; while it is set, each FixedUpdate advances
	/// the camera through ShowPrologue.
	/// </summary>
	bool     flagMoveOn = false;//설정 시간에서 항상 움직임
	/// <summary>
	/// Seconds since Start, summed from Time.deltaTime in FixedUpdate; every reveal threshold and
	/// the 21 s end are compared against it.
	/// </summary>
	float    m_fTime = 0.0f;
	/// <summary>
	/// Fourteen sprites in InitUI insertion order: 0 Text-0, 1–3 the Text-1 trio, 4 Text-2, 5
	/// Text-3, 6–7 the two Text-4 sprites, 8 Text-5, 9 Text-6, 10–13 the four Text-7 sprites;
	/// FixedUpdate and OnPlayAnimation index it directly, so reordering InitUI shifts every
	/// reference.
	/// </summary>
	ArrayList m_pArrText;//Prologue_Main 화면 텍스트
	public float m_fMoveSpeed = 0.0f;//배경 움직이는 간격 속도
	/// <summary>
	/// World x the camera must pass before panning stops; Start sets it from pixel x 2816.
	/// </summary>
	private float m_fLimit = 0.0f;
	AnimationEffectMgr m_pEffectMgr;//애니메이션 Manager
	Rect m_RectSkip = new Rect();

	GameObject pBG1;
	GameObject pBG2;
	GameObject pBG3;
	GameObject pBtnTitle;
	
	/// <summary>
	/// CalAspect() divided by 3.55 in Start; it scales the pan distance of each step.
	/// </summary>
	float m_fAspect = 0;

	//----------
	//신 화면 애니메이션 변수
	//----------
	bool[] m_flagAniOn;
	/// <summary>
	/// All entries start true; a FixedUpdate branch fires only while its entry is true, and
	/// OnPlayAnimation clears the entry in the same step, so each reveal happens once.
	/// </summary>
	bool[] m_flagCall;
	/// <summary>
	/// Growth targets per Text index; InitVector fills defaults, then InitUI overwrites each one
	/// with the sprite's actual localScale.
	/// </summary>
	Vector3[] m_vTextScale;
	Vector3[] m_vTextPos;

	TextureManager m_pTextureMgr;//Texture Manager
	/// <summary>
	/// Ten textures from OnTextureLoad: 0–7 texture the text sprites and arrows, 8 the skip button;
	/// CleanScene frees them.
	/// </summary>
	Texture2D[] m_pTexUI;
	

	//----------
	//신 초기화
	//----------
	void ShowPrologue()
	{
		// The test runs before the move, so the camera can end up one step past m_fLimit.
		if(Camera.main.transform.position.x > m_fLimit) return;
		else
		{
			m_vCamPos = Camera.main.transform.position;
			// Example: with m_fMoveSpeed 0.1 and m_fAspect 1.0, the camera gains 0.1 world units
			// per fixed step.
			m_vCamPos.x += m_fMoveSpeed*m_fAspect;		
			Camera.main.transform.position = m_vCamPos;
		}
	}

	void Update()
	{
		//로딩 후 Effect Manager 동작
		if(m_pEffectMgr != null)
		{
			m_pEffectMgr.OnUpdate(Time.deltaTime);
		}

		// A left click whose position lies in m_RectSkip ends the prologue at once, bypassing the
		// timeline.
		if (Input.GetMouseButtonDown(0) == true)
		{			
			Vector3 vPoint = Input.mousePosition;			
			if(m_RectSkip.Contains(vPoint) == true )
			{				
				EndPrologue();
			}
		}

	}
	void FixedUpdate()
	{
		//화면 이동
		if(flagMoveOn == true)	
			ShowPrologue();

		// The clock advances after the pan check, so panning begins on the step after m_fTime
		// first passes 2.5 s.
		TimeControl(Time.deltaTime);

		if(m_fTime > 2.5f)
		{
			flagMoveOn = true;
		}
		// Only one branch runs per step, tried in this order; a branch whose time has come but
		// whose gate is already cleared falls through to the next, so at most one reveal starts
		// per step. The final else is reached only once every gate from 1 to 9 is spent and
		// m_fTime passes 21.
		if(m_fTime > 6.7f && m_flagCall[1])
		{
			GameObject go = (GameObject)m_pArrText[4];
			GlobalData.ChangeTexture(go, m_pTexUI[2], 0);
			m_flagAniOn[1] = true;
			// Ends the Text-1 blink; the three copies keep whatever textures the last blink step
			// gave them.
			m_flagAniOn[0] = false;
		}
		else if(m_fTime > 8.0f && m_flagCall[2])
		{
			m_flagAniOn[2] = true;
			GameObject go = (GameObject)m_pArrText[5];
			GlobalData.ChangeTexture(go, m_pTexUI[3], 0);
		}
		else if(m_fTime > 10.0f && m_flagCall[3])
		{
			m_flagAniOn[3] = true;
			GameObject go = (GameObject)m_pArrText[7];
			GameObject go2 = (GameObject)m_pArrText[8];
			GlobalData.ChangeTexture(go, m_pTexUI[4], 0);
			GlobalData.ChangeTexture(go2, m_pTexUI[5], 0);

			GlobalData.OnFXSoundPlay(408, go, 0.6f);

			// Entry 8 moves toward (60, 50, 3) through an effect that m_pEffectMgr.OnUpdate steps
			// in Update.
			AnimationEffect pEffect = m_pEffectMgr.AddAnimationEffect(go2, AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE, 0.01f, true);
			pEffect.SetTargetPosition(new Vector3(60, 50, 3));
		}
		else if(m_fTime > 11.0f && m_flagCall[4])
		{
			m_flagAniOn[4] = true;
			GameObject go = (GameObject)m_pArrText[6];
			GameObject go2 = (GameObject)m_pArrText[9];
			GlobalData.ChangeTexture(go, m_pTexUI[4], 0);
			GlobalData.ChangeTexture(go2, m_pTexUI[6], 0);

			GlobalData.OnFXSoundPlay(408, go2, 0.6f);

			AnimationEffect pEffect = m_pEffectMgr.AddAnimationEffect(go2, AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE, 0.01f, true);
			pEffect.SetTargetPosition(new Vector3(80, 30, 3));
		}
		else if(m_fTime > 12.0f && m_flagCall[9])
		{
			m_flagAniOn[9] = true;
			
			// A fresh template object, kept in no field, is placed at (0, -400) and moved toward
			// (50, 20, 3).
			GameObject go3 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(go3, 0, -400, 8, 128f, 256f);			
			GlobalData.ChangeTexture(go3, m_pTexUI[5], 0);
			GlobalData.OnFXSoundPlay(408, go3, 0.6f);
			AnimationEffect pEffect2 = m_pEffectMgr.AddAnimationEffect(go3, AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE, 0.01f, true);
			pEffect2.SetTargetPosition(new Vector3(50, 20, 3));
		}
		else if(m_fTime > 15.0f && m_flagCall[8])
		{
			m_flagAniOn[8] = true;
			GameObject go = (GameObject)m_pArrText[13];
			GlobalData.ChangeTexture(go, m_pTexUI[7], 0);
			
			// The four Text-7 sprites share one texture and get effect lifetimes of 0.4–0.5 s.
			AnimationEffect pEffect = m_pEffectMgr.AddAnimationEffect(go, 1, 0.01f, true);
			pEffect.m_fLifeTime = 0.4f;
			pEffect.SetTargetPosition(new Vector3(0, 0, 3));
		}
		else if(m_fTime > 15.5f && m_flagCall[5])
		{
			m_flagAniOn[5] = true;
			GameObject go = (GameObject)m_pArrText[10];
			GlobalData.ChangeTexture(go, m_pTexUI[7], 0);

			AnimationEffect pEffect = m_pEffectMgr.AddAnimationEffect(go, 1, 0.01f, true);
			pEffect.m_fLifeTime = 0.5f;
			pEffect.SetTargetPosition(new Vector3(0, 0, 3));
		}
		else if(m_fTime > 16.0f && m_flagCall[6])
		{
			m_flagAniOn[6] = true;
			GameObject go = (GameObject)m_pArrText[11];
			GlobalData.ChangeTexture(go, m_pTexUI[7], 0);

			AnimationEffect pEffect = m_pEffectMgr.AddAnimationEffect(go, 1, 0.01f, true);
			pEffect.m_fLifeTime = 0.5f;
			pEffect.SetTargetPosition(new Vector3(320, 50, 3));
		}
		else if(m_fTime > 17.0f && m_flagCall[7])
		{
			m_flagAniOn[7] = true;
			GameObject go = (GameObject)m_pArrText[12];
			GlobalData.ChangeTexture(go, m_pTexUI[7], 0);

			AnimationEffect pEffect = m_pEffectMgr.AddAnimationEffect(go, 1, 0.01f, true);
			pEffect.m_fLifeTime = 0.5f;
			pEffect.SetTargetPosition(new Vector3(100, 100, 3));
		}
		else if(m_fTime > 21.0f)
		{
			EndPrologue();
		}


		// Runs after the reveal chain, so a slot switched on above is stepped in the same
		// FixedUpdate and its m_flagCall entry is cleared there.
		for(int i = 0; i < 10; i++)
		{
			if(m_flagAniOn[i] == true)
			{
				OnPlayAnimation(i);
			}
		}
	}
	void TimeControl(float fDelta)
	{
		m_fTime += fDelta;
	}

	//----------
	//신 이벤트
	//----------
	void EndPrologue()
	{
		// Switches OnGUI to drawing g_TexBlack over the whole screen.
		GlobalData.g_flagGUIEnabled = true;
		CleanScene();

		// Sets scene flag 0 and saves it before the level changes.
		SingleTon.MyChar.m_flagScene[0] = true;
		SingleTon.MyChar.OnSaveScene();

		// Destroys the background strips and the camera-parented skip button built in InitUI.
		GameObject.DestroyImmediate(pBG1);
		GameObject.DestroyImmediate(pBG2);
		GameObject.DestroyImmediate(pBG3);
		GameObject.DestroyImmediate(pBtnTitle);
		Application.LoadLevel("WorldMap");
	}
	
	//Animation Control
	void OnPlayAnimation(int nNum)
	{
		// Each case first clears its m_flagCall entry, locking out the FixedUpdate branch that
		// started it; cases 5–9 do nothing else.
		GameObject go;
		GameObject go2;
		GameObject go3;
		switch(nNum)
		{
		case 0:			
			m_flagCall[0] = false;
			go = (GameObject)m_pArrText[1];
			go2 = (GameObject)m_pArrText[2];
			go3 = (GameObject)m_pArrText[3];

			// Blink: at m_fTime 3.7 the fraction 0.7 shows copies 1 and 3 and hides 2; at 4.2 the
			// fraction 0.2 shows only copy 2, so the pattern flips every half second.
			if(m_fTime%1 > 0.5f)
			{
				GlobalData.ChangeTexture(go, m_pTexUI[1], 0);
				GlobalData.ChangeTexture(go2, GlobalData.g_TexNone, 0);
				GlobalData.ChangeTexture(go3, m_pTexUI[1], 0);
			}
			else
			{
				GlobalData.ChangeTexture(go, GlobalData.g_TexNone, 0);
				GlobalData.ChangeTexture(go2, m_pTexUI[1], 0);
				GlobalData.ChangeTexture(go3, GlobalData.g_TexNone, 0);
			}
			break;
		case 1:
			m_flagCall[1] = false;
			go = (GameObject)m_pArrText[4];
			
			// Grows by 1.3 per step until it reaches the stored full width; from the 0.1 start
			// that takes nine steps (1.3^8 ≈ 8.2 < 10, 1.3^9 ≈ 10.6), overshooting full size by
			// about 6%.
			if(go.transform.localScale.x < m_vTextScale[2].x)
			{
				go.transform.localScale *= 1.3f;
			}
			else
			{
				m_flagAniOn[1] = false;
            }
			break;
		case 2:
			m_flagCall[2] = false;
			go = (GameObject)m_pArrText[5];
			
			if(go.transform.localScale.x < m_vTextScale[3].x)
			{
				go.transform.localScale *= 1.3f;
			}
			else
			{
				m_flagAniOn[2] = false;
            }
			break;
		case 3:
			m_flagCall[3] = false;
			go = (GameObject)m_pArrText[7];

			// Grows toward 1.5 times full height; from 0.1 that needs 1.2^n ≥ 15, so 15 steps.
			// m_flagAniOn[3] stays set afterwards, and this test only stops the scaling.
			if(go.transform.localScale.y < m_vTextScale[4].y * 1.5f)
			{
				go.transform.localScale *= 1.2f;
			}
			break;
		case 4:
			m_flagCall[4] = false;
			go = (GameObject)m_pArrText[6];

			// Same pattern for the other Text-4 sprite, capped at 1.2 times the height stored in
			// m_vTextScale[4].
			if(go.transform.localScale.y < m_vTextScale[4].y * 1.2f)
			{
				go.transform.localScale *= 1.2f;
			}
			break;
		case 5:
			m_flagCall[5] = false;
			break;
		case 6:
			m_flagCall[6] = false;
			break;
		case 7:
			m_flagCall[7] = false;
			break;
		case 8:
			m_flagCall[8] = false;
            break;
		case 9:
			m_flagCall[9] = false;
			break;
		}
	}
	
	//----------
	//신 함수
	//----------
	void InitSetting()
	{
		// Starts the Text-1 blink and hides entries 4–13 with g_TexNone; entries 4–7 also shrink
		// to a tenth so cases 1–4 can grow them back.
		m_flagAniOn[0] = true;
		for(int i = 4; i < 14; i++)
		{
			GameObject go = (GameObject)m_pArrText[i];

			if(i< 8)
			{
				go.transform.localScale *= 0.1f;
			}
			GlobalData.ChangeTexture(go, GlobalData.g_TexNone, 0);
		}
	}


	//----------
	//신 함수
	//----------
	void InitVector()
	{
		// Must run before InitUI, which reads both arrays by Text index 0–7.
		m_vTextPos = new Vector3[8];
		//겹치지 않기 위하여 재배치
		m_vTextPos[0] = new Vector3(400, 350, 8);
		m_vTextPos[1] = new Vector3(140, 355, 8);
		m_vTextPos[2] = new Vector3(1000, 500, 8); 
		m_vTextPos[3] = new Vector3(1420, 620, 8);
		m_vTextPos[4] = new Vector3(1740, 400, 8);
		m_vTextPos[5] = new Vector3(1700, -400, 8);
		m_vTextPos[6] = new Vector3(1700, -120, 8);
		m_vTextPos[7] = new Vector3(2150, 400, 8);

		m_vTextScale = new Vector3[8];
		m_vTextScale[0] = new Vector3(128f, 128f);
		m_vTextScale[1] = new Vector3(256f, 64f);
		m_vTextScale[2] = new Vector3(512f, 256f);
		m_vTextScale[3] = new Vector3(512f, 256f);
		m_vTextScale[4] = new Vector3(128f, 32f);
		m_vTextScale[5] = new Vector3(128f, 256f);
		m_vTextScale[6] = new Vector3(128f, 128f);
		m_vTextScale[7] = new Vector3(512f, 256f);
	}

	void InitUI()
	{
		// Uses UI template 4; without it InitUI returns having created nothing.
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(4);
		
		if(m_UIBG == null)
			return;

		m_UIBG.OnLoadResource();

		// The strips start at x 0, 2047 and 3070, each one less than the running width total
		// (2048, then 3072), at z 10 behind the text at z 8.
		pBG1 = (GameObject)Instantiate(m_UIBG.GetGameObject(1));
		SizeControl.initObj(pBG1, 0, 832, 10, 2048, 1024);				
		
		pBG2 = (GameObject)Instantiate(m_UIBG.GetGameObject(2));		
		SizeControl.initObj(pBG2, 2047, 832, 10, 1024, 1024);
				
		pBG3 = (GameObject)Instantiate(m_UIBG.GetGameObject(3));		
		SizeControl.initObj(pBG3, 3070, 832, 10, 256, 1024);
				
		pBtnTitle = (GameObject)Instantiate(m_UIBG.GetGameObject(0));		
		SizeControl.initObj(pBtnTitle, 810, 80, 5, 128, 64);
		GlobalData.ChangeTexture(pBtnTitle, m_pTexUI[8], 0);

		// Parenting to the main camera keeps the skip button fixed on screen while the camera
		// pans.
		pBtnTitle.transform.parent = Camera.mainCamera.transform;
		
		m_pArrText = new ArrayList();
		
		for(int i = 0; i < 8; i++)
		{
			GameObject go;
			go =  (GameObject)Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(go, m_vTextPos[i], m_vTextScale[i]);
			GlobalData.ChangeTexture(go, m_pTexUI[i], 0);
			go.name = "Text-" + i;

			// Text-1 gets two extra rotated copies, at +30/+150 and +0/+70, added ahead of the
			// original, so entries 1–3 form the blinking trio.
			if(i == 1)
			{
				go.transform.RotateAround(Vector3.back, 0.16666667f);
			

				GameObject go2 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(go2, m_vTextPos[i].x + 30, m_vTextPos[i].y + 150, m_vTextPos[i].z, m_vTextScale[i]);
				GlobalData.ChangeTexture(go2, m_pTexUI[i], 0);
				go2.name = "Text-" + i;
				
				go2.transform.RotateAround(Vector3.back, 0.8f);
				m_pArrText.Add(go2);

				GameObject go3 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(go3, m_vTextPos[i].x, m_vTextPos[i].y + 70, m_vTextPos[i].z, m_vTextScale[i]);
				GlobalData.ChangeTexture(go3, m_pTexUI[i], 0);
				go3.name = "Text-" + i;
				
				go3.transform.RotateAround(Vector3.back, 0.45f);
				m_pArrText.Add(go3);
			}
			if(i == 2)
			{
				go.transform.RotateAround(Vector3.back, 25.5f);
			}
			// Text-4 adds one copy ahead of the original, giving entries 6 and 7.
			if(i == 4)
			{
				go.transform.RotateAround(Vector3.back, -1.2f);

				GameObject go2 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(go2, m_vTextPos[i].x + 200, m_vTextPos[i].y - 150, m_vTextPos[i].z, m_vTextScale[i]);
				GlobalData.ChangeTexture(go2, m_pTexUI[i], 0);
				go2.name = "Text-" + i;
				go2.transform.RotateAround(Vector3.back, -0.9f);
				m_pArrText.Add(go2);
			}
			// Text-7 adds three copies scaled 0.6, 0.8 and 1.0 as entries 10–12, ahead of the
			// original at 13.
			if(i == 7)
			{
				GameObject go2 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(go2, m_vTextPos[i].x + 280, m_vTextPos[i].y - 50, m_vTextPos[i].z, m_vTextScale[i]);
				GlobalData.ChangeTexture(go2, m_pTexUI[i], 0);
				go2.transform.localScale *= 0.6f;
				go2.name = "Text-" + i;
				m_pArrText.Add(go2);			
				go2.transform.RotateAround(Vector3.back, -0.2f);

				GameObject go3 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(go3, m_vTextPos[i].x + 460, m_vTextPos[i].y + 90, m_vTextPos[i].z, m_vTextScale[i]);
				GlobalData.ChangeTexture(go3, m_pTexUI[i], 0);
				go3.transform.localScale *= 0.8f;
				go3.name = "Text-" + i;
				m_pArrText.Add(go3);
				go3.transform.RotateAround(Vector3.back, 0.2f);

				GameObject go4 = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
				SizeControl.initObj(go4, m_vTextPos[i].x + 650, m_vTextPos[i].y + 250, m_vTextPos[i].z, m_vTextScale[i]);
				GlobalData.ChangeTexture(go4, m_pTexUI[i], 0);
				go4.transform.localScale *= 1.0f;
				go4.name = "Text-" + i;
				m_pArrText.Add(go4);
			}
			
			m_pArrText.Add(go);

			// Records the real localScale as the growth target before the Text-7 shrink below, so
			// m_vTextScale[7] keeps the unshrunk size.
			m_vTextScale[i] = go.transform.localScale;

			if(i == 7)
			{
				go.transform.localScale *= 0.4f;
			}
		}
	}

	void Start()
	{
		m_fAspect = SizeControl.CalAspect();
		m_fAspect /= 3.55f;

		// Cleared first so OnGUI draws g_TexNone while the prologue runs.
		GlobalData.g_flagGUIEnabled = false;
		// -- Load Texture
		OnTextureLoad();
		// Order matters: the textures and InitVector's arrays must exist before InitUI, and the
		// flag arrays before InitSetting and the first FixedUpdate.
		InitVector();

		// -- Init UI
		
		//Animation을 처리해 줄 Manager
		m_pEffectMgr = new AnimationEffectMgr();
		// Pixel x 2816, converted to world space, becomes the pan stop.
		Vector3 vLowerLimit = SizeControl.GetWorldPostion(2816, 0, 0, 0, 0);		
		m_fLimit = vLowerLimit.x;
		m_fMoveSpeed = 0.1f;
		m_flagAniOn		= new bool[10];
		m_flagCall		= new bool[]{true, true, true, true, true, true, true, true, true, true};
		
		// Hit area that Update tests the mouse position against.
		m_RectSkip = SizeControl.GetWorldRect(815, 25, 120, 50);

		InitUI();
		// Reset after the setup above so the timeline starts from zero.
		m_fTime = 0.0f;

		GlobalData.OnFXSoundPlay(400, Camera.mainCamera.transform.gameObject, 0.8f);

		InitSetting();
	}

	void OnTextureLoad()
	{
		// Textures load from the UI/Scene/Prologue folder; the slots set below are used by index
		// throughout this class.
		m_pTextureMgr   = new TextureManager("UI/Scene/Prologue");//폴더 선택
		
		m_pTexUI    = new Texture2D[10];
		m_pTexUI[0]	= m_pTextureMgr.GetTexture2D("prologue_01.png");
		m_pTexUI[1] = m_pTextureMgr.GetTexture2D("prologue_02.png");
		m_pTexUI[2] = m_pTextureMgr.GetTexture2D("prologue_03.png");
		m_pTexUI[3] = m_pTextureMgr.GetTexture2D("prologue_04.png");
		m_pTexUI[4] = m_pTextureMgr.GetTexture2D("prologue_05.png");
		m_pTexUI[5] = m_pTextureMgr.GetTexture2D("arrow1.png");
		m_pTexUI[6] = m_pTextureMgr.GetTexture2D("arrow2.png");
		m_pTexUI[7] = m_pTextureMgr.GetTexture2D("prologue_06.png");
		m_pTexUI[8] = m_pTextureMgr.GetTexture2D("ui_btn_tutorial_skip_on.png");
		m_pTexUI[9] = m_pTextureMgr.GetTexture2D("ui_btn_tutorial_skip_nor.png");
		
		m_pTextureMgr.UnloadUnusedAssets();//쓰지 않는 텍스쳐 메모리 회수
	}

	/// <summary>
	/// Sets g_flagGUIEnabled as EndPrologue does, then destroys every element of the array with
	/// DestroyImmediate.
	/// </summary>
	void DestroyTexture(Texture[] pTexture)
	{
		GlobalData.g_flagGUIEnabled = true;
		
		for(int i = 0; i < pTexture.Length; i++)
		{
			DestroyImmediate(pTexture[i]);
		}
	}

	/// <summary>
	/// Covers the whole screen on each GUI pass: g_TexNone while the prologue runs, g_TexBlack once
	/// EndPrologue or DestroyTexture sets the flag.
	/// </summary>
	void OnGUI()
	{
		if(!GlobalData.g_flagGUIEnabled)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GlobalData.g_TexNone);
		else
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GlobalData.g_TexBlack);
	}
	
	/// <summary>
	/// Frees this scene's textures through GlobalData before its global scene cleanup.
	/// </summary>
	void CleanScene()
	{
		GlobalData.DestroyTexture(m_pTexUI);
		GlobalData.CleanScene();
	}
}
