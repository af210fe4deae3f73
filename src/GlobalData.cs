using UnityEngine;
using System;
using System.Collections;
using System.Text;

/// <summary>
/// Shared state and helpers of every scene: save I/O, template access, sound, drawing, text and
/// numbers, the quit popup and the platform.
/// </summary>
public static class GlobalData
{
	//------------------------------------------------------------------
	// save I/O over PlayerPrefs
	//------------------------------------------------------------------
	public class CFileIO
	{
		public void SavePrefsforInt(string szKey, int nValue)			{ PlayerPrefs.SetInt(szKey, nValue); }
		public void SavePrefsforFloat(string szKey, float fValue)		{ PlayerPrefs.SetFloat(szKey, fValue); }
		public void SavePrefsforString(string szKey, string szValue)	{ PlayerPrefs.SetString(szKey, szValue); }

		// a missing key reads as nDefault (0), 0.0 or ""
		public int LoadPrefsforint(string szKey, int nDefault = 0)		{ return PlayerPrefs.GetInt(szKey, nDefault); }
		public float LoadPrefsforFloat(string szKey)					{ return PlayerPrefs.GetFloat(szKey); }
		public string LoadPrefsforString(string szKey)					{ return PlayerPrefs.GetString(szKey); }

		public void Delete(string szKey)								{ PlayerPrefs.DeleteKey(szKey); }
	}

	//------------------------------------------------------------------
	// the device the game runs on
	//------------------------------------------------------------------
	public class CSystemInfo
	{
		public bool IsMobileDevice()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}

