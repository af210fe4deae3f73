using UnityEngine;

public class WorldMapMain:MonoBehaviour
{
    private WorldMapUI m_pWorldMapUI = null;
#region Editor Func
	// Use this for initialization
	private void Start ()
	{
        //------------------------------------------
        //맵은 적이 액티브상태 혹은 적의 총알 액티브 상태로 인해 이펙트가 이유없이 출력되는 경우가 있다.
        //이펙트 동작을 멈추는 함수
        //------------------------------------------

        GlobalData.OnResetEffectTemplateMgr();
        ushort[] TempEffect = new ushort[] 
                             {50,//WorldMap_Title! A2_Title.prefab
                              51//WorldMap_Back_Choco_Roll.prefab
                             }; 
        GlobalData.OnLoadEffectTemplateMgr(TempEffect);

        // WorldMapUI is added at runtime and linked back to this controller.
        m_pWorldMapUI = gameObject.AddComponent<WorldMapUI>();
        m_pWorldMapUI.m_pWorldMapMain = this;
	}
	
	private void Update ()
	{
	}
#endregion
}
