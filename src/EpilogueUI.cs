/*
 * Plays a timed, scrolling epilogue scene. Start loads the textures, builds the background strip
 * and the text sprites, then shrinks and blanks most of them. Each FixedUpdate adds to m_fTime,
 * pans the camera right until m_fLimit, and lets TimeControl reveal sprites at fixed times by
 * swapping in their texture and starting a grow animation that OnPlayAnimation advances.
 * m_flagCall marks triggers not yet used and m_flagAniOn marks animations running. A click inside
 * m_RectSkip, or time past 27.5 s, calls EndEpilogue, which saves scene progress and loads
 * "WorldMap".
 */
using UnityEngine;
using System.Collections;

public class EpilogueUI : MonoBehaviour {
	public UITemplate m_UIBG;
	private SlotItemMgr 	m_pSlotItemMgr;
	private GameObject 		m_pSlotUIContainer;
	//--[ cam control ]--//
	private Vector3 		m_vCamPos;
	private bool 			flagMoveOn;
	//--[ time ]--//
	private float 			m_fTime;
	private GameObject 		m_pTimeObject;
	private Vector3 		m_vTimePos;
	/// <summary>
	/// Holds twelve sprites: FX-0 to FX-9 from the m_vTextScale loop in InitUI, then the two dot
	/// sprites at indices 10 and 11.
	/// </summary>
	private ArrayList 		m_pArrText;
	public float 			m_fMoveSpeed;
	/// <summary>
	/// World x from pixel 4185; once the camera's x passes it, ShowEpilogue stops panning.
	/// </summary>
	private float 			m_fLimit;
	//--[ animation effect ]--//
	private AnimationEffectMgr m_pEffectMgr;
	private Rect	 		m_RectSkip;
	/// <summary>
	/// Screen aspect divided by 3.55; ShowEpilogue multiplies pan speed by it so the scroll
	/// distance tracks the screen shape.
	/// </summary>
	private float 			m_fAspect;
	//--[ fx ]--//
	private bool[] 			m_flagAniOn;
	/// <summary>
	/// True until that step's animation first runs; TimeControl's else-if chain waits on it, so
	/// each step fires once and in order.
	/// </summary>
	private bool[]			m_flagCall;
	private  Vector3[] 		vBGScale;
	/// <summary>
	/// Starts as pixel sizes in InitVector; InitUI replaces entries with the resulting localScale,
	/// and those become the grow targets.
	/// </summary>
	private  Vector3[]	 	m_vTextScale;
	private  Vector3[]	 	m_vTextPos;
	//--[ texture ]--//
	private TextureManager 	m_pTextureMgr;
	private Texture2D[]		m_pTexUI;
	private void ShowEpilogue()
	{
		// Pans only while the camera's x is at or below the limit. The step is m_fMoveSpeed times
		// m_fAspect per fixed step, e.g. 0.1 * 1.0 = 0.1 units; TimeControl sets speed 0 to pause.
		if(Camera.main.transform.position.x > m_fLimit) return;
		m_vCamPos = Camera.main.transform.position;
		m_vCamPos.x+= m_fMoveSpeed*m_fAspect;
		Camera.main.transform.position = m_vCamPos;
	}
	//-----------------------------
	void Update()
	{
		// The effect manager runs on frame time here, while sprite growth runs per fixed step.
		if(m_pEffectMgr != null) m_pEffectMgr.OnUpdate(Time.deltaTime);
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 vPosition = Input.mousePosition;
			if(m_RectSkip.Contains(vPosition)) EndEpilogue();
		}
	}
	//-----------------------------
	void FixedUpdate()
	{
		//---------------------------
		if(flagMoveOn) ShowEpilogue();
		// TimeControl runs before the animation loop, so a step it starts in this call also takes
		// its first scale step, and clears its m_flagCall, in the same FixedUpdate.
		TimeControl(Time.deltaTime);
		//---------------------------//
		for(int i = 0; i < 11; i++)
		{
			if(m_flagAniOn[i]) OnPlayAnimation(i);
		}
		//------------------------//
	}
	//=============[ Timer ]=============//
	private void TimeControl(float fDelta)
	{
		m_fTime+= fDelta;
		if(m_pTimeObject != null)
		{
			uint nMi = (uint)m_fTime;
		}
		// Kept outside the else-if chain, so step 0 fires on its own schedule whatever the later
		// steps are doing.
		if(m_fTime > 0.6f && m_flagCall[0])
		{
			m_flagAniOn[0] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[3];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[3]);
		}
		if(m_fTime > 1.2f)
		{
			flagMoveOn = true;
		}
		// Only one branch of this chain fires per call. A later step is reached only after every
		// earlier m_flagCall in the chain is false, so if one fixed step jumps from 6.9 to 9.0 s,
		// steps 2 and 3 fire on the next calls.
		if(m_fTime > 7.0f && m_flagCall[1])
		{
			m_fMoveSpeed = 0.13f;
			m_flagAniOn[1] = true;
			// Stops step 0's growth wherever it is, leaving that sprite at its current scale.
			m_flagAniOn[0] = false;
			GameObject pTxtObj = (GameObject)m_pArrText[4];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[4]);
		}
		else if(m_fTime > 8.0f && m_flagCall[2])
		{			
			m_flagAniOn[2] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[5];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[5]);
			GlobalData.OnFXSoundPlay(407, pTxtObj);
		}
		else if(m_fTime > 8.8f && m_flagCall[3])
		{
			m_flagAniOn[3] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[6];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[6]);
			GlobalData.OnFXSoundPlay(407, pTxtObj);
		}
		else if(m_fTime > 13.5f && m_flagCall[4])
		{
			m_fMoveSpeed = 0.0f;
			m_flagAniOn[4] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[7];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[7]);
		}
		else if(m_fTime > 14.5f && m_flagCall[5])
		{
			// Fast pan between the pauses at 13.5 s and 15.0 s.
			m_fMoveSpeed = 0.95f;
			m_flagAniOn[5] = true;
		}
		else if(m_fTime > 15.0f && m_flagCall[6])
		{
			m_fMoveSpeed = 0.0f;
			m_flagAniOn[6] = true;
				
		}
		else if(m_fTime > 15.5f && m_flagCall[7])
		{
			m_flagAniOn[7] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[9];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[9]);
		}
		else if(m_fTime > 16.5f && m_flagCall[8])
		{
			m_flagAniOn[8] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[8];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[8]);
			GlobalData.OnFXSoundPlay(407, pTxtObj);
		}
		else if(m_fTime > 18.0f && m_flagCall[9])
		{
			m_flagAniOn[9] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[10];
			// The dot sprites at indices 10 and 11 reuse image 9 (texture index 8), as does sprite
			// 8.
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[8]);
			GlobalData.OnFXSoundPlay(407, pTxtObj);
		}
		else if(m_fTime > 18.5f && m_flagCall[10])
		{
			m_fMoveSpeed = 0.1f;
			m_flagAniOn[10] = true;
			GameObject pTxtObj = (GameObject)m_pArrText[11];
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[8]);
			GlobalData.OnFXSoundPlay(407, pTxtObj);
		}
		// Checked every call apart from the chain, so the scene ends at 27.5 s even if some steps
		// never fired.
		if(m_fTime > 27.5f) EndEpilogue();
	}
	private void EndEpilogue()
	{
		// Order matters: the GUI flag switches OnGUI to the black full-screen texture, textures
		// and scene objects are freed, then progress is flagged and saved before the level load.
		GlobalData.g_flagGUIEnabled = true;
		CleanScene();
		SingleTon.MyChar.m_flagScene[0] = true;
		SingleTon.MyChar.OnSaveScene();
		Application.LoadLevel("WorldMap");
	}
	//----------------------
	private void OnPlayAnimation(int nNum)
	{
		// Each case first clears its m_flagCall so TimeControl will not fire it again. Sprite
		// cases multiply the scale by a fixed factor each call until x reaches the target, then
		// snap to it. Starting from 0.1 of the target, 1.2 needs 13 steps (1.2^13 ≈ 10.7), 1.5
		// needs 6, 1.4 needs 7 and 1.08 needs 30.
		switch(nNum)
		{
			case 0: //----[ new target !]	
				m_flagCall[0] = false;
				GameObject pTxtObj = (GameObject)m_pArrText[3];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[3].x) {
					pTxtObj.transform.localScale = m_vTextScale[3];
					m_flagAniOn[0] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.2f;
				break;
			case 1: //----[ education ]----//
				m_flagCall[1] = false;
				pTxtObj = (GameObject)m_pArrText[4];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[4].x) {
					pTxtObj.transform.localScale = m_vTextScale[4];
					m_flagAniOn[1] = false;
					return;	
				}
				pTxtObj.transform.localScale*= 1.2f;
				break;
			case 2: 
				m_flagCall[2] = false;
				pTxtObj = (GameObject)m_pArrText[5];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[5].x) {
					pTxtObj.transform.localScale = m_vTextScale[5];
					m_flagAniOn[2] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.2f;
				break;
			case 3: 
				m_flagCall[3] = false;
				pTxtObj = (GameObject)m_pArrText[6];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[6].x) {
					pTxtObj.transform.localScale = m_vTextScale[6];
					m_flagAniOn[3] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.2f;
				break;
			case 4: 
				m_flagCall[4] = false;
				pTxtObj = (GameObject)m_pArrText[7];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[7].x) {
					pTxtObj.transform.localScale = m_vTextScale[7];
					m_flagAniOn[4] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.5f;
				break;
			case 5: 
				// Steps 5 and 6 only change pan speed in TimeControl, so they have no sprite and
				// end at once.
				m_flagCall[5] = false;
				m_flagAniOn[5] = false;
				break;
			case 6: 
				m_flagCall[6] = false;
				m_flagAniOn[6] = false;
				break;
			case 7: 
				m_flagCall[7] = false;
				pTxtObj = (GameObject)m_pArrText[9];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[9].x) {
					pTxtObj.transform.localScale = m_vTextScale[9];
					m_flagAniOn[7] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.08f;
				break;
			case 8: 
				m_flagCall[8] = false;
				pTxtObj = (GameObject)m_pArrText[8];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[8].x) {
					pTxtObj.transform.localScale = m_vTextScale[8];
					m_flagAniOn[8] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.4f;
				break;
			case 9: 
				m_flagCall[9] = false;
				pTxtObj = (GameObject)m_pArrText[10];
				// The dot sprites have no m_vTextScale entry of their own, so steps 9 and 10 grow
				// toward index 8's scale, which was built from the same 128 by 128 size.
				if(pTxtObj.transform.localScale.x >= m_vTextScale[8].x) {
					pTxtObj.transform.localScale = m_vTextScale[8];
					m_flagAniOn[9] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.4f;
				break;
			case 10: 
				m_flagCall[10] = false;
				pTxtObj = (GameObject)m_pArrText[11];
				if(pTxtObj.transform.localScale.x >= m_vTextScale[8].x) {
					pTxtObj.transform.localScale = m_vTextScale[8];
					m_flagAniOn[10] = false;
					return;
				}
				pTxtObj.transform.localScale*= 1.4f;
				break;
			case 11: 
				m_flagCall[10] = false;
				m_flagCall[11] = false;
				break;
		}
	}
	//---------------------------------------------------------------------
	private void InitSetting()
	{
		// Sprites 0 to 2 stay visible at full size. The rest start at 10% scale with the empty
		// texture, and TimeControl later gives each its image as it is revealed.
		for(int i = 0; i < 12; i++)
		{
			if(i <= 2) continue;
			GameObject pTxtObj = (GameObject)m_pArrText[i];
			pTxtObj.transform.localScale*= 0.1f;
			GlobalData.ChangeTexture(pTxtObj, GlobalData.g_TexNone);
		}
		AnimationEffect pAniEffect;
		// Starts an effect on the main camera through the manager that Update ticks; Start creates
		// m_pEffectMgr before calling this.
		pAniEffect = m_pEffectMgr.AddAnimationEffect(Camera.main.transform.gameObject, 1, 0.01f, true);
		pAniEffect.m_fLifeTime = 1.0f;
		pAniEffect.SetTargetPosition( new Vector3(100f, 100f, 3) );
	}
	//------------------
	private void InitVector()
	{
		// Pixel positions for all twelve sprites. Only the first ten have sizes here; the two dot
		// sprites use positions 10 and 11 with a fixed 128 by 128 size.
		m_vTextPos = new Vector3[12];
		m_vTextPos[0] = new Vector3(-100.0f, 760.0f, 8.0f);
		m_vTextPos[1] = new Vector3(500.0f, 356.0f, 8.0f);
		m_vTextPos[2] = new Vector3(685.0f, 580.0f, 8.0f);
		m_vTextPos[3] = new Vector3(720.0f, 550.0f, 8.0f); //-[new target!]-
        m_vTextPos[4] = new Vector3(1420.0f, 320.0f, 8.0f); //-[education]-
        m_vTextPos[5] = new Vector3(1500.0f, 500.0f, 8.0f);
        m_vTextPos[6] = new Vector3(1600.0f, 400.0f, 8.0f);
        m_vTextPos[7] = new Vector3(2200.0f, 580.0f, 8.0f);
		m_vTextPos[8] = new Vector3(3000.0f, 550.0f, 8.0f); //-[dot_big]-
		m_vTextPos[9] = new Vector3(2950.0f, 250.0f, 8.0f);
        m_vTextPos[10] = new Vector3(3370.0f, 570.0f, 8.0f); //-[dot_small]-
		m_vTextPos[11] = new Vector3(3470.0f, 550.0f, 8.0f);
		//=========================================================//
		m_vTextScale = new Vector3[10];
		m_vTextScale[0] = new Vector3(1024f, 512f);
		m_vTextScale[1] = new Vector3(512f, 512f);
		m_vTextScale[2] = new Vector3(128f, 128f);
		m_vTextScale[3] = new Vector3(512f, 256f); //[new target!]
		m_vTextScale[4] = new Vector3(64f, 64f); // -[education]-
		m_vTextScale[5] = new Vector3(256f, 64f);
		m_vTextScale[6] = new Vector3(256f, 64f);
		m_vTextScale[7] = new Vector3(512f, 512f);
		m_vTextScale[8] = new Vector3(128f, 128f); // -[dot_big]-
		m_vTextScale[9] = new Vector3(128f, 64f);
	}
	//---------------------------------------------------------------------
	private void InitUI()
	{
		// If template 4 is missing, no sprites or backgrounds are built.
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(4);
		if(m_UIBG == null)return;
		m_UIBG.OnLoadResource();
		//---------background---------
		vBGScale = new Vector3[3];
		// Three backgrounds placed side by side at pixel x 0, 2048 and 4096 (widths 2048, 2048,
		// 1024), forming the strip the camera pans over.
		GameObject pBGObj = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(4));
		SizeControl.initObj(pBGObj, 0, 833, 10.0f, 2048, 1024);
		vBGScale[0] = pBGObj.transform.localScale;
		GameObject pBGObj2 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(5));
		SizeControl.initObj(pBGObj2, 2048, 833, 10.0f, 2048, 1024);
		vBGScale[1] = pBGObj2.transform.localScale;
		GameObject pBGObj3 = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(6));
		SizeControl.initObj(pBGObj3, 4096, 833, 10.0f, 1024, 1024);
		vBGScale[2] = pBGObj3.transform.localScale;
		//------[ target text ]------//
		GameObject pTargetObj = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pTargetObj, 810.0f, 80.0f, 5.0f, 128, 64);
		GlobalData.ChangeTexture(pTargetObj, m_pTexUI[10]);
		// Parented to the camera so it stays in place on screen while the camera pans; it shows
		// the skip button texture.
		pTargetObj.transform.parent = Camera.mainCamera.transform;
		//------[ fx text ]------//
		GameObject pFXContainer = new GameObject("FX-Container");
		m_pArrText = new ArrayList();
		// Loops over m_vTextScale's ten entries, so FX-0 to FX-9 match texture indices 0 to 9.
		// Each size entry is then overwritten with the world scale that initObj produced.
		for(int i = 0; i < m_vTextScale.Length; i++)
		{
			GameObject pTxtObj = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pTxtObj, m_vTextPos[i], (Vector2)m_vTextScale[i]);
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[i]);
			pTxtObj.transform.parent = pFXContainer.transform;
			pTxtObj.name = "FX-"+i;
			m_pArrText.Add(pTxtObj);
			m_vTextScale[i] = pTxtObj.transform.localScale;
		}
		//------[ dot ]------//
		for(int i = 0; i < 2; i++)
		{
			GameObject pTxtObj = (GameObject)GameObject.Instantiate(m_UIBG.GetGameObject(0));
			SizeControl.initObj(pTxtObj, m_vTextPos[i+10], (Vector2)new Vector3(128, 128));
			GlobalData.ChangeTexture(pTxtObj, m_pTexUI[8]);
			pTxtObj.transform.parent = pFXContainer.transform;
			pTxtObj.name = "FX-"+(i+10).ToString();
			m_pArrText.Add(pTxtObj);
			// Tilts the two dots by different angles, 0.23 and 0.46.
			pTxtObj.transform.RotateAround(Vector3.back, 0.23f*(i+1));
		}
	}
	//---------------------------------------------------------------------
	private void Start()
	{
		// Order matters: textures must load before InitUI applies them, InitUI needs InitVector's
		// arrays, and InitSetting needs m_pEffectMgr and m_pArrText.
		m_fAspect = (SizeControl.CalAspect()/3.55f);
		GlobalData.g_flagGUIEnabled 	= false;
		Resources.UnloadUnusedAssets();
		OnTextureLoad();

		InitVector();
		InitUI();

		m_pEffectMgr 	= new AnimationEffectMgr();
		m_pTimeObject 	= new GameObject("Time");
		m_pTimeObject.transform.parent = Camera.mainCamera.transform;
		m_vTimePos 		= new Vector3(900, 620, 4);

		//---cam_control---//
		Vector3 vRight 	= SizeControl.GetWorldPostion(4185.0f, 0, 0);
		m_fLimit 		= vRight.x;
		m_fMoveSpeed 	= 0.1f;
		m_flagAniOn 	= new bool[12];
		// Every trigger starts armed; OnPlayAnimation disarms each one on its first run.
		m_flagCall 		= new bool[12]{true,true,true,true,true,true,true,true,true,true,true,true};
		m_RectSkip 	= SizeControl.GetWorldRect(815f, 25f, 120f, 50f);
		//-----------------------------//
		m_fTime = 0;
		// Plays sound 406 on the camera at 0.8 as the scene starts.
		GlobalData.OnFXSoundPlay(406, Camera.mainCamera.transform.gameObject, 0.8f);
		InitSetting();
	}
	//-----------------------------
	private void	OnTextureLoad()
	{
		m_pTextureMgr 		= new TextureManager("UI/Scene/Epilogue");
		// Indices 0 to 9 are the story images paired with sprite indices; 10 and 11 are the two
		// skip button states.
		m_pTexUI 			= new Texture2D[12]; 
		//------[ Story Texture ]------//
		m_pTexUI[0] 		= m_pTextureMgr.GetTexture2D("epilogue_01.png");
		m_pTexUI[1] 		= m_pTextureMgr.GetTexture2D("epilogue_02.png");
		m_pTexUI[2] 		= m_pTextureMgr.GetTexture2D("epilogue_03.png");
		m_pTexUI[3] 		= m_pTextureMgr.GetTexture2D("epilogue_04.png");
		m_pTexUI[4] 		= m_pTextureMgr.GetTexture2D("epilogue_05.png");
		m_pTexUI[5] 		= m_pTextureMgr.GetTexture2D("epilogue_06.png");
		m_pTexUI[6] 		= m_pTextureMgr.GetTexture2D("epilogue_07.png");
		m_pTexUI[7] 		= m_pTextureMgr.GetTexture2D("epilogue_08.png");
		m_pTexUI[8] 		= m_pTextureMgr.GetTexture2D("epilogue_09.png");
		m_pTexUI[9] 		= m_pTextureMgr.GetTexture2D("epilogue_10.png");
		//------[ Misc Texture ]------//
		m_pTexUI[10] 		= m_pTextureMgr.GetTexture2D("ui_btn_tutorial_skip_on.png");
		m_pTexUI[11] 		= m_pTextureMgr.GetTexture2D("ui_btn_tutorial_skip_nor.png");
		m_pTextureMgr.UnloadUnusedAssets();
	}
	/// <summary>
	/// Re-enables the GUI flag and destroys each given texture at once with DestroyImmediate.
	/// </summary>
	private void	DestroyTexture(Texture[] pTexture)
	{
		GlobalData.g_flagGUIEnabled 	= true;
		for(int i = 0; i < pTexture.Length; i++)
		{
			DestroyImmediate(pTexture[i]);
		}
	}
	//---------------------------------------------------------------------
	private void OnGUI()
	{
		// Draws a full-screen texture every GUI pass: the empty texture while the flag is false,
		// and black once EndEpilogue sets it, until the level changes.
		if(!GlobalData.g_flagGUIEnabled) GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), GlobalData.g_TexNone);
		else GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), GlobalData.g_TexBlack);
		
	}
	//---------------------------------------------------------------------
	private void CleanScene()
	{
		//---------[texture]---------
		GlobalData.DestroyTexture(m_pTexUI);
		//-------[scene]------//
		GlobalData.CleanScene();
	}
	//---------------------------------------------------------------------
}
