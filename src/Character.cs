/*
 * Drives one game character, either a resource-gathering worker or a stone-lane fighter, as a
 * timed state machine ticked through OnUpdate. OnAI waits out m_fAITime, then branches on
 * m_wAIStatus. State methods such as OnStand, OnWalk, OnGetting, OnAttack and OnDie pick a sprite
 * as a base constant plus a direction value, then set the next wait. Workers shuttle in L-shaped
 * legs between m_vPosSrc and a resource object, carrying gains home; fighters step along
 * backstones and attack the monster FindEnemy returns. Ice, stun buffs, capture and kick-out set
 * flags that the state methods check before changing state.
 */
using UnityEngine;
using System.Collections;

public class Character : BaseObject
{
    // sprite reference base of each animation
    private const ushort SPRITE_STAND = 0;
    private const ushort SPRITE_WALK = 10;
    private const ushort SPRITE_ATTACK = 20;
    private const ushort SPRITE_HITTED = 30;
    private const ushort SPRITE_DIE = 40;
    private const ushort SPRITE_WORKING = 70;

    /// <summary>
    /// Null for characters made with the single-argument constructor, which makes AddAnimationList
    /// and AddAnimation do nothing.
    /// </summary>
    public CharacterTemplate m_pTemplate = null; // player reference

    /// <summary>
    /// The template constructor multiplies this by BaseInfo.m_fMoveSpeed, and worker grades raise
    /// it further; each move copies it into m_pMove.m_fSpeed, and OnSetTargetMove then divides it
    /// by a factor that depends on direction.
    /// </summary>
    protected float m_fMoveSpeed = 0.04f; // stone move speed. it will be calculated with m_pTemplate.m_fMoveSpeed

    // worker template
    protected ushort m_wGainResourceAmount = GameConfig.GetGainResourceAmount(); // gain resource amount
    /// <summary>
    /// Added to m_dwGainResource at the end of each working animation.
    /// </summary>
    public uint m_dwMaxGainResource = GameConfig.GetMaxGainResource(); // max gain resource
    public uint m_dwGainResource = 0; // gain resource
    public GameObject m_pResourceObject = null; // resource object reference

    // player move
    public AnimationEffect m_pMove = null;
    public Vector3 m_vPosSrc = new Vector3(); // first position
    /// <summary>
    /// Cap on forward stone steps; grade 2 fighters get 2 more and grade 3 fighters get 4 more.
    /// </summary>
    protected byte m_bMaxMoveStone = GameConfig.GetMaxMoveStone(); // max move stone
    /// <summary>
    /// Forward steps taken. ForwardMove raises it and OnBackStoneMove lowers it, never below zero.
    /// </summary>
    private byte m_bMoveStoneCount = 0; // move stone count

    // player pre attack
    protected bool m_flagPreAttack = false;
    protected float m_fPreAttackTime = 1.0f;

    // player relative object
    public BaseObject m_pEnemyObject = null;

    // player animation information
    public byte m_bStandType = AniState.DRESS_DOWN; // stand down
    public byte m_bMoveType = AniState.DRESS_DOWN; // move down
    public ushort m_wAttackType = AniState.DRESS_DOWN; // attack down
    public byte m_bHittedType = AniState.DRESS_DOWN; // hitted down
    public byte m_bDieType = AniState.DRESS_DOWN; // die down

    // buff information
    public BuffInfoMgr m_pBuffInfoMgr = null; // buff info mgr

    // stun attack
    public bool m_flagStunAttacked = false;

    // freeze attack
    public bool m_flagIceAttacked = false;
    public bool m_flagIceStatus = false; // true = frozen
    /// <summary>
    /// Touches taken on the current ice block; reset to zero when the ice breaks.
    /// </summary>
    private byte m_bIceTouchCount = 0;
    /// <summary>
    /// Time since the ice attack was armed or since the last break, compared against m_fIceTime.
    /// </summary>
    private float m_fCurIceTime = 0.0f;
    public GameObject m_pIceObject = null;

    // ptera king
    public bool m_flagPteraAttacked = true;

    // captured
    public bool m_flagCaptured = false;

    /// <summary>
    /// Builds a bare worker with ID 0 and no template, so no sprites, shadow or minimap dot are
    /// made. It starts in MAIN_ROOM, where OnAI does nothing, and uses a fixed 100 by 100 rect and
    /// a move speed of 0.5.
    /// </summary>
    public Character(GameObject pGameObject)
    {
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;

        m_dwID = 0;
        m_bType = PlayerType.CHARACTER;
        m_bKind = PlayerKind.WORKER;
        m_fIceTime = GameConfig.GetIceTime();

        m_pTemplate = null;
        m_pMove = new AnimationEffect(m_pGameObject, AniEffectType.PLAYER_MOVE_TYPE, false);
        m_pMove.m_fSpeed = 0.5f;
        m_pMove.m_flagAcc = false; // default no use acc

        m_BaseInfo = new BaseInfo(m_dwID, m_bType, m_bKind);
        m_vPosSrc = m_pObjectTransform.position;
        SetRect(100.0f, 100.0f);
        m_wAIStatus = AniState.MAIN_ROOM;

        // buff
        m_pBuffInfoMgr = new BuffInfoMgr();
    }

