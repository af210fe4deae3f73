/*
 * Runs one play session's map. SetUp must run first: it binds the sibling PlayGameMain and
 * PlayGameUI components, prepares the stage and map info, and creates the template list that Start
 * then fills with the stage's mob templates. Most spawned characters, monsters, defences and
 * resources go through a Load method that builds a game object and its component, then registers
 * it with the map info through AddPlayObject, which also tracks wild boars and king-type monsters.
 * Update turns touches into stone selection and camera panning. FixedUpdate refills resources,
 * releases at most one queued stage mob per step and ends the game once no non-obstacle monster
 * remains.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Lives on the same GameObject as PlayGameMain, PlayGameUI and a camera; SetUp fetches the first
/// two with GetComponent and wraps the GameObject's camera property.
/// </summary>
public class MapObject : MonoBehaviour
{
    //---------------------------------------------
    // Variable area

    //--------------------------------
    // Map static

    public UInt16 m_wMapID;
    /// <summary>
    /// Built in SetUp from the map template and stays null when no template exists for the map ID;
    /// AddPlayObject is the only method here that checks for that.
    /// </summary>
    public DinoMapInfo m_pMapinfo;
   
    /// <summary>
    /// Created in Start and advanced every Update while playing; both OnAddEffect overloads create
    /// their effects through it.
    /// </summary>
    public RSEffectMgr m_pEffectMgr;
    /// <summary>
    /// Exactly two managers, created in Start and indexed directly by skill ID in
    /// OnDisplaySkillEffect, so only skill IDs 0 and 1 are valid.
    /// </summary>
    public SkillEffectMgr[] m_pSkillEffectMgr;

    public PlayGameMain m_pPlayGameMain;
    public CameraObject m_pCameraObject;
    PlayGameUI m_pPlayGameUI;
    /// <summary>
    /// GameObject of the worker last chosen by OnCheckSelectWorker; OnCheckSelectResource hands it
    /// a resource target.
    /// </summary>
    GameObject m_pSelectPlayObject;

    public Stage m_pStage;
    /// <summary>
    /// First king-type monster registered, kept until RemovePlayObject clears it; later kings do
    /// not replace it while m_flagViewKing is set.
    /// </summary>
    public Monster m_pKingMonster;

    /// <summary>
    /// Seconds since the selected worker was chosen or reselected; FixedUpdate wraps it to zero
    /// after 5 seconds.
    /// </summary>
    float m_fCurTime;
    /// <summary>
    /// Timer for the periodic top-up in CheckResource, reset every 10 seconds and whenever the map
    /// has no resource.
    /// </summary>
    float m_fPlayTime;
    /// <summary>
    /// Mob templates loaded in Start and released in OnDestroy; the list is created in SetUp, so
    /// SetUp must run before Start adds to it.
    /// </summary>
    ArrayList m_listObjectTemplate;

    /// <summary>
    /// True from a touch's Began phase until its Ended or Canceled phase.
    /// </summary>
    public bool m_flagDragNow;

    /// <summary>
    /// True while at least one wild boar is registered; kept by AddPlayObject and RemovePlayObject
    /// so CheckTouchWildBoarObject can skip its scan.
    /// </summary>
    public bool m_flagViewWildBoar;
    /// <summary>
    /// True while m_pKingMonster holds a registered king-type monster.
    /// </summary>
    public bool m_flagViewKing;
    /// <summary>
    /// Loaded only when the map ID is 4.
    /// </summary>
    public GameObject m_pIcePrefab;

    /// <summary>
    /// Stone under the finger when the current touch began; a drop is only passed to the UI when
    /// this is not null.
    /// </summary>
    public Stone m_pBeginStone;
    /// <summary>
    /// Stone under the finger at the latest touch sample.
    /// </summary>
    public Stone m_pEndStone;

    /// <summary>
    /// Resources that get finger and touch hints; only filled on stage 2, and each LoadResourceData
    /// call on that stage starts a new list.
    /// </summary>
    public ArrayList m_pResourceMushroom;
    bool m_flagResourceUp;
    /// <summary>
    /// Seconds since the last delayed mob spawn; it grows every FixedUpdate step in which the stage
    /// exists, even while the UI blocks spawning.
    /// </summary>
    float m_fCreateMobDelay;

    //--------------------------------
    //-------------------------------------------
    // Function area

    public void SetUp(UInt16 wMapID, UInt16 wStageID)
    {
        // Default line option, kept when the stage has no template.
        byte bStoneLineOption = 6;

        m_pPlayGameMain = gameObject.GetComponent<PlayGameMain>();
        m_pPlayGameUI = gameObject.GetComponent<PlayGameUI>();
        m_pPlayGameUI.m_pMapObject = this;

        // The camera wrapper gets both the map and the UI, since Update and OnCheckSelectStone
        // drive it.
        m_pCameraObject = new CameraObject(gameObject.camera);
        m_pCameraObject.m_pMapObject = this;
        m_pCameraObject.m_pPlayGameUI = m_pPlayGameUI;

        // Reuses the stage when the character's stage manager already holds it, setting status
        // HAPPEND and resetting it; otherwise the character creates a new stage.
        m_pStage = SingleTon.MyChar.m_pStageMgr.GetStage(wStageID);
        if (m_pStage == null)
        {
            m_pStage = SingleTon.MyChar.OnCreateStage(wStageID);
        }
        else
        {
            m_pPlayGameMain.m_bStatus = (byte)PlayGameMain.STATUS_MAIN.HAPPEND;
            m_pStage.ResetStage();
        }

        m_listObjectTemplate = new ArrayList();

        m_pStage.m_pPlayGameMain = m_pPlayGameMain;
        m_pStage.OnPlayStart();
        // The stage template only supplies the stone line option here.
        StageTemplate pStageTemplate = GlobalData.g_TemplateMgr.m_StageTemplateMgr.GetStageTemplate(wStageID);
        if (pStageTemplate != null)
        {
            bStoneLineOption = pStageTemplate.m_bStoneLineOption;
        }

        m_wMapID = wMapID;
        MapTemplate pMapTemplate = GlobalData.g_TemplateMgr.m_MapTemplateMgr.GetMapTemplate(wMapID);
        // A missing map template returns before m_pMapinfo is built, leaving it null and skipping
        // resource loading and the ice prefab.
        if (pMapTemplate == null)
        {
            return;
        }
        
        m_pMapinfo = new DinoMapInfo(pMapTemplate);
        if (m_pMapinfo == null)
        {
            return;
        }

        // The line option is handed to the map info before its resources are loaded.
        m_pMapinfo.m_bLineOption = bStoneLineOption;
        m_pMapinfo.OnLoadResource();

        // Map 4 alone loads the ice wall prefab and scales it to 128 by 128 through SizeControl.
        if (m_wMapID == 4)
        {
            m_pIcePrefab = (GameObject)Resources.Load("Monster/Prefab/Wall_Ice");
            m_pIcePrefab.transform.localScale = SizeControl.GetWorldScale(128.0f, 128.0f);
        }
    }
	
    /// <summary>
    /// Counterpart of the OnLoadResource call in SetUp.
    /// </summary>
    public void OnUnloadResource()
    {
        m_pMapinfo.OnUnloadResource();
    }

    /// <summary>
    /// Registers an object with the map info and points it back at this map. For monsters, the
    /// first wild boar sets m_flagViewWildBoar and the first king-type monster becomes
    /// m_pKingMonster; later ones change neither while the flags are set. Does nothing when SetUp
    /// found no map template.
    /// </summary>
    public void AddPlayObject(BaseObject pBaseObject)
    {
        if (m_pMapinfo == null)
        {
            return;
        }

        m_pMapinfo.AddPlayObject(pBaseObject);
        pBaseObject.m_pMapObject = this;

        if (pBaseObject.m_bType == (byte)BaseObject.OBJECTTYPE.MONSTER)
        {
            Monster pMob = (Monster)pBaseObject;
            if (!m_flagViewWildBoar)
            {
                if (pMob.IsWildBoar())
                {
                    m_flagViewWildBoar = true;
                }

            }

            if (!m_flagViewKing)
            {
                if (pMob.IsTyrannoKingType())
                {
                    m_pKingMonster = pMob;
                    m_flagViewKing = true;
                }
            }
        }
    }

    /// <summary>
    /// Undoes AddPlayObject: unregisters the object, clears its map reference and detaches it from
    /// its stone. When the removed monster is a wild boar, the boar flag is cleared and set again
    /// only if a scan of the monster list finds another boar; the king branch rescans the same way
    /// and makes the first king found m_pKingMonster.
    /// </summary>
    public void RemovePlayObject(BaseObject pBaseObject)
    {
        m_pMapinfo.RemovePlayObject(pBaseObject);
        pBaseObject.m_pMapObject = null;

        if (pBaseObject.m_pStone != null)
        {
            pBaseObject.m_pStone.RemovePlayObject(pBaseObject);
            pBaseObject.m_pStone = null;
        }

        if (pBaseObject.m_bType == (byte)BaseObject.OBJECTTYPE.MONSTER)
        {
            Monster pMob = (Monster)pBaseObject;
            if (pMob.IsWildBoar())
            {
                m_flagViewWildBoar = false;
                // Null entries are skipped and the first match ends the scan.
                ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.MONSTER);
                for ( byte i = 0; i < list.Count; i++ )
                {
                    pMob = (Monster)list[i];
                    if (pMob == null)
                    {
                        continue;
                    }

                    if (pMob.IsWildBoar())
                    {
                        m_flagViewWildBoar = true;
                        break;
                    }
                }

            }

            if (pMob.IsTyrannoKingType())
            {
                m_flagViewKing = false;
                m_pKingMonster = null;

                ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.MONSTER);
                for (byte i = 0; i < list.Count; i++)
                {
                    pMob = (Monster)list[i];
                    if ( pMob == null )
                    {
                        continue;
                    }

                    if (pMob.IsTyrannoKingType())
                    {
                        m_pKingMonster = pMob;
                        m_flagViewKing = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns a resource near GameConfig's resource position, shifted right by 0.7 to 2.0 and up by
    /// 0 to 2.0. Stage 1 and mini game stages get none. Example: a base of (5, 3) with rolls 1.2
    /// and 0.5 places it at (6.2, 3.5), scaled to 128 by 128.
    /// </summary>
    public void LoadResourceData(UInt16 wResourceID)
    {
        if (SingleTon.MyChar.m_wCurStageID == 1)
        {
            return;
        }

        if (m_pStage.m_flagMiniGame == true)
        {
            return;
        }

        Vector3 vPos = GameConfig.GetResourcePosition();

        if (SingleTon.MyChar.m_wCurStageID == 2)
        {
            // Stage 2 starts a fresh hint list here, so it then holds only resources added from
            // this call on.
            m_pResourceMushroom = new ArrayList();
        }
        ResourceTemplate pResourceTemplate = GlobalData.LoadResourceTemplate(wResourceID);
        if ( pResourceTemplate != null )
        {
            vPos.x += UnityEngine.Random.Range(0.7f, 2.0f);
            vPos.y += UnityEngine.Random.Range(0.0f, 2.0f);

            GameObject pGameObject = pResourceTemplate.CreateGameObject("mushroom", vPos);
            pGameObject.transform.localScale = SizeControl.GetWorldScale(128.0f, 128.0f);

            if( pGameObject != null )
            {
                Resource pResource = new Resource(pGameObject, pResourceTemplate);
                ResourceObject pResourceObject = pGameObject.AddComponent<ResourceObject>();
                pResourceObject.m_pResource = pResource;
                AddPlayObject(pResource);

                if ( SingleTon.MyChar.m_wCurStageID == 2 )
                {
                    m_pResourceMushroom.Add(pResource);
                }
            }
        }
    }

    /// <summary>
    /// Works like LoadResourceData but starts from a random resource position, shifts down instead
    /// of up and runs on every stage; CheckResource uses it for refills.
    /// </summary>
    public void OnRandomPositionResourceData(UInt16 wResourceID)
    {
        Vector3 vPos = GameConfig.GetResourceRandPosition();
        ResourceTemplate pResourceTemplate = GlobalData.LoadResourceTemplate(wResourceID);
        if (pResourceTemplate != null)
        {
            vPos.x += UnityEngine.Random.Range(0.7f, 2.0f);
            vPos.y -= UnityEngine.Random.Range(0.0f, 2.0f);
            m_flagResourceUp = !m_flagResourceUp;

            GameObject pGameObject = pResourceTemplate.CreateGameObject("mushroom", vPos);
            pGameObject.transform.localScale = SizeControl.GetWorldScale(128.0f, 128.0f);
            if (pGameObject != null)
            {
                Resource pResource = new Resource(pGameObject, pResourceTemplate);
                ResourceObject pResourceObject = pGameObject.AddComponent<ResourceObject>();
                pResourceObject.m_pResource = pResource;
                AddPlayObject(pResource);

                if (SingleTon.MyChar.m_wCurStageID == 2)
                {
                    m_pResourceMushroom.Add(pResource);
                }
            }
        }
    }

    /// <summary>
    /// Places a resource exactly at vPos with no offset, no scaling and no hint tracking; returns
    /// the new resource, or null when the template or its game object is missing.
    /// </summary>
    public BaseObject LoadResourceData(UInt16 wResourceID, Vector3 vPos)
    {
        ResourceTemplate pResourceTemplate = GlobalData.LoadResourceTemplate(wResourceID);
        if (pResourceTemplate != null)
        {
            GameObject pGameObject = pResourceTemplate.CreateGameObject("mushroom", vPos);
            if (pGameObject != null)
            {
                Resource pResource = new Resource(pGameObject, pResourceTemplate);
                ResourceObject pResourceObject = pGameObject.AddComponent<ResourceObject>();
                pResourceObject.m_pResource = pResource;
                AddPlayObject(pResource);

                return pResource;
            }
        }

        return null;
    }

    /// <summary>
    /// Sends a template to the loader for its object type after GlobalData adjusts the position for
    /// its ref ID. Monsters pass the template itself, the other types its ref ID, and flagReal only
    /// reaches characters and defences. A null template or any other type yields null.
    /// </summary>
    public BaseObject LoadObjectData(ObjectTemplate pObjecTemplate, Vector3 vPos, bool flagReal = true)
    {
        if (pObjecTemplate == null)
        {
            return null;
        }

        Vector3 vfixPos = GlobalData.FixObjectPosition( pObjecTemplate.m_wRefID, vPos );

        switch (pObjecTemplate.m_bObjectType )
        {
            case (byte)ObjectTemplate.OBJECTTYPE.CHARACTER:
                return LoadCharacterData(pObjecTemplate.m_wRefID, vfixPos, flagReal);
            case (byte)ObjectTemplate.OBJECTTYPE.MONSTER:
                return LoadMobData((MobTemplate)pObjecTemplate, vfixPos);
            case (byte)ObjectTemplate.OBJECTTYPE.DEFENCE:
                return LoadDefenceData(pObjecTemplate.m_wRefID, vfixPos, flagReal);
            case (byte)ObjectTemplate.OBJECTTYPE.RESOURCE:
                return LoadResourceData(pObjecTemplate.m_wRefID, vfixPos);
        }

        return null;
    }

    /// <summary>
    /// Builds a defence in stand state 1. With flagReal false it is still created and returned, but
    /// not registered through AddPlayObject.
    /// </summary>
    public BaseObject LoadDefenceData(UInt16 wResourceID, Vector3 vPos, bool flagReal = true)
    {
        DefenceTemplate defenceTemplate = GlobalData.LoadDefenceTemplate(wResourceID);
        if (defenceTemplate != null)
        {
            GameObject gameObject = defenceTemplate.CreateGameObject(defenceTemplate.m_szName, vPos);
            if (gameObject != null)
            {
                Defence pDefence = new Defence(gameObject, defenceTemplate, true);
                DefenceObject defenceObject = gameObject.AddComponent<DefenceObject>();
                defenceObject.m_pDefence = pDefence;
                pDefence.OnStand(1);

                if (flagReal == true)
                {
                    AddPlayObject(pDefence);
                }

                return pDefence;
            }
        }

        return null;
    }

    /// <summary>
    /// Loads the mob template by ID, builds the monster with its MonsterObject component, puts it
    /// in stand state 1 and always registers it; returns null when the template or game object is
    /// missing.
    /// </summary>
    public BaseObject LoadMobData(UInt16 wMobID, Vector3 vPos)
    {
        MobTemplate mobTemplate = GlobalData.LoadMobTemplate(wMobID);
        if (mobTemplate != null)
        {
            GameObject gameObject = mobTemplate.CreateGameObject(mobTemplate.m_szName, vPos);
            if (gameObject != null)
            {
                Monster pMob = new Monster(gameObject, mobTemplate, true);
                MonsterObject pMobObject = gameObject.AddComponent<MonsterObject>();
                pMobObject.m_pMonster = pMob;
               
                pMob.OnStand(1);
                AddPlayObject(pMob);

                return pMob;
            }
        }

        return null;
    }

    /// <summary>
    /// Template overload used for stage spawns and LoadObjectData; it calls OnDataLoad on the
    /// template before building the game object, then proceeds like the ID overload.
    /// </summary>
    public BaseObject LoadMobData(MobTemplate pTemplate, Vector3 vPos)
    {
        if (pTemplate != null)
        {
            pTemplate.OnDataLoad( string.Empty );

            GameObject gameObject = pTemplate.CreateGameObject(pTemplate.m_szName, vPos);
            if (gameObject != null)
            {
                Monster pMob = new Monster(gameObject, pTemplate, true);
                MonsterObject pMobObject = gameObject.AddComponent<MonsterObject>();
                pMobObject.m_pMonster = pMob;

                pMob.OnStand(1);
                AddPlayObject(pMob);

                return pMob;
            }
        }

        return null;
    }

    /// <summary>
    /// Spawns a worker at the fixed point (-9.4, 1, -3) and marks it playing. Its resource target
    /// is pResourceObject when given, otherwise a random registered resource from FindResource, or
    /// none when the map has no resource; it enters stand state 1 in every case and is then
    /// registered.
    /// </summary>
    public BaseObject LoadWorkerObject(UInt16 wRefID, GameObject pResourceObject = null)
    {
        CharacterTemplate pCharacterTemplate = GlobalData.LoadCharacterTemplate(wRefID);
        if (pCharacterTemplate != null)
        {
            Vector3 vPos = new Vector3(-9.4f, 1.0f, -3.0f);
            GameObject pGameObject = pCharacterTemplate.CreateGameObject("Worker", vPos );

            if (pGameObject != null)
            {
                Character pCharacter = new Character(pGameObject, pCharacterTemplate, true);
                CharacterObject pCharacterObject = pGameObject.AddComponent<CharacterObject>();
                pCharacterObject.m_pCharacter = pCharacter;
                pCharacter.SetPlay(true);
                
                if ( pResourceObject == null )
                {
                    GameObject pFindResourceObject = FindResource();
                    if (pFindResourceObject != null)
                    {
                        pCharacter.m_pResourceObject = pFindResourceObject;
                        pCharacter.OnStand(1);
                    }
                    else
                    {
                        pCharacter.OnStand(1);
                    }
                }
                else
                {
                    pCharacter.m_pResourceObject = pResourceObject;
                    pCharacter.OnStand(1);
                }

                AddPlayObject(pCharacter);
                return pCharacter;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a character at vPos, registers it only when flagReal is true, and sets its AI timer
    /// to 0.1 seconds in both cases.
    /// </summary>
    public BaseObject LoadCharacterData(UInt16 wRefID, Vector3 vPos, bool flagReal = true)
    {
        CharacterTemplate pCharacterTemplate = GlobalData.LoadCharacterTemplate(wRefID);
        if (pCharacterTemplate != null)
        {
            GameObject pGameObject = pCharacterTemplate.CreateGameObject(pCharacterTemplate.m_szName, vPos);

            if( pGameObject != null )
            {
                Character pCharacter = new Character(pGameObject, pCharacterTemplate, true);
                CharacterObject pCharacterObject = pGameObject.AddComponent<CharacterObject>();
                pCharacterObject.m_pCharacter = pCharacter;
                pCharacter.OnStand(1);

                if (flagReal == true)
                {
                    AddPlayObject(pCharacter);
                }

                pCharacter.m_fAITime = 0.1f;
                return pCharacter;
            }
        }

        return null;
    }

    /// <summary>
    /// Refills resources: with none left one appears at once and the timer restarts; otherwise,
    /// each time the timer passes 10 seconds it restarts and one more appears if fewer than 2
    /// exist. Example: with 1 resource and the timer at 9.98, a step of 0.03 crosses 10, resets the
    /// timer and spawns one, giving 2.
    /// </summary>
    void CheckResource(float fDetaTime)
    {
        int nResourceObject = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObjectCount( (byte)BaseObject.OBJECTTYPE.RESOURCE );
        if (nResourceObject == 0)
        {
            OnRandomPositionResourceData(400);
            m_fPlayTime = 0.0f;
            return;
        }

        m_fPlayTime += fDetaTime;
        if (m_fPlayTime > 10.0f)
        {
            m_fPlayTime = 0.0f;
            if (nResourceObject < 2)
            {
                UInt16 wRefID = 400;
                OnRandomPositionResourceData(wRefID);
            }
        }
    }

    //---------------------------------------------------------

    void Start()
    {
        // Fills m_listObjectTemplate, which SetUp created, then builds the effect managers that
        // Update advances.
        OnMemoryLoadObjectTemplate(SingleTon.MyChar.m_wCurStageID);

        m_pEffectMgr = new RSEffectMgr(gameObject);
        // Two skill managers, matching the fixed bound OnSkillEffectUpdate loops over.
        m_pSkillEffectMgr = new SkillEffectMgr[2];
        m_pSkillEffectMgr[0] = new SkillEffectMgr(gameObject);
        m_pSkillEffectMgr[1] = new SkillEffectMgr(gameObject);
    }

    void OnDestroy()
    {
        // Releases the assets of the templates loaded in Start.
        OnMemoryReleaseObjectTemplate();
    }

    /// <summary>
    /// The bound of 2 must match the array built in Start.
    /// </summary>
    void OnSkillEffectUpdate(float fDeltaTime)
    {
        for( byte i = 0; i < 2; i++ )
        {
            m_pSkillEffectMgr[i].OnUpdate(fDeltaTime);
        }
    }

    /// <summary>
    /// Per frame, effects and camera advance while playing; touch input is read only on mobile
    /// devices and only while both the main and UI status are PLAY.
    /// </summary>
    void Update()
    {

        // g_flagPlaying == false stops all updating. Effects, camera and touch
        // handling run only while the flag is true.
        if (GlobalData.g_flagPlaying == false)
        {
            return;
        }
         
        m_pEffectMgr.OnUpdate(Time.deltaTime);
        OnSkillEffectUpdate(Time.deltaTime);

        if (m_pCameraObject != null)
        {
            m_pCameraObject.OnUpdate(Time.deltaTime);
        }

        if (GlobalData.g_SystemInfo.IsMobileDevice() == true)
        {
            if (m_pPlayGameMain.GetPlayStatus() != (byte)PlayGameMain.STATUS_MAIN.PLAY)
            {
                return;
            }

            if (m_pPlayGameUI.GetUIStatus() != (byte)PlayGameUI.STATUS_UI.PLAY)
            {
                return;
            }

            // Only the first touch is read; a touch inside the slot bar or top UI rectangle is
            // ignored so UI presses neither select stones nor pan the camera.
            if ( Input.touchCount > 0 )
            {
                Touch touch = Input.GetTouch(0);
                Vector3 touchpos = (Vector3)touch.position;
                Vector3 vWorldPos;

                if (m_pPlayGameUI.m_pSlotItemMgr.m_RectSlot.Contains(touchpos) == true)
                {
                    return;
                }

                if (m_pPlayGameUI.m_RectTopUI.Contains(touchpos) == true)
                {
                    return;
                }
         
                // Began: a drag starts and both begin and end stone become the stone under the
                // finger, which may be null.
                if (touch.phase == TouchPhase.Began)
                {
                    m_flagDragNow = true;

                    vWorldPos = Camera.mainCamera.ScreenToWorldPoint(touchpos);
                    
                    m_pBeginStone = OnCheckSelectStone(vWorldPos);
                    m_pEndStone = m_pBeginStone;
                }
                else if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
                {
                    // Ended or Canceled: the final stone is resolved; a drag that began on a stone
                    // is handed to the UI to apply the selected item at the drop point, and the
                    // stone highlight is cleared in every case.
                    vWorldPos = Camera.mainCamera.ScreenToWorldPoint(touchpos);
                    m_pEndStone = OnCheckSelectStone(vWorldPos);

                    m_flagDragNow = false;
                    if (m_pBeginStone != null)
                    {
                        m_pPlayGameUI.OnCheckSelectItem(vWorldPos, m_pEndStone);
                        m_pPlayGameUI.OnDisableSelectEffect();
                    }
                    
                    m_pPlayGameUI.OnStoneSelectEffect(null);
                }
                else
                {
                    // Moved or Stationary: the stone under the finger is highlighted when the UI
                    // accepts it; a highlighted stone blocks camera panning.
                    bool flagTouch = false;
                    vWorldPos = Camera.mainCamera.ScreenToWorldPoint(touchpos);
                    m_pEndStone = OnCheckSelectStone(vWorldPos);
                    
                    if (m_pEndStone != null)
                    {
                        if (m_pPlayGameUI.OnStoneSelectEffect(m_pEndStone) == true)
                        {
                            flagTouch = true;
                        }
                        else
                        {
                            m_pPlayGameUI.OnDisableSelectEffect();
                        }
                    }
                    
                    // Only Moved pans the camera, by the touch's screen delta, and not while the
                    // quit popup is open.
                    if (touch.phase == TouchPhase.Moved)
                    {
                        if (flagTouch == true)
                        {
                            return;
                        }

                        if (m_pPlayGameUI.m_flagQuitPopup == true)
                        {
                            return;
                        }
                        m_pCameraObject.OnTouchCameraMove(touch.deltaPosition);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the queued mob at index nCount and removes it from the stage queue, even when
    /// OnCreateMobObject found no spawn stone and returned without spawning.
    /// </summary>
    void CreateMob(int nCount)
    {
        MobTemplate pTemplate = (MobTemplate)m_pStage.m_listCreateMob[nCount];
        OnCreateMobObject(pTemplate);

        m_pStage.m_listCreateMob.RemoveAt(nCount);
    }

    /// <summary>
    /// Fixed-step logic, skipped unless playing with main status PLAY. Inside FixedUpdate, Unity
    /// reports the fixed time step through Time.deltaTime, so every timer here advances by that
    /// step.
    /// </summary>
    void FixedUpdate()
    {
        if (GlobalData.g_flagPlaying == false)
        {
            return;
        }

        if (m_pPlayGameMain == null)
        {
            return;
        }

        if (m_pPlayGameMain.GetPlayStatus() != (byte)PlayGameMain.STATUS_MAIN.PLAY)
        {
            return;
        }
        
        // The selection timer runs only while a worker is selected.
        if (m_pSelectPlayObject != null)
        {
            m_fCurTime += Time.deltaTime;

            if (m_fCurTime > 5.0f)
            {
                m_fCurTime = 0.0f;
            }
        }

        // Stage 1 gets no resource refills.
        if (SingleTon.MyChar.m_wCurStageID != 1)
        {
            CheckResource(Time.deltaTime);
        }

        if (m_pStage != null)
        {
            // Accumulated before the UI status check, so the spawn delay keeps growing while the
            // UI is not in PLAY.
            m_fCreateMobDelay += Time.deltaTime;

            if ((m_pPlayGameMain.m_bStatus != (byte)PlayGameMain.STATUS_MAIN.PLAY ||
                m_pPlayGameMain.m_pPlayGameUI.m_bStatus != (byte)PlayGameUI.STATUS_UI.PLAY))
            {
                return;
            }
            
            m_pStage.OnUpdate(Time.deltaTime);

            // Releases at most one queued mob per step: a single queued mob leaves at once without
            // touching the delay, while with two or more the delay must exceed a fresh random
            // threshold of 0.1 to 0.18 seconds. Example: 3 queued, delay 0.15, threshold 0.12
            // gives one spawn and a delay of 0; the other two wait for later steps.
            int nCount = m_pStage.m_listCreateMob.Count;
            float fCreateMobTime = UnityEngine.Random.Range(0.1f, 0.18f);

            if ( nCount == 1)
            {
                CreateMob(0);
            }
            else if ( nCount > 1 && m_fCreateMobDelay > fCreateMobTime )
            {
                CreateMob(0);
                m_fCreateMobDelay = 0.0f;
            }
            
            // Victory needs the stage to have stopped creating mobs, no non-obstacle monster left
            // and at least one heart; with zero hearts GameOver is not called here.
            if (IsClearAllMob() == true)
            {
                if (m_pStage.m_wHeart == 0)
                {
                    return;
                }
                GameOver(true);
            }
        }
    }

    public void OnCreateMobObject(MobTemplate pMobTemplate)
    {
        Stone pCreateStone = null;

        if (pMobTemplate.m_wRefID == 120)
        {
            ArrayList listStone = new ArrayList();
            byte bLineNo = 1;

            StoneLine pStoneLine = m_pMapinfo.m_pStoneLineMgr.GetStoneLine(bLineNo);
            if (pStoneLine != null)
            {
                listStone.Add(pStoneLine.m_pMobSpawnStone);
            }

            if (listStone.Count == 0)
            {
                return;
            }

            // listStone holds at most one stone here, so the roll always picks index 0.
            byte bIndex = (byte)UnityEngine.Random.Range(0, listStone.Count);
            pCreateStone = (Stone)listStone[bIndex];
        }
        else
        if ( pMobTemplate.m_wRefID == 117 ) // Pterano 킹이면..
        {
            int nLinenum = UnityEngine.Random.Range( 0, 5 );
            StoneLine pStoneLine = m_pMapinfo.m_pStoneLineMgr.GetStoneLine( (byte)nLinenum );
            pCreateStone = pStoneLine.m_pMobSpawnStone;
            if (pCreateStone == null)
            {
                return;
            }
        }
        else
        {
            pCreateStone = m_pMapinfo.GetSpawnStone((byte)BaseObject.OBJECTTYPE.MONSTER, pMobTemplate.m_bObjectKind);
            if (pCreateStone == null)
            {
                return;
            }
        }

        // && binds tighter than ||, so easy mode always shows the lane alert; otherwise it shows
        // on stages with ref ID below 11 for mobs other than 121.
        if (GameConfig.IsEasyMode() == true || m_pStage.m_wRefID < 11 && pMobTemplate.m_wRefID != 121)
        {
            m_pPlayGameUI.PointerAlert(pCreateStone.m_pStoneLine.m_bLineNumber);
        }

        Vector3 vPos = pCreateStone.m_vPos;
        vPos = GlobalData.FixObjectPosition(pMobTemplate.m_wRefID, vPos);

        // The fixed position is shifted 2.3 left and 1.5 up; for example (10, 2) becomes (7.7,
        // 3.5).
        vPos.x -= 2.3f;
        vPos.y += 1.5f;

        BaseObject pBaseObject = LoadMobData(pMobTemplate, vPos);
        if (pBaseObject != null)
        {
            // LoadMobData already registered the mob with the map; here it also joins the stone
            // and starts playing.
            pCreateStone.AddPlayObject(pBaseObject);
            pBaseObject.SetPlay(true);

            // On stage 1 a mob with ref ID 121 also gets a touch popup.
            if (m_pStage.m_wRefID == 1)
            {
                if (pMobTemplate.m_wRefID == 121)
                {
                    m_pPlayGameUI.TouchPopup(pBaseObject.m_pObjectTransform);
                }
            }
           
            // A minimap dot is reparented under the UI's dot container, or destroyed when the UI
            // has none.
            if (pBaseObject.m_Dot != null)
            {
                if (m_pPlayGameUI.m_pDotContainer != null)
                {
                    pBaseObject.m_Dot.m_pMiniMapObject.transform.parent = m_pPlayGameUI.m_pDotContainer.transform;
                }
                else
                {
                    pBaseObject.m_Dot.OnDestroy();
                }
            }

            // 여기서 조건을 검사해 보자. 
            if (pMobTemplate.m_wRefID == 117)
            {
                Monster pMob = (Monster)pBaseObject;
                pMob.GotoHouseForPteraKing();
            }
        }
    }

    /// <summary>
    /// Explodes a crater monster: plays effect 31 one unit above it and 0.01 lower in z, hits every
    /// object near its stone and on the stones above and below, then spawns up to two follow-up
    /// monsters with ref IDs 126 and 127 on free neighbouring stones.
    /// </summary>
    public void OnCraterExplode(Monster pMonster)
    {
        // 폭발 하는 것은 Monster
        Vector3 vPos = pMonster.GetPosition(0);
        vPos.y += 1.0f;
        vPos.z -= 0.01f;
        OnAddEffect(31, vPos);

        Stone pExplodeStone = pMonster.m_pStone;
        ArrayList listExplode = new ArrayList();
        pExplodeStone.GetNearPlayObjectList(0, listExplode);

        Stone pUpStone = pExplodeStone.GetUpStone();
        if (pUpStone != null)
        {
            pUpStone.GetObjectList(0, listExplode);
        }

        Stone pDownStone = pExplodeStone.GetDownStone();
        if (pDownStone != null)
        {
            pDownStone.GetObjectList(0, listExplode);
        }

        // Monsters other than craters and obstacle monsters start burning; characters and defences
        // in range die outright, and other object types are left alone.
        for (UInt16 i = 0; i < listExplode.Count; i++)
        {
            BaseObject pBaseObject = (BaseObject)listExplode[i];

            switch (pBaseObject.m_bType)
            {
                case (byte)BaseObject.OBJECTTYPE.MONSTER :
                    Monster pMob = (Monster)pBaseObject;
                    if (!pMob.IsCrator() && !pMob.IsObstacleMonster())
                    {
                        pMob.OnBurnning();
                    }
                    break;

                case (byte)BaseObject.OBJECTTYPE.CHARACTER :
                    Character pCharacter = (Character)pBaseObject;
                    pCharacter.OnDie();
                    break;
                case (byte)BaseObject.OBJECTTYPE.DEFENCE:
                    Defence pDefence = (Defence)pBaseObject;
                    pDefence.OnDie();
                    break;
            }

            
        }


        // Candidates are stones from GetNearStoneList with argument 1 that hold no other play
        // object.
        ArrayList listStone = new ArrayList();
        ArrayList listcanCreateStone = new ArrayList();
        pExplodeStone.GetNearStoneList(listStone, 1);

        for (byte i = 0; i < listStone.Count; i++)
        {
            Stone s = (Stone)listStone[i];
            if (s.HaveOtherPlayObject(0) == false)
            {
                listcanCreateStone.Add(s);
            }
        }

        // The candidate count decides the spawns: none for 0, ID 126 on the only stone for 1, and
        // 126 on the first and 127 on the second for 2. With 3 or more, 126 goes on a random
        // stone, that stone leaves the list and 127 goes on a random one of the rest. Example: 4
        // candidates, a roll of 2 for 126, then a roll among the remaining 3 for 127.
        byte bMaxCount = (byte)listcanCreateStone.Count;
        UInt16 wMobRefID = 126;
       
        switch (bMaxCount)
        {
            case 0:
                return;

            case 1:
                pExplodeStone = (Stone)listcanCreateStone[0];
                vPos = pExplodeStone.GetPosition();
                vPos = GlobalData.FixObjectPosition(wMobRefID, vPos);
                // LoadMobData registers each spawn with the map; the stone then takes it and it
                // starts playing.
                BaseObject pBaseObject = LoadMobData(wMobRefID, vPos);
                if (pBaseObject != null)
                {
                    pExplodeStone.AddPlayObject(pBaseObject);
                    pBaseObject.SetPlay(true);
                }

                break;

            case 2:
                pExplodeStone = (Stone)listcanCreateStone[0];
                vPos = pExplodeStone.GetPosition();
                vPos = GlobalData.FixObjectPosition(wMobRefID, vPos);
                pBaseObject = LoadMobData(wMobRefID, vPos);
                if (pBaseObject != null)
                {
                    pExplodeStone.AddPlayObject(pBaseObject);
                    pBaseObject.SetPlay(true);
                }

                wMobRefID++;
                pExplodeStone = (Stone)listcanCreateStone[1];
                vPos = pExplodeStone.GetPosition();
                vPos = GlobalData.FixObjectPosition(wMobRefID, vPos);
                pBaseObject = LoadMobData(wMobRefID, vPos);
                if (pBaseObject != null)
                {
                    pExplodeStone.AddPlayObject(pBaseObject);
                    pBaseObject.SetPlay(true);
                }
                break;
            
            default:
                {
                    byte bIndex = (byte)UnityEngine.Random.Range(0, bMaxCount);
                
                    pExplodeStone = (Stone)listcanCreateStone[bIndex];
                    vPos = pExplodeStone.GetPosition();
                    vPos = GlobalData.FixObjectPosition(wMobRefID, vPos);
                    pBaseObject = LoadMobData(wMobRefID, vPos);
                    if (pBaseObject != null)
                    {
                        pExplodeStone.AddPlayObject(pBaseObject);
                        pBaseObject.SetPlay(true);
                    }
                }

                // Removing the used stone keeps the two spawns on different stones; with at least
                // 3 candidates, 2 or more remain for the second roll.
                listcanCreateStone.Remove(pExplodeStone);
                wMobRefID++;
                bMaxCount = (byte)listcanCreateStone.Count;
                byte bIndex2 = (byte)UnityEngine.Random.Range(0, bMaxCount);
                pExplodeStone = (Stone)listcanCreateStone[bIndex2];
                vPos = pExplodeStone.GetPosition();
                vPos = GlobalData.FixObjectPosition(wMobRefID, vPos);
                pBaseObject = LoadMobData(wMobRefID, vPos);
                if (pBaseObject != null)
                {
                    pExplodeStone.AddPlayObject(pBaseObject);
                    pBaseObject.SetPlay(true);
                }

                break;
        }
    }

    /// <summary>
    /// Returns the stone at the world point, or null. A stone that differs from the stone line
    /// manager's current stone flashes the alert light. When nothing is hit on a non-mobile device,
    /// slot animations stop and the camera moves if IsCanMove(true) allows it.
    /// </summary>
    public Stone OnCheckSelectStone(Vector3 vPos)
    {
        Stone pBeforeStone = m_pMapinfo.m_pStoneLineMgr.m_pCurStone;
        Stone pTouchedStone = m_pMapinfo.GetStone(vPos);
        if (pTouchedStone != null)
        {
            if (pBeforeStone != pTouchedStone)
            {
                m_pPlayGameMain.OnAnimationEffect(pTouchedStone.m_pGameObject, (byte)PlayGameMain.ANIMATION_BYTE.ALERT_LIGHT);
            }
        }
        else if(GlobalData.g_SystemInfo.IsMobileDevice() == false)
        {
            if (m_pCameraObject.IsCanMove(true) == true)
            {
                m_pPlayGameUI.OnSlotStopAnimationEffect();
                m_pCameraObject.OnMove();
            }
        }

        return pTouchedStone;
    }

    /// <summary>
    /// Selects the worker under the point. Reselecting the already selected worker also resets the
    /// selection timer.
    /// </summary>
    public bool OnCheckSelectWorker(Vector3 vWorldPos, Material pMaterial = null)
    {
        // Only x and y take part in the hit test.
        Vector2 vPos;
        vPos.x = vWorldPos.x;
        vPos.y = vWorldPos.y;

        
        // The first hit worker wins; a miss leaves the current selection unchanged and returns
        // false.
        ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.CHARACTER);
        for (byte i = 0; i < list.Count; i++)
        {
            Character pCharacter = (Character)list[i];
            if (pCharacter == null)
            {
                continue;
            }

            if (pCharacter.IsWokerObject() == true)
            {
                if (pCharacter.IsHitted(vPos) == true)
                {
                    if (m_pSelectPlayObject != null && m_pSelectPlayObject == pCharacter.m_pGameObject)
                    {
                        m_fCurTime = 0.0f;
                        return true;
                    } 

                    m_pSelectPlayObject = pCharacter.m_pGameObject;
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Handles a touch on a resource that is not a mush type, since mush resources belong to
    /// CheckTouchMushroomObject. Returns false only when no such resource is hit; otherwise it
    /// returns true after creating a worker from the slot item or retargeting the selected worker.
    /// </summary>
    public bool OnCheckSelectResource(Vector3 vPos, SlotItem pSlotItem, Material pMaterial = null)
    {
        Vector2 vTouchedPos = new Vector2(vPos.x, vPos.y);

        ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.RESOURCE);
        byte bCount = (byte)list.Count;
        GameObject pResourceObject = null;

        for (byte i = 0; i < bCount; i++)
        {
            Resource pResource = (Resource)list[i];
            if (pResource == null)
            {
                continue;
            }

            if (pResource.IsMush() == true)
            {
                continue;
            }

            if (pResource.IsHitted(vTouchedPos) == true)
            {
                pResourceObject = pResource.m_pGameObject;
                break;
            }
        }

        if (pResourceObject == null)
        {
            return false;
        }

        // A worker slot item flashes an alert box aimed 30 units above the resource; if the item
        // can create its object, the UI spawns the worker bound to this resource, the touch hints
        // are removed and the selected worker is left alone.
        if (pSlotItem != null)
        {
            Item pItem = pSlotItem.m_pItem;
            if (pItem != null)
            {
                if (pItem.IsWorkerObject() == true)
                {
                    AnimationEffect pEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect(pResourceObject, (byte)PlayGameMain.ANIMATION_BYTE.ALERT_RESOURCE_BOX, 0.05f, true);
                    Vector3 vEffectPos = pResourceObject.transform.position;
                    pEffect.m_vPosTarget = new Vector3(vEffectPos.x, vEffectPos.y + 30.0f, vEffectPos.z);
                    pEffect.m_fLifeTime = 0.05f;

                    if (pSlotItem.IsCreateObject() == true)
                    {
                        m_pPlayGameUI.OnCreateWorkerObject(pSlotItem, pResourceObject);

                        DestroyNotifyResource();
                        return true;
                    }
                }
            }

        }

        // The selected worker, if any, takes this resource as its target, and one that had no
        // target is also set playing. It is sent to the resource only when its m_dwGainResource is
        // 0.
        if (m_pSelectPlayObject != null)
        {
            CharacterObject pCharacterObject = m_pSelectPlayObject.GetComponent<CharacterObject>();
            if (pCharacterObject != null)
            {
                if (pCharacterObject.m_pCharacter.m_bKind == (byte)ObjectTemplate.KIND_CHARACTER.WORKER)
                {
                    if ( pCharacterObject.m_pCharacter.m_pResourceObject == null )
                    {
                        pCharacterObject.m_pCharacter.SetPlay(true);
                        pCharacterObject.m_pCharacter.m_pResourceObject = pResourceObject;

                    }
                    else if (pCharacterObject.m_pCharacter.m_pResourceObject != pResourceObject)
                    {
                        pCharacterObject.m_pCharacter.m_pResourceObject = pResourceObject;
                    } 

                    if (pCharacterObject.m_pCharacter.m_dwGainResource == 0)
                    {
                        pCharacterObject.m_pCharacter.MoveToResource();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Shows a finger popup over each tracked mushroom; nothing happens before the stage 2 list
    /// exists.
    /// </summary>
    public void OnNotifyResource()
    {
        if (m_pResourceMushroom == null)
        {
            return;
        }

        for (int i = 0; i < m_pResourceMushroom.Count; i++)
        {
            Resource pResource = (Resource)m_pResourceMushroom[i];
            m_pPlayGameUI.FingerPopup(pResource.m_pObjectTransform);
        }
    }

    /// <summary>
    /// Destroys the child named Touch under each tracked mushroom; mushrooms without one are
    /// skipped.
    /// </summary>
    public void DestroyNotifyResource()
    {
        if (m_pResourceMushroom == null)
        {
            return;
        }

        for (int i = 0; i < m_pResourceMushroom.Count; i++)
        {
            Resource pResource = (Resource)m_pResourceMushroom[i];
            if (pResource.m_pObjectTransform.FindChild("Touch"))
            {
                GameObject.Destroy(pResource.m_pObjectTransform.FindChild("Touch").gameObject);
            }
        }
    }

    /// <summary>
    /// Returns the game object of a random registered resource, or null when none is registered;
    /// Random.Range with ints excludes the upper bound, so the index stays valid.
    /// </summary>
    public GameObject FindResource()
    {
        ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.RESOURCE);
        if (list.Count > 0)
        {
            byte bIndex = (byte)UnityEngine.Random.Range(0, list.Count);
            BaseObject pBaseObject = (BaseObject)list[ bIndex ];
            return pBaseObject.m_pGameObject;
        }

        return null;
    }

    /// <summary>
    /// True only once the stage has stopped creating mobs and every registered monster is null or
    /// an obstacle monster, so obstacle monsters never block a clear.
    /// </summary>
    public bool IsClearAllMob()
    {
        if (m_pStage.m_flagMobCreate == false)
        {
            ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.MONSTER);
            UInt16 nExceptionMob = 0;

            for (UInt16 i = 0; i < list.Count; i++)
            {
                Monster pBaseObject = (Monster)list[i];
                if (pBaseObject == null)
                {
                    continue;
                }

                if (pBaseObject.IsObstacleMonster() == false)
                {
                    nExceptionMob++;
                }
            }

            if (nExceptionMob == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets GAMEOVER and the victory flag, then schedules the end through a GAME_OVER animation
    /// effect whose callback is set to ShowWinLose on PlayGameMain's object. A win waits
    /// GameConfig's end delay, a loss only 0.2 seconds.
    /// </summary>
    public void GameOver(bool flagVictory = false)
    {
        m_pPlayGameMain.m_bStatus = (byte)PlayGameMain.STATUS_MAIN.GAMEOVER;
        m_pPlayGameMain.m_flagVictory = flagVictory;

        float fTime = GameConfig.GetEndDelay();
        if (flagVictory == false)
        {
            fTime = 0.2f;
        }

        AnimationEffect pAnimationEffect = m_pPlayGameMain.m_pAnimationEffectMgr.AddAnimationEffect(m_pPlayGameMain.gameObject, (byte)PlayGameMain.ANIMATION_BYTE.GAME_OVER, fTime, true);
        pAnimationEffect.m_pCallBackObject = m_pPlayGameMain.gameObject;
        pAnimationEffect.m_szCallFunction = "ShowWinLose";
    }

    /// <summary>
    /// Adds resource through the stage, shows the stage's new total and returns whatever the stage
    /// returns.
    /// </summary>
    public UInt32 OnAddResource(UInt32 dwResource)
    {
        UInt32 dwResult = m_pStage.OnAddResource(dwResource);
        m_pPlayGameUI.OnDisplayResourceAmount((int)m_pStage.m_dwGainResource);
        return dwResult;
    }

    /// <summary>
    /// Lets the stage spend resource for the template; the display updates only when the stage
    /// reports success.
    /// </summary>
    public bool OnUseResource(ObjectTemplate pObject)
    {
        bool flagResult = m_pStage.OnUseResource(pObject);

        if (flagResult == true)
        {
            m_pPlayGameUI.OnDisplayResourceAmount((int)m_pStage.m_dwGainResource);
        }

        return flagResult;
    }

    public AnimationEffect OnAnimationEffect(GameObject pGameObject, byte bType)
    { 
        return m_pPlayGameMain.OnAnimationEffect(pGameObject, bType);
    }

    /// <summary>
    /// Creates an effect attached to pGameObject and plays it at the object's position, 0.6 lower
    /// in z plus a per-ID offset; IDs without a case or with an empty case keep that position.
    /// Example: ID 2 on an object at (10, 5, 0) plays at (11.5, 4.5, -0.6). Returns null when the
    /// template or effect cannot be created.
    /// </summary>
    public RSEffect OnAddEffect(UInt16 wRefID, GameObject pGameObject, UInt16 wUnitID = 0)
    {
        RSEffect pRSEffect = null;

        EffectTemplate pEffectTemplate = GlobalData.g_TemplateMgr.m_EffectTemplateMgr.GetEffectTemplate(wRefID);
        if (pEffectTemplate != null)
        {
            pRSEffect = m_pEffectMgr.CreateRSEffect(pGameObject, pEffectTemplate);
            if (pRSEffect != null)
            {
                Vector3 vPos = pGameObject.transform.position;
                vPos.z -= 0.6f;

                switch (wRefID)
                {
                    case 1:
                        vPos.x = vPos.x;
                        vPos.y -= 0.1f;
                        break;
                    case 2:
                        vPos.x += 1.5f;
                        vPos.y -= 0.5f;
                        break;
                    case 3:
                    case 4:
                    case 5:
                        break;
                    case 6:
                    case 7:
                        vPos.y += 0.5f;
                        break;
                    case 8:
                        vPos.y += 0.5f;
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        vPos.x -= 0.5f;
                        vPos.y -= 0.3f;
                        break;
                    case 12:
                        vPos.x -= 2.425f;
                        vPos.y += 0.7f;
                        break;
                    case 13:
                    case 14:
                        break;
                    case 15:
                        break;
                    case 16:
                        break;
                    case 17:
                            break;
                    case 18:
                        vPos.y += 1.3f;
                        break;
                    case 19:
                            vPos.x += 1.1f;
                        vPos.y += 2.0f;
                        break;
                    case 20:
                            vPos.x = vPos.x;
                        vPos.y += 0.2f;
                        break;
                    case 22:
                            vPos.x -= 1.2f;
                        vPos.y -= 0.3f;
                        break;
                    case 26:
                            vPos.x += 2.0f;
                        vPos.y += 0.5f;
                        break;
                    case 27:
                            vPos.x -= 0.5f;
                        vPos.y += 0.5f;
                        break;
                    case 28:
                            vPos.x = vPos.x; // 느낌표 보호막
                        vPos.y = vPos.y;
                        break;
                    case 29:
                            vPos.x = vPos.x; // 칼
                        vPos.y = vPos.y;
                        break;
                    case 30:
                            vPos.x = vPos.x; // 칼
                        vPos.y = vPos.y;
                        break;
                    case 31:
                            vPos.x = vPos.x; // 폭발
                        vPos.y = vPos.y;
                        break;
                    case 32:
                        vPos.x -= 5.0f;
                        vPos.y += 1.5f;
                        break;
                    case 35:
                            vPos.x = vPos.x; // 일격
                        vPos.y += 2.0f;
                        break;
                    case 36:
                            vPos.x = vPos.x; // 강타
                        vPos.y += 2.0f;
                        break;
                    case 37:
                            vPos.x = vPos.x; // 돌진 
                        vPos.y += 2.0f;
                        break;
                    case 38:
                            break;
                    case 40:
                            vPos.x += 3.0f; // 짱돌
                        vPos.y += 0.5f;
                        break;
                    case 41:
                            vPos.x += 0.7f; // 꽃잎
                        vPos.y += 3.0f;
                        break;
                    case 50:
                            vPos.x = vPos.x; 
                        vPos.y = vPos.y;
                        break;
                    default :
                        break;
                }



                pRSEffect.OnPlay(vPos, pEffectTemplate.m_fPlayTime);
            }
        }

        return pRSEffect;
    }

    /// <summary>
    /// Plays an effect at a free position: ref IDs above 99 are set to z -1.85 and ID 39 to z
    /// -3.85, while every other ID keeps the z of vPos. Returns null when the template or effect
    /// cannot be created.
    /// </summary>
    public RSEffect OnAddEffect(UInt16 wRefID, Vector3 vPos, GameObject pGameObject = null)
    {
        RSEffect pRSEffect = null;

        EffectTemplate pEffectTemplate = GlobalData.g_TemplateMgr.m_EffectTemplateMgr.GetEffectTemplate(wRefID);
        if (pEffectTemplate != null)
        {
            pRSEffect = m_pEffectMgr.CreateRSEffect(pEffectTemplate);
            if (pRSEffect != null)
            {
                if (wRefID > 99)
                {
                    vPos.z = -1.85f;
                }
                if ( wRefID == 39 )
                {
                    vPos.z = -3.85f;
                }
                pRSEffect.OnPlay(vPos, pEffectTemplate.m_fPlayTime);
            }
        }

        return pRSEffect;
    }

    /// <summary>
    /// The skill ID is both the manager index and the skill passed to that manager.
    /// </summary>
    public void OnDisplaySkillEffect(UInt16 wSkillID, Stone pStone)
    {
        m_pSkillEffectMgr[wSkillID].OnStartSkill(wSkillID, pStone, m_pPlayGameMain);
    }

    public void OnAddSkill(UInt16 wSkillID, Stone pStone)
    {
        OnDisplaySkillEffect(wSkillID, pStone);
    }

    /// <summary>
    /// The star is removed only when the stage reports a lost heart, but the heart display
    /// refreshes on every call.
    /// </summary>
    public bool LoseHeart(byte bType = 0)
    {
        bool flagLoseHeart = m_pStage.LoseHeart(bType);
        if (flagLoseHeart)
        {
            m_pPlayGameUI.LoseStar();
        }
        m_pPlayGameUI.ShowHeart(m_pStage.m_wHeart);

        return flagLoseHeart;
    }

    /// <summary>
    /// Loads every mob template listed for the stage in PLAY mode and keeps it for release in
    /// OnDestroy; a missing stage template loads nothing and IDs without a template are skipped.
    /// </summary>
    public void OnMemoryLoadObjectTemplate(UInt16 wStageID)
    {
        StageTemplate pTemplate = GlobalData.GetStageTemplate(wStageID, (byte)PlayGameMain.PLAY_TYPE.PLAY);
        if (pTemplate == null)
        {
            return;
        }

        ArrayList listMobRefID = pTemplate.m_pStageMobTemplate.GetListMobRefID();
        for (byte i = 0; i < listMobRefID.Count; i++)
        {
            UInt16 wMobRefID = (UInt16)listMobRefID[i];
            MobTemplate pTemplate2 = (MobTemplate)GlobalData.GetObjectTemplate(wMobRefID);
            if (pTemplate2 != null)
            {
                m_listObjectTemplate.Add(pTemplate2);
                pTemplate2.OnDataLoad(string.Empty);
            }
        }
    }

    public void OnMemoryReleaseObjectTemplate()
    {
        // Covers SetUp never having run, which leaves the list null.
        if (m_listObjectTemplate == null)
        {
            return;
        }

        for (byte i = 0; i < m_listObjectTemplate.Count; i++)
        {
            MobTemplate pTemplate = (MobTemplate)m_listObjectTemplate[i];
            pTemplate.UnloadUnusedAsset();
        }
    }

    /// <summary>
    /// Returns the first registered wild boar under the point, or null, and skips the scan while no
    /// wild boar is registered.
    /// </summary>
    public Monster CheckTouchWildBoarObject(Vector3 vWorldPos)
    {
        if (m_flagViewWildBoar == false)
        {
            return null;
        }

        Vector2 vPos;
        vPos.x = vWorldPos.x;
        vPos.y = vWorldPos.y;

        ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.MONSTER);

        for (byte i = 0; i < list.Count; i++)
        {
            Monster pMonster = (Monster)list[i];
            if (pMonster == null)
            {
                continue;
            }

            if (pMonster.IsWildBoar() == true && pMonster.IsTouched(vPos) == true)
            {
                return pMonster;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first mush resource under the point, or null; non-mush resources go through
    /// OnCheckSelectResource instead.
    /// </summary>
    public Resource CheckTouchMushroomObject(Vector3 vWorldPos)
    {
        Vector2 vPos;
        vPos.x = vWorldPos.x;
        vPos.y = vWorldPos.y;

        ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.RESOURCE);
        for (byte i = 0; i < list.Count; i++)
        {
            Resource pResource = (Resource)list[i];
            if (pResource == null)
            {
                continue;
            }

            if (pResource.IsMush() == true && pResource.IsTouched(vPos) == true)
            {
                return pResource;
            }
        }

        return null;
    }

    /// <summary>
    /// Kicks out defences. With 1 to 3 registered, only the first is kicked out, and only if it is
    /// alive, whatever IsPteraKingAttack says. With 4 or more, random picks are kicked out until
    /// three kick-outs are made, counting only living defences that pass IsPteraKingAttack.
    /// </summary>
    public void KickOutChar()
    {
        ArrayList list = m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)BaseObject.OBJECTTYPE.DEFENCE);
        Defence pDefence = null;
        int dwMax = list.Count;
        if (list == null || dwMax == 0)
        {
           return;
        }

        if (list.Count < 4)
        {
            pDefence = (Defence)list[0];
            if (pDefence != null && pDefence.IsDie() == false)
            {
	            pDefence.OnKickOut();
            }
            return;
        }

        int dwCount = 0;
        int dwIndex = 0;
        int dwKickable = 0;
        // The count only decides whether the loop may start.
        foreach (Defence pKick in list)
        {
            if (pKick != null && pKick.IsDie() == false && pKick.IsPteraKingAttack() == true)
                dwKickable++;
        }

        // A defence can be picked again after its kick-out, so once one qualifies the loop makes
        // its three kick-outs; when none qualifies, it is not entered.
        while (dwKickable > 0 && dwCount < 3)
        {
            dwIndex = UnityEngine.Random.Range(0, dwMax);

            pDefence = (Defence)list[dwIndex];
            if (pDefence != null)
            {
                if (pDefence.IsDie() == false && pDefence.IsPteraKingAttack() == true)
                {
                    pDefence.OnKickOut();
                    dwCount++;
                }
            }

            if (list.Count == dwCount)
            {
                return;
            }
        }
    }
}
