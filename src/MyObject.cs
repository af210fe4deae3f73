/*
 * Holds the local player's profile (money, hearts, six tutorial and six scene flags, difficulty,
 * extra slot count, double-bonus count, current map and stage) along with an InventoryMgr and a
 * StageMgr, and saves each value under its own key through GlobalData.g_FileIO. OnLoadMyInfo loads
 * the inventory first, then stage data, then the single values. OnSaveMyInfo writes the single
 * values back but not inventory or stages, which are saved by their own managers whenever an item
 * or stage change is made. ResetInfoData builds a fresh profile: new managers, a seeded inventory,
 * saved values and sixty stages. Each item insert goes through OnAddItem or OnAddDinoItem, which
 * take an empty slot and save that inventory after a successful insert.
 */
using System;
using UnityEngine;

public class MyObject : MonoBehaviour{
	/// <summary>
	/// The initializer value 100 is replaced with 0 by the constructor and again by ResetInfoData.
	/// </summary>
	public uint			m_dwObjectID = 100;           ///< 오브젝트 아이디
	public byte			m_bType;               	   ///< 타입.
	public string 		m_szAccountID; 				///< ID (33)
	public string		m_szName; 					///< 닉네임 (15)
	public uint 		m_dwMoney;					///< 머니 (4)
	public ushort		m_wMyHeart;					///< 하트 개수 ( 2 )
	/// <summary>
	/// Both flag arrays hold exactly six entries; the load and save loops index 0 to 5, and keys
	/// are built as "Tutorial0".."Tutorial5" and "Scene0".."Scene5".
	/// </summary>
	public bool[]		m_flagTutorial;				///< 튜토리얼 플래그 ( 6 )
	public bool[]		m_flagScene;				///< scene 플래그 ( 6 )
	public bool			m_flagDifficulty;			///< 난이도 플래그 ( 1 )
	public ushort		m_wCurMapID = 1;			///< 현재 Map ID ( 2 )
	public ushort		m_wCurStageID = 1;			///< 현재 Stage ID ( 2 )
	
	public byte			m_bAddSlotCount;			///< 추가한 슬롯 갯수 (1)
	public uint			m_dwDoubleBonus;			///< double 보상 횟수 (4) 
	public InventoryMgr	m_InventoryMgr;				/// 인벤토리 관리자
	public StageMgr		m_pStageMgr;				/// stage 관리자
	public bool			m_flagServerConnect;		/// 최초 접속했는지 여부 
	/// <summary>
	/// Only SetGameResult and GetGameResult touch this value, and it is never written to storage.
	/// </summary>
	private byte		m_bGameResult;
	
	/// <summary>
	/// These three floats cache the last value passed to or read from the matching save and load
	/// methods.
	/// </summary>
	private float m_fBGMTime;
	private float m_fBGMVolume;
	private float m_fFXVolume;
	/// 생성자
	public MyObject(){
		m_dwObjectID = 0;
		m_InventoryMgr = new InventoryMgr();
		m_pStageMgr = new StageMgr();
		m_dwMoney = 0;
		m_bAddSlotCount = 0;
		m_flagTutorial = new bool[6];
		m_flagScene = new bool[6];
		m_flagDifficulty = false;
		m_dwDoubleBonus = 1;
	}
	/// <summary>
	/// The order matters: ResetItemData needs the new InventoryMgr, OnSaveMyInfo writes the reset
	/// values so the next OnLoadMoney finds 500000 stored instead of taking the default, and
	/// OpenStageData fills the new StageMgr. m_wMyHeart is not reset, so its current value is what
	/// gets saved.
	/// </summary>
	public void ResetInfoData(){
		m_dwObjectID = 0;
		m_InventoryMgr = new InventoryMgr();
		m_pStageMgr = new StageMgr();
		m_pStageMgr.m_wTopStage = 60;
		// A reset grants 500000 coins; OnLoadMoney only substitutes the default when no value is
		// stored.
		m_dwMoney = 500000;
		m_bAddSlotCount = 0;
		// Every tutorial flag is set true here, unlike the all-false arrays the constructor
		// builds.
		m_flagTutorial = new bool[] {true, true, true, true, true, true};
		m_flagScene = new bool[6];
		m_flagDifficulty = false;
		m_dwDoubleBonus = 1;
		ResetItemData();
		OnSaveMyInfo();
		OpenStageData();
	}
	
