/*
 * On Start, loads the object and sprite templates and then creates a separate LoadingUI object,
 * set up with this GameObject and the method name "OnStart". OnStart attaches PlayGameMain and
 * links it back to this loader.
 */
using UnityEngine;

public class LoadingMain : MonoBehaviour
{
    private PlayGameMain m_pPlayGameMain;

    public LoadingMain()
    {

    }

    public void OnLoadingUIDisplay()
    {
        GameObject pGameObject = new GameObject("LoadingUI");
        LoadingUI pLoadingUI = pGameObject.AddComponent<LoadingUI>();
        pLoadingUI.Setup(gameObject, "OnStart");
    }

    public void OnStart()
    {
        m_pPlayGameMain = gameObject.AddComponent<PlayGameMain>();
        m_pPlayGameMain.m_pLoading = this;
    }

	void Start ()
    {
        GlobalData.OnLoadDataObjectTemplate();
        GlobalData.OnLoadDataSpriteTemplate();
        OnLoadingUIDisplay();
	}
}
