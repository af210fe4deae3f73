using UnityEngine;

public class ShopMain : MonoBehaviour
{
	ShopUI  m_pShopUI  = null;//Shop에 대한 UI Class

	// Use this for initialization
	void Start ()
	{
		//필요한 이펙트 Template Manager 로드 한 후 이펙트 매니저 동작!!
		GlobalData.OnResetEffectTemplateMgr();
		ushort[] TempEffect = new ushort[]{99};
		GlobalData.OnLoadEffectTemplateMgr(TempEffect);
		// ShopUI is added at runtime and given a back-reference to this controller.
		m_pShopUI = gameObject.AddComponent<ShopUI>();//Monobehaviour를 상속한 클래스를 새로 생성함
		m_pShopUI.m_pShopMain = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