	/// <summary>
	/// Item templates are loaded before any GetItemTemplate lookup. Stored inventory is then read
	/// and the sack and dino inventories emptied, so every item afterwards comes from
	/// FullItemSetting, NewItemSetting and OpenDinoData; the slot inventory is not cleared here.
	/// </summary>
	public void ResetItemData(){
		GlobalData.OnLoadItemTemplateMgr();	
		m_InventoryMgr.OnLoadLocalData();
		m_InventoryMgr.m_pSackInventory.RemoveAll();
		m_InventoryMgr.m_pDinoInventory.RemoveAll();
		FullItemSetting();
		NewItemSetting();
		OpenDinoData();
	}
	
	/// <summary>
	/// Adds stages 1 through 60 (the loop stops before 61), matching the top stage of 60 set in
	/// ResetInfoData, and saves the stage manager once after all are added.
	/// </summary>
	public void OpenStageData(){
		for(ushort i=1; i<61; i++){
			StageTemplate pStageTemplate = GlobalData.GetStageTemplate(i, 1);
			Stage pStage = new Stage(i, pStageTemplate, 0);	
			m_pStageMgr.AddStage(pStage);
		}
		m_pStageMgr.LocalDataSave();
	}
	
	/// <summary>
	/// Walks ref IDs 1200 to 1220, twenty-one in all; AddNewItem sends each to the dino inventory
	/// and skips any already held.
	/// </summary>
	public void OpenDinoData(){
		for(ushort i=1200; i<1221; i++){
			AddNewItem(i);
		}
	}
	/// Stage 선택
	public void OnChoiceStage(ushort wMapID, ushort wStageID){
		m_wCurMapID = wMapID;
		m_wCurStageID = wStageID;
	}
	/// 다음 스테이지 설정
	public void OnNextStage(){
		m_wCurStageID++;
		m_wCurMapID = m_pStageMgr.OnReturnMapID(m_wCurStageID);
	}
	/// 이전스테이지 설정
	public void OnBeforeStage(){
		m_wCurStageID--;
		m_wCurMapID = m_pStageMgr.OnReturnMapID(m_wCurStageID);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate (){
	}
	
	/// <summary>
	/// Ref IDs 1000 to 1199 go to the sack inventory, 1200 and above to the dino inventory, and
	/// anything below 1000 is not stored. An insert happens only when no item with that ref ID is
	/// already in the target inventory; for example AddNewItem(1205) adds only if the dino
	/// inventory lacks 1205. The returned Item is built from the template here and is a separate
	/// object from the one OnAddItem or OnAddDinoItem creates and stores.
	/// </summary>
	public Item AddNewItem(ushort wTemplateRefID){
		ItemTemplate pItemTemplate = GlobalData.GetItemTemplate(wTemplateRefID);	
		Item pItem = new Item(pItemTemplate);
		if(pItemTemplate != null)
		{
			if(( wTemplateRefID<1200) && wTemplateRefID >= 1000){
				if(m_InventoryMgr.m_pSackInventory.GetRefItem(wTemplateRefID) == null){
					//1. 아이템이 없고 갯수가 1인 경우만 추가해준다.				
					OnAddItem(pItemTemplate, 1);
				}
			}else if(wTemplateRefID >= 1200){
				if(m_InventoryMgr.m_pDinoInventory.GetRefItem(wTemplateRefID) == null){
					OnAddDinoItem(pItemTemplate, 1);	
					
				}
			}
		}
		return pItem;	
	}
	
	/// <summary>
	/// Each volume or time setter caches the value and writes it as a float under a fixed key; the
	/// matching loader reads that key back into the same field.
	/// </summary>
	public void OnSaveBGMVolume(float fVolume){
		m_fBGMVolume = fVolume;
		string szBGMVolume = "BGMVolume";
		GlobalData.g_FileIO.SavePrefsforFloat(szBGMVolume, m_fBGMVolume);	
	}
	public float OnLoadBGMVolume(){
		string szBGMVolume = "BGMVolume";
		m_fBGMVolume = GlobalData.g_FileIO.LoadPrefsforFloat(szBGMVolume);	
		return m_fBGMVolume;
	}
	
	public void OnSaveBGMFX(float fVolume){
		m_fFXVolume = fVolume;
		string szFXVolume = "FXVolume";
		GlobalData.g_FileIO.SavePrefsforFloat(szFXVolume, m_fFXVolume);	
	}
	public float OnLoadBGMFX(){
		string szFXVolume = "FXVolume";
		m_fFXVolume = GlobalData.g_FileIO.LoadPrefsforFloat(szFXVolume);	
		return m_fFXVolume;
	}
	
	public void OnSaveBGMTime(float fTime){
		m_fBGMTime = fTime;
		string szBGMTime = "BGMTime";
		GlobalData.g_FileIO.SavePrefsforFloat(szBGMTime, m_fBGMTime);
	}
	public float OnLoadBGMTime(){
		string szBGMTime = "BGMTime";
		m_fBGMTime = GlobalData.g_FileIO.LoadPrefsforFloat(szBGMTime);
		return m_fBGMTime;
	}
	/// Slot 추가 개수 로드
	public void OnLoadAddSlot(){
		string szAddSlot = "AddSlot";
		int nData = GlobalData.g_FileIO.LoadPrefsforint(szAddSlot);
		m_bAddSlotCount = (byte)nData;
	}
	/// Slot 추가 개수 저장
	public void OnSaveAddSlot(){
		string szAddSlot = "AddSlot";
		GlobalData.g_FileIO.SavePrefsforInt(szAddSlot, m_bAddSlotCount);	
	}
	/// Double Bonus 로드
	public void OnLoadDoubleBonus(){
		string szDoubleBonus = "DoubleBonus";
		int nData = GlobalData.g_FileIO.LoadPrefsforint(szDoubleBonus);
		if(nData<1){
			nData=1;
		}
		m_dwDoubleBonus = (uint)nData;
	}
	/// Double Bonus 저장
	public void OnSaveDoubleBonus(){
		string szDoubleBonus = "DoubleBonus";
		GlobalData.g_FileIO.SavePrefsforInt(szDoubleBonus, (int)m_dwDoubleBonus);	
	}
	
	/// <summary>
	/// Only a stored 1 reads as true; any other value, for example 2, reads as false. OnSaveScene
	/// writes only 1 or 0.
	/// </summary>
	public void OnLoadScene(){
		int n=0;
		for(int i=0; i<6; i++){
			string szScene = "Scene"+i;
			n = GlobalData.g_FileIO.LoadPrefsforint(szScene);
			if(n == 1){
				m_flagScene[i] = true;
			}else{
				m_flagScene[i] = false;
			}
		}
	}
	public void OnSaveScene(){
		int n=0;
		for(int i=0; i<6; i++){
			string szScene = "Scene"+i;
			if(m_flagScene[i]){
				n = 1;	
			}else{
				n = 0;	
			}
			GlobalData.g_FileIO.SavePrefsforInt(szScene, n);
		}
	}
	//stage 정보를 로드한다.
	public void OnLoadStageData(){
		GlobalData.OnLoadDataMapTemplateMgr();
		GlobalData.OnLoadDataStageTemplateMgr();
		m_pStageMgr.OnLoadLocalData();
	}
	
	///난이도 읽음
	public void OnLoadDifficulty()
	{
		string szDifficulty = "difficulty";		
		string szFlag = GlobalData.g_FileIO.LoadPrefsforString(szDifficulty);
		if(szFlag == "True" || szFlag == "False"){
			m_flagDifficulty =  Convert.ToBoolean(GlobalData.g_FileIO.LoadPrefsforString(szDifficulty));
		}
		GameConfig.SetEasyMode(m_flagDifficulty);
	}

	///난이도 저장
	public void OnSaveDifficulty()
	{
		string szDifficulty = "difficulty";
		GlobalData.g_FileIO.SavePrefsforString(szDifficulty, Convert.ToString(m_flagDifficulty));
	}
	///난이도 변경
	///return 
	///true 저장 성공
	///false 저장 실패
	public bool OnChangeDifficulty(bool flagDifficulty)
	{
		if(m_flagDifficulty != flagDifficulty)
		{
			m_flagDifficulty = flagDifficulty;
			OnSaveDifficulty();
			return true;	
		}
		OnSaveDifficulty();
		return false;
	}
	///튜토리얼 
	public void OnLoadTutorial()
	{
		int n =0;
		for(int i = 0;i<6; i++){
			string szTutorialNum = "Tutorial"+i;
			n = GlobalData.g_FileIO.LoadPrefsforint(szTutorialNum);
			if(n == 1){
				m_flagTutorial[i] = true;	
			}else{
				m_flagTutorial[i] = false;	
			}
		}
	}
	
	///튜토리얼 저장
	public void OnSaveTutorial()
	{
		int nTutorials = 0;
		for(int i = 0; i < 6; i++){
			string szTutorialNum = "Tutorial"+i;
			if(m_flagTutorial[i]){
				nTutorials = 1;	
			}else{
				nTutorials = 0;
			}
			GlobalData.g_FileIO.SavePrefsforInt(szTutorialNum, nTutorials);	
		}
	}
		///튜토리얼 변경
	///return 
	///true 저장 성공
	///false 저장 실패
	public bool OnChangeTutorial(int nNum, bool flagTutorial)
	{
		m_flagTutorial[nNum] = flagTutorial;
		OnSaveTutorial();
		return true;
	}
	///돈 읽음
	public void OnLoadMoney()
	{
		string szMoney = "money";		
		// Only a profile with no money saved yet (a new one) gets the default money; a saved 0 stays 0.
		m_dwMoney = (uint)GlobalData.g_FileIO.LoadPrefsforint(szMoney);
		if(m_dwMoney == 0 && GlobalData.g_FileIO.LoadPrefsforint(szMoney, -1) < 0){
			OnChangeMoney(GameConfig.GetDefaultMoney(), true);	
		}
	}
	///돈 저장
	public void OnSaveMoney()
	{
		string szMoney = "money";
		GlobalData.g_FileIO.SavePrefsforInt(szMoney, (int)m_dwMoney);
	}
	///하트 읽음
	public void OnLoadHeart()
	{
		string szHeart = "Heart";		
		m_wMyHeart = (ushort)GlobalData.g_FileIO.LoadPrefsforint(szHeart);
		// Likewise only a profile with no hearts saved yet gets 5.
		if(m_wMyHeart == 0 && GlobalData.g_FileIO.LoadPrefsforint(szHeart, -1) < 0){
			OnChangeHeart(5, true);	
		}
	}
	///하트 저장
	public void OnSaveHeart()
	{
		string szHeart = "Heart";
		GlobalData.g_FileIO.SavePrefsforInt(szHeart, m_wMyHeart);
	}
	
	///하트 변경
	public void OnChangeHeart(ushort wAddHeart)
	{
		m_wMyHeart += wAddHeart;
		OnSaveHeart();
	}
	
	///stage 정보 저장
	public void OnSaveStageMgr(){
		m_pStageMgr.LocalDataSave();
	}
	
	/// 정보를 읽고-> 초기화한다.
	public void OnLoadMyInfo(){
		
		//1. inventory 선언후 읽고 초기화 및 로드하고 .
		OnLoadInventoryData();
		//2. stage 객체를 생성하여 정보를 초기화한다. 
		OnLoadStageData();
		
		OnLoadMoney();
		OnLoadHeart();
		OnLoadTutorial();
		OnLoadDifficulty();
		OnLoadScene();
		OnLoadAddSlot();
		OnLoadDoubleBonus();
	}
	///플레이어 정보를 저장한다.
	public void OnSaveMyInfo()
	{
		//1. 돈 정보 저장 
		OnSaveMoney();
		//2. 하트 저장
		OnSaveHeart();
		//3. 튜토리얼 정보
		OnSaveTutorial();
		//4 난이도
		OnSaveDifficulty();
		//5 플레이한 씬 정보
		OnSaveScene();
		OnSaveAddSlot();
		OnSaveDoubleBonus();
	}
	
	public void SetGameResult(byte bGameResult)
	{
		m_bGameResult = bGameResult;
	}
	
	public byte GetGameResult()
	{
		return m_bGameResult;
	}
	
	/// <summary>
	/// The template is looked up by stage ID alone through the template manager. A missing template
	/// returns null and adds nothing; on success the stage is added to m_pStageMgr but not saved.
	/// </summary>
	public Stage OnCreateStage(ushort wStageID)
	{
		//1. 스테이지 템플릿을 읽고 
		StageTemplate pStageTemplate = GlobalData.g_TemplateMgr.m_StageTemplateMgr.GetStageTemplate(wStageID);
		if(pStageTemplate == null){
			return null;
		}
		Stage pStage = new Stage(wStageID, pStageTemplate, 0);
		m_pStageMgr.AddStage(pStage);
		return pStage;
	}
		
	/// <summary>
	/// Insertion happens only when bPos is empty. An occupied slot or a failed AddItem does nothing
	/// and saves nothing; otherwise the whole inventory is saved.
	/// </summary>
	public void OnAddItem(Inventory pInventory, Item pItem, byte bPos)
	{
		Item pTempItem = pInventory.GetItem(bPos);
		if(pTempItem == null)
		{
			if(!pInventory.AddItem(bPos, pItem)){
				return;	
			}
			//1. inventory의 정보를 저장
			pInventory.OnSaveLocalInventoryData();
		}
	}
	
	/// <summary>
	/// An item removed from the sack is also removed from the slot inventory by the same item ID.
	/// Each deletion saves its own inventory.
	/// </summary>
	public void OnRemoveItem(Inventory pInventory, Item pItem)
	{
		if(pInventory.GetInventoryType() == (byte)InventoryType.SACK){
			OnDeleteItem(pInventory, pItem);
			OnDeleteItem(m_InventoryMgr.m_pSlotInventory, pItem);
		}else{
			OnDeleteItem(pInventory, pItem);
		}
	}
	
	/// <summary>
	/// The inventory is saved after RemoveItem whatever that call does.
	/// </summary>
	public void OnDeleteItem(Inventory pInventory, Item pItem)
	{
		pInventory.RemoveItem(pItem.m_dwID);
		pInventory.OnSaveLocalInventoryData();
	}
	/// 돈 교환
	/// bool
	/// true : 값이 변함
	/// false : 값변화 없음
	public bool OnChangeMoney(uint dwChangeMoney, bool flagIncrease)
	{
		if(flagIncrease){
			m_dwMoney += dwChangeMoney;
		}else{
			if(m_dwMoney < dwChangeMoney){
				return false;
			}
			m_dwMoney -= dwChangeMoney;
		}
		//돈 저장 
		OnSaveMoney();
		return true;
	}
	/// 하트 교환
	/// bool
	/// true : 값이 변함
	/// false : 값변화 없음
	public bool OnChangeHeart(ushort wChangeHeart, bool flagIncrease)
	{
		if(flagIncrease){
			m_wMyHeart += wChangeHeart;
		}else{
			if(m_wMyHeart < wChangeHeart){
				return false;
			}
			m_wMyHeart -= wChangeHeart;
		}
		//하트 저장 
		OnSaveHeart();
		return true;
	}
	/// item 추가 
	public Item OnAddItem(ItemTemplate pItemTemplate, ushort wAmount = 1)
	{
		ushort wItemTemplateID = pItemTemplate.m_wRefID;
		//1. 템플릿 정보가 없으면, 종료
		if(wItemTemplateID == 0){
			return null;
		}
		//2. sack inventory의 빈 공간을 검색한다.
		byte bPos = m_InventoryMgr.m_pSackInventory.GetEmptyPos();	
		if(bPos == 255){
			return null;
		}
		//3. 아이템을 생성하고,
		Item pItem = SingleTon.MyChar.m_InventoryMgr.NewLocalItem(wItemTemplateID, 1);
		if(pItem != null){
			//4. inventory에 해당위치에 아이템을 추가한다.
			OnAddItem(m_InventoryMgr.m_pSackInventory, pItem, bPos);	
		}
		return pItem;
	}
	
	/// <summary>
	/// Mirrors OnAddItem(ItemTemplate, ushort) but takes its free slot in the dino inventory and
	/// stores the item there.
	/// </summary>
	public Item OnAddDinoItem(ItemTemplate pItemTemplate	, ushort wAmount = 1)
	{
		ushort wItemTemplateID = pItemTemplate.m_wRefID;
		//1. 템플릿 정보가 없으면, 종료
		if(wItemTemplateID == 0){
			return null;
		}
		//2. dino inventory의 빈 공간을 검색한다.
		byte bPos = m_InventoryMgr.m_pDinoInventory.GetEmptyPos();	
		if(bPos == 255){
			return null;
		}
		//3. 아이템을 생성하고,
		Item pItem = SingleTon.MyChar.m_InventoryMgr.NewLocalItem(wItemTemplateID, 1);
		if(pItem != null){
			//4. inventory에 해당위치에 아이템을 추가한다.
			OnAddItem(m_InventoryMgr.m_pDinoInventory, pItem, bPos);
		}
		return pItem;
	}
	
	public void OnStageReward()
	{
		
	}
	
	/// <summary>
	/// When Item.OnUseItem reports true, the item is removed from the inventory and its stored data
	/// deleted; otherwise its stored data is saved again. The result is true in both branches.
	/// </summary>
	public bool OnUseItem(Inventory pInventory, Item pItem)
	{
		if(pItem.OnUseItem()){
			//1. Inventory에서 제거 
			pInventory.RemoveItem(pItem.m_dwID);
			//2. 아이템 정보의 로컬데이터 삭제 
			pItem.OnDeleteLocalData();
		}else{
			pItem.OnSaveLocalData();
		}
		return true;
	}	
	///로컬에서 인벤토리 정보를 로드한다.
	public void OnLoadInventoryData(){
		//1. item템플릿 정보 로드 
		GlobalData.OnLoadItemTemplateMgr();
		//2. LocalData에 있는 Inventory정보를 로드한다.
		m_InventoryMgr.OnLoadLocalData();
		//3. 인벤토리 정보가 없을땐, 초기설정을 한다.
		if(m_InventoryMgr.m_pSackInventory.GetCount() == 0){
			//1. 디폴트 아이템 초기화 
			DefaultItemSetting();
			NewItemSetting();
			m_InventoryMgr.m_pSlotInventory.RemoveAll();
		}
	}	

	/// 테스트용 신규 아이템 추가
	public void NewItemSetting(){
		ushort wRefID = 1060;
		ItemTemplate itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1061;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1062;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1063;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1064;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
	}
	
	/// 스테이지별 아이템 설정
	public void CostItemSetting(){
		ushort wRefID = 1033;
		ItemTemplate itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1048;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1051;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
	}

	/// 테스트용 아이템 추가
	public void TestItemSetting(){
		ushort wRefID = 1000;
		ItemTemplate itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1003;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1054;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1057;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1008;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1014;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1017;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1029;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1021;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1039;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1048;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1051;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1018;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1030;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1024;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1033;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1006;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1007;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1009;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1010;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1011;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1012;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1013;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1015;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1016;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1027;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1028;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
	}
	
	/// 이동관련 아이템 추가
	public void WalkItemSetting(){
		ushort wRefID = 1051;
		ItemTemplate itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1003;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1004;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1005;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1009;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1012;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1015;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
	}
		
	/// <summary>
	/// ResetItemData uses this list. Its IDs do not overlap NewItemSetting's 1060 to 1064, so a
	/// reset does not add duplicates.
	/// </summary>
	public void FullItemSetting(){
		ushort wRefID = 1000;
		ItemTemplate itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1003;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1054;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1057;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1006;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1045;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1042;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1009;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1024;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1012;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1015;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1027;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1018;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1030;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1021;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1039;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null){
			OnAddItem(itemTempl, 1);
		}
	}
		
	///디폴트 아이템 셋팅
	public void DefaultItemSetting()
	{
		ushort wRefID = 1000;
		ItemTemplate itemTempl = GlobalData.GetItemTemplate(wRefID);
		wRefID = 1006;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null)
		{
			OnAddItem(itemTempl, 1);
		}
		wRefID = 1045;
		itemTempl = GlobalData.GetItemTemplate(wRefID);
		if(itemTempl != null)
		{
			OnAddItem(itemTempl, 1);
		}
	}
}