    /// <summary>
    /// Builds a character from its template; passing flagMiniMap as false skips both the minimap
    /// dot and the spawn sound. BaseInfo must exist before move speed is scaled. m_pMove takes its
    /// speed before the worker grade bonus below, so that bonus reaches movement only when a later
    /// move copies m_fMoveSpeed in.
    /// </summary>
    public Character(GameObject pGameObject, CharacterTemplate pTemplate, bool flagMiniMap = true)
    {
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;

        m_dwID = pTemplate.m_wRefID;
        m_bType = PlayerType.CHARACTER;
        m_bKind = pTemplate.m_bObjectKind;
        m_fIceTime = GameConfig.GetIceTime();

        m_pTemplate = pTemplate;
        if (m_pTemplate != null)
        {
            m_szName = m_pTemplate.m_szName;
			m_bKind = m_pTemplate.m_bObjectKind;
            m_wAttackType = pTemplate.m_wAttackType;
            m_wHitEffectID = m_pTemplate.m_wHitEffectID;
            m_wAttackEffectID = m_pTemplate.m_wAttackEffectID;
            m_wIdleEffectID = m_pTemplate.m_wIdleEffectID;
        }

        m_pSoundMgr.m_pGameObject = pGameObject;

        m_BaseInfo = new BaseInfo(m_pTemplate);
        // Example: the base 0.04 with a template move speed of 1.5 gives 0.06.
        m_fMoveSpeed *= m_BaseInfo.m_fMoveSpeed;

        m_pMove = new AnimationEffect(m_pGameObject, AniEffectType.PLAYER_MOVE_TYPE, false);
        m_pMove.m_fSpeed = m_fMoveSpeed;
        m_pMove.m_flagAcc = false; // default no use acc

        m_vPosSrc = m_pObjectTransform.position;
        m_Rect = m_pTemplate.m_Rect;
        m_vCenterOffset = m_pTemplate.m_vCenterOffset;
        m_wAIStatus = AniState.MAIN_ROOM;

        // may be have animation list
        AddAnimationList();

        // create shadow
        m_pBuffInfoMgr = new BuffInfoMgr();
        // The shadow is built on an empty prefab loaded from Resources, then attached to this
        // character by ID.
        GameObject pNoneObject = (GameObject)Resources.Load("UI/Prefab/NoneObject");
        m_pShadowObject = new ShadowObject(pNoneObject);
        m_pShadowObject.Setup(m_pGameObject, m_dwID);

        // calculate some information before define characterobject
        if (m_bKind == PlayerKind.WORKER)
        {
            switch (m_BaseInfo.m_bGrade)
            {
                case ObjectBaseInfo.GRADE_LV1:
                    // Each grade raises speed by a configured fraction: a speed of 0.06 with a
                    // fraction of 0.5 becomes 0.09. Grades 2 and 3 also use their own gain amount.
                    m_fMoveSpeed += m_fMoveSpeed * GameConfig.GetWorkerSpeed();
                    break;
                case ObjectBaseInfo.GRADE_LV2:
                    m_wGainResourceAmount = GameConfig.GetGainResourceAmount_L2();
                    m_fMoveSpeed += m_fMoveSpeed * GameConfig.GetWorkerSpeed_L2();
                    break;
                case ObjectBaseInfo.GRADE_LV3:
                    m_wGainResourceAmount = GameConfig.GetGainResourceAmount_L3();
                    m_fMoveSpeed += m_fMoveSpeed * GameConfig.GetWorkerSpeed_L3();
                    break;
            }
        }
        else
        {
            if (flagMiniMap == true)
            {
                // Only non-workers get a minimap dot; OnAI moves it while they walk.
                m_Dot = new MiniMapObject(m_pGameObject, m_vPosSrc, false);
                m_Dot.m_pMiniMapObject.name = "Dot." + m_pTemplate.m_szName;
            }

            switch (m_BaseInfo.m_bGrade)
            {
                case ObjectBaseInfo.GRADE_LV2:
                    m_bMaxMoveStone += 2;
                    break;
                case ObjectBaseInfo.GRADE_LV3:
                    m_bMaxMoveStone += 4;
                    break;
            }
        }

        if (flagMiniMap == true)
        {
            OnPlaySpawnSound(m_pTemplate.m_wRefID, DNSound.TYPE_TOTAL_FX);
        }
    }

    /// <summary>
    /// Replaces the per-animation gain and the carry threshold that the WORKING branch of OnAI
    /// uses.
    /// </summary>
    public void SetResourceAmount(uint dwMaxGainResource, ushort wGainResourceAmount)
    {
        m_dwMaxGainResource = dwMaxGainResource;
        m_wGainResourceAmount = wGainResourceAmount;
    }

    /// <summary>
    /// Clears a pending ice attack and gives the shadow its ice look. It does nothing if no ice
    /// attack is pending, so repeated calls change the shadow only once per ice attack.
    /// </summary>
    public void OnProtectIceAttack()
    {
        if (m_flagIceAttacked == false)
        {
            return;
        }

        m_flagIceAttacked = false;
        m_pShadowObject.ChangeShadow(ShadowObject.SHADOW_TYPE_ICE);
    }

    /// <summary>
    /// Same pattern for the ptera king; the flag starts true, so the first call switches the
    /// shadow.
    /// </summary>
    public void OnProtectPteraKingAttack()
    {
        if (m_flagPteraAttacked == false)
        {
            return;
        }

        m_flagPteraAttacked = false;
        m_pShadowObject.ChangeShadow(ShadowObject.SHADOW_TYPE_PTERAKING);
    }

    /// <summary>
    /// Arms freezing: OnCheckIceAttack then counts time, and OnIceAttack clones pIceObject.
    /// </summary>
    public void SetIceAttack(GameObject pIceObject)
    {
        m_flagIceAttacked = true;
        m_pIceObject = pIceObject;
    }

    /// <summary>
    /// Called on each AI tick for non-workers. Time builds up only while an ice attack is armed,
    /// the character is alive and it is not already frozen. Once the total exceeds m_fIceTime, for
    /// example 3.1 s against 3 s, the character freezes.
    /// </summary>
    public void OnCheckIceAttack(float fDeltaTime)
    {
        if (m_flagIceAttacked == false)
        {
            return;
        }
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagIceStatus == true)
        {
            return;
        }

