/*
 * Drives one enemy mob through a timer-gated state machine on a grid of Stone cells arranged in
 * StoneLine rows. Each frame, OnUpdate advances the m_pMove tween, sprites and sound, then runs
 * OnAI, then expires buffs. Once m_fCurAITime reaches m_fAITime, OnAI dispatches on m_wAIStatus.
 * Action methods such as OnStand, OnWalk, OnAttack, OnHitted and OnDie set the sprite, the status
 * and the next m_fAITime. Moves retarget m_pMove and call ChangePlayObject to move the monster's
 * registration to the destination stone. The template ref ID selects behaviour families through
 * the Is* predicates near the end.
 */
using UnityEngine;
using System;
using System.Collections;

public class Monster : BaseObject {
    /// <summary>
    /// Only the template constructor sets this. The Is* predicates, FindEnemy and most AI paths
    /// dereference it, so a monster built with the bare constructor must not reach them.
    /// </summary>
    public MobTemplate m_pTemplate;

    /// <summary>
    /// Linear tween used for every walk, trip home and kick-out. OnUpdate plays it only in MOVE or
    /// GOTOHOUSE status, and OnAI polls m_flagEnd to detect arrival.
    /// </summary>
    public AnimationEffect m_pMove;
    /// <summary>
    /// Current target. OnChoiceAI sets it from FindEnemy and GotoWorkerObject sets it to a carried
    /// worker. OnAttack casts it by its m_bType, and the MOVE branch of OnAI captures it once
    /// m_pStone is null.
    /// </summary>
    public BaseObject m_pCharacterObject;

    public BuffInfoMgr m_pBuffInfoMgr;

    /// <summary>
    /// Variant numbers added to the SPRT_* base IDs when choosing stand, move, attack, hit and die
    /// sprites.
    /// </summary>
    public byte m_bStandType = 1;
    public byte m_bMoveType = 1;
    public ushort m_wAttackType = 1;
    public byte m_bHittedType = 1;
    public byte m_bDieType = 1;

    /// <summary>
    /// Delay between arming a pre-attack and the actual hit or shot. OnCheckDelayAttackTime
    /// compares it against m_fCurAITime.
    /// </summary>
    float m_fPreAttackTime = 1;


    /// <summary>
    /// The template constructor multiplies this base step by BaseInfo move speed; for example, a
    /// speed of 2.0 gives 0.06. The move methods copy it into m_pMove.m_fSpeed before each move.
    /// </summary>
    float m_fMoveSpeed = 0.03f;
    /// <summary>
    /// Cleared for obstacle monsters. OnChoiceAI then only stands, and OnStand uses a fixed 5
    /// second interval instead of one based on speed.
    /// </summary>
    bool m_flagMove = true;

    /// <summary>
    /// For ref ID 128 the constructor randomizes this to between 1 and 6 seconds. CheckAction adds
    /// the idle effect once m_fCurActionTime passes it, then pushes it 10000 seconds later so the
    /// effect is added once.
    /// </summary>
    float m_fIdleDisplayTime = 1.0f;

    public GameObject m_pWeaponObject = null;
    /// <summary>
    /// While set, OnAI skips status dispatch and only checks OnCheckDelayAttackTime, so the
    /// attack's second phase runs after m_fPreAttackTime.
    /// </summary>
    bool m_flagPreAttack = false;

    /// <summary>
    /// Set when a poison buff is added. OnDie consumes it to shorten the death delay to 1 second,
    /// and OnCheckSpriteEnd consumes it to turn a finished attack into a long hit stagger.
    /// OnEndBuffInfo does not clear it.
    /// </summary>
    public bool m_flagPoison = false;

    /// <summary>
    /// Lazy-load guard for the weapon prefab. The resource path and pixel size are only filled in
    /// for attack type 2.
    /// </summary>
    bool m_flagWeaponLoad = false;
    string m_szWeaponResource;
    ushort m_wPiexelWeaponWidth = 0;
    ushort m_wPiexelWeaponHeight = 0;

    /// <summary>
    /// Selects the KINGATTACK_* pattern for the next attack. It is shared by OnChoiceKingAI, the
    /// ref 119 branch of OnChoiceAI, OnAttack and OnAttackTyrannoKing.
    /// </summary>
    byte m_bKingAttackType = 1;

    /// <summary>
    /// Texture saved by OnBurnning before it swaps in the burning texture; the BURN branch of OnAI
    /// puts it back before removal.
    /// </summary>
    Texture m_pTexure = null;

    /// <summary>
    /// Filled by SetPartStone from stones one and two rows above m_pStone. GetListEnemy uses them
    /// as the starting points of the HEAD and HAND patterns.
    /// </summary>
    public Stone m_pHeadStone = null;
    public Stone m_pHandStone = null;
    /// <summary>
    /// Makes the first action OnChoiceKingAI chooses after leaving the first stone a HEAD attack.
    /// </summary>
    bool m_flagKingFirstAttack = false;
    /// <summary>
    /// Counts king attacks since the last forward move. OnChoiceKingAI stops attacking at 3, and
    /// OnTyrannoKingMove resets it to 0.
    /// </summary>
    ushort m_wAttackCount = 0;

    /// <summary>
    /// Holds at most one idle effect; AddIdleEffect returns early while this is set.
    /// </summary>
    RSEffect m_pIdleEffect = null;

    /// <summary>
    /// When true, the GOTOHOUSE branch skips LoseHeart. It is set after a GameOver call and also by
    /// OnWalk when the ref 120 king walks onto stone number 10.
    /// </summary>
    bool m_flagSendGameOver = false;

    /// <summary>
    /// Bare monster with ID 0, no template, a 100 by 100 rect, a tween and a buff manager. It has
    /// no sprites, shadow or minimap dot.
    /// </summary>
    public Monster(GameObject pGameObject) {
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;

        m_dwID = 0;
        m_bType = (byte)ObjectType.Mob;

        m_pTemplate = null;

        SetRect(100, 100);

        // A speed of 0.5 only lasts until the first move, because each move method here assigns
        // m_fSpeed before SetTargetPosition.
        m_pMove = new AnimationEffect(m_pGameObject, AnimationEffect.LINEARINTERPOLATION, false);
        m_pMove.m_fSpeed = 0.5f;
        m_pMove.m_flagAcc = false;

        m_pBuffInfoMgr = new BuffInfoMgr();
    }
    /// <summary>
    /// Builds the monster from a template. m_pTemplate must be assigned before the first
    /// IsObstacleMonster call, because every predicate reads m_pTemplate.m_wRefID.
    /// </summary>
    public Monster(GameObject pGameObject, MobTemplate pMobTemplate, bool flagMiniMap = true) {
        m_pTemplate = null;
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;

        m_dwID = pMobTemplate.m_wRefID;
        m_bType = (byte)ObjectType.Mob;
        m_pTemplate = pMobTemplate;

        m_wAttackType = m_pTemplate.m_wAttackType;

        // A non-obstacle template with attack type 0 falls back to melee type 1. Obstacle monsters
        // keep their type but are made immobile.
        if (!IsObstacleMonster()) {
            if (m_wAttackType == 0) {
                m_wAttackType = 1;
            }
        } else {
            m_flagMove = false;
        }

        if (m_pTemplate != null) {
            m_wHitEffectID = m_pTemplate.m_wHitEffectID;
            m_wAttackEffectID = m_pTemplate.m_wAttackEffectID;
            m_wIdleEffectID = m_pTemplate.m_wIdleEffectID;
        }

        // Easy mode scales HP, AP, attack time and move speed before the move speed is folded into
        // m_fMoveSpeed, so the scaled speed is the one the tween uses.
        m_BaseInfo = new BaseInfo(m_pTemplate);
        if (GameConfig.IsEasyMode()) {
            m_BaseInfo.AdjustSetUp(GameConfig.GetMonDifficultyHP(), GameConfig.GetMonDifficultyAP(), GameConfig.GetMonDifficultyAT(), GameConfig.GetMonDifficultyMS());
        }
        m_fMoveSpeed *= m_BaseInfo.m_fMoveSpeed;

        // The hit rectangle and center offset come from the template, replacing the 100 by 100
        // default of the bare constructor.
        m_Rect = m_pTemplate.m_Rect;
        m_vCenterOffset = m_pTemplate.m_vCenterOffset;

        m_pMove = new AnimationEffect(m_pGameObject, AnimationEffect.LINEARINTERPOLATION, false);
        m_pMove.m_fSpeed = 0.5f;
        m_pMove.m_flagAcc = false;

        // Called after m_pMove exists; builds one sprite per template sprite entry on this game
        // object.
        AddAnimationList();

        // Obstacle monsters get no shadow.
        if (!IsObstacleMonster()) {
            GameObject prefab = (GameObject)Resources.Load("UI/Prefab/NoneObject");
            m_pShadowObject = new ShadowObject(prefab);
            m_pShadowObject.Setup(m_pGameObject, m_dwID);
        }
        // A minimap dot is only made when the caller asks for one and the monster is neither a
        // wild boar nor an obstacle. It is parented under the camera's DotContainer child.
        if (flagMiniMap && !IsWildBoar() && !IsObstacleMonster()) {
            m_Dot = new MiniMapObject(m_pGameObject, m_pObjectTransform.position, true);
            m_Dot.m_pMiniMapObject.name = ("Dot." + m_pTemplate.m_szName);
            GameObject objDotContainer = Camera.mainCamera.transform.FindChild("DotContainer").gameObject;
            if (objDotContainer != null) {
                m_Dot.m_pMiniMapObject.transform.parent = objDotContainer.transform;
            }
        }

        // Attack type 2 fires projectiles, so the bullet prefab and its pixel size are loaded now
        // and OnFire can instantiate it.
        if (m_wAttackType == 2) {
            m_wPiexelWeaponWidth = 41;
            m_wPiexelWeaponHeight = 18;
            m_szWeaponResource = "Monster/Dilopho/Weapon/dilophoBullet";
            
            OnLoadWeapon();
        }

        m_pBuffInfoMgr = new BuffInfoMgr();

        // Looks up the LifeBar/HpBar child and records its starting position, scale and renderer
        // bounds. If either child is missing, these stay unset.
        Transform pLifeBar = m_pObjectTransform.FindChild("LifeBar");
        if (pLifeBar != null) {
            pLifeBar = pLifeBar.transform.FindChild("HpBar");
            if (pLifeBar != null) {
                m_pHpBarObject = pLifeBar.gameObject;
                m_vHpBarPos = pLifeBar.position;
                m_vHpBarLocalScale = pLifeBar.localScale;
                m_InitBoundHpBar = new Bounds(pLifeBar.renderer.bounds.center, pLifeBar.renderer.bounds.size);
            }
        }

        // Ref ID 128 is the same ID IsCrator tests. Each such monster gets its own random
        // idle-effect delay, so several of them do not show the effect in step.
        if (m_pTemplate.m_wRefID == 128) {
            m_fIdleDisplayTime = 1.0f + UnityEngine.Random.Range(0f, 5.0f);
        }
        // Wild boars play the spawn sound even when built without a minimap dot.
        if (flagMiniMap || IsWildBoar()) {
            OnPlaySpawnSound(m_pTemplate.m_wRefID, (byte)PlayingSoundType.Spawn);
        }
    }
    /// <summary>
    /// Runs once per monster. The world scale is applied to the loaded prefab itself, so the
    /// instances OnFire creates from it start at that scale.
    /// </summary>
    public void OnLoadWeapon() {
        if (m_flagWeaponLoad)
            return;

        m_pWeaponObject = (GameObject)Resources.Load(m_szWeaponResource, typeof(GameObject));
        m_pWeaponObject.transform.localScale = SizeControl.GetWorldScale(m_wPiexelWeaponWidth, m_wPiexelWeaponHeight);

        m_flagWeaponLoad = true;
    }