		public bool IsPcPlatform()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.LinuxPlayer:
					return true;
			}
			return false;
		}
	}

	private const float LAYOUT_WIDTH		= 960.0f;		// the layout the positions are given in
	private const float LAYOUT_HEIGHT		= 640.0f;
	private const int	FORMAT_LINE_LENGTH	= 26;			// characters in a line of FormatString
	private const string TEXT_NAME			= "Text";		// holder of the glyphs of ShowText
	private const string NUMBER_NAME		= "Number";		// a digit of ShowNumber

	// glyphs of TexText, in table order: the digits 1 to 9 are 53 to 61, 0 is 62 and ':' is 69
	private const string TEXT_GLYPH = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz 1234567890.,!?'-:\"()/+%&;";
	private const int GLYPH_SPACE = 52;

	// glyph size, advance and line height in layout pixels, by the style of ShowText/ShowNumber:
	// 0 text, 1 slot cost, 2 result score, 3 resource and heart counts
	private static readonly float[,] GLYPH_STYLE = {
		{ 20.0f, 20.0f, 14.0f, 24.0f },
		{ 14.0f, 14.0f, 10.0f, 16.0f },
		{ 40.0f, 40.0f, 30.0f, 44.0f },
		{ 24.0f, 24.0f, 18.0f, 28.0f },
	};

	public static CFileIO g_FileIO = new CFileIO();
	public static CSystemInfo g_SystemInfo = new CSystemInfo();

	// templates
	public static TemplateMgr g_TemplateMgr = new TemplateMgr();
	public static SoundTemplateMgr g_SoundTemplateMgr = new SoundTemplateMgr();

	// sound
	public static bool g_flagBGMSound = true;
	public static bool g_flagFXSound = true;
	public static RSSoundMgr g_BGMSoundMgr = new RSSoundMgr(null);	// the scene's music; SetBGMSoundMgr moves it

	// state
	public static bool g_flagPlaying = true;			// true while the play objects run
	public static bool g_flagGUIEnabled = false;	// set before a scene change: OnGUI covers the screen
	public static bool g_flagPlayEnd = false;
	public static byte g_bShop = 0;					// the shop offer of the last result (2 to 5)
	public static float g_fWidth = Screen.width;

	// popup buttons in screen pixels: [0] yes (or OK), [1] no
	public static Rect[] g_RectPopupBtn = new Rect[2];

	// textures
	public static Texture2D g_TexNone = MakeTexture("none", new Color(0f, 0f, 0f, 0f));
	public static Texture2D g_TexBlack = MakeTexture("black", Color.black);
	public static Texture[] g_TexShadow = LoadTextures("UI/Global/shadow_", 8);	// by SHADOWSIZE
	public static Texture[] g_TexMagic = LoadTextures("UI/Global/magic_", 2);	// attack, hope
	public static Texture[] g_TexDot = LoadTextures("UI/Global/dot_", 2);		// ally, monster
	public static Texture[] TexText = LoadTextures("UI/Global/text_", TEXT_GLYPH.Length);

	private static Texture[] m_pTexPopup = null;	// bg, yes, no, ok
	private static GameObject m_pQuadPrefab = null;
	private static Hashtable m_hashGUIStyle = new Hashtable();

	private static Texture2D MakeTexture(string szName, Color color)
	{
		Texture2D pTexture = new Texture2D(1, 1);
		pTexture.SetPixels(new Color[] { color });
		pTexture.Apply(false);
		pTexture.name = szName;
		return pTexture;
	}

	private static Texture[] LoadTextures(string szPath, int nCount)
	{
		Texture[] pTexture = new Texture[nCount];
		for (int i = 0; i < nCount; i++)
		{
			pTexture[i] = (Texture)Resources.Load(szPath + i.ToString("00"), typeof(Texture2D));
		}
		return pTexture;
	}

	//------------------------------------------------------------------
	// template loading and lookup (forwards to the managers)
	//------------------------------------------------------------------
	public static void OnLoadItemTemplateMgr() { g_TemplateMgr.OnLoadItemTemplateMgr(); }
	public static void OnLoadUITemplateMgr() { g_TemplateMgr.OnLoadUITemplateMgr(); }
	public static void OnLoadDataMapTemplateMgr() { g_TemplateMgr.OnLoadDataMapTemplateMgr(); }
	public static void OnLoadDataStageTemplateMgr() { g_TemplateMgr.OnLoadDataStageTemplateMgr(); }
	public static void OnLoadDataObjectTemplate() { g_TemplateMgr.OnLoadDataObjectTemplate(); }
	public static void OnLoadDataSpriteTemplate() { g_TemplateMgr.OnLoadDataSpriteTemplate(); }
	public static void OnLoadDefenceWeaponTemplateMgr() { g_TemplateMgr.OnLoadDefenceWeaponTemplateMgr(); }
	public static void OnResetEffectTemplateMgr() { g_TemplateMgr.OnResetEffectTemplateMgr(); }
	public static void OnLoadEffectTemplateMgr(ushort[] aEffectID) { g_TemplateMgr.OnLoadEffectTemplateMgr(aEffectID); }
	public static void LoadSoundTemplateData() { g_SoundTemplateMgr.LoadSoundTemplateData(); }

	public static ItemTemplate GetItemTemplate(ushort wRefID) { return g_TemplateMgr.GetItemTemplate(wRefID); }
	public static StageTemplate GetStageTemplate(ushort wStageID, byte bPlayType) { return g_TemplateMgr.GetStageTemplate(wStageID, bPlayType); }
	public static ObjectTemplate GetObjectTemplate(ushort wRefID) { return g_TemplateMgr.GetObjectTemplate(wRefID); }
	public static ResourceTemplate LoadResourceTemplate(ushort wRefID) { return g_TemplateMgr.LoadResourceTemplate(wRefID); }
	public static DefenceTemplate LoadDefenceTemplate(ushort wRefID) { return g_TemplateMgr.LoadDefenceTemplate(wRefID); }
	public static MobTemplate LoadMobTemplate(ushort wRefID) { return g_TemplateMgr.LoadMobTemplate(wRefID); }
	public static CharacterTemplate LoadCharacterTemplate(ushort wRefID) { return g_TemplateMgr.LoadCharacterTemplate(wRefID); }

	//------------------------------------------------------------------
	// sound
	//------------------------------------------------------------------
	/// <summary>
	/// Reads the music and effect switches; a new profile has both on.
	/// </summary>
	public static void OnLoadLocalSoundOption()
	{
		g_flagBGMSound = g_FileIO.LoadPrefsforint("BGMSound", 1) == 1;
		g_flagFXSound = g_FileIO.LoadPrefsforint("FXSound", 1) == 1;
	}

	public static void OnSaveLocalSoundOption()
	{
		g_FileIO.SavePrefsforInt("BGMSound", g_flagBGMSound ? 1 : 0);
		g_FileIO.SavePrefsforInt("FXSound", g_flagFXSound ? 1 : 0);
	}

	/// <summary>
	/// The scene's music manager now plays on pGameObject.
	/// </summary>
	public static void SetBGMSoundMgr(GameObject pGameObject)
	{
		g_BGMSoundMgr = new RSSoundMgr(pGameObject);
	}

	/// <summary>
	/// Plays sound wRefID once on pGameObject and returns the length of its clip, which the click
	/// animations wait for. While the effect sound is off nothing plays, but the length is the same.
	/// </summary>
	public static float OnFXSoundPlay(ushort wRefID, GameObject pGameObject, float fVolume = 1.0f)
	{
		SoundTemplate pTemplate = g_SoundTemplateMgr.GetSoundTemplate(wRefID);
		if (pTemplate == null)
		{
			return 0.0f;
		}

		RSSound pSound = new RSSound(pGameObject, pTemplate);
		if (g_flagFXSound)
		{
			pSound.OnPlay(fVolume, 1.0f, 0.0f);
			// the source goes when the clip is over
			UnityEngine.Object.Destroy(pSound.m_pAudioSource, pSound.GetLength());
		}
		return pSound.GetLength();
	}

	//------------------------------------------------------------------
	// drawing
	//------------------------------------------------------------------
	/// <summary>
	/// Sets the texture of material nIndex.
	/// </summary>
	public static void ChangeTexture(GameObject pGameObject, Texture pTexture, int nIndex = 0)
	{
		pGameObject.renderer.materials[nIndex].mainTexture = pTexture;
	}

	/// <summary>
	/// Draws pTexture over the object: a copy of material nIndex with that texture is added last.
	/// </summary>
	public static void AddTexture(GameObject pGameObject, Texture pTexture, int nIndex)
	{
		Material[] pMaterials = pGameObject.renderer.materials;
		Material pMaterial = new Material(pMaterials[nIndex]);
		pMaterial.mainTexture = pTexture;
		AddMaterial(pGameObject, pMaterial);
	}

	/// <summary>
	/// Sets the texture of material nIndex; an object with fewer materials gets copies of its last
	/// one up to that index.
	/// </summary>
	public static void ChangeMaterial(GameObject pGameObject, Texture pTexture, int nIndex)
	{
		Material[] pMaterials = pGameObject.renderer.materials;
		if (pMaterials.Length <= nIndex)
		{
			Material[] pNew = new Material[nIndex + 1];
			for (int i = 0; i <= nIndex; i++)
			{
				pNew[i] = i < pMaterials.Length ? pMaterials[i] : new Material(pMaterials[pMaterials.Length - 1]);
			}
			pMaterials = pNew;
		}
		pMaterials[nIndex].mainTexture = pTexture;
		pGameObject.renderer.materials = pMaterials;
	}

	public static void AddMaterial(GameObject pGameObject, Material pMaterial)
	{
		Material[] pMaterials = pGameObject.renderer.materials;
		Material[] pNew = new Material[pMaterials.Length + 1];
		pMaterials.CopyTo(pNew, 0);
		pNew[pMaterials.Length] = pMaterial;
		pGameObject.renderer.materials = pNew;
	}

	/// <summary>
	/// Takes off the material that AddMaterial put on (or the renderer's instance of it).
	/// </summary>
	public static void RemoveMaterial(GameObject pGameObject, Material pMaterial)
	{
		Material[] pMaterials = pGameObject.renderer.materials;
		ArrayList listMaterial = new ArrayList();
		foreach (Material pOld in pMaterials)
		{
			if (pOld == pMaterial || pOld.name == pMaterial.name + " (Instance)")
			{
				continue;
			}
			listMaterial.Add(pOld);
		}
		if (listMaterial.Count == pMaterials.Length)
		{
			return;
		}
		pGameObject.renderer.materials = (Material[])listMaterial.ToArray(typeof(Material));
	}

	/// <summary>
	/// Frees the textures a scene made; a null array or entry is passed over.
	/// </summary>
	public static void DestroyTexture(Texture[] pTexture)
	{
		if (pTexture == null)
		{
			return;
		}
		for (int i = 0; i < pTexture.Length; i++)
		{
			DestroyTexture(pTexture[i]);
		}
	}

	public static void DestroyTexture(Texture pTexture)
	{
		if (pTexture != null)
		{
			UnityEngine.Object.DestroyImmediate(pTexture);
		}
	}

	/// <summary>
	/// Turns a billboard (a plane made with no rotation) to face the camera.
	/// </summary>
	public static void SetBillBoardRation(GameObject pGameObject)
	{
		SizeControl.SetSEE(pGameObject);
	}

	/// <summary>
	/// The place of unit wRefID on a stone: its centre over the stone's point.
	/// </summary>
	public static Vector3 FixObjectPosition(ushort wRefID, Vector3 vPos)
	{
		ObjectTemplate pTemplate = GetObjectTemplate(wRefID);
		if (pTemplate != null)
		{
			vPos.x -= pTemplate.m_vCenterOffset.x;
			vPos.y -= pTemplate.m_vCenterOffset.y;
		}
		return vPos;
	}

	/// <summary>
	/// Debug outline of a screen rect in the scene view.
	/// </summary>
	public static void DrawRect(Rect rect)
	{
		Camera pCamera = Camera.main;
		Vector3 v0 = pCamera.ScreenToWorldPoint(new Vector3(rect.xMin, rect.yMin, 1.0f));
		Vector3 v1 = pCamera.ScreenToWorldPoint(new Vector3(rect.xMax, rect.yMin, 1.0f));
		Vector3 v2 = pCamera.ScreenToWorldPoint(new Vector3(rect.xMax, rect.yMax, 1.0f));
		Vector3 v3 = pCamera.ScreenToWorldPoint(new Vector3(rect.xMin, rect.yMax, 1.0f));
		Debug.DrawLine(v0, v1, Color.red);
		Debug.DrawLine(v1, v2, Color.red);
		Debug.DrawLine(v2, v3, Color.red);
		Debug.DrawLine(v3, v0, Color.red);
	}

	// a textured quad placed at a layout rect (top-left x, y) under pParent
	private static GameObject MakeQuad(string szName, float x, float y, float z, float w, float h, Texture pTexture, Transform pParent)
	{
		if (m_pQuadPrefab == null)
		{
			m_pQuadPrefab = (GameObject)Resources.Load("UI/Prefab/NoneObject");
		}
		GameObject pQuad = (GameObject)UnityEngine.Object.Instantiate(m_pQuadPrefab);
		pQuad.name = szName;
		SizeControl.initObj(pQuad, x, y, z, w, h);
		SizeControl.SetSEE(pQuad);
		ChangeTexture(pQuad, pTexture, 0);
		pQuad.transform.parent = pParent;
		return pQuad;
	}

	//------------------------------------------------------------------
	// text and numbers
	//------------------------------------------------------------------
	/// <summary>
	/// A GUIText object of that font size; nWrap > 0 breaks the text into lines of that many
	/// characters.
	/// </summary>
	public static GameObject InitGUIText(string szText, int nSize, int nWrap)
	{
		GameObject pGameObject = new GameObject("GUIText");
		GUIText pText = pGameObject.AddComponent<GUIText>();
		pText.fontSize = nSize;
		pText.text = nWrap > 0 ? FormatString(szText, nWrap) : szText;
		return pGameObject;
	}

	/// <summary>
	/// New text for a GUIText object; a size or wrap of 0 leaves the size and the lines as given.
	/// </summary>
	public static void ChangeGUIText(GameObject pGameObject, string szText, int nSize = 0, int nWrap = 0)
	{
		GUIText pText = pGameObject.guiText;
		if (nSize > 0)
		{
			pText.fontSize = nSize;
		}
		pText.text = nWrap > 0 ? FormatString(szText, nWrap) : szText;
	}

	/// <summary>
	/// The GUIText position (viewport, 0 to 1) of a layout point.
	/// </summary>
	public static Vector3 GUITextPos(Vector3 vPos)
	{
		return new Vector3(vPos.x / LAYOUT_WIDTH, vPos.y / LAYOUT_HEIGHT, vPos.z);
	}

	/// <summary>
	/// Breaks the text into lines of at most nLineLength characters, between words where it can.
	/// </summary>
	public static string FormatString(string szText, int nLineLength = FORMAT_LINE_LENGTH)
	{
		StringBuilder sb = new StringBuilder();
		string[] szLines = szText.Split('\n');
		for (int nLine = 0; nLine < szLines.Length; nLine++)
		{
			if (nLine > 0)
			{
				sb.Append('\n');
			}
			int nCount = 0;
			foreach (string szWord in szLines[nLine].Split(' '))
			{
				string szRest = szWord;
				if (nCount > 0)
				{
					if (nCount + 1 + szRest.Length > nLineLength)
					{
						sb.Append('\n');
						nCount = 0;
					}
					else
					{
						sb.Append(' ');
						nCount++;
					}
				}
				// a word longer than a line is cut
				while (szRest.Length > nLineLength)
				{
					sb.Append(szRest.Substring(0, nLineLength));
					sb.Append('\n');
					szRest = szRest.Substring(nLineLength);
				}
				sb.Append(szRest);
				nCount += szRest.Length;
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Writes the text in glyph quads from the layout point (top-left of the first glyph) under
	/// pParent, in place of the text written there before; "" only clears it.
	/// </summary>
	public static void ShowText(string szText, Vector3 vPos, GameObject pParent, int nType = 0)
	{
		Transform pOld = pParent.transform.Find(TEXT_NAME);
		if (pOld != null)
		{
			UnityEngine.Object.DestroyImmediate(pOld.gameObject);
		}
		if (szText.Length == 0)
		{
			return;
		}

		GameObject pText = new GameObject(TEXT_NAME);
		pText.transform.parent = pParent.transform;

		float x = vPos.x;
		float y = vPos.y;
		for (int i = 0; i < szText.Length; i++)
		{
			char c = szText[i];
			if (c == '\n')
			{
				x = vPos.x;
				y -= GLYPH_STYLE[nType, 3];
				continue;
			}
			int nGlyph = TEXT_GLYPH.IndexOf(c);
			if (nGlyph < 0)
			{
				continue;	// no glyph (e.g. the '\0' after a typed text)
			}
			if (nGlyph != GLYPH_SPACE)
			{
				MakeQuad(c.ToString(), x, y, vPos.z, GLYPH_STYLE[nType, 0], GLYPH_STYLE[nType, 1], TexText[nGlyph], pText.transform);
			}
			x += GLYPH_STYLE[nType, 2];
		}
	}

	// glyph of a digit: 1 to 9 are 53 to 61, 0 is 62
	private static Texture GetNumberTexture(char cDigit)
	{
		return TexText[TEXT_GLYPH.IndexOf(cDigit)];
	}

	/// <summary>
	/// Writes the number in digit quads from the layout point, straight under pParent, in place of
	/// the digits written there before.
	/// </summary>
	public static void ShowNumber(uint dwNumber, Vector3 vPos, GameObject pParent, int nStyle)
	{
		for (int i = pParent.transform.childCount - 1; i >= 0; i--)
		{
			GameObject pOld = pParent.transform.GetChild(i).gameObject;
			if (pOld.name == NUMBER_NAME)
			{
				UnityEngine.Object.DestroyImmediate(pOld);
			}
		}

		string szNumber = dwNumber.ToString();
		for (int i = 0; i < szNumber.Length; i++)
		{
			MakeQuad(NUMBER_NAME, vPos.x + i * GLYPH_STYLE[nStyle, 2], vPos.y, vPos.z, GLYPH_STYLE[nStyle, 0], GLYPH_STYLE[nStyle, 1],
				GetNumberTexture(szNumber[i]), pParent.transform);
		}
	}

	/// <summary>
	/// Hides the digits of ShowNumber under pParent.
	/// </summary>
	public static void DisableNumber(GameObject pParent)
	{
		for (int i = 0; i < pParent.transform.childCount; i++)
		{
			GameObject pDigit = pParent.transform.GetChild(i).gameObject;
			if (pDigit.name == NUMBER_NAME)
			{
				ChangeTexture(pDigit, g_TexNone, 0);
			}
		}
	}

	/// <summary>
	/// Shows nNumber in the digit objects of the list, the first digit in the first object; objects
	/// past the last digit are blank.
	/// </summary>
	public static void ChangeNumber(int nNumber, ArrayList listDigit)
	{
		string szNumber = nNumber.ToString();
		for (int i = 0; i < listDigit.Count; i++)
		{
			GameObject pDigit = (GameObject)listDigit[i];
			ChangeTexture(pDigit, i < szNumber.Length ? GetNumberTexture(szNumber[i]) : g_TexNone, 0);
		}
	}

	/// <summary>
	/// The GUI style of that name; "TextNN" has font size NN.
	/// </summary>
	public static GUIStyle GetGUIStyle(string szName)
	{
		GUIStyle pStyle = (GUIStyle)m_hashGUIStyle[szName];
		if (pStyle == null)
		{
			pStyle = new GUIStyle();
			pStyle.fontSize = int.Parse(szName.Substring(4));
			m_hashGUIStyle[szName] = pStyle;
		}
		return pStyle;
	}

	//------------------------------------------------------------------
	// screen and scene
	//------------------------------------------------------------------
	public static int CalScreenWidth(float fWidth)
	{
		return (int)(fWidth * Screen.width / LAYOUT_WIDTH);
	}

	public static int CalScreenHeight(float fHeight)
	{
		return (int)(fHeight * Screen.height / LAYOUT_HEIGHT);
	}

	/// <summary>
	/// A popup in the middle of the screen, kept in view under the camera. nTextType 1 writes the
	/// text as GUIText (any language), 0 in glyph quads. nButtonType 1 asks, with the buttons
	/// g_RectPopupBtn[0] yes and [1] no; 0 is a notice with one OK button at [0].
	/// </summary>
	public static GameObject OnPopup(string szText, int nTextType, int nButtonType)
	{
		if (m_pTexPopup == null)
		{
			m_pTexPopup = new Texture[4];
			m_pTexPopup[0] = (Texture)Resources.Load("UI/Global/ui_bg_popup", typeof(Texture2D));
			m_pTexPopup[1] = (Texture)Resources.Load("UI/Global/ui_btn_popup_yes", typeof(Texture2D));
			m_pTexPopup[2] = (Texture)Resources.Load("UI/Global/ui_btn_popup_no", typeof(Texture2D));
			m_pTexPopup[3] = (Texture)Resources.Load("UI/Global/ui_btn_popup_ok", typeof(Texture2D));
		}

		GameObject pPopup = new GameObject("Popup");
		pPopup.transform.parent = Camera.main.transform;
		MakeQuad("PopupBG", 224, 448, 0.3f, 512, 256, m_pTexPopup[0], pPopup.transform);

		Vector3 vTextPos = new Vector3(260, 410, 0.2f);
		if (nTextType == 1)
		{
			GameObject pText = InitGUIText(szText, 30, 0);
			pText.transform.position = GUITextPos(vTextPos);
			pText.transform.parent = pPopup.transform;
		}
		else
		{
			ShowText(szText, vTextPos, pPopup, 0);
		}

		// the buttons are 128 x 64 with their top at y 300
		if (nButtonType == 1)
		{
			MakeQuad("PopupYes", 300, 300, 0.2f, 128, 64, m_pTexPopup[1], pPopup.transform);
			MakeQuad("PopupNo", 532, 300, 0.2f, 128, 64, m_pTexPopup[2], pPopup.transform);
			g_RectPopupBtn[0] = SizeControl.GetWorldRect(300, 236, 128, 64);
			g_RectPopupBtn[1] = SizeControl.GetWorldRect(532, 236, 128, 64);
		}
		else
		{
			MakeQuad("PopupOK", 416, 300, 0.2f, 128, 64, m_pTexPopup[3], pPopup.transform);
			g_RectPopupBtn[0] = SizeControl.GetWorldRect(416, 236, 128, 64);
			g_RectPopupBtn[1] = new Rect(0, 0, 0, 0);
		}
		return pPopup;
	}

	/// <summary>
	/// Frees what the scene left before the next one loads.
	/// </summary>
	public static void CleanScene()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
