using UnityEngine;

/// <summary>
/// Loading screen of the play scene (and, as LoadingIdleUI, of the inventory). It is drawn for one
/// frame, then the loader is called back by name once; it stays over the scene until the loader's
/// own Start has built it, then removes itself.
/// </summary>
public class LoadingUI : MonoBehaviour
{
	public GameObject m_pLoader;
	public string m_szCallBackFunction;

	private UITemplate m_UIBG;
	private TextureManager m_pTextureMgr;
	private Texture2D[] m_pTexUI;

	// 0 building, 1 shown, 2 called back
	private byte m_bStep = 0;

	public void Setup(GameObject pLoader, string szCallBackFunction)
	{
		m_pLoader = pLoader;
		m_szCallBackFunction = szCallBackFunction;
	}

	void Start()
	{
		m_pTextureMgr = new TextureManager("UI/Scene/Loading");
		m_pTexUI = new Texture2D[2];
		m_pTexUI[0] = m_pTextureMgr.GetTexture2D("ui_bg_loading.png");
		m_pTexUI[1] = m_pTextureMgr.GetTexture2D("ui_text_loading.png");
		m_pTextureMgr.UnloadUnusedAssets();

		GlobalData.OnLoadUITemplateMgr();
		m_UIBG = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(5);
		if (m_UIBG == null) return;
		m_UIBG.OnLoadResource();

		// In front of everything the loader builds behind it.
		GameObject pBG = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pBG, 0f, 640f, 1f, 960f, 640f);
		GlobalData.ChangeTexture(pBG, m_pTexUI[0]);
		pBG.name = "LoadingBG";
		pBG.transform.parent = transform;

		GameObject pText = (GameObject)Instantiate(m_UIBG.GetGameObject(0));
		SizeControl.initObj(pText, 672f, 96f, 0.9f, 256f, 64f);
		GlobalData.ChangeTexture(pText, m_pTexUI[1]);
		pText.name = "LoadingText";
		pText.transform.parent = transform;
	}

	void Update()
	{
		switch (m_bStep)
		{
			case 0:
				m_bStep = 1;
				break;
			case 1:
				// The previous scene's assets go before the loader starts its own.
				Resources.UnloadUnusedAssets();
				m_bStep = 2;
				m_pLoader.SendMessage(m_szCallBackFunction);
				break;
			case 2:
				GlobalData.DestroyTexture((Texture[])m_pTexUI);
				Destroy(gameObject);
				break;
		}
	}
}