    /// <summary>
    /// Adds the effect 0.8 above the monster with z lowered by 0.01, then parents it to the monster
    /// so it follows movement. Nothing happens without a map object.
    /// </summary>
    public void AddIdleEffect(ushort wEffectID) {

        if (m_pIdleEffect != null)
            return;

        Vector3 pos = GetPosition();
        pos.y = pos.y + 0.8f;
        pos.z = pos.z - 0.01f;
        if (m_pMapObject != null) {
            m_pIdleEffect = m_pMapObject.OnAddEffect(wEffectID, pos, null);
            if (m_pIdleEffect != null && m_pIdleEffect.m_pEffectObject != null) {
                m_pIdleEffect.m_pEffectObject.name = "IdleEffect";
                m_pIdleEffect.m_pEffectObject.transform.parent = m_pObjectTransform;
            }
        }

    }

    public GameObject GetWeaponPrefab() {
        OnLoadWeapon();
        return m_pWeaponObject;
    }

    /// <summary>
    /// The tween only advances in MOVE or GOTOHOUSE, so a monster stopped, attacking or hit stays
    /// in place. AI runs before buff expiry, so a buff ending this frame affects the next AI tick.
    /// </summary>
    public override void OnUpdate(float fDeltaTime) {
        if (m_wAIStatus == BaseObject.AISTATUS_MOVE || m_wAIStatus == BaseObject.AISTATUS_GOTOHOUSE) {
            if (m_pMove != null)
                m_pMove.OnPlay(fDeltaTime);
        }

        m_pSpriteManager.OnPlay(fDeltaTime);
        m_pSoundMgr.OnUpdate(fDeltaTime);

        OnAI(fDeltaTime);
        OnBuffUpdate(fDeltaTime);
    }

    /// <summary>
    /// Ticks every buff, reverts each buff the manager reports as ended through OnEndBuffInfo, then
    /// calls OnRefresh. An empty ended list returns before the refresh.
    /// </summary>
    public void OnBuffUpdate(float fDeltaTime) {
        if (m_pBuffInfoMgr == null)
            return;

        m_pBuffInfoMgr.OnUpdate(fDeltaTime);
        ArrayList pList = m_pBuffInfoMgr.GetListEndBuff();
        if (pList.Count == 0)
            return;

        for (byte bMax = (byte)pList.Count, i = 0; i < bMax; i++) {
            BuffInfo pBuffInfo = (BuffInfo)pList[i];
            OnEndBuffInfo(pBuffInfo);
        }

        m_pBuffInfoMgr.OnRefresh();
    }

    /// <summary>
    /// Reverts every active buff, ended or not, through the same OnEndBuffInfo path.
    /// </summary>
    public void OnBuffAllStop() {
        ArrayList pList = m_pBuffInfoMgr.GetList();
        for (byte bMax = (byte)pList.Count, i = 0; i < bMax; i++) {
            BuffInfo pBuffInfo = (BuffInfo)pList[i];
            OnEndBuffInfo(pBuffInfo);
        }

        m_pBuffInfoMgr.OnRefresh();
    }

    /// <summary>
    /// King types ignore poison. The buff object is still built, but it is dropped.
    /// </summary>
    public void OnEatPosion(float fTime, float fRatio = 0.1f) {
        BuffInfo pBuffInfo = new BuffInfo(BuffInfo.POSION, fTime, fRatio);
        if (!IsKingType())
            OnAddBuffInfo(pBuffInfo);
    }

    /// <summary>
    /// King types are immune. The default ratio of 0.2 is used when the caller gives none.
    /// </summary>
    public void OnHittedBuffInfo(byte bType, float fTime, float fRatio = 0.2f) {
        if (IsKingType())
            return;
        BuffInfo pBuffInfo = new BuffInfo(bType, fTime, fRatio);
        OnAddBuffInfo(pBuffInfo);
    }