        m_fCurIceTime += fDeltaTime;
        if (m_fCurIceTime > m_fIceTime)
        {
            OnIceAttack();
        }
    }

    /// <summary>
    /// Advances buff timers, then handles each buff the manager reports as ended. OnRefresh runs
    /// afterwards, and only when at least one buff has ended.
    /// </summary>
    public void OnBuffUpdate(float fDeltaTime)
    {
        if (m_pBuffInfoMgr == null)
        {
            return;
        }

        m_pBuffInfoMgr.OnUpdate(fDeltaTime);

        ArrayList pListEndBuff = m_pBuffInfoMgr.GetListEndBuff();
        if (pListEndBuff.Count == 0)
        {
            return;
        }

        byte bMax = (byte)pListEndBuff.Count;
        for (byte i = 0; i < bMax; i++)
        {
            BuffInfo pBuffInfo = (BuffInfo)pListEndBuff[i];
            OnEndBuffInfo(pBuffInfo);
        }

        m_pBuffInfoMgr.OnRefresh();
    }

    /// <summary>
    /// Builds a buff from the given type, duration and ratio (0.2 by default) and adds it.
    /// </summary>
    public void OnHittedBuffInfo(byte bType, float fTime, float fRatio = 0.2f)
    {
        BuffInfo pBuffInfo = new BuffInfo(bType, fTime, fRatio);
        OnAddBuffInfo(pBuffInfo);
    }

    /// <summary>
    /// Adds a buff only if no buff of the same type is active, so a second stun during a stun is
    /// ignored rather than extended.
    /// </summary>
    public void OnAddBuffInfo(BuffInfo pBuffInfo)
    {
        if (m_pBuffInfoMgr == null)
        {
            return;
        }

        BuffInfo pBuff = m_pBuffInfoMgr.GetBuffInfo(pBuffInfo.m_bType);
        if (pBuff != null)
        {
            return; // already exist! region of use, stun or poison.
        }

        m_pBuffInfoMgr.AddBuffInfo(pBuffInfo);
        // check type and effect

        byte bType = pBuffInfo.m_bType;
        switch (bType)
        {
            // Stun shows effect 27 and reparents the stun effect under this character so it
            // follows movement; OnChoiceAI keeps a stunned fighter standing.
            case BuffInfo.TYPE_STUNGING:
                OnAddEffect(27, m_pGameObject);
                m_flagStunAttacked = true;
                m_pStunEffect.m_pEffectObject.transform.parent = m_pObjectTransform;
                break;
        }
    }

    /// <summary>
    /// Undoes the visible part of an ended buff. For stun, it stops the effect and clears the flag,
    /// and it does nothing when the stun effect is already gone, as after OnDie, OnKickOut or
    /// OnRemoveNow.
    /// </summary>
    public void OnEndBuffInfo(BuffInfo pBuffInfo)
    {
        byte bType = pBuffInfo.m_bType;
        switch (bType)
        {
            case BuffInfo.TYPE_STUNGING:
                if (m_pStunEffect == null)
                {
                    return;
                }

                m_pStunEffect.OnStop();
                m_flagStunAttacked = false;
                m_pStunEffect = null;
                break;
        }
    }

    /// <summary>
    /// Freezes the character. The flag stops sprite playback in OnUpdate and blocks walking,
    /// attacking, being hit and enemy search. If an ice prefab was given, a copy named "ice" is
    /// placed at the character, shifted left and down by amounts set per character family, and
    /// parented so it moves along; OnIceBreak later finds it by that name.
    /// </summary>
    public void OnIceAttack()
    {
        m_flagIceStatus = true;

        if (m_pIceObject == null)
        {
            return;
        }

        Vector3 pos = m_pObjectTransform.position;
        if (m_dwID == CharacterID.TEIN || m_dwID == CharacterID.TEIN_GRADE2 || m_dwID == CharacterID.TEIN_GRADE3)
        {
            pos.x = pos.x - 0.825f;
            pos.y = pos.y - 0.15f;
        }
        if (m_dwID == CharacterID.WOODEN || m_dwID == CharacterID.WOODEN_GRADE2 || m_dwID == CharacterID.WOODEN_GRADE3)
        {
            pos.x = pos.x - 0.3f;
            pos.y = pos.y - 0.1f;
        }
        if (m_dwID == CharacterID.IRONMAN || m_dwID == CharacterID.IRONMAN_GRADE2 || m_dwID == CharacterID.IRONMAN_GRADE3)
        {
            pos.x = pos.x - 0.4f;
            pos.y = pos.y - 0.1f;
        }

        GameObject pIceObject = (GameObject)Object.Instantiate(m_pIceObject, pos, Quaternion.identity);
        if (pIceObject != null)
        {
            GlobalData.OnFXSoundPlay(1013, pIceObject, 1.0f);
            GlobalData.SetBillBoardRation(pIceObject);
            pIceObject.name = "ice";
            pIceObject.transform.parent = m_pObjectTransform;
        }
    }

    /// <summary>
    /// Counts touches on the ice. Each touch below the configured count plays a sound and returns
    /// false; the next touch resets the counters, unfreezes the character and destroys the "ice"
    /// child. With a count of 3, touches 1 to 3 return false and touch 4 breaks the ice. It returns
    /// true only when that child was found. The ice attack stays armed, so freezing can happen
    /// again after another m_fIceTime.
    /// </summary>
    public bool OnIceBreak()
    {
        if (m_bIceTouchCount < GameConfig.GetIceBreakTouchCount())
        {
            GlobalData.OnFXSoundPlay(1015, m_pGameObject, 0.6f);
            m_bIceTouchCount++;
            return false;
        }
        else
        {
            m_bIceTouchCount = 0;
            m_flagIceStatus = false;
            m_fCurIceTime = 0.0f;

            Transform pIceTransform = m_pObjectTransform.FindChild("ice");
            if (pIceTransform != null)
            {
                GlobalData.OnFXSoundPlay(1012, m_pGameObject, 0.6f);
                OnAddEffect(30, m_pGameObject);
                Object.Destroy(pIceTransform.gameObject);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Creates one sprite per sprite template; when the template sets m_flagOnStand, only the
    /// sprite whose ref ID equals DRESS_DOWN is kept. Each sprite copies its looping flag from its
    /// template.
    /// </summary>
    public void AddAnimationList()
    {
        if (m_pTemplate == null)
        {
            return;
        }

        ArrayList pList = m_pTemplate.m_pSpriteTemplateMgr.GetList();
        if (pList != null)
        {
            for (int i = 0; i < pList.Count; i++)
            {
                SpriteTemplate pSpriteRef = (SpriteTemplate)pList[i];

                if (m_pTemplate.m_flagOnStand == true)
                {
                    if (pSpriteRef.m_wRefID != AniState.DRESS_DOWN)
                    {
                        continue;
                    }
                }

                DNSprite pSprite = m_pSpriteManager.MakeSprite(m_pGameObject, pSpriteRef.m_wRefID);
                pSprite.AddTextureManager(pSpriteRef, 0);
                pSprite.m_flagLoop = pSpriteRef.m_flagLoop;
            }
        }
    }

    /// <summary>
    /// Creates a single sprite on demand; unknown IDs are ignored.
    /// </summary>
    public void AddAnimation(ushort wSpriteRefID)
    {
        if (m_pTemplate == null)
        {
            return;
        }
        SpriteTemplate pSpriteRef = m_pTemplate.m_pSpriteTemplateMgr.GetSpriteTemplate(wSpriteRefID);
        if (pSpriteRef != null)
        {
            DNSprite pSprite = m_pSpriteManager.MakeSprite(m_pGameObject, wSpriteRefID);
            pSprite.AddTextureManager(pSpriteRef, 0);
            pSprite.m_flagLoop = pSpriteRef.m_flagLoop;
        }
    }

    /// <summary>
    /// Each tick runs in this order: movement only while walking, sprites only while not frozen (so
    /// a frozen character keeps its current frame), then sound, AI and buffs.
    /// </summary>
    public override void OnUpdate(float fDeltaTime)
    {
        if (m_wAIStatus == AniState.WALK && m_pMove != null)
        {
            m_pMove.OnPlay(fDeltaTime);
        }

        if (m_flagIceStatus == false)
        {
            m_pSpriteManager.OnPlay(fDeltaTime);
        }

        m_pSoundMgr.OnUpdate(fDeltaTime);

        OnAI(fDeltaTime);
        OnBuffUpdate(fDeltaTime);
    }

    /// <summary>
    /// Core state machine. Pre-attack waiting takes priority over everything, and the ice timer
    /// runs on every tick for fighters. The status branch runs only once m_fCurAITime reaches
    /// m_fAITime, after which the timer restarts from zero. Example: in WALK with m_fAITime at 0.2,
    /// the end of the move is checked at most every 0.2 s.
    /// </summary>
    public void OnAI(float fDeltaTime)
    {
        if (m_flagStartAI == false)
        {
            return;
        }

        m_fCurAITime += fDeltaTime;
        if (m_flagPreAttack == true)
        {
            OnCheckDelayAttackTime();
            return;
        }

        // sprite end case check. attack and die
        if (m_pSpriteManager.m_pCurSprite != null)
        {
            // OnCheckSpriteEnd returns false in every case, so this check never ends the tick; it
            // only swaps a finished attack sprite back to a stand sprite.
            if (OnCheckSpriteEnd() == true)
            {
                return;
            }
        }

        if (IsWokerObject() == false)
        {
            OnCheckIceAttack(fDeltaTime);
        }

        if (m_fCurAITime < m_fAITime)
        {
            return;
        }

        m_fCurAITime = 0.0f;
        switch (m_wAIStatus)
        {
            case AniState.STAND: // default
                OnChoiceAI();
                break;
            case AniState.WALK:
                // A finished walk either removes a kicked-out character or chooses the next step;
                // while the move is still running, fighters move their minimap dot.
                if (m_pMove.m_flagEnd == true)
                {
                    if (m_flagCickOut == true)
                    {
                        OnRemoveNow();
                        return;
                    }

                    OnNextAction();
                }
                else
                {
                    if (m_bKind != PlayerKind.WORKER)
                    {
                        if (m_Dot != null)
                        {
                            m_Dot.OnMove(m_fMoveSpeed);
                        }
                    }
                }
                break;
            case AniState.ATTACK:
                // attack case is action end at other place
                OnChoiceAI();
                break;
            // A hit reaction lasts one AI wait, then the character stands facing down.
            case AniState.HITTED:
                OnStand(AniState.DRESS_DOWN);
                break;
            case AniState.AIPATROL:
                // nothing to do
                break;
            case AniState.DIE:
                // hide and remove
                OnRemoveNow();
                break;
            case AniState.WORKING:
                // Each completed working animation adds m_dwMaxGainResource. Once the total
                // reaches m_wGainResourceAmount, that amount is taken from the resource and the
                // worker heads home; otherwise it works again. Example: 5 per animation against a
                // threshold of 10 takes two animations. If the current sprite is missing, the
                // worker stands.
                if (m_pSpriteManager.m_pCurSprite == null)
                {
                    OnStand();
                    return;
                }

                if (m_pSpriteManager.m_pCurSprite.m_flagEnd == true)
                {
                    m_dwGainResource += m_dwMaxGainResource;
                    if (m_dwGainResource >= m_wGainResourceAmount)
                    {
                        OnChangeResource(m_wGainResourceAmount);
                        ComeBackHome();
                    }
                    else
                    {
                        OnGetting();
                    }
                }
                break;
            case AniState.MAIN_ROOM:
                break;
        }
    }

    /// <summary>
    /// Plays the attack sound of the character family; other IDs play nothing.
    /// </summary>
    private void OnPlayAtkFX()
    {
        switch (m_pTemplate.m_wRefID)
        {
            case CharacterID.TEIN: case CharacterID.TEIN_GRADE2: case CharacterID.TEIN_GRADE3:
                GlobalData.OnFXSoundPlay(11, m_pGameObject, 0.6f);
                break;
            case CharacterID.WOODEN: case CharacterID.WOODEN_GRADE2: case CharacterID.WOODEN_GRADE3:
                GlobalData.OnFXSoundPlay(16, m_pGameObject, 0.6f);
                break;
            case CharacterID.IRONMAN: case CharacterID.IRONMAN_GRADE2: case CharacterID.IRONMAN_GRADE3:
                GlobalData.OnFXSoundPlay(21, m_pGameObject, 0.6f);
                break;
        }
    }

    /// <summary>
    /// Takes the amount from the targeted resource's component and returns what OnReduceAmount
    /// returns, or 0 when there is no resource object or component.
    /// </summary>
    private uint OnChangeResource(uint dwChangeAmount)
    {
        if (m_pResourceObject != null)
        {
            ResourceObject pResourceObject = m_pResourceObject.GetComponent<ResourceObject>();
            if (pResourceObject != null)
            {
                return pResourceObject.m_pResource.OnReduceAmount(dwChangeAmount);
            }
        }

        return 0;
    }

    /// <summary>
    /// Deposits m_wGainResourceAmount, not the carried total, into the map, then empties the carry.
    /// </summary>
    public void OnRestoreResource()
    {
        if (m_pMapObject != null)
        {
            m_pMapObject.OnAddResource(m_wGainResourceAmount);
        }
        m_dwGainResource = 0;
    }

    public bool IsWokerObject()
    {
        return (m_bKind == PlayerKind.WORKER) ? true : false;
    }

    /// <summary>
    /// Runs when a walk ends. A worker who carries something deposits it if home, or else keeps
    /// heading home. An empty worker starts working if standing on its resource, or else keeps
    /// heading to it. Moves are L-shaped, so the second leg comes from this repeated call. Fighters
    /// stand after a walk and choose again otherwise.
    /// </summary>
    public void OnNextAction()
    {
        if (m_bKind == PlayerKind.WORKER)
        {
            if (m_dwGainResource > 0)
            {
                if (IsHome() == true)
                {
                    OnRestoreResource();
                    OnChoiceAI();
                }
                else
                {
                    ComeBackHome();
                }
            }
            else
            {
                if (IsHaveResource() == true)
                {
                    OnGetting();
                }
                else
                {
                    MoveToResource();
                }
            }
        }
        else
        {
            switch (m_wAIStatus)
            {
                case AniState.WALK:
                    OnStand();
                    break;
                case AniState.ATTACK:
                default:
                    OnChoiceAI();
                    break;
            }
        }
    }

    // monster.cs have call this function
    // is captured case is ptera king case and worker is lucky:)
    public void OnCaptured(Monster pMob)
    {
        // OnStand runs before m_flagCaptured is set, because OnStand refuses to run once the
        // character is captured; parenting then makes the character follow the monster.
        if (m_pGameObject == null || pMob == null || pMob.m_pGameObject == null)
        {
            return;
        }

        OnStand(AniState.DRESS_RIGHT);
        m_flagCaptured = true;
        m_pObjectTransform.parent = pMob.m_pObjectTransform;
    }

    /// <summary>
    /// Home means x and y exactly equal to m_vPosSrc; z is ignored.
    /// </summary>
    public bool IsHome()
    {
        Vector3 vPosCur = m_pObjectTransform.position;
        if (m_vPosSrc.x == vPosCur.x && m_vPosSrc.y == vPosCur.y)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when the worker stands exactly on its resource's x and y.
    /// </summary>
    public bool IsHaveResource()
    {
        if (m_pResourceObject == null)
        {
            return false;
        }

        ResourceObject pResourceObject = m_pResourceObject.GetComponent<ResourceObject>();
        Resource pResource = pResourceObject.m_pResource;
        Vector3 pPosTarget = pResource.GetPosition();

        if (pPosTarget.x == m_pObjectTransform.position.x)
        {
            if (pPosTarget.y == m_pObjectTransform.position.y)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns home in two legs. If x differs, the target is (home x, current y), a horizontal leg;
    /// otherwise it is (current x, home y). Example: from (5,2) to a home at (1,0), the first move
    /// goes to (1,2), then the next OnNextAction moves to (1,0).
    /// </summary>
    public void ComeBackHome()
    {
        Vector3 vPosTarget = m_vPosSrc;
        if (vPosTarget.x != m_pObjectTransform.position.x)
        {
            vPosTarget.y = m_pObjectTransform.position.y;
        }
        else
        {
            vPosTarget.x = m_pObjectTransform.position.x;
        }

        OnSetTargetMove(vPosTarget);
    }

    /// <summary>
    /// Heads to the resource vertically first: if y differs, the target keeps the current x;
    /// otherwise it is the resource's own x and y. With no resource, the worker stands.
    /// </summary>
    public void MoveToResource()
    {
        m_pResourceObject = FindResource();
        if (m_pResourceObject != null)
        {
            ResourceObject pResourceObject = m_pResourceObject.GetComponent<ResourceObject>();
            Resource pResource = pResourceObject.m_pResource;
            Vector3 vPosTarget = pResource.GetPosition();

            if (vPosTarget.y != m_pObjectTransform.position.y)
            {
                vPosTarget.x = m_pObjectTransform.position.x;
            }
            else
            {
                vPosTarget.y = m_pObjectTransform.position.y;
            }

            OnSetTargetMove(vPosTarget);
        }
        else
        {
            OnStand();
        }
    }

    /// <summary>
    /// Workers go home if they carry something, or else to the resource. Fighters that are frozen
    /// or have no stone do nothing, and stunned fighters stand. On the last stone, a fighter stands
    /// when no other character is at the mob spawn stone. On its stone, a fighter attacks an enemy,
    /// steps forward or stands; elsewhere it walks to its stone's fixed position.
    /// </summary>
    public void OnChoiceAI()
    {
        if (m_bKind == PlayerKind.WORKER)
        {
            // searching resource object
            if (m_dwGainResource > 0)
            {
                ComeBackHome();
            }
            else
            {
                MoveToResource();
            }
        }
        else
        {
            if (m_flagIceStatus == true)
            {
                return;
            }

            if (m_flagStunAttacked == true)
            {
                OnStand();
                return;
            }

            if (m_pStone == null)
            {
                return;
            }

            if (m_pStone.IsLastStone() == true)
            {
                if (m_pStone.m_pStoneLine.m_pMobSpawnStone.HaveOtherPlayObject(PlayerType.ONLY_CHARACTER) == false)
                {
                    OnStand();
                    return;
                }
            }

            // find backstone player
            if (IsStonePosition() == true)
            {
                BaseObject pEnemy = FindEnemy();
                if (pEnemy != null)
                {
                    // Small warriors attack only non-flying monsters; when the enemy found can
                    // fly, they fall through to moving forward or standing.
                    if (IsSmallWarrior() == true)
                    {
                        Monster pEnemyMob = (Monster)pEnemy;
                        if (pEnemyMob.IsCanFlyObject() == false)
                        {
                            m_pEnemyObject = pEnemy;
                            OnAttack();
                            return;
                        }
                    }
                    else
                    {
                        m_pEnemyObject = pEnemy;
                        OnAttack();
                        return;
                    }
                }

                if (IsCanForwardMove() == true)
                {
                    ForwardMove();
                }
                else
                {
                    OnStand();
                }
            }
            else
            {
                // move to backstone area
                Vector3 vPosTarget = m_pStone.GetPosition();
                vPosTarget = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, vPosTarget);
                vPosTarget.z = m_pObjectTransform.position.z;

                m_pMove.m_fSpeed = m_fMoveSpeed;
                m_pMove.SetTargetPosition(vPosTarget);
                OnWalk();
            }
        }
    }

    /// <summary>
    /// Search order: with no backstone, a forward monster on the line's mob spawn stone. Otherwise,
    /// the king if it is visible and holds the backstone with its body, head or hand stone; then a
    /// forward monster on the backstone; then one on the current stone. Returns null while frozen.
    /// </summary>
    public BaseObject FindEnemy()
    {
        if (m_flagIceStatus == true)
        {
            return null;
        }

        StoneLine pStoneLine = m_pStone.m_pStoneLine;
        if (pStoneLine == null)
        {
            return null;
        }

        Stone pTargetStone = m_pStone.m_pBackStone;
        if (pTargetStone == null)
        {
            // back stone is forward has not any stone
            Stone pMobStone = pStoneLine.m_pMobSpawnStone;
            if (pMobStone != null)
            {
                pTargetStone = pMobStone;

                // mob spawn stone has mob
                BaseObject pEnemy = pTargetStone.GetPlayObject(PlayerType.MONSTER, (byte)MobStoneType.FORWARD);
                if (pEnemy != null)
                {
                    return pEnemy;
                }
            }
            return null;
        }

        if (m_pMapObject.m_flagViewKing == true)
        {
            Monster pKingMonster = m_pMapObject.m_pKingMonster;
            if (pKingMonster != null)
            {
                if (pTargetStone == pKingMonster.m_pStone)
                {
                    return pKingMonster;
                }
                else if (pTargetStone == pKingMonster.m_pHeadStone)
                {
                    return pKingMonster;
                }
                else if (pTargetStone == pKingMonster.m_pHandStone)
                {
                    return pKingMonster;
                }
            }
        }

        // back stone has normal mob
        BaseObject pEnemy1 = pTargetStone.GetPlayObject(PlayerType.MONSTER, (byte)MobStoneType.FORWARD);
        if (pEnemy1 != null)
        {
            return pEnemy1;
        }

        // if normal mob is not exist, check mob in current position stone
        BaseObject pEnemy2 = m_pStone.GetPlayObject(PlayerType.MONSTER, (byte)MobStoneType.FORWARD);
        if (pEnemy2 != null)
        {
            return pEnemy2;
        }

        return null;
    }

    /// <summary>
    /// Walks to the backstone's fixed position, moves this character's entry in the stone line to
    /// that stone, then counts the step. The spawn stone comparison runs after ChangePlayObject.
    /// </summary>
    public void ForwardMove()
    {
        Stone pStone = m_pStone.m_pBackStone;
        Vector3 vPosTarget = pStone.GetPosition();
        vPosTarget = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, vPosTarget);
        vPosTarget.z = m_pObjectTransform.position.z;

        m_pMove.m_fSpeed = m_fMoveSpeed;
        m_pMove.SetTargetPosition(vPosTarget);
        OnWalk();

        m_pStone.m_pStoneLine.ChangePlayObject(this, pStone);
        if (m_pStone != m_pStone.m_pStoneLine.m_pSpawnStone)
        {
            m_bMoveStoneCount++;
        }
    }

    /// <summary>
    /// A forward step needs a backstone, a step count below the cap and no monster on the
    /// destination. Example: with a cap of 5 and 5 steps taken, it returns false.
    /// </summary>
    public bool IsCanForwardMove()
    {
        Stone pStone = m_pStone.m_pBackStone;
        if (pStone == null)
        {
            return false;
        }

        // 1. max forward move count
        if (m_bMaxMoveStone <= m_bMoveStoneCount)
        {
            return false;
        }

        // 2. forward destination has other mob
        if (pStone.HaveOtherPlayObject(PlayerType.MONSTER) == true)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the resource object already assigned; no search happens here.
    /// </summary>
    public GameObject FindResource()
    {
        return m_pResourceObject;
    }

    /// <summary>
    /// Starts a straight move and picks its direction and speed, with an x difference taking
    /// priority over y. Moving right divides the speed by 1.5, left by 2, and up or down by 4; for
    /// example, 0.06 becomes 0.04 going right. A worker who carries resources uses the walk sprite
    /// 4 higher. Does nothing when already at the target's x and y.
    /// </summary>
    public void OnSetTargetMove(Vector3 vPosTarget)
    {
        Vector3 vPosCur = m_pObjectTransform.position;
        if (vPosCur.x == vPosTarget.x && vPosCur.y == vPosTarget.y)
        {
            return;
        }

        m_pMove.m_fSpeed = m_fMoveSpeed;

        byte bType = AniState.DRESS_DOWN;
        if (vPosTarget.x != vPosCur.x)
        {
            if (vPosTarget.x > vPosCur.x)
            {
                bType = AniState.DRESS_RIGHT;
                m_pMove.m_fSpeed = m_pMove.m_fSpeed / 1.5f;
            }
            else
            {
                bType = AniState.DRESS_LEFT;
                m_pMove.m_fSpeed = m_pMove.m_fSpeed / 2.0f;
            }
        }
        else if (vPosTarget.y != vPosCur.y)
        {
            if (vPosTarget.y > vPosCur.y)
            {
                bType = AniState.DRESS_UP;
                m_pMove.m_fSpeed = m_pMove.m_fSpeed / 4.0f;
            }
            else
            {
                bType = AniState.DRESS_DOWN;
                m_pMove.m_fSpeed = m_pMove.m_fSpeed / 4.0f;
            }
        }

        if (m_dwGainResource > 0)
        {
            bType += 4; // working animation is 4 bigger than normal
        }

        m_pMove.SetTargetPosition(vPosTarget);
        OnWalk(bType);
    }

    /// <summary>
    /// Keeps the previous status in m_wPrevAIStatus before switching.
    /// </summary>
    public void OnChangeAIStatus(ushort wAIStatus)
    {
        m_wPrevAIStatus = m_wAIStatus; // backup
        m_wAIStatus = wAIStatus;
    }

    // state functions
    public void OnStand(byte bType = AniState.DRESS_DOWN)
    {
        // animation check
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagCaptured == true)
        {
            return;
        }

        // duplicate check
        if (m_wAIStatus == AniState.STAND)
        {
            // Standing again in the same direction only resets the wait, to 0.5 s or to 1 s for
            // kinds above WORKER. It skips the speed scaling below and does not restart the
            // sprite.
            if (m_bStandType == bType)
            {
                m_fAITime = 0.5f;
                if (m_bKind > PlayerKind.WORKER)
                {
                    m_fAITime = m_fAITime * 2.0f;
                }
                return;
            }
        }

        // Example: standing facing bType at 40% HP uses sprite 0 + bType + 1.
        ushort wSpriteRef = (ushort)(SPRITE_STAND + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f)
        {
            wSpriteRef++; // +1 is lowhp animation
        }

        m_pSpriteManager.SetDNSprite(wSpriteRef);
        m_bStandType = bType;
        OnChangeAIStatus(AniState.STAND);
        m_fAITime = 0.5f;
        if (m_bKind > PlayerKind.WORKER)
        {
            m_fAITime = m_fAITime * 2.0f;
        }
        // Faster characters wait less: a wait of 1 s divided by a move speed of 2 gives 0.5 s.
        m_fAITime = m_fAITime / m_BaseInfo.m_fMoveSpeed;

        if (IsWokerObject() == true)
        {
            // A worker facing right idles for a fixed 5 s.
            if (bType == AniState.DRESS_RIGHT)
            {
                m_fAITime = 5.0f; // idle animation time
            }
        }
    }

    /// <summary>
    /// Like OnStand, but it only changes sprite and status, with no duplicate check and no change
    /// to m_fAITime; used when an attack sprite ends.
    /// </summary>
    public void OnOnlyStandSprite(byte bType = AniState.DRESS_DOWN)
    {
        // animation check
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagCaptured == true)
        {
            return;
        }

        ushort wSpriteRef = (ushort)(SPRITE_STAND + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f)
        {
            wSpriteRef++; // +1 is lowhp animation
        }

        m_pSpriteManager.SetDNSprite(wSpriteRef);
        m_bStandType = bType;
        OnChangeAIStatus(AniState.STAND);
    }

    /// <summary>
    /// Frozen, dead or captured characters cannot start walking. The walk sprite adds the low-HP
    /// offset, and the AI checks again every 0.2 s.
    /// </summary>
    public void OnWalk(byte bType = AniState.DRESS_DOWN)
    {
        // animation check
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagCaptured == true)
        {
            return;
        }
        if (m_flagIceStatus == true)
        {
            return;
        }

        ushort wSpriteRef = (ushort)(SPRITE_WALK + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f)
        {
            wSpriteRef++; // +1  is lowhp animation
        }

        m_pSpriteManager.SetDNSprite(wSpriteRef);
        m_bMoveType = bType;
        OnChangeAIStatus(AniState.WALK);
        m_fAITime = 0.2f;
    }

    /// <summary>
    /// Working sprites have no low-HP variant; progress is checked every 0.5 s.
    /// </summary>
    public void OnGetting(byte bType = AniState.DRESS_DOWN)
    {
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagCaptured == true)
        {
            return;
        }

        ushort wSpriteRef = (ushort)(SPRITE_WORKING + bType);
        m_pSpriteManager.SetDNSprite(wSpriteRef);
        OnChangeAIStatus(AniState.WORKING);
        m_fAITime = 0.5f;
    }

    /// <summary>
    /// Attacks over two calls. The first call only arms a 0.35 s pre-attack. OnCheckDelayAttackTime
    /// then calls again, which plays the sprite and sound, waits m_BaseInfo.m_fAttackTime, and
    /// damages m_pEnemyObject by AP, calling its OnDie if that kills it. Small warriors deal no
    /// damage to flying monsters.
    /// </summary>
    public void OnAttack(byte bType = AniState.DRESS_DOWN)
    {
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagIceStatus == true)
        {
            return;
        }

        if (m_flagPreAttack == false)
        {
            SetPreAttack(true, 0.35f);
            return;
        }

        ushort wSpriteRef = (ushort)(SPRITE_ATTACK + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f)
        {
            wSpriteRef++; // +1 is lowhp animation
        }

        m_pSpriteManager.SetDNSprite(wSpriteRef);
        OnChangeAIStatus(AniState.ATTACK);
        m_fAITime = m_BaseInfo.m_fAttackTime;

        OnPlayAtkFX();

        Monster pMob = (Monster)m_pEnemyObject;
        if (pMob != null)
        {
            if (pMob.IsDie() == false)
            {
                if (IsSmallWarrior() == true)
                {
                    if (pMob.IsCanFlyObject() == true)
                    {
                        return;
                    }
                }

                pMob.OnDamage(m_BaseInfo.m_fAP);
                if (pMob.IsDie() == true)
                {
                    pMob.OnDie();
                }
                HitTargetEffect(m_wHitEffectID, pMob.m_pGameObject);
            }
        }
    }

    /// <summary>
    /// Hit reactions are ignored while dead, captured or frozen.
    /// </summary>
    public void OnHitted(byte bType = AniState.DRESS_DOWN)
    {
        if (IsDie() == true)
        {
            return;
        }
        if (m_flagCaptured == true)
        {
            return;
        }
        if (m_flagIceStatus == true)
        {
            return;
        }

        ushort wSpriteRef = (ushort)(SPRITE_HITTED + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f)
        {
            wSpriteRef++; // +1 is lowhp animation
        }

        m_pSpriteManager.SetDNSprite(wSpriteRef);
        m_bHittedType = bType;
        OnChangeAIStatus(AniState.HITTED);
        m_fAITime = AniTime.HITTED_TIME;
    }

    /// <summary>
    /// Enters DIE only once; later calls are ignored. It stops any stun effect, and OnAI removes
    /// the character once the wait ends.
    /// </summary>
    public void OnDie(byte bType = AniState.DRESS_DOWN)
    {
        if (m_wAIStatus == AniState.DIE)
        {
            return;
        }

        ushort wSpriteRef = (ushort)(SPRITE_DIE + bType);
        m_pSpriteManager.SetDNSprite(wSpriteRef);
        m_bDieType = bType;
        OnChangeAIStatus(AniState.DIE);
        m_fAITime += 1.0f;

        if (m_pStunEffect != null)
        {
            m_pStunEffect.OnStop();
        }
        m_pStunEffect = null;

        GlobalData.OnFXSoundPlay(8, m_pGameObject, 0.6f);
    }

    // ptera king attack
    public void OnKickOut(byte bType = AniState.DRESS_DOWN)
    {
        // Ptera king kick-out throws the character up and back from its line's spawn stone: x
        // drops by 15 to 19 and y rises by 20 to 24, at a speed of 0.25 to 0.45, because the
        // integer Random.Range excludes its upper bound. The shadow is destroyed, and
        // m_flagCickOut makes OnAI remove the character when the flight ends.
        if (m_pStone == null)
        {
            return;
        }

        if (m_pShadowObject != null)
        {
            Object.Destroy(m_pShadowObject.m_pGameObject);
        }

        Stone pSpawnStone = m_pStone.m_pStoneLine.m_pSpawnStone;
        Vector3 vPosTarget = pSpawnStone.m_vPos;
        // ptera king attack back frog
        vPosTarget.x -= 10 + Random.Range(5, 10);
        vPosTarget.y += 15 + Random.Range(5, 10);
        vPosTarget.z -= 1;
        vPosTarget = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, vPosTarget);
        m_pMove.m_fSpeed = 0.25f + 0.05f * Random.Range(0, 5);
        m_pMove.m_bType = AnimationEffectType.MOVE_TO_TARGET_UP;

        // target move
        m_pMove.SetTargetPosition(vPosTarget);
        GlobalData.OnFXSoundPlay(9, m_pGameObject, 0.6f);

        m_pStone.m_pStoneLine.ChangePlayObject(this, pSpawnStone);

        // stand animation
        ushort wSpriteRef = SPRITE_STAND;
        m_pSpriteManager.SetDNSprite(wSpriteRef);
        m_bMoveType = bType;
        OnChangeAIStatus(AniState.WALK);
        m_fAITime = 1.0f;

        m_flagCickOut = true;
        if (m_pStunEffect != null)
        {
            m_pStunEffect.OnStop();
        }
        m_pStunEffect = null;
    }

    /// <summary>
    /// Returns false in every case. When a living character's attack sprite has finished, it shows
    /// the stand sprite without leaving ATTACK, so OnAI still waits out the attack time before
    /// choosing again.
    /// </summary>
    public bool OnCheckSpriteEnd()
    {
        if (IsDie() == false)
        {
            if (m_pSpriteManager.m_pCurSprite.m_flagEnd == true)
            {
                if (m_wAIStatus == AniState.ATTACK)
                {
                    // natural attack move
                    OnOnlyStandSprite();
                }
            }
        }

        return false;
    }

    // change stone
    public bool IsWorkingNow()
    {
        // True only while the status is WALK.
        return (m_wAIStatus == AniState.WALK) ? true : false;
    }

    /// <summary>
    /// Pushes the character back one stone at once, with no walk, unless it is walking or has no
    /// front stone; it then gives back one forward step.
    /// </summary>
    public void OnBackStoneMove()
    {
        if (m_wAIStatus == AniState.WALK)
        {
            return;
        }

        Stone pFrontStone = m_pStone.m_pFrontStone;
        if (pFrontStone == null)
        {
            return;
        }

        Vector3 vPosTarget = pFrontStone.GetPosition();
        vPosTarget = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, vPosTarget);
        vPosTarget.z = m_pObjectTransform.position.z;
        m_pObjectTransform.position = vPosTarget;

        m_pStone.m_pStoneLine.ChangePlayObject(this, pFrontStone);
        if (m_bMoveStoneCount > 0)
        {
            m_bMoveStoneCount--;
        }
    }

    /// <summary>
    /// Only the base TEIN and WOODEN IDs count; their grade 2 and 3 IDs do not.
    /// </summary>
    public bool IsSmallWarrior()
    {
        switch (m_pTemplate.m_wRefID)
        {
            case CharacterID.TEIN:
            case CharacterID.WOODEN:
                return true;
        }

        return false;
    }

    public bool IsPteraKingAttack()
    {
        return m_flagPteraAttacked;
    }

    public void SetPreAttack(bool flagPreAttack = true, float fPreAttackTime = 0.25f)
    {
        m_flagPreAttack = flagPreAttack;
        m_fPreAttackTime = fPreAttackTime;
    }

    /// <summary>
    /// Fires the delayed attack once the AI timer passes the pre-attack time, then clears the flag
    /// and restarts the timer, so the attack's own wait starts from zero.
    /// </summary>
    public void OnCheckDelayAttackTime()
    {
        if (m_fCurAITime > m_fPreAttackTime)
        {
            OnAttack();

            SetPreAttack(false, 0.0f);
            m_fCurAITime = 0.0f;
        }
    }

    /// <summary>
    /// Tears down stun, shadow and minimap visuals, then hands off to CharacterObject, which
    /// unregisters the character from the map and destroys its GameObject immediately.
    /// </summary>
    public void OnRemoveNow()
    {
        if (m_pStunEffect != null)
        {
            m_pStunEffect.OnStop();
            m_pStunEffect = null;
        }

        if (m_pShadowObject != null)
        {
            m_pShadowObject.Destroy();
        }

        if (m_Dot != null)
        {
            m_Dot.RemoveObject();
        }

        CharacterObject pCharacterObject = m_pGameObject.GetComponent<CharacterObject>();
        pCharacterObject.OnRemoveObject();
    }
}
