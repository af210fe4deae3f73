/*
 * When the current stage is a mini-game stage or below the inventory-opening stage, loads the
 * PlayGame scene at once; otherwise reloads effect, object and sprite templates, then shows a
 * loading UI whose callback, OnStart, attaches InventoryUI.
 */
using UnityEngine;

public class InventoryMain : MonoBehaviour {


	private InventoryUI m_pInventoryUI;

    public InventoryMain() {

    }

    /// <summary>
    /// 로딩 창
    /// </summary>
    public void OnLoadingUIDisplay() {
        GameObject loadingObj = new GameObject("LoadingUI");
        LoadingIdleUI loadingUI = loadingObj.AddComponent<LoadingIdleUI>();
        // Hands the loading UI this GameObject and the name of OnStart, the method that attaches
        // the inventory UI.
        loadingUI.Setup(gameObject, "OnStart");        
    }

    public void OnStart()
    {
		m_pInventoryUI = gameObject.AddComponent<InventoryUI>();
		// The back-reference lets the UI reach this component.
		m_pInventoryUI.m_pInventotyMain = this;   
    }

    private void Start()
    {
        ushort wStageID = SingleTon.MyChar.m_wCurStageID;
        
        ushort[] arrayminiGame = GameConfig.GetMiniGameStage();
        
        for (int i = 0; i < arrayminiGame.Length; i++)
        {
            if (arrayminiGame[i] == wStageID)
            {
                Application.LoadLevel("PlayGame");

                return;
            }
        }

        // If GetOpenInven returned 5, stage 4 would leave for PlayGame while stage 5 would go on
        // to load the inventory.
        if (SingleTon.MyChar.m_wCurStageID < GameConfig.GetOpenInven())
        {
            Application.LoadLevel("PlayGame");

            return;
        }

        GlobalData.OnResetEffectTemplateMgr();
        ushort[] aEffectID = { 51 };
        GlobalData.OnLoadEffectTemplateMgr(aEffectID);
        GlobalData.OnLoadDataObjectTemplate();
        GlobalData.OnLoadDataSpriteTemplate();
        OnLoadingUIDisplay();        
    }
}