    /// <summary>
    /// Only one buff per type can be active: a second buff of the same type is ignored, with no
    /// stacking or timer refresh. The buff is stored before the switch, so a type this switch does
    /// not handle is still tracked but has no effect.
    /// </summary>
    public void OnAddBuffInfo(BuffInfo pBuffInfo) {
        if (m_pBuffInfoMgr == null)
            return;

        BuffInfo pSameInfo = m_pBuffInfoMgr.GetBuffInfo(pBuffInfo.m_bType);
        if (pSameInfo != null)
            return;

        m_pBuffInfoMgr.AddBuffInfo(pBuffInfo);

        switch (pBuffInfo.m_bType) {
            case BuffInfo.POSION:
                m_flagPoison = true;
                // Poison cuts AP by the ratio with a floor of 0.1; for example, AP 10 with ratio
                // 0.1 becomes 9. It also shows effect 27 and parents the effect held in
                // m_pStunEffect to the monster.
                m_BaseInfo.m_fAP -= m_BaseInfo.m_fAP * pBuffInfo.m_fRatio;
                OnAddEffect(27, m_pGameObject);
                m_pStunEffect.m_pEffectObject.transform.parent = m_pObjectTransform;
                if (m_BaseInfo.m_fAP < 0.1f)
                    m_BaseInfo.m_fAP = 0.1f;
                break;
            case BuffInfo.SPEEDDOWN:
                // Base speed drops by the ratio with a floor of 0.1, while the tween step is
                // multiplied by the ratio itself. With ratio 0.2, a speed of 1.0 becomes 0.8 and
                // the step 0.03 becomes 0.006; the sprite time factor becomes 0.8.
                m_BaseInfo.m_fMoveSpeed -= m_BaseInfo.m_fMoveSpeed * pBuffInfo.m_fRatio;
                if (m_BaseInfo.m_fMoveSpeed < 0.1f)
                    m_BaseInfo.m_fMoveSpeed = 0.1f;
                m_fMoveSpeed *= pBuffInfo.m_fRatio;
                m_pSpriteManager.OnChangeSpriteTime(1.0f - pBuffInfo.m_fRatio);
                break;
            case BuffInfo.STOP:
                // Ends any walk in progress and freezes the animation. The AI wait is set to the
                // buff length, so OnAI makes no new choice until it runs out.
                OnStop();
                m_pSpriteManager.OnPause();
                m_fAITime = pBuffInfo.m_fTime;
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Undoes OnAddBuffInfo by restoring the initial values rather than reversing the ratio.
    /// Unhandled types return without change.
    /// </summary>
    public void OnEndBuffInfo(BuffInfo pBuffInfo) {
        switch (pBuffInfo.m_bType) {
            case BuffInfo.POSION:
                m_BaseInfo.m_fAP = m_BaseInfo.m_fInitAP;
                break;
            case BuffInfo.SPEEDDOWN:
                // The tween step is rebuilt exactly as the template constructor computes it, 0.03
                // times the restored initial speed.
                m_BaseInfo.m_fMoveSpeed = m_BaseInfo.m_fInitMoveSpeed;
                m_fMoveSpeed = 0.03f;
                m_fMoveSpeed *= m_BaseInfo.m_fMoveSpeed;
                m_pSpriteManager.OnChangeSpriteTime(1.0f);
                break;
            case BuffInfo.STOP:
                // STOP needs no timer change here; the AI wait set when the buff started expires
                // on its own.
                m_pSpriteManager.OnResume();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Returns true while m_flagAction is set, which makes OnAI skip all other work. The action
    /// clock wraps to 0 each time it passes m_fActionTime.
    /// </summary>
    bool CheckAction(float fDeltaTime) {
        if (m_flagAction) {
            m_fCurActionTime += fDeltaTime;
            if (m_fCurActionTime > m_fActionTime) {
                m_fCurActionTime = 0;
            }
            // The crater's idle effect appears once, after the action clock first passes
            // m_fIdleDisplayTime.
            if (IsCrator()) {
                if (m_fCurActionTime > m_fIdleDisplayTime) {
                    AddIdleEffect(110);
                    m_fIdleDisplayTime = m_fIdleDisplayTime + 10000f;
                }
            }
        }

        return m_flagAction;
    }

    /// <summary>
    /// The checks run in this order: the start flag, the action hold, the AI clock, a pending
    /// pre-attack, an attack sprite finishing, and finally the status timer. The clock resets only
    /// when the timer fires, so the status switch runs at most once per m_fAITime.
    /// </summary>
    public void OnAI(float fDeltaTime) {
        if (m_flagStartAI == false)
            return;

        if (CheckAction(fDeltaTime))
            return;

        m_fCurAITime += fDeltaTime;

        if (m_flagPreAttack) {
            OnCheckDelayAttackTime();
            return;
        }

        if (m_pSpriteManager.m_pCurSprite != null) {
            if (OnCheckSpriteEnd())
                return;
        }

        if (m_fCurAITime < m_fAITime) {
            return;
        }
        m_fCurAITime = 0.0f;

        switch (m_wAIStatus) {
            // Leaving READY clears any stun effect before the first decision.
            case BaseObject.AISTATUS_READY:
                if (m_pStunEffect != null)
                    m_pStunEffect.OnStop();
                m_pStunEffect = null;
                OnChoiceAI();
                break;
            case BaseObject.AISTATUS_MOVE:
                // While walking, the ref 120 king kicks out every unit it overlaps on each AI
                // tick, and it turns for home once its stone is the first one.
                if (IsTyrannoKingType()) {
                    OnKingMoveHitted();
                    if (m_pStone.IsFirstStone()) {
                        m_wAIStatus = BaseObject.AISTATUS_GOTOHOUSE;
                        GotoHouse();
                    }
                }
                // Until the tween reports arrival, each AI tick only advances the minimap dot by
                // the current step.
                if (m_pMove.m_flagEnd == false) {
                    if (m_Dot != null) {
                        m_Dot.OnMove(m_fMoveSpeed);
                    }
                    return;
                }
                // On arrival there are three outcomes: a kicked-out monster is removed, one that
                // left its stone in GotoWorkerObject captures the worker and heads home, and any
                // other monster picks its next action.
                if (m_flagCickOut) {
                    OnRemoveNow(0.01f);
                }
                else if (m_pStone == null) {
                    if (m_pCharacterObject != null) {
                        Character pCharacter = (Character)m_pCharacterObject;
                        pCharacter.OnCaptured(this);
                    }
                    GotoHouse();
                }
                else {
                    OnNextAction();
                }
                break;
            case BaseObject.AISTATUS_ATTACK:
                OnChoiceAI();
                break;
            case BaseObject.AISTATUS_HITTED:
                // A hit stagger ends in a stand, which schedules the next choice after one stand
                // interval.
                OnStand(1);
                break;
            case BaseObject.AISTATUS_KICKOUT:
                break;
            case BaseObject.AISTATUS_DIE:
                // The crater explodes before removal. Removal waits 0.25 seconds, compared with
                // 0.01 on the other removal paths.
                if (m_pTemplate.m_wRefID == 128) {
                    OnExplode();
                }
                OnRemoveNow(0.25f);
                break;
            case BaseObject.AISTATUS_BURN:
                // Puts back the texture saved by OnBurnning, adds effect 8 at 2.5 above and 0.6
                // lower in z, then removes the monster.
                if (m_pTexure != null) {
                    m_pGameObject.renderer.material.mainTexture = m_pTexure;
                }
                Vector3 effectpos = m_pObjectTransform.position;
                effectpos.z -= 0.6f;
                effectpos.y += 2.5f;
                OnAddEffect(8, effectpos);
                OnRemoveNow(0.01f);
                break;
            case BaseObject.AISTATUS_GOTOHOUSE:
                // Waits until the trip home has ended before applying any outcome.
                if (m_pMove.m_flagEnd == false)
                    return;

                if (IsPteraKingType()) {
                    m_pMapObject.KickOutChar();
                }

                // A ref 115 or 116 monster carrying a worker detaches it and removes it. Without a
                // worker it costs a heart of type 0, and GameOver is sent when LoseHeart returns
                // false.
                if (IsPteraType()) {
                    if (m_pCharacterObject != null) {
                        Character pCharacter = (Character)m_pCharacterObject;
                        if (pCharacter != null && m_pGameObject != null && pCharacter.m_pGameObject != null) {
                            pCharacter.m_pObjectTransform.parent = null;
                            pCharacter.OnRemoveNow();
                        }
                    }
                    else {
                        if (!m_pMapObject.LoseHeart(0)) {
                            m_pMapObject.GameOver(false);
                            m_flagSendGameOver = true;
                        }
                    }
                    OnRemoveNow();
                    return;
                }
                // Wild boars leave without costing a heart.
                if (IsWildBoar() == true) {
                    OnRemoveNow();
                    return;
                }

                // King types pass 1 to LoseHeart, others pass 0. Ref 117 costs no heart here; it
                // kicks out a character instead.
                if (m_flagSendGameOver == false) {
                    byte bKingGoal = 0;
                    if (IsKingType())
                        bKingGoal = 1;
                    if (!IsPteraKingType()) {
                        if (!m_pMapObject.LoseHeart(bKingGoal)) {
                            m_pMapObject.GameOver(false);
                            m_flagSendGameOver = true;
                        }
                    }
                }
                OnRemoveNow();
                break;
        }
    }
    /// <summary>
    /// Template sprites flagged as textured use a texture list. All others use a texture manager,
    /// which gets 3 for sprite refs 31 and 32 and 0 otherwise; the m_dwID 119 branch passes the
    /// same values. The loop flag comes from the template.
    /// </summary>
    public void AddAnimationList() {
        if (m_pTemplate == null) {
            return;
        }
        ArrayList pList = m_pTemplate.m_pSpriteTemplateMgr.GetList();
        if (pList != null) {
            for (int i = 0; i < pList.Count; i++) {
                SpriteTemplate pSpriteTemplate = (SpriteTemplate)pList[i];
                DNSprite pNewSprite = m_pSpriteManager.MakeSprite(m_pGameObject, pSpriteTemplate.m_wRefID);
                if (pSpriteTemplate.m_flagTexture) {
                    pNewSprite.AddTextureList(pSpriteTemplate);
                }
                else {
                    if (m_dwID == 119)
                    {
                        if (pSpriteTemplate.m_wRefID == 31 || pSpriteTemplate.m_wRefID == 32)
                        {
                            pNewSprite.AddTextureManager(pSpriteTemplate, 3);
                        }
                        else
                        {
                            pNewSprite.AddTextureManager(pSpriteTemplate, 0);
                        }
                    }
                    else
                    {
                        if (pSpriteTemplate.m_wRefID == 31 || pSpriteTemplate.m_wRefID == 32)
                        {
                            pNewSprite.AddTextureManager(pSpriteTemplate, 3);
                        }
                        else
                        {
                            pNewSprite.AddTextureManager(pSpriteTemplate, 0);
                        }
                    }
                }
                pNewSprite.m_flagLoop = pSpriteTemplate.m_flagLoop;
            }
        }
    }

    /// <summary>
    /// Adds one sprite by ref ID and ignores an ID the template lacks. Unlike AddAnimationList, it
    /// always uses a texture manager, whatever m_flagTexture says.
    /// </summary>
    public void AddAnimation(ushort wSpriteRefID) {
        if (m_pTemplate == null) {
            return;
        }
        SpriteTemplate pSpriteTemplate = m_pTemplate.m_pSpriteTemplateMgr.GetSpriteTemplate(wSpriteRefID);
        if (pSpriteTemplate != null) {
            DNSprite pNewSprite = m_pSpriteManager.MakeSprite(m_pGameObject, wSpriteRefID);

            if (wSpriteRefID == 31 || wSpriteRefID == 32)
                pNewSprite.AddTextureManager(pSpriteTemplate, 3);
            else
                pNewSprite.AddTextureManager(pSpriteTemplate, 0);
            pNewSprite.m_flagLoop = pSpriteTemplate.m_flagLoop;
        }
    }

    /// <summary>
    /// Wild boars chain moves with no pause; others stand for one interval before choosing again.
    /// </summary>
    public void OnNextAction() {
        if (IsWildBoar()) {
            OnChoiceAI();
            return;
        }

        OnStand(1);
    }


    /// <summary>
    /// Only marks the tween ended, so the monster stays where it is. The next MOVE tick in OnAI
    /// then treats it as having arrived.
    /// </summary>
    public void OnStop() {
        if (m_wAIStatus == BaseObject.AISTATUS_MOVE) {
            if (m_pMove.m_flagEnd == false) {
                m_pMove.m_flagEnd = true;
            }
        }
    }


    /// <summary>
    /// There are two cases. From the row's spawn stone, the stones come from the front stones of
    /// the spawn stones one and two rows up. Otherwise they come from the front stones of the
    /// stones one and two rows up. Any missing row leaves that field null.
    /// </summary>
    public void SetPartStone() {
        m_pHeadStone = null;
        m_pHandStone = null;

        if (m_pStone == m_pStone.m_pStoneLine.m_pMobSpawnStone) {
            StoneLine pLine = m_pStone.m_pStoneLine.m_pUpStoneLine;
            if (pLine != null) {
                m_pHeadStone = pLine.m_pMobSpawnStone.m_pFrontStone;
                pLine = pLine.m_pUpStoneLine;
            }

            if (pLine != null) {
                m_pHandStone = pLine.m_pMobSpawnStone.m_pFrontStone;
            }
        }
        else {
            Stone pUpStone = m_pStone.GetUpStone();
            if (pUpStone != null) {
                Stone pFrontStone = pUpStone.m_pFrontStone;
                if (pFrontStone != null) {
                    m_pHandStone = pFrontStone;
                }

                pUpStone = pUpStone.GetUpStone();
                if (pUpStone != null) {
                    pUpStone = pUpStone.m_pFrontStone;
                    if (pUpStone != null) {
                        m_pHeadStone = pUpStone;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each pattern collects Character and Defence objects into a new list, covering at most three
    /// stones per row forward. Objects are appended in visit order and no duplicates are removed.
    /// </summary>
    public ArrayList GetListEnemy(byte bKingAttackType) {
        ArrayList pList = new ArrayList();
        switch (bKingAttackType) {
            case BaseObject.KINGATTACK_NORMAL: {
                    Stone pNormalStone = m_pStone;
                    Stone pUpHeadStone = m_pHeadStone;
                    Stone pUpHandStone = m_pHandStone;
                    byte count = 0;
                    // All three rows advance together and the loop stops as soon as any of them
                    // runs out. After the third pass, nulling the head stone ends the loop.
                    while (pNormalStone != null && (pUpHandStone != null) && (pUpHeadStone != null)) {
                        count++;
                        pNormalStone.GetObjectList((byte)ObjectType.Character, pList);
                        pNormalStone.GetObjectList((byte)ObjectType.Defence, pList);
                        pUpHeadStone.GetObjectList((byte)ObjectType.Character, pList);
                        pUpHeadStone.GetObjectList((byte)ObjectType.Defence, pList);
                        pUpHandStone.GetObjectList((byte)ObjectType.Character, pList);
                        pUpHandStone.GetObjectList((byte)ObjectType.Defence, pList);
                        if (count < 3) {
                            pNormalStone = pNormalStone.m_pFrontStone;
                            pUpHeadStone = pUpHeadStone.m_pFrontStone;
                            pUpHandStone = pUpHandStone.m_pFrontStone;
                        }
                        else
                            pUpHeadStone = null;
                    }
                }
                break;
            case BaseObject.KINGATTACK_HAND: {
                    // Walks the hand row, and the head row alongside it while the head row lasts.
                    // It returns an empty list when there is no hand stone.
                    if (m_pHandStone != null) {
                        Stone pHeadStone = m_pHeadStone;
                        Stone pStone = m_pHandStone;

                        byte count = 0;
                        while (pStone != null) {
                            count++;
                            if (pHeadStone != null) {
                                pHeadStone.GetObjectList((byte)ObjectType.Character, pList);
                                pHeadStone.GetObjectList((byte)ObjectType.Defence, pList);
                            }
                            pStone.GetObjectList((byte)ObjectType.Character, pList);
                            pStone.GetObjectList((byte)ObjectType.Defence, pList);
                            if (count < 3) {
                                if (pHeadStone != null) {
                                    pHeadStone = pHeadStone.m_pFrontStone;
                                }
                                pStone = pStone.m_pFrontStone;
                            }
                            else
                                pStone = null;
                        }
                    }
                }
                break;
            case BaseObject.KINGATTACK_HEAD: {
                    // This sound plays on every HEAD call, including the probing calls from
                    // OnChoiceKingAI.
                    GlobalData.OnFXSoundPlay(202, m_pGameObject, 0.6f);
                    if (m_pHeadStone != null) {
                        Stone pHeadStone = m_pHeadStone;
                        byte count = 0;
                        while (pHeadStone != null) {
                            count++;
                            pHeadStone.GetObjectList((byte)ObjectType.Character, pList);
                            pHeadStone.GetObjectList((byte)ObjectType.Defence, pList);
                            if (count < 3) {
                                pHeadStone = pHeadStone.m_pFrontStone;
                            }
                            else
                                pHeadStone = null;
                        }
                    }
                }
                break;
            case BaseObject.KINGATTACK_NORMALSTONE: {
                    // This sound plays on every NORMALSTONE call, including probes.
                    GlobalData.OnFXSoundPlay(201, m_pGameObject, 0.6f);
                    if (m_pStone != null) {
                        Stone pNormalStone = m_pStone;

                        byte count = 0;
                        while (pNormalStone != null) {
                            count++;
                            pNormalStone.GetObjectList((byte)ObjectType.Character, pList);
                            pNormalStone.GetObjectList((byte)ObjectType.Defence, pList);
                            if (count < 3) {
                                pNormalStone = pNormalStone.m_pFrontStone;
                            }
                            else
                                pNormalStone = null;
                        }
                    }
                }
                break;
        }
        return pList;
    }

    /// <summary>
    /// The ref 120 king counts any unit in the three-row NORMAL area; every other monster uses
    /// FindEnemy.
    /// </summary>
    public bool IsFindEnemy() {
        if (IsTyrannoKingType()) {
            ArrayList pList = GetListEnemy(KINGATTACK_NORMAL);
            if (pList.Count > 0)
                return true;
        }
        else {
            BaseObject pEnemyObject = FindEnemy();
            if (pEnemyObject != null) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// At the first stone the king heads home. The row stones are refreshed every time, because
    /// forward moves change m_pStone.
    /// </summary>
    public void OnChoiceKingAI() {
        if (m_pStone.IsFirstStone()) {
            GotoHouse();
            return;
        }
        SetPartStone();

        if (m_flagKingFirstAttack == false) {
            m_flagKingFirstAttack = true;
            m_bKingAttackType = BaseObject.KINGATTACK_HEAD;
            OnAttack(m_bKingAttackType);
            return;
        }

        // The king makes at most 3 attacks per stone, trying NORMALSTONE, then HEAD if the HAND
        // area is occupied, then HAND. If all three probes are empty it still attacks with HAND.
        // With no enemy, or after 3 attacks, it moves forward and the count resets.
        if (IsStonePosition()) {
            if (IsFindEnemy() && m_wAttackCount < 3)
            {
                m_bKingAttackType = BaseObject.KINGATTACK_NORMALSTONE;
                ArrayList pNormalStoneList = GetListEnemy(m_bKingAttackType);
                if (pNormalStoneList.Count > 0) {
                    m_wAttackCount++;
                    OnAttack(m_bKingAttackType);
                    return;
                }
                m_bKingAttackType = BaseObject.KINGATTACK_HEAD;
                pNormalStoneList = GetListEnemy(BaseObject.KINGATTACK_HAND);
                if (pNormalStoneList.Count > 0) {
                    m_wAttackCount++;
                    OnAttack(m_bKingAttackType);
                    return;
                }
                m_bKingAttackType = BaseObject.KINGATTACK_HAND;
                pNormalStoneList = GetListEnemy(m_bKingAttackType);
                if (pNormalStoneList.Count > 0) {
                    m_wAttackCount++;
                    OnAttack(m_bKingAttackType);
                    return;
                }
                OnAttack(m_bKingAttackType);
            }
            else {
                OnTyrannoKingMove();
            }
        }
        else {
            Vector3 pos = m_pStone.GetPosition();
            pos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, pos);
            pos.z = m_pObjectTransform.position.z;
            m_pMove.m_fSpeed = m_fMoveSpeed;
            m_pMove.SetTargetPosition(pos);
            OnWalk(1);
        }
    }

    /// <summary>
    /// Checks run in priority order: no stone, immobile, ref 120 king, flyers, the first stone,
    /// wild boar, and finally attack or advance from the stone position. Anything left over falls
    /// through to a stand.
    /// </summary>
    public void OnChoiceAI() {
        if (m_pStone == null) {
            return;
        }

        if (m_flagMove == false) {
            OnStand(1);
            return;
        }

        if (IsTyrannoKingType()) {
            OnChoiceKingAI();
            return;
        }
        // A ref 115 or 116 monster advances until its row ends, then goes for a worker instead of
        // heading home.
        if (IsPteraType()) {
            Stone pFront = m_pStone.m_pFrontStone;
            if (pFront == null) {
                GotoWorkerObject();
            }
            else {
                ForwardMove();
            }
            return;
        }

        if (m_pStone.IsFirstStone()) {
            GotoHouse();
            return;
        }

        if (IsWildBoar()) {
            ForwardMove();
            return;
        }

        if (IsStonePosition()) {
            BaseObject pEnemy = FindEnemy();
            if (pEnemy != null) {
                m_pCharacterObject = pEnemy;
                // Ref 119 never makes two HEAD attacks in a row. Otherwise a roll from 0 to 100
                // above 70, about 30 percent, picks HEAD and any other roll picks HAND.
                if (IsRareTyrannoType()) {
                    if (m_bKingAttackType != BaseObject.KINGATTACK_HEAD) {
                        float value = UnityEngine.Random.Range(0f, 100f);
                        if (value > 70f) {
                            GlobalData.OnFXSoundPlay(202, m_pGameObject, 0.6f);
                            m_bKingAttackType = BaseObject.KINGATTACK_HEAD;
                        }
                        else {
                            m_bKingAttackType = BaseObject.KINGATTACK_HAND;
                        }
                    }
                    else {
                        m_bKingAttackType = BaseObject.KINGATTACK_HAND;
                    }
                    OnAttack(m_bKingAttackType);
                    return;
                }
                OnAttack(1);
                return;
            }
            else {
                // Without an enemy the monster advances if the next stone is free of non-monster
                // objects; otherwise it stands.
                if (IsCanForwardMove()) {
                    ForwardMove();
                    return;
                }
            }
        }
        else {

            Vector3 pos = m_pStone.GetPosition();
            pos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, pos);
            pos.z = m_pObjectTransform.position.z;
            m_pMove.m_fSpeed = m_fMoveSpeed;
            m_pMove.SetTargetPosition(pos);
            OnWalk(1);
            return;
        }
        OnStand(1);
    }

    /// <summary>
    /// Returns the first unit found in range, or null if there is none. The range depends on the
    /// monster's family and attack type.
    /// </summary>
    public BaseObject FindEnemy() {
        if (m_pStone == null) {
            return null;
        }
        StoneLine pLine = m_pStone.m_pStoneLine;
        if (pLine == null) {
            return null;
        }

        BaseObject pFindEnemy = null;

        Stone pFront = m_pStone.m_pFrontStone;
        // Brachio types look one stone ahead from the spawn stone and two ahead elsewhere. They
        // return the first Character or Defence there and never check nearer stones.
        if (IsBrachioType()) {
            if (pFront == null) {
                return null;
            }
            if (m_pStone != m_pStone.m_pStoneLine.m_pMobSpawnStone) {
                pFront = pFront.m_pFrontStone;
                if (pFront == null) {
                    return null;
                }
            }
            ArrayList pList = new ArrayList();
            pFront.GetObjectList((byte)ObjectType.Character, pList);
            pFront.GetObjectList((byte)ObjectType.Defence, pList);
            for (byte i = 0; i < pList.Count; i++) {
                pFindEnemy = (BaseObject)pList[i];
                if (pFindEnemy.m_bType == (byte)ObjectType.Character || pFindEnemy.m_bType == (byte)ObjectType.Defence)
                    return pFindEnemy;
            }
            return null;
        }

        if (pFront == null) {
            return null;
        }

        // Ref 120 checks two stones ahead first, then falls back to the usual front check.
        if (m_pTemplate.m_wRefID == 120) {
            Stone pRealFront = pFront.m_pFrontStone;
            if (pRealFront != null) {
                pFindEnemy = pRealFront.GetNotMonsterObject();
                if (pFindEnemy != null) {
                    return pFindEnemy;
                }
            }
        }

        pFindEnemy = pFront.GetNotMonsterObject();
        // Melee monsters check the front stone, then their own stone.
        if (m_wAttackType == 1) {
            if (pFindEnemy == null) {
                pFindEnemy = m_pStone.GetNotMonsterObject();
            }
        }
        else {
            // Other attack types use only the front stone when their own stone cannot attack.
            // Otherwise they scan up to 3 more stones, 4 in all; for example, empty stones at
            // distances 1 to 3 and a Defence at 4 return that Defence. A missing stone returns
            // null.
            if (m_pStone.CanAttackStone() == false) {
                return pFindEnemy;
            }
            if (pFindEnemy != null) {
                return pFindEnemy;
            }
            for (int i = 0; i < 3; i++) {
                pFront = pFront.m_pFrontStone;
                if (pFront == null) {
                    return null;
                }
                pFindEnemy = pFront.GetNotMonsterObject();
                if (pFindEnemy != null) {
                    return pFindEnemy;
                }
            }
        }
        return pFindEnemy;
    }

    /// <summary>
    /// Callers must make sure a front stone exists; the ref 120 king needs two, because it jumps
    /// two stones. Registration moves to the target stone at the start of the walk, not on arrival.
    /// </summary>
    public void ForwardMove() {
        Stone pFront = m_pStone.m_pFrontStone;
        if (IsTyrannoKingType()) {
            pFront = pFront.m_pFrontStone;
        }
        Vector3 pos = pFront.GetPosition();
        pos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, pos);
        pos.z = m_pObjectTransform.position.z;
        m_pMove.m_fSpeed = m_fMoveSpeed;
        // The ref 120 king moves at 2.5 times its speed. Wild boars use the configured multiplier,
        // and on minigame stage 0 a further random factor from 0.7 to 1.9.
        if (IsTyrannoKingType()) {
            m_pMove.m_fSpeed *= 2.5f;
        }
        else if (IsWildBoar()) {
            m_pMove.m_fSpeed *= GameConfig.GetWildBoarSpeed();
            if (SingleTon.MyChar.m_wCurStageID == GameConfig.GetMiniGameStage(0)) {
                m_pMove.m_fSpeed *= UnityEngine.Random.Range(0.7f, 1.9f);
            }
        }
        m_pMove.SetTargetPosition(pos);
        OnWalk(1);
        m_pStone.m_pStoneLine.ChangePlayObject(this, pFront);
    }

    /// <summary>
    /// Moves diagonally to the stone in front of the one above, leaving the current row and
    /// registering in the new one. It does nothing if either stone is missing.
    /// </summary>
    public void UpMove() {
        Stone pStone = m_pStone.GetUpStone();
        if (pStone == null)
            return;

        pStone = pStone.m_pFrontStone;
        if (pStone != null) {
            Vector3 pos = pStone.GetPosition();
            pos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, pos);
            pos.z = m_pObjectTransform.position.z;
            m_pMove.m_fSpeed = m_fMoveSpeed;
            if (IsTyrannoKingType()) {
                m_pMove.m_fSpeed *= 2.0f;
            }
            m_pMove.SetTargetPosition(pos);
            OnWalk(1);
            m_pStone.m_pStoneLine.ChangePlayObject(this, null);
            pStone.m_pStoneLine.ChangePlayObject(this, pStone);
        }
    }

    /// <summary>
    /// Mirror of UpMove using the stone below.
    /// </summary>
    public void DownMove() {
        Stone pStone = m_pStone.GetDownStone();
        if (pStone == null)
            return;

        pStone = pStone.m_pFrontStone;
        if (pStone != null) {
            Vector3 pos = pStone.GetPosition();
            pos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, pos);
            pos.z = m_pObjectTransform.position.z;
            m_pMove.m_fSpeed = m_fMoveSpeed;
            if (IsTyrannoKingType()) {
                m_pMove.m_fSpeed *= 2.0f;
            }
            m_pMove.SetTargetPosition(pos);
            OnWalk(1);
            m_pStone.m_pStoneLine.ChangePlayObject(this, null);
            pStone.m_pStoneLine.ChangePlayObject(this, pStone);
        }
    }

    /// <summary>
    /// Walks to the fixed point (-14, 1) at speed 0.45, keeping the current z, and leaves the grid
    /// if the monster is still on it.
    /// </summary>
    public void GotoHouseForPteraKing() {
        Vector3 pos = new Vector3(-14, 1, -5.0f);
        m_pMove.m_fSpeed = 0.45f;
        pos.z = m_pObjectTransform.position.z;
        m_pMove.SetTargetPosition(pos);
        OnGotoHouse(1);
        if (m_pStone == null) {
            return;
        }
        m_pStone.m_pStoneLine.ChangePlayObject(this, null);
    }

    /// <summary>
    /// Flyers first snap z to -4.9, then rise toward (-15, 12). Walkers head to (-12, 1) on their
    /// own z. Both move at speed 0.1 and leave the grid.
    /// </summary>
    public void GotoHouse() {
        if (IsPteraType() == true) {
            Vector3 curPos = m_pObjectTransform.position;
            curPos.z = -4.9f;
            m_pObjectTransform.position = curPos;
            m_pMove.m_fSpeed = 0.1f;
            curPos.x = -15.0f;
            curPos.y = 12.0f;
            m_pMove.SetTargetPosition(curPos);
            OnGotoHouse(1);
            if (m_pStone == null) {
                return;
            }
            m_pStone.m_pStoneLine.ChangePlayObject(this, null);
        }
        else {
            Vector3 pos = new Vector3(-12, 1, -3.0f);
            m_pMove.m_fSpeed = 0.1f;
            pos.z = m_pObjectTransform.position.z;
            m_pMove.SetTargetPosition(pos);
            OnGotoHouse(1);
            if (m_pStone == null) {
                return;
            }
            m_pStone.m_pStoneLine.ChangePlayObject(this, null);
        }
    }



    /// <summary>
    /// Takes the first character whose IsWokerObject is true as the target and removes it from the
    /// returned list. With none, the monster goes home. Otherwise it flies at speed 0.2 to the
    /// worker's position at call time and clears m_pStone, which tells OnAI to capture the worker
    /// on arrival.
    /// </summary>
    public void GotoWorkerObject() {
        ArrayList pPlayList = m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)ObjectType.Character);
        for (byte i = 0; i < pPlayList.Count; i++) {
            Character pCharacter = (Character)pPlayList[i];
            if (pCharacter == null) {
                continue;
            }
            if (pCharacter.IsWokerObject()) {
                m_pCharacterObject = pCharacter;
                pPlayList.Remove(pCharacter);
                break;
            }
        }

        if (m_pCharacterObject == null) {
            GotoHouse();
            return;
        }
        Vector3 pos = m_pCharacterObject.m_pObjectTransform.position;
        m_pMove.m_fSpeed = 0.2f;
        pos.z = m_pObjectTransform.position.z;
        m_pMove.SetTargetPosition(pos);
        OnWalk(1);
        m_pStone.m_pStoneLine.ChangePlayObject(this, null);
        m_pStone = null;
    }

    /// <summary>
    /// Resets the attack count so the king can attack up to 3 times at the next stone.
    /// </summary>
    public void OnTyrannoKingMove() {
        m_wAttackCount = 0;
        Stone pStone = m_pStone;
        if (pStone == null) {
            return;
        }

        ForwardMove();
    }

    /// <summary>
    /// True only if there is a front stone and it holds no non-monster object.
    /// </summary>
    public bool IsCanForwardMove() {
        Stone pFront = m_pStone.m_pFrontStone;
        if (pFront == null)
            return false;

        BaseObject pObject = pFront.GetNotMonsterObject();
        if (pObject != null) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The sprite ID is the stop base plus the type, plus one below half HP; for example, type 1 at
    /// an HP ratio of 0.4 gives SPRT_STOPID + 2. The wait is 1 divided by move speed, so a speed of
    /// 2 gives 0.5 seconds; immobile monsters wait 5 seconds.
    /// </summary>
    public void OnStand(byte bType = 1) {
        ushort spriteRefId = (ushort)(BaseObject.SPRT_STOPID + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f) {
            spriteRefId++;
        }
        if (IsTyrannoKingType()) {
            m_pSpriteManager.SetDNSprite(spriteRefId, 1.2f);
        }
        else {
            m_pSpriteManager.SetDNSprite(spriteRefId, 1.0f);
        }

        m_bStandType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_STAND);
        if (m_flagMove)
            m_fAITime = 1.0f / m_BaseInfo.m_fMoveSpeed;
        else
            m_fAITime = 5.0f;
    }

    /// <summary>
    /// Same sprite choice and status as OnStand but keeps m_fAITime, so the interval set by the
    /// attack still runs.
    /// </summary>
    public void OnOnlyStandSprite(byte bType = 1) {
        ushort spriteRefId = (ushort)(BaseObject.SPRT_STOPID + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f) {
            spriteRefId++;
        }

        m_pSpriteManager.SetDNSprite(spriteRefId, 1.0f);

        m_bStandType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_STAND);
    }

    /// <summary>
    /// Works in two phases. The first call plays the attack sprite, sets the attack interval and
    /// arms the pre-attack. The call from OnCheckDelayAttackTime, made while the pre-attack is
    /// still armed, applies the damage. Dead monsters do nothing.
    /// </summary>
    public void OnAttack(byte bType = 1) {
        if (IsDie())
            return;

        if (m_flagPreAttack == false) {
            ushort spriteRefId = (ushort)(BaseObject.SPRT_ATTACKID + bType);
            if (m_BaseInfo.m_fHpRatio < 0.5f) {
                spriteRefId++;
            }

            m_pSpriteManager.SetDNSprite(spriteRefId, 1.2f);

            OnChangeAIStatus(BaseObject.AISTATUS_ATTACK);
            // An attack time under 0.1 is treated as unset and becomes 1 second.
            m_fAITime = m_BaseInfo.m_fAttackTime;
            if (m_fAITime < 0.1f) {
                m_fAITime = 1;
            }
        }

        // Ranged monsters only rearm the 0.33 second delay. OnCheckDelayAttackTime then calls
        // OnFire instead of returning here.
        if (m_wAttackType == 2) {
            SetPreAttack(true, 0.33f);// 원거리인 경우
            return;
        }
        if (m_flagPreAttack == false) {
            // A HEAD attack adds 1.5 seconds to the ref 120 king's interval. Other monsters show
            // effect 32 for HEAD; the king's HEAD visual is placed later in OnAttackTyrannoKing.
            if (IsTyrannoKingType()) {
                if (m_bKingAttackType == BaseObject.KINGATTACK_HEAD) {
                    m_fAITime += 1.5f;
                }
                SetPreAttack(true, 0.35f);
            }
            else {
                if (m_bKingAttackType == BaseObject.KINGATTACK_HEAD) {
                    OnAddEffect(32, m_pGameObject);
                }
                SetPreAttack(true, 0.25f);
            }
            return;
        }

        if (IsTyrannoKingType()) {
            OnAttackTyrannoKing();
            return;
        }

        // A ref 119 HEAD attack gives a 5 second HITTED buff to each unit on the front stone that
        // can move back, on top of the normal damage below.
        if (IsRareTyrannoType()) {
            if (m_bKingAttackType == BaseObject.KINGATTACK_HEAD) {
                Stone pFront = m_pStone.m_pFrontStone;
                if (pFront != null) {
                    ArrayList pList = new ArrayList();
                    pFront.GetObjectList((byte)ObjectType.Character, pList);
                    pFront.GetObjectList((byte)ObjectType.Defence, pList);
                    GlobalData.OnFXSoundPlay(202, m_pGameObject, 1f);
                    for (byte i = 0; i < pList.Count; i++) {
                        BaseObject pObject = (BaseObject)pList[i];
                        if (pObject.IsBackStoneMoveType()) {
                            if (pObject.m_bType == (byte)ObjectType.Character) {
                                Character pCharacter = (Character)pObject;
                                pCharacter.OnHittedBuffInfo(BuffInfo.HITTED, 5f, 0.2f);
                            }
                            else {
                                Defence pDefence = (Defence)pObject;
                                pDefence.OnHittedBuffInfo(BuffInfo.HITTED, 5f, 0.2f);
                            }
                        }
                    }
                }
            }
        }

        if (m_pCharacterObject != null) {
            switch ((ObjectType)m_pCharacterObject.m_bType) {
                case ObjectType.Character:
                    Character pCharacter = (Character)m_pCharacterObject;
                    // Delopho types deal double AP to a small warrior. A character left dead is
                    // told to die at once.
                    if (IsDelophoType() && pCharacter.IsSmallWarrior()) {
                        pCharacter.OnDamage(m_BaseInfo.m_fAP * 2);
                    }
                    else {
                        pCharacter.OnDamage(m_BaseInfo.m_fAP);
                    }
                    if (pCharacter.IsDie()) {
                        pCharacter.OnDie(1);
                    }
                    OnPlayAtkFX(pCharacter.m_pGameObject);
                    HitTargetEffect(m_wHitEffectID, pCharacter.m_pGameObject, (ushort)m_dwID);
                    break;
                case ObjectType.Defence:
                    Defence pDefence = (Defence)m_pCharacterObject;
                    pDefence.OnDamage(m_BaseInfo.m_fAP, this);
                    // Trice types against a standing Defence with ref 300 to 302 either kick it
                    // out (refs 104 and 105, unless it is 302) or hit it twice more, three hits in
                    // total.
                    if (IsTriceType() && pDefence.IsDie() == false && pDefence.m_pTemplate.m_wRefID >= 300 && pDefence.m_pTemplate.m_wRefID <= 302) {
                        if ((m_pTemplate.m_wRefID == 104 || m_pTemplate.m_wRefID == 105) && pDefence.m_pTemplate.m_wRefID != 302) {
                            pDefence.OnKickOut(1);
                        }
                        else {
                            pDefence.OnDamage(m_BaseInfo.m_fAP, this);
                            pDefence.OnDamage(m_BaseInfo.m_fAP, this);
                        }
                    }
                    OnPlayAtkFX(pDefence.m_pGameObject);
                    HitTargetEffect(m_wHitEffectID, pDefence.m_pGameObject);
                    break;
            }

            // Paki types push a surviving target that can move back onto its back stone.
            if (IsPakiType()) {
                if (m_pCharacterObject.IsBackStoneMoveType() && m_pCharacterObject.IsDie() == false) {
                    if (m_pCharacterObject.m_bType == (byte)ObjectType.Character) {
                        Character pCharacter = (Character)m_pCharacterObject;
                        pCharacter.OnBackStoneMove();
                    }
                    else {
                        Defence pDefence = (Defence)m_pCharacterObject;
                        pDefence.OnBackStoneMove();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The HEAD visual sits 7.5 left of the head stone at z -4.5, and 3 higher when the king is on
    /// the spawn stone. HEAD gathers targets with the HAND pattern and kicks them out; every other
    /// pattern kills its targets outright.
    /// </summary>
    void OnAttackTyrannoKing() {
        if (m_bKingAttackType == BaseObject.KINGATTACK_HEAD) {
            Vector3 pos = m_pHeadStone.GetPosition();
            pos.z = -4.5f;

            if (m_pStone == m_pStone.m_pStoneLine.m_pMobSpawnStone) {
                pos.x -= 7.5f;
                pos.y += 3;
            }
            else {
                pos.x -= 7.5f;
            }
            OnAddEffect(32, pos);
            GlobalData.OnFXSoundPlay(202, m_pGameObject, 1.0f);
        }

        byte bType = m_bKingAttackType;
        if (bType == KINGATTACK_HEAD)
            bType = KINGATTACK_HAND;

        ArrayList pList = GetListEnemy(bType);
        for (byte i = 0; i < pList.Count; i++) {
            BaseObject pObject = (BaseObject)pList[i];
            if (pObject.m_bType == (byte)ObjectType.Mob) {
                continue;
            }
            if (pObject != null) {
                if (pObject.m_bType == (byte)ObjectType.Character) {
                    Character pCharacter = (Character)pObject;
                    if (m_bKingAttackType == BaseObject.KINGATTACK_HEAD) {
                        pCharacter.OnKickOut(1);
                    }
                    else {
                        pCharacter.OnDie(1);
                    }
                }
                else {
                    Defence pDefence = (Defence)pObject;
                    if (m_bKingAttackType == BaseObject.KINGATTACK_HEAD) {
                        pDefence.OnKickOut(1);
                    }
                    else {
                        pDefence.OnDie(1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the hit sound by template ref family. Refs outside 100 to 119 play nothing.
    /// </summary>
    void OnPlayAtkFX(GameObject pTargetObject) {
        switch (m_pTemplate.m_wRefID) {
            case 100:
            case 101:
            case 102:
                GlobalData.OnFXSoundPlay(95, pTargetObject, 0.6f);
                break;
            case 103:
            case 104:
            case 105:
                GlobalData.OnFXSoundPlay(96, pTargetObject, 0.6f);
                break;
            case 106:
            case 107:
            case 108:
                GlobalData.OnFXSoundPlay(95, pTargetObject, 0.6f);
                break;
            case 109:
            case 110:
            case 111:
                GlobalData.OnFXSoundPlay(97, pTargetObject, 0.6f);
                break;
            case 112:
            case 113:
            case 114:
                GlobalData.OnFXSoundPlay(96, pTargetObject, 0.6f);
                break;
            case 115:
            case 116:
            case 117:
                GlobalData.OnFXSoundPlay(95, pTargetObject, 0.6f);
                break;
            case 118:
            case 119:
                GlobalData.OnFXSoundPlay(95, pTargetObject, 0.6f);
                break;
        }
    }

    /// <summary>
    /// Interrupts any walk and loops the hit sprite. The 5 second wait ends in OnStand through the
    /// HITTED branch of OnAI, unless something else resets the timer first.
    /// </summary>
    public void OnHitted(byte bType = 1) {
        if (IsDie())
            return;
        OnStop();
        ushort spriteRefId = (ushort)(BaseObject.SPRT_HITID + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f) {
            spriteRefId++;
        }

        m_pSpriteManager.SetDNSprite(spriteRefId, 1);

        m_bHittedType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_HITTED);

        m_fAITime = 5;
        if (m_pSpriteManager.m_pCurSprite != null)
            m_pSpriteManager.m_pCurSprite.m_flagLoop = true;
    }

    /// <summary>
    /// Ignored once dying or burning, so the death delay is not extended twice. The delay is added
    /// to what was left on m_fAITime.
    /// </summary>
    public void OnDie(byte bType = 1) {
        if (m_wAIStatus == BaseObject.AISTATUS_DIE || m_wAIStatus == BaseObject.AISTATUS_BURN)
            return;

        ushort spriteRefId = (ushort)(BaseObject.SPRT_DIEID + bType);

        m_bDieType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_DIE);
        if (IsKingType()) {
            if (IsTyrannoKingType()) {
                m_pSpriteManager.SetDNSprite(spriteRefId, 6f);
            }
            else {
                m_pSpriteManager.SetDNSprite(spriteRefId, 3.5f);
            }
            if (m_dwID == 102) {
                GlobalData.OnFXSoundPlay(101, Camera.mainCamera.transform.gameObject, 0.6f);
            }
            if (m_dwID == 105) {
                GlobalData.OnFXSoundPlay(106, Camera.mainCamera.transform.gameObject, 0.6f);
            }
            if (m_dwID == 108) {
                GlobalData.OnFXSoundPlay(111, Camera.mainCamera.transform.gameObject, 0.6f);
            }
            if (m_dwID == 111) {
                GlobalData.OnFXSoundPlay(116, Camera.mainCamera.transform.gameObject, 0.6f);
            }
            if (m_dwID == 114) {
                GlobalData.OnFXSoundPlay(121, Camera.mainCamera.transform.gameObject, 0.8f);
            }
            if (m_dwID == 120) {
                GlobalData.OnFXSoundPlay(131, Camera.mainCamera.transform.gameObject, 0.6f);
            }

            m_fAITime += 5f;
        }
        else {
            m_pSpriteManager.SetDNSprite(spriteRefId, 2f);
            m_fAITime += 2f;
        }

        // Craters stop their action hold, so OnAI can reach the DIE branch, and add up to 2 random
        // seconds so several do not explode in step.
        if (IsCrator()) {
            m_flagAction = false;
            m_fAITime = m_fAITime + UnityEngine.Random.Range(0f, 2.0f);
        }

        if (m_pStunEffect != null)
            m_pStunEffect.OnStop();
        m_pStunEffect = null;

        // A poisoned monster's delay is forced to 1 second.
        if (m_flagPoison) {
            m_flagPoison = false;
            m_fAITime = 1;
        }

        // The ref 120 king gets 6 more seconds; for example, 0.2 left plus 5 plus 6 gives 11.2.
        // Non-kings are capped at 3, so 0.2 plus 2 gives 2.2.
        if (IsKingType()) {
            if (IsTyrannoKingType())
                m_fAITime = m_fAITime + 6;
        }
        else
            if (m_fAITime > 3.0f)
                m_fAITime = 3.0f;
    }

    /// <summary>
    /// Adds 1.5 seconds, capped at 2, then swaps in the template's burning texture at full scale
    /// and zero offset if it has one, saving the current texture for the BURN branch.
    /// </summary>
    public void OnBurnning() {
        ushort spriteRefId = BaseObject.SPRT_BURNNINGID;

        m_pSpriteManager.SetDNSprite(spriteRefId, 1f);

        OnChangeAIStatus(BaseObject.AISTATUS_BURN);
        m_fAITime += 1.5f;
        if (m_fAITime > 2.0f)
            m_fAITime = 2.0f;

        if (m_pTemplate.m_pBurnningTexture != null) {
            m_pTexure = m_pGameObject.renderer.material.mainTexture;
            m_pGameObject.renderer.material.mainTexture = m_pTemplate.m_pBurnningTexture;
            m_pGameObject.renderer.material.mainTextureOffset = new Vector2(0f, 0f);
            m_pGameObject.renderer.material.mainTextureScale = new Vector2(1f, 1f);
        }
        if (m_pStunEffect != null)
            m_pStunEffect.OnStop();
        m_pStunEffect = null;
    }

    /// <summary>
    /// The short 0.2 second wait makes OnAI check for arrival five times a second.
    /// </summary>
    public void OnWalk(byte bType = 1) {
        ushort spriteRefId = (ushort)(BaseObject.SPRT_MOVEID + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f) {
            spriteRefId++;
        }

        if (IsTyrannoKingType()) {
            m_pSpriteManager.SetDNSprite(spriteRefId, 1.2f);
            if (m_pStone.m_bStoneNumber == 10) {
                m_flagSendGameOver = true;
            }
        }
        else if (IsKingType()) {
            m_pSpriteManager.SetDNSprite(spriteRefId, 1.2f);
        }
        else {
            m_pSpriteManager.SetDNSprite(spriteRefId, 1.1f);
        }

        m_bMoveType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_MOVE);
        m_fAITime = 0.2f;
    }

    /// <summary>
    /// Flies the monster on a parabola to 5 right of its row's spawn stone, 5 higher, or 35 higher
    /// for wild boars and type 2, and 1 lower in z. It registers there at once. m_flagCickOut makes
    /// OnAI remove it on landing; the tween is left in parabola mode.
    /// </summary>
    public void OnKickOut(byte bType = 1) {
        if (m_pStone == null) {
            return;
        }

        if (m_pShadowObject != null)
            m_pShadowObject.Destroy();
        Stone pStone = m_pStone.m_pStoneLine.m_pMobSpawnStone;
        Vector3 pos = pStone.m_vPos;
        pos.x += 5;
        if (IsWildBoar() || bType == 2) {
            pos.y += 35;
            m_pMove.m_dwID = m_pTemplate.m_wRefID;
        }
        else {
            pos.y += 5;
        }
        pos.z = pos.z - 1;
        pos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, pos);

        m_pMove.m_fSpeed = 0.5f;
        m_pMove.m_bType = AnimationEffect.PARABOLA;

        m_pMove.SetTargetPosition(pos);
        if (IsWildBoar() == false) {
            GlobalData.OnFXSoundPlay(9, m_pGameObject);
        }
        m_pStone.m_pStoneLine.ChangePlayObject(this, pStone);

        ushort spriteRefId = BaseObject.SPRT_STOPID;
        m_pSpriteManager.SetDNSprite(spriteRefId, 1);

        m_bMoveType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_MOVE);
        m_fAITime = 1;
        m_flagCickOut = true;

        if (m_pStunEffect != null)
            m_pStunEffect.OnStop();
        m_pStunEffect = null;
    }
    /// <summary>
    /// While heading home, flyers check for arrival every second and walkers every 0.33 seconds.
    /// </summary>
    public void OnGotoHouse(byte bType = 1) {
        ushort spriteRefId = (ushort)(BaseObject.SPRT_MOVEID + bType);
        if (m_BaseInfo.m_fHpRatio < 0.5f) {
            spriteRefId++;
        }
        m_pSpriteManager.SetDNSprite(spriteRefId, 1.0f);
        m_bMoveType = bType;
        OnChangeAIStatus(BaseObject.AISTATUS_GOTOHOUSE);
        if (IsPteraType()) {
            m_fAITime = 1.0f;
        }
        else {
            m_fAITime = 0.33f;
        }
    }

    /// <summary>
    /// Unparents the effect before stopping it, so it no longer follows the monster's transform.
    /// The reference itself is kept.
    /// </summary>
    public void OnRemoveIdleEffect() {
        if (m_pIdleEffect != null) {
            if (m_pIdleEffect.m_pEffectObject != null) {
                m_pIdleEffect.m_pEffectObject.transform.parent = null;
            }
            m_pIdleEffect.OnStop();
        }
    }

    /// <summary>
    /// The explosion only happens with a map object; the idle effect is removed either way.
    /// </summary>
    public void OnExplode() {
        OnRemoveIdleEffect();

        if (m_pMapObject != null) {
            GlobalData.OnFXSoundPlay(1014, Camera.mainCamera.gameObject);
            m_pMapObject.OnCraterExplode(this);
        }
    }

    public void OnChangeAIStatus(ushort wAIStatus) {
        m_wPrevAIStatus = m_wAIStatus;
        m_wAIStatus = wAIStatus;
    }

    /// <summary>
    /// Clears the pre-attack first so the next OnAI tick resumes normally. Unlike the melee path,
    /// the AI clock is not reset, so the attack interval counts from the start of the attack. The
    /// projectile starts 1.8 left of and 0.3 below the monster.
    /// </summary>
    public void OnFire() {
        SetPreAttack(false, 0f);

        OnPlayAtkFX(m_pGameObject);

        if (m_pWeaponObject != null) {
            Vector3 fromPos = m_pObjectTransform.position;
            fromPos.x -= 1.8f;
            fromPos.y -= 0.3f;
            GameObject pWeapon = (GameObject)GameObject.Instantiate(m_pWeaponObject, fromPos, Quaternion.identity);
            if (pWeapon != null) {
                GlobalData.SetBillBoardRation(pWeapon);
                MissileObject pMissileObj = pWeapon.AddComponent<MissileObject>();
                pMissileObj.SetUp(this, 1, AnimationEffect.LINEARINTERPOLATION, 0.2f);
                pMissileObj.m_wEffectRefID = 2;
            }
        }
    }

    public void SetPreAttack(bool flagPreAttack = true, float fPreAttackTime = 0.25f) {
        m_flagPreAttack = flagPreAttack;
        m_fPreAttackTime = fPreAttackTime;
    }

    /// <summary>
    /// Stops the stun effect, destroys the shadow and dot, then hands removal to the MonsterObject
    /// component after the delay.
    /// </summary>
    public void OnRemoveNow(float fDelayTime = 0.01f) {
        if (m_pGameObject == null) {
            return;
        }

        if (m_pStunEffect != null) {
            m_pStunEffect.OnStop();
            m_pStunEffect = null;
        }
        if (m_pShadowObject != null)
            m_pShadowObject.Destroy();
        if (m_Dot != null) {
            m_Dot.RemoveObject();
        }
        MonsterObject pObject = m_pGameObject.GetComponent<MonsterObject>();
        pObject.OnRemoveObject(fDelayTime);
    }

    /// <summary>
    /// The AI clock was reset when the attack started, so melee lands once it passes the delay; for
    /// example, about 0.25 seconds in. Resetting the clock makes the attack interval count from the
    /// hit.
    /// </summary>
    public void OnCheckDelayAttackTime() {
        if (m_fCurAITime > m_fPreAttackTime) {
            if (m_wAttackType == 1) {
                OnAttack(1);
                SetPreAttack(false, 0);
                m_fCurAITime = 0;
            }
            else {
                OnFire();
            }
        }
    }

    /// <summary>
    /// Only acts on a finished sprite in ATTACK status. A poisoned monster staggers for 10 seconds
    /// and returns true so OnAI stops this tick. Otherwise it falls back to the stand sprite, keeps
    /// the attack timer, and returns false.
    /// </summary>
    public bool OnCheckSpriteEnd() {
        if (m_wAIStatus != AISTATUS_DIE) {
            if (m_pSpriteManager.m_pCurSprite.m_flagEnd) {
                if (m_wAIStatus == AISTATUS_ATTACK) {
                    if (m_flagPoison) {
                        m_flagPoison = false;
                        OnHitted(1);
                        m_fAITime = 10;
                        return true;
                    }

                    if (m_pStunEffect != null)
                        m_pStunEffect.OnStop();
                    m_pStunEffect = null;
                    OnOnlyStandSprite(1);
                }
            }
        }
        return false;
    }

    public bool IsCanFlyObject() {
        if (IsPteraType())
            return true;
        return false;
    }

    public bool IsDelophoType() {
        switch (m_pTemplate.m_wRefID) {
            case 109:
            case 110:
            case 111:
                return true;
        }
        return false;
    }

    public bool IsBrachioType() {
        switch (m_pTemplate.m_wRefID) {
            case 106:
            case 107:
            case 108:
                return true;
        }
        return false;
    }

    public bool IsPteraType() {
        switch (m_pTemplate.m_wRefID) {
            case 115:
            case 116:
                return true;
        }
        return false;
    }

    public bool IsTriceType() {
        switch (m_pTemplate.m_wRefID) {
            case 103:
            case 104:
            case 105:
                return true;
        }
        return false;
    }

    public bool IsWildBoar() {
        switch (m_pTemplate.m_wRefID) {
            case 121:
                return true;
        }
        return false;
    }

    public bool IsPteraKingType() {
        switch (m_pTemplate.m_wRefID) {
            case 117:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Ref 117, which IsPteraKingType tests, is not in this set, so king-only rules such as buff
    /// immunity do not apply to it. Ref 120 is both a king and the tyranno king.
    /// </summary>
    public bool IsKingType() {
        switch (m_pTemplate.m_wRefID) {
            case 102:
            case 105:
            case 108:
            case 111:
            case 114:
            case 120:
                return true;
        }
        return false;
    }
    public bool IsTyrannoKingType() {
        switch (m_pTemplate.m_wRefID) {
            case 120:
                return true;
        }
        return false;
    }

    public bool IsRareTyrannoType() {
        switch (m_pTemplate.m_wRefID) {
            case 119:
                return true;
        }
        return false;
    }

    public bool IsPakiType() {
        switch (m_pTemplate.m_wRefID) {
            case 112:
            case 113:
            case 114:
                return true;
        }
        return false;
    }

    public bool IsCrator() {
        switch (m_pTemplate.m_wRefID) {
            case 128:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Obstacle refs are immobile, have no shadow or minimap dot, and keep attack type 0; ref 128
    /// is also the crater.
    /// </summary>
    public bool IsObstacleMonster() {
        switch (m_pTemplate.m_wRefID) {
            case 122:
            case 123:
            case 124:
            case 125:
            case 126:
            case 127:
            case 128:
            case 129:
                return true;
        }
        return false;
    }

    public bool IsTouched(Vector2 vPos) {
        return IsHitted(vPos);
    }

    /// <summary>
    /// Kicks out every living character or defence whose position hits the king's rect, when it is
    /// on another row, on the king's stone, or on the stone directly ahead, whose back stone is the
    /// king's. A unit on the same row further ahead is spared.
    /// </summary>
    public void OnKingMoveHitted() {
        ArrayList pPlayList = m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)ObjectType.Character);
        for (byte i = 0; i < pPlayList.Count; i++) {
            Character pCharacter = (Character)pPlayList[i];
            if (pCharacter == null || pCharacter.IsDie()) {
                continue;
            }
            Vector3 vPos = pCharacter.GetPosition(1);
            Vector2 vPos2 = new Vector2(vPos.x, vPos.y);
            if (IsHitted(vPos2)) {
                if (pCharacter.m_pStone.m_pStoneLine == m_pStone.m_pStoneLine) {
                    if (pCharacter.m_pStone == m_pStone) {
                        pCharacter.OnKickOut(1);
                    }
                    else {
                        Stone pBackStone = pCharacter.m_pStone.m_pBackStone;
                        if (pBackStone == m_pStone) {
                            pCharacter.OnKickOut(1);
                        }
                    }
                }
                else {
                    pCharacter.OnKickOut(1);
                }
            }
        }
        pPlayList = m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)ObjectType.Defence);
        for (byte i = 0; i < pPlayList.Count; i++) {
            Defence pDefence = (Defence)pPlayList[i];
            if (pDefence == null || pDefence.IsDie()) {
                continue;
            }
            Vector3 vPos = pDefence.GetPosition(1);
            Vector2 vPos2 = new Vector2(vPos.x, vPos.y);
            if (IsHitted(vPos2)) {
                if (pDefence.m_pStone.m_pStoneLine == m_pStone.m_pStoneLine) {
                    if (pDefence.m_pStone == m_pStone) {
                        pDefence.OnKickOut(1);
                    }
                    else {
                        Stone pBackStone = pDefence.m_pStone.m_pBackStone;
                        if (pBackStone == m_pStone) {
                            pDefence.OnKickOut(1);
                        }
                    }
                }
                else {
                    pDefence.OnKickOut(1);
                }
            }
        }
    }
}
