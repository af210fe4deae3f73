/*
 * Drives one placed defence unit on a grid of stones: building its sprites from a template, then
 * running a per-frame state machine that chooses targets, attacks after a short wind-up, and falls
 * back to standing, dying or being knocked off the board. OnUpdate is the single per-frame entry;
 * it advances movement, sprites, sounds, OnAI and the buff timers in that order. The AI status
 * (stand, move, attack, hit, die), the stand sub-type, the wind-up and cooldown flags, and the ice
 * timers are shared across these methods and decide which branch runs on the next tick. Targets
 * are found by walking stone links behind the unit's own stone. Damage, freezing, stun buffs and
 * kick-outs are applied to the unit from outside through the public methods.
 */
using UnityEngine;
using System.Collections;

public class Defence : BaseObject
{
    /// <summary>
    /// Current stand variant; it doubles as the sprite ID passed to SetDNSprite in OnStand, and
    /// OnAI uses it to cycle STAND_2 to STAND_3 to STAND_1.
    /// </summary>
    public byte m_bStandType = AIStatusType.STAND_1;
    public ushort m_wAttackType = DefenceAttackType.attack;
    public byte m_bHittedType = AIStatusType.HITED_1;
    public byte m_bDieType = AIStatusType.DIE_1;


    public DefenceTemplate m_pTemplate;


    // 今攻撃しているオブジェクト
    public Monster m_pEnemyObject;
    public bool m_flagEnemySky;

    // ムーブクラス
    public AnimationEffect m_pMove;

    /// <summary>
    /// Wind-up length in seconds, set only through SetPreAttack; OnCheckDelayAttackTime compares
    /// the running AI timer against it.
    /// </summary>
    float m_fPreAttackTime = 1.0f;
    public GameObject m_pWeaponObject;

    // バフ状態管理。
    public BuffInfoMgr m_pBuffInfoMgr;

    // バリケードだけに使うステータス。
    byte m_bTextureStatus = DefenceStatus.normal;

    /// <summary>
    /// Set while a stunning buff is active; OnChoiceAI then only stands. It is cleared when that
    /// buff ends.
    /// </summary>
    public bool m_flagStunAttacked = false;
    public bool m_flagCannotAttack = false;



    /// <summary>
    /// True while a wind-up before an attack or shot is pending; OnAI then does nothing but
    /// OnCheckDelayAttackTime until the wind-up fires.
    /// </summary>
    bool m_flagPreAttack = false;
    /// <summary>
    /// False while the unit is on cooldown after a trap attack. OnAI counts m_fCurAttackTime up to
    /// the template cool time, then sets this back to true. OnStand forces STAND_2 while it is
    /// false.
    /// </summary>
    bool m_flagAttack = true;
    float m_fCurAttackTime = 0;

    // Ice関連
    RSEffect m_pIdleEffect;

    /// <summary>
    /// Set by SetIceAttack and never cleared by freezing or thawing, only by OnProtectIceAttack, so
    /// after OnIceBreak the freeze timer starts over and the unit can freeze again.
    /// </summary>
    public bool m_flagIceAttacked = false;
    /// <summary>
    /// True while frozen: sprites stop animating and OnAttack, OnFire and OnHitted return early.
    /// </summary>
    public bool m_flagIceStatus = false;

    /// <summary>
    /// Touches counted toward thawing; OnIceBreak resets it to zero once the configured touch count
    /// is reached.
    /// </summary>
    byte m_bIceTouchCount = 0;

    // 氷攻撃用に使う時間
    float m_fCurIceTime = 0;
    public GameObject m_pIceObject;

    // プテラキング専用。
    public bool m_flagPteraAttacked = true;

    /// <summary>
    /// How many stones behind the unit FindEnemy scans for ranged types. The constructor sets it
    /// per template ref ID, and IDs not listed in that switch keep this default of 4.
    /// </summary>
    byte m_bMaxAttackRange = 4;
    /// <summary>
    /// The looping sound started by OnStand(STAND_2) for eat types; it is kept so a later
    /// OnStand(STAND_1) can stop it and so a second STAND_2 does not start a duplicate.
    /// </summary>
    RSSound pSound = null;

    // コンストラクタ。
    public Defence(GameObject pGameObject)
    {
        // Constructor without a template: m_BaseInfo and m_pBuffInfoMgr stay unset, so OnDamage
        // returns false at once and OnBuffUpdate does nothing for such an instance.
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;
        m_dwID = 0;
        m_bType = DogmaType.defence;
        m_fIceTime = GameConfig.GetIceTime(); 

        m_pTemplate = null;

        m_pMove = new AnimationEffect(m_pGameObject, AnimationEffect.LINEARINTERPOLATION, false);
        SetRect(100.0f, 100.0f);
    }

    // コンストラクタ。
    public Defence(GameObject pGameObject, DefenceTemplate pDefenceTemplate, bool flagMiniMap = true)
    {
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;
        // Binds the sound manager to this game object before any sound is created, including the
        // spawn sound at the end of this constructor.
        m_pSoundMgr.m_pGameObject = pGameObject;
        m_dwID = pDefenceTemplate.m_wRefID;
        m_bType = DogmaType.defence;
        m_fIceTime = GameConfig.GetIceTime(); 

        m_pTemplate = pDefenceTemplate;
        m_BaseInfo = new BaseInfo(m_pTemplate);
        m_Rect = m_pTemplate.m_Rect;
        m_vCenterOffset = m_pTemplate.m_vCenterOffset;

        m_pWeaponObject = m_pTemplate.GetWeaponPrefab();


        m_pMove = new AnimationEffect(m_pGameObject, AnimationEffect.LINEARINTERPOLATION, false);
        m_pBuffInfoMgr = new BuffInfoMgr();
        // アニメーションリストを追加
        AddAnimationList();

        if (m_pTemplate != null)
        {
            m_szName = m_pTemplate.m_szName;

            m_wAttackType = m_pTemplate.m_wAttackType;
            m_bKind = m_pTemplate.m_bObjectKind;

            m_wHitEffectID = m_pTemplate.m_wHitEffectID;
            m_wAttackEffectID = m_pTemplate.m_wAttackEffectID;
            m_wIdleEffectID = m_pTemplate.m_wIdleEffectID;
        }

        // Statue types skip the minimap dot, the attack-range table and the shadow, so for them
        // m_Dot and m_pShadowObject stay null and the removal paths check for null before using
        // them.
        if (IsStatueType() == false)
        {
            // ミニマップに表示（カメラの子）
            if (flagMiniMap == true)
            {
                m_Dot = new MiniMapObject(m_pGameObject, m_pObjectTransform.position, false);
                // Parenting the dot to the main camera makes it follow the view rather than the
                // unit.
                m_Dot.m_pMiniMapObject.transform.parent = Camera.mainCamera.transform;

                m_Dot.m_pMiniMapObject.name = "Dot." + m_pTemplate.m_szName;
            }


            // Maps the template ref ID to the scan depth that FindEnemy uses. For example, ref 305
            // gets 9, so the scan can reach the back stone plus 8 more stones.
            switch (m_pTemplate.m_wRefID)
            {
                // 4攻撃間隔
                case 315:
                case 333:
                case 339:
                    m_bMaxAttackRange = 4;
                    break;

                    // 5攻撃間隔
                case 303:
                case 306:
                case 309:
                case 310:
                case 311:
                case 321:
                case 322:
                case 323:
                    m_bMaxAttackRange = 5;
                    break;

                    // 6攻撃間隔
                case 316:
                case 334:
                case 340:
                    m_bMaxAttackRange = 6;
                    break;

                    // 7攻撃間隔
                case 304:
                case 307:
                    m_bMaxAttackRange = 7;
                    break;

                    // 8攻撃間隔
                case 317:
                case 335:
                case 336:
                case 337:
                case 338:
                case 341:
                    m_bMaxAttackRange = 8;
                    break;

                    // 9攻撃間隔
                case 305:
                case 308:
                    m_bMaxAttackRange = 9;
                    break;

            }

            // 影オブジェクトを作成。
            GameObject pShadowPrefab = (GameObject)Resources.Load("UI/Prefab/NoneObject");
            m_pShadowObject = new ShadowObject(pShadowPrefab);
            m_pShadowObject.Setup(m_pGameObject, m_dwID);
        }

        // The spawn sound shares the minimap flag, so instances built with flagMiniMap false spawn
        // silently.
        if (flagMiniMap == true)
        {
            OnPlaySpawnSound(m_pTemplate.m_wRefID);
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void OnUpdate(float fDeltaTime)
    {
        // Movement is only advanced in MOVE status; OnKickOut and OnDropDown are what put the unit
        // into that status.
        if (m_wAIStatus == AIStatusType.MOVE
            && m_pMove != null)
        {
            m_pMove.OnPlay(fDeltaTime);
        }

        // Freezing pauses the sprite animation. Sound, AI and buffs still update, though the
        // frozen flag blocks attacks within them.
        if (m_flagIceStatus == false)
        {
            m_pSpriteManager.OnPlay(fDeltaTime);
        }

        m_pSoundMgr.OnUpdate(fDeltaTime);
        
        // AI
        OnAI(fDeltaTime);

        // Buffs update after the AI, so a stun that expires this frame only stops affecting
        // OnChoiceAI from the next frame onward.
        OnBuffUpdate(fDeltaTime);
    }

    /// <summary>
    /// 今ディレイアタック中なら、調べる。
    /// </summary>
    public void OnCheckDelayAttackTime()
    {
        // Fires once the AI timer, which OnAI reset to zero when the wind-up began, passes the
        // wind-up length. With the 0.33 s melee wind-up, for example, the attack lands on the
        // first frame after 0.33 s have passed.
        if (m_fCurAITime > m_fPreAttackTime)
        {
            if (m_wAttackType == DefenceAttackType.attack)
            {
                // m_flagPreAttack is still true at this point, which is what lets OnAttack skip
                // starting a new wind-up and perform the real attack. The flag is cleared only
                // after the attack.
                OnAttack(AIStatusType.ATTACK_1);

                SetPreAttack(false, 0);
                m_fCurAITime = 0;
            }
            else
            {
                // Shot types are handed to OnFire, which clears the wind-up flag itself before it
                // spawns the projectile.
                OnFire();
            }
        }
    }


    /// <summary>
    /// スプライトが終わっているかだけ、調べます。
    /// もしスプライトが終わっていたら、次のAIにいきます。
    /// </summary>
    public bool OnCheckSpriteEnd()
    {
        // Runs only when the current sprite has finished playing and the unit is not dying.
        // Returning true makes OnAI skip the timed AI step for this frame.
        if (m_wAIStatus != AIStatusType.DIE && m_pSpriteManager.m_pCurSprite.m_flagEnd == true)
        {
            // アタック系。
            if (m_wAttackType == DefenceAttackType.attack)
            {
                // アタック終了したら
                if (m_wAIStatus == AIStatusType.ATTACK)
                {
                    // 恐竜に食われるなら
                    if (IsEatDinoType() == true)
                    {
                        OnStand(AIStatusType.STAND_2);
                    }
                    // 地面から出る恐竜なら。
                    else if (m_pTemplate.m_wRefID == 342)
                    {
                        OnStand(AIStatusType.STAND_1);
                    }
                    // 怒る人系
                    else
                    {
                        OnDie(AIStatusType.DIE_1);
                    }
                }
                // スタンド終了したら。
                else if (m_wAIStatus == AIStatusType.STAND && m_bStandType == AIStatusType.STAND_3)
                {
                    OnStand(AIStatusType.STAND_1);
                }
            }
            else
            {
                // Ranged types fall back to a plain stand when any sprite ends. OnOnlyStandSprite,
                // unlike OnStand, neither resets the AI interval nor applies the cooldown
                // override.
                OnOnlyStandSprite(AIStatusType.STAND_1);
            }
            
            return true;
        }

        return false;
    }


    /// <summary>
    /// ＡＩルーチン
    /// </summary>
    public void OnAI(float fDeltaTime)
    {
        if (m_flagStartAI == false)
        {
            return;
        }


        // A single timer serves both the wind-up check and the AI interval, which is why both
        // paths reset it to zero once they act.
        m_fCurAITime += fDeltaTime;

        // Cooldown after a trap attack: when it expires the unit goes back to STAND_1, which
        // re-enables target selection.
        if (m_flagAttack == false)
        {
            m_fCurAttackTime += fDeltaTime;
            if (m_fCurAttackTime > m_BaseInfo.m_fCoolTime)
            {
                // 攻撃再び可能。
                m_flagAttack = true;
                OnStand(AIStatusType.STAND_1);
            }
        }

        if (m_flagPreAttack == true)
        {
            // 今ディレイアタック中なら。
            OnCheckDelayAttackTime();
            return;
        }

        // The sprite-end check runs before the ice check and the interval gate, so a finished
        // animation moves the unit on without waiting for m_fAITime.
        if (m_pSpriteManager.m_pCurSprite != null)
        {
            if (OnCheckSpriteEnd() == true)
            {
                return;
            }
        }

        OnCheckIceAttack(fDeltaTime);

        
        // The interval gate: the state machine below runs at most once per m_fAITime seconds.
        // OnStand, OnAttack, OnHitted and the others set that interval.
        if (m_fCurAITime < m_fAITime)
        {
            return;    
        }
        m_fCurAITime = 0;    
        

        switch (m_wAIStatus)
        {
            case AIStatusType.STAND:
                // Ref 345 skips target search and simply winds up for the cool time minus 0.25 s,
                // unless m_flagCannotAttack holds it in stand.
                if (m_pTemplate.m_wRefID == 345)
                {
                    // バーストキャノンだったら

                    if (m_flagCannotAttack == true)
                    {
                        OnStand(AIStatusType.STAND_1);
                    }
                    else
                    {
                        SetPreAttack(true, m_BaseInfo.m_fCoolTime - 0.25f);
                    }
                }
                else
                {
                    // The stand cycle: STAND_1 looks for a target, while STAND_2 and STAND_3 are
                    // transitional poses that lead back to STAND_1 over two AI ticks.
                    switch (m_bStandType)
                    {
                        case AIStatusType.STAND_1:
                            OnChoiceAI();
                            break;

                        case AIStatusType.STAND_2:
                            OnStand(AIStatusType.STAND_3);
                            break;

                        case AIStatusType.STAND_3:
                            OnStand(AIStatusType.STAND_1);
                            break;
                    }
                }
                
                break;

            case AIStatusType.MOVE:
                // 移動が終わったら。
                if (m_pMove.m_flagEnd == false)
                {
                    break;
                }

                // 突き落として終わったらオブジェクトを消えさせる。
                if(m_flagCickOut == true)
                {
                    float fTime = 0.01f;
                    if (IsStatueType() == true)
                    {
                        // For statue types, the obstacle monster on the same stone is checked
                        // against the ID list for this statue. When it matches, that monster is
                        // removed together with the statue.
                        Monster pMob = (Monster)m_pStone.GetObstacleMonsterObject();
                        if (pMob != null)
                        {
                            bool flagDel = false;
                            GlobalData.OnFXSoundPlay(1005, Camera.mainCamera.gameObject, 1);
                            switch (m_dwID)
                            {
                                case 348:
                                    if (pMob.m_dwID == 122 || pMob.m_dwID == 129)
                                    {
                                        flagDel = true;
                                        OnAddEffect(35, m_pGameObject);
                                    }
                                    break;
                                case 349:
                                    if (pMob.m_dwID == 122 || pMob.m_dwID == 129 || pMob.m_dwID == 123 || pMob.m_dwID == 124)
                                    {
                                        flagDel = true;
                                        OnAddEffect(36, m_pGameObject);
                                    }
                                    break;

                                case 350:
                                    if (pMob.m_dwID >= 122 && pMob.m_dwID <= 129)
                                    {
                                        flagDel = true;
                                        OnAddEffect(37, m_pGameObject);
                                    }
                                    break;
                            }

                            if (flagDel == true)
                            {
                                pMob.OnRemoveNow();
                            }
                        }

                        // Statues are removed after 0.4 s rather than 0.01 s, whether or not an
                        // obstacle monster was matched.
                        fTime = 0.4f;
                    }
                    
                    OnRemoveNow(fTime);
                }

                break;

            case AIStatusType.ATTACK:
                // Reached only when an attack sprite outlives the AI interval without
                // OnCheckSpriteEnd handling it first. The melee outcomes follow OnCheckSpriteEnd,
                // except that ref 342 dies here instead of standing.
                if (m_wAttackType == DefenceAttackType.attack)
                {
                    // アタック終了したら
                    if (IsEatDinoType() == true)
                    {
                        OnStand(AIStatusType.STAND_2);
                    }
                    else
                    {
                        OnDie(AIStatusType.DIE_1);
                    }
                }
                else
                {

                    OnChoiceAI();    
                }
                
                break;


            case AIStatusType.HITED:
                break;

            case AIStatusType.DIE:
                // A dying unit is removed on its next AI tick, about 1 s after OnDie because OnDie
                // sets m_fAITime to 1.
                OnRemoveNow();
                break;
        }
    }


    /// <summary>
    /// すぐ消す
    /// </summary>
    public void OnRemoveNow(float fDelayTime = 0.01f)
    {
        // Stops the stun effect, the shadow and the minimap dot before the game object goes, so
        // none of them outlive the unit. The DefenceObject component performs the actual removal
        // after fDelayTime.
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

        DefenceObject objDefence = m_pGameObject.GetComponent<DefenceObject>();
        objDefence.OnRemoveObject(fDelayTime);
    }


    /// <summary>
    /// アニメーションリストを追加。
    /// </summary>
    public void AddAnimationList()
    {
        if (m_pTemplate == null)
        {
            return;
        }

        // Builds one sprite per template entry. When the template's m_flagOnStand is set, only
        // sprite ref 1 is built, so such a unit can show nothing but its STAND_1 sprite.
        ArrayList pList = m_pTemplate.m_pSpriteTemplateMgr.GetList();
        if (pList != null)
        {
            for (int i = 0; i < pList.Count; i++)
            {
                SpriteTemplate pSpriteTemplate = (SpriteTemplate)pList[i];
                if (m_pTemplate.m_flagOnStand == true
                    && pSpriteTemplate.m_wRefID != 1)
                {
                    continue;
                }

                DNSprite pSprite = m_pSpriteManager.MakeSprite(m_pGameObject, pSpriteTemplate.m_wRefID);
                
                // Refs 342 to 344, the same IDs IsTrap accepts, pass texture argument 4 for sprite
                // 1 and 1 for sprite 2. All other combinations pass 0.
                if ((m_dwID == 342 || m_dwID == 343 || m_dwID == 344)
                    && pSpriteTemplate.m_wRefID == 1)
                {
                    pSprite.AddTextureManager(pSpriteTemplate, 4);
                }
                else if ((m_dwID == 342 || m_dwID == 343 || m_dwID == 344)
                    && pSpriteTemplate.m_wRefID == 2)
                {
                    pSprite.AddTextureManager(pSpriteTemplate, 1);
                }
                else
                {
                    pSprite.AddTextureManager(pSpriteTemplate, 0);
                }

                pSprite.m_flagLoop = pSpriteTemplate.m_flagLoop;
            }
        }
    }
    /// <summary>
    /// Builds a single sprite the same way AddAnimationList does; it does nothing when the template
    /// has no sprite with the given ref ID.
    /// </summary>
    public void AddAnimation(ushort wSpriteRefID)
    {
        if (m_pTemplate == null)
        {
            return;
        }

        SpriteTemplate pSpriteTemplate = m_pTemplate.m_pSpriteTemplateMgr.GetSpriteTemplate(wSpriteRefID);
        if (pSpriteTemplate != null)
        {
            DNSprite pSprite = m_pSpriteManager.MakeSprite(m_pGameObject, wSpriteRefID);

            if ((m_dwID == 342 || m_dwID == 343 || m_dwID == 344)
                && pSpriteTemplate.m_wRefID == 1)
            {
                pSprite.AddTextureManager(pSpriteTemplate, 4);
            }
            else if ((m_dwID == 342 || m_dwID == 343 || m_dwID == 344)
                && pSpriteTemplate.m_wRefID == 2)
            {
                pSprite.AddTextureManager(pSpriteTemplate, 1);
            }
            else
            {
                pSprite.AddTextureManager(pSpriteTemplate, 0);
            }

            pSprite.m_flagLoop = pSpriteTemplate.m_flagLoop;
        }
    }

    /// <summary>
    /// AI関連
    /// </summary>

    // どのように行動するのかを選択。
    public void OnChoiceAI()
    {
        // A unit not yet placed on a stone does nothing, not even stand, so it keeps its current
        // status.
        if ( m_pStone == null)
        {
            return;
        }

        if (m_wAttackType == DefenceAttackType.no_attack)
        {
            OnStand(AIStatusType.STAND_1);
            // OnStand has just set the interval to 1 s, so non-attacking units re-check every 3 s.
            m_fAITime += 2;
            return;
        }

        if (m_flagStunAttacked == true)
        {
            // スタン状態。

            // 何もしない。

            OnStand(AIStatusType.STAND_1);
            return;
        }

        // 今攻撃する時間なら。
        if (m_flagAttack == true)
        {
            // 敵を探す。
            Monster pEnemyObject = (Monster)FindEnemy();
            if (pEnemyObject != null && pEnemyObject.IsWildBoar() == false)
            {
                // 見つけた。

                m_pEnemyObject = pEnemyObject;

                // 攻撃する。
                OnAttack(AIStatusType.ATTACK_1);
                return;
            }
        }

        OnStand(AIStatusType.STAND_1);
    }
    
    
    /// <summary>
    /// Walks stones behind the unit's own stone, using m_pBackStone links, and returns the first
    /// enemy. Melee types check their own stone first, then one stone further; ranged types scan up
    /// to m_bMaxAttackRange stones.
    /// </summary>
    public BaseObject FindEnemy()
    {
        Stone pStone = m_pStone;

        StoneLine pStoneLine = pStone.m_pStoneLine;
        if (pStoneLine == null)
        {
            return null;
        }

        BaseObject pObject = null;

        // The fly flag is 0 for types that CanAttackFlyObject accepts and 1 for all others, and
        // GetPlayObject receives it unchanged.
        byte bCanAttackFly = 1;
        if (CanAttackFlyObject() == true)
        {
            bCanAttackFly = 0;
        }


        Stone pFindStone = pStone.m_pBackStone;

        if ( m_wAttackType == DefenceAttackType.attack) // アタックは真っ直ぐ。
        {
            // まず同じ列でアタックをたたみ込んでみる。
            BaseObject pEnemyObject = pStone.GetPlayObject(ObjectKind.object_kind_enemy, bCanAttackFly);
            if (pEnemyObject != null)
            {
                Monster pMob = (Monster)pEnemyObject;
                // An enemy of the tyranno king type on the unit's own stone is passed over, and
                // the search moves on to the next stone.
                if (pMob.IsTyrannoKingType() == false)
                {
                    return pEnemyObject;    
                }
            }

            // Traps only react to enemies standing on their own stone.
            if (IsTrap() == true)
            {
                return null;
            }

            // When there is no stone behind, the line's mob spawn stone is the only candidate
            // left.
            if (pFindStone == null)
            {
                if (pStoneLine.m_pMobSpawnStone != null)
                {
                    pFindStone = pStoneLine.m_pMobSpawnStone;
                }
                else
                {
                    // 敵がいないって事ｗ
                    return null;
                }
            }

            BaseObject pTargetObject = pFindStone.GetPlayObject(ObjectKind.object_kind_enemy, bCanAttackFly);
            if (pTargetObject != null)
            {
                // Refs 327 to 329 refuse flying, king-type and boar targets on the stone behind. A
                // match returns null without looking any further.
                if (m_pTemplate.m_wRefID >= 327 && m_pTemplate.m_wRefID <= 329)
                {
                    // デイノのアタックは「陸にいる」恐竜のみ。
                    Monster pMob = (Monster)pTargetObject;

                    if (pMob.IsCanFlyObject() == true
                        || pMob.IsTyrannoKingType() == true
                        || pMob.IsWildBoar() == true)
                    {
                        return null;
                    }
                }

                pObject = pTargetObject;
            }

            return pObject;
        }


        // 攻撃じゃないなら。
        if (pFindStone == null)
        {
            if (pStoneLine.m_pMobSpawnStone != null)
            {
                pFindStone = pStoneLine.m_pMobSpawnStone;
                BaseObject pTargetObject = pFindStone.GetPlayObject(ObjectKind.object_kind_enemy, bCanAttackFly);
                if (pTargetObject != null)
                {
                    pObject = pTargetObject;

                    if (m_pTemplate.m_wRefID == 309)
                    {
                        return pObject;
                    }
                }
            }

            return null;
        }

        BaseObject pBaseObject = pFindStone.GetPlayObject(ObjectKind.object_kind_enemy, bCanAttackFly);
        if (pBaseObject != null)
        {
            pObject = pBaseObject;
            return pObject;
        }
        // ST1310-079 プテラキングが押されている時、キングとプテラキングが同じ位置にいる時（近距離）にミサイル設置が攻撃しない
        else if (m_pMapObject.m_flagViewKing == true)
        {
            var pKingObject = m_pMapObject.m_pKingMonster;
            if (pKingObject != null)
            {
                if(pFindStone == pKingObject.m_pStone)
				{
					 return pKingObject;
				}
				else if(pFindStone == pKingObject.m_pHeadStone)
				{
					return pKingObject;	
				}
				else if(pFindStone == pKingObject.m_pHandStone)
				{
					return pKingObject;	
				}
			}
		}

        // Starts at 1 because the first stone behind was already checked. With m_bMaxAttackRange
        // 5, for example, stones 2 through 5 are checked here, five stones in total.
        for (int i = 1; i < m_bMaxAttackRange; i++)  //ST1310-079　前方にいる爆弾が正常に動作するために修正
        {
            pFindStone = pFindStone.m_pBackStone;
            if (pFindStone == null)
            {
                return null;
            }

            pBaseObject = pFindStone.GetPlayObject(ObjectKind.object_kind_enemy, bCanAttackFly);
            if (pBaseObject != null)
            {
                pObject = pBaseObject;
                return pObject;
            }
            // ST1310-079 プテラキングが押されている時、キングとプテラキングが同じ位置にいる時（近距離）にミサイル設置が攻撃しない
            else if (m_pMapObject.m_flagViewKing == true)
            {
                var pKingObject = m_pMapObject.m_pKingMonster;
                if (pKingObject != null)
                {
				    if(pFindStone == pKingObject.m_pStone)
					{
						 return pKingObject;
					}
					else if(pFindStone == pKingObject.m_pHeadStone)
					{
						return pKingObject;	
					}
					else if(pFindStone == pKingObject.m_pHandStone)
					{
						return pKingObject;	
					}
				}
			}
        }
            
        return null;
    }

    /// <summary>
    /// スタンドさせる。（１つだけ）
    /// </summary>
    public void OnOnlyStandSprite(byte bType = AIStatusType.STAND_1)
    {
        // The stand type byte is used directly as the sprite ID.
        ushort wSpriteID = bType;

        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);

        m_bStandType = bType;

        OnChangeAIStatus(AIStatusType.STAND);
        OnAddIdleEffect();

    }

    /// <summary>
    ///スタンドさせる
    /// </summary>
    public void OnStand(byte bType = AIStatusType.STAND_1)
    {
        // 食い逃げしそうなら。
        if (bType == AIStatusType.STAND_2)
        {
            if (IsEatDinoType() == true)
            {
                const int nSoundRefID = 362;
                GlobalData.OnFXSoundPlay(nSoundRefID, m_pGameObject, 0.6f);

                if (GlobalData.g_flagFXSound)
                {
                    SoundTemplate pSoundTemplate = GlobalData.g_SoundTemplateMgr.GetSoundTemplate(nSoundRefID);
                    if (pSound == null && pSoundTemplate != null)
                    {
                        pSound = m_pSoundMgr.CreateRSSound(pSoundTemplate);
                        pSound.OnPlay(1.0f, 1.0f, 0.0f);
                        pSound.m_bType = 1;
                    }
                }
            }

        }

        // During cooldown every stand request becomes STAND_2. Because bType changes here, the
        // STAND_1 sound stop at the end of this method does not run while cooling down.
        if (m_flagAttack == false)
        {
            bType = AIStatusType.STAND_2;
        }

        ushort wSpriteID = bType;
        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);

        m_bStandType = bType;
        
        OnChangeAIStatus(AIStatusType.STAND);
        // STAND_2 holds for the full cool time before OnAI advances it to STAND_3. Other stands
        // re-run the AI after 1 s.
        if (m_bStandType == AIStatusType.STAND_2)
        {
            m_fAITime = m_BaseInfo.m_fCoolTime;
        }
        else
        {
            m_fAITime = 1.0f;
        }


        if (bType == AIStatusType.STAND_1 && pSound != null)
        {
            pSound.m_bType = 3;
            pSound.OnStop();
            pSound = null;
        }
    }

    
    /// <summary>
    /// 相手の状態を、Attack状態にする
    /// </summary>
    public void OnAttack(byte bType = AIStatusType.ATTACK_1)
    {
        // 凍っているなら。
        if (m_flagIceStatus == true)
        {
            return;
        }

  
        // Types that start at zero HP skip the IsDie check, so they can still attack.
        if (IsHpZeroStart() == false)
        {
            if (IsDie() == true)
            {
                return;
            }
        }

        // 撃つタイプで、次の攻撃時に「攻撃タイプになる」なら。
        if ( m_wAttackType == DefenceAttackType.attack && m_flagPreAttack == false )
        {
            if (IsEatDinoType() == true)
            {
                SetPreAttack(true, 0.66f);
            }
            else
            {
                SetPreAttack(true, 0.33f);
            }

            return;
        }

        // The attack sprite ID is SPRT_ATTACKID plus the attack type. Types with a second attack
        // use the next ID against flying enemies, and the checks against 21 and 22 further down
        // compare against these computed IDs.
        ushort wSpriteID = (ushort)(BaseObject.SPRT_ATTACKID + bType);

        if (m_pEnemyObject != null && m_pEnemyObject.IsCanFlyObject() == true && IsHaveSecondAttack() == true)
        {
            wSpriteID++;
        }

        // Eat types remove their target after 0.5 s. King-type targets abort the attack before any
        // sprite or status change.
        if (IsEatDinoType() == true && m_pEnemyObject != null)
        {
            if (m_pEnemyObject.IsKingType() == true)
            {
                // 食えないわ
                return;
            }


            m_pEnemyObject.OnRemoveNow(0.5f);
        }

        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);
        
        OnChangeAIStatus(AIStatusType.ATTACK);
        m_fAITime = m_BaseInfo.m_fAttackTime;
        // A template attack time below 0.01 s falls back to a 2 s interval.
        if (m_fAITime < 0.01f)
        {
            m_fAITime = 2.0f;
        }

        if (wSpriteID == 22 && m_dwID == 327)
        {
            // デイノ特例
            OnAddEffect(41, m_pGameObject);
        }

        if (wSpriteID == 21 && m_pTemplate.m_wRefID == 327)
        {
            // デイノ特例
            OnAddEffect(40, m_pGameObject);
        }

        // アタックタイプを分ける。
        if (m_wAttackType == DefenceAttackType.shot)
        {
            SetPreAttack(true, 0.33f);
        }
        else
        {
            OnPlayAtkFX();
            OnAddEffect(m_wAttackEffectID, m_pGameObject);

            // Ref 345 hits every enemy gathered from its own stone and from the stones above and
            // below it. Flying and obstacle monsters are skipped, king types take a flat 15 damage
            // and all others are set burning. It ignores m_pEnemyObject.
            if (m_pTemplate.m_wRefID == 345)
            {
                // バーストキャノンだったら。
                ArrayList pList = new ArrayList();
                m_pStone.GetNearPlayObjectList(ObjectKind.object_kind_enemy, pList);

                Stone upStone = m_pStone.GetUpStone();
                if (upStone != null)
                {
                    upStone.GetNearPlayObjectList(ObjectKind.object_kind_enemy, pList);
                }

                Stone downStone = m_pStone.GetDownStone();
                if (downStone != null)
                {
                    downStone.GetNearPlayObjectList(ObjectKind.object_kind_enemy, pList);
                }


                for (byte i = 0; i < pList.Count; i++)
                {
                    Monster pTargetMonster = (Monster)pList[i];
                    if (pTargetMonster != null)
                    {
                        if (pTargetMonster.IsCanFlyObject() == false && pTargetMonster.IsObstacleMonster() == false)
                        {
                            // ダメージ
                            HitTargetEffect(m_wHitEffectID, pTargetMonster.m_pGameObject);

                            if (pTargetMonster.IsKingType() == true)
                            {
                                if (pTargetMonster.OnDamage(15.0f, null) == true)
                                {
                                    pTargetMonster.OnDie();    
                                }
                            }
                            else
                            {
                                pTargetMonster.OnBurnning();
                            }
                        }
                    }
                }

                return;
            }

            // Ref 324 uses the same three-stone gathering. It skips flying, obstacle and
            // delopho-type monsters, applies buff type 1 for 10 s at ratio 0.2, then deals the
            // template AP.
            if (m_pTemplate.m_wRefID == 324)    // ST1308-313 018 -プテラキングフレア
            {
                ArrayList pList = new ArrayList();
                m_pStone.GetNearPlayObjectList(ObjectKind.object_kind_enemy, pList);

                Stone upStone = m_pStone.GetUpStone();
                if (upStone != null)
                {
                    upStone.GetNearPlayObjectList(ObjectKind.object_kind_enemy, pList);
                }

                Stone downStone = m_pStone.GetDownStone();
                if (downStone != null)
                {
                    downStone.GetNearPlayObjectList(ObjectKind.object_kind_enemy, pList);
                }


                for (byte i = 0; i < pList.Count; i++)
                {
                    Monster pTargetMonster = (Monster)pList[i];
                    if (pTargetMonster != null)
                    {
                        if (pTargetMonster.IsCanFlyObject() == false && pTargetMonster.IsObstacleMonster() == false)
                        {
                            if (pTargetMonster.IsDelophoType() == true){
                                continue;
                            }

                            // 追加分全敵対象で10秒スロウ

                            pTargetMonster.OnHittedBuffInfo(1, 10f, 0.2f);

                            if (pTargetMonster.OnDamage(m_BaseInfo.m_fAP, null) == true)
                            {
                                pTargetMonster.OnDie();
                            }
                            else
                            {
                                pTargetMonster.OnHitted();
                            }
                        }
                    }
                }
                return;
            }

            // フィールドに設置する系だったら。
            if (IsTrap() == true)
            {
                if (m_pEnemyObject != null)
                {
                    m_fAITime = 1;
                    m_pEnemyObject.OnKickOut(2);
                    m_fCurAttackTime = 0;
                    m_flagAttack = false;
                }
            }
            else
            {
                if (m_pEnemyObject != null)
                {
                    // Ordinary melee: AP damage, then death or a hit reaction depending on whether
                    // OnDamage reports the kill. The hit sound plays in both cases.
                    if (m_pEnemyObject.OnDamage(m_BaseInfo.m_fAP, null) == true)
                    {
                        m_pEnemyObject.OnDie();    
                    }
                    else
                    {
                        m_pEnemyObject.OnHitted();
                    }
                    OnPlaySoundHitted(m_pEnemyObject.m_pTemplate.m_wRefID, m_pEnemyObject.m_pGameObject);
                }
            }
        }   
    }


    /// <summary>
    /// 一列下がる。
    /// </summary>
    public void OnBackStoneMove()
    {
        // 目の前の石にテレポートする感じです。
        Stone pFrontStone = m_pStone.m_pFrontStone;
        if (pFrontStone == null)
        {
            return;    
        }

        
        Vector3 vPos = pFrontStone.GetPosition();
        vPos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, vPos);
        vPos.z = m_pObjectTransform.position.z;

        m_pObjectTransform.position = vPos;

        m_pStone.m_pStoneLine.ChangePlayObject(this, pFrontStone); 
    }

    /// <summary>
    /// 氷攻撃から守る
    /// </summary>
    public void OnProtectIceAttack()
    {
        // The shadow switches to the ice style even when no freeze was pending; only the flag
        // clear is skipped in that case.
        m_pShadowObject.ChangeShadow(ShadowObject.SHADOW_TYPE_ICE);
        if (m_flagIceAttacked == false)
        {
            return;
        }
        m_flagIceAttacked = false;
    }

    /// <summary>
    /// プテラキング攻撃から守る。
    /// </summary>
    public void OnProtectPteraKingAttack()
    {
        // Works only once: after the flag is cleared, later calls change neither the flag nor the
        // shadow.
        if (m_flagPteraAttacked == false)
        {
            return;
        }
        m_flagPteraAttacked = false;
        m_pShadowObject.ChangeShadow(ShadowObject.SHADOW_TYPE_PTERAKING);
    }


    /// <summary>
    /// フリーズ攻撃された。
    /// </summary>
    public void SetIceAttack(GameObject pIceObject)
    {
        m_flagIceAttacked = true;
        m_pIceObject = pIceObject;
    }

    /// <summary>
    /// 今フリーズ攻撃にかかっているのかを調べる。
    /// </summary>
    public void OnCheckIceAttack(float fDeltaTime)
    {
        // The freeze timer only runs while a freeze is pending, the unit is alive and not already
        // frozen. It resumes accumulating from zero after OnIceBreak thaws the unit.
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
    /// 今フリーズ攻撃
    /// </summary>
    public void OnIceAttack()
    {
        // The frozen flag is set before the null check, so a unit is frozen even when there is no
        // ice object to display.
        m_flagIceStatus = true;
        if (m_pIceObject == null)
        {
            return;
        }
   
        // 基準位置を把握する。
        Vector3 vPos = m_pObjectTransform.position;
        // Pulled slightly toward the camera on z so the ice draws in front of the unit. Refs 318
        // to 320 and 300 get extra x/y offsets.
        vPos.z -= 0.001f;

        if (m_dwID == 318 || m_dwID == 319 || m_dwID == 320)
        {
            // フレォニクス
            vPos.x -= 1.5f;
            vPos.y -= 0.35f;
        }

        if (m_dwID == 300) // ドクター
        {
            vPos.y += 0.5f;
        }

        GameObject pGameObject = (GameObject)Object.Instantiate(m_pIceObject, vPos, Quaternion.identity);
        if (pGameObject != null)
        {
            GlobalData.OnFXSoundPlay(1013, pGameObject, 1.0f);
            GlobalData.SetBillBoardRation(pGameObject);
            // The name "ice" is how OnIceBreak finds this child again to destroy it.
            pGameObject.name = "ice";

            // 自分の子に設定。
            pGameObject.transform.parent = m_pObjectTransform;
        }
    }

    /// <summary>
    /// 凍結破壊
    ///  - trueなら、アンフリーズしますよ
    /// </summary>
    public bool OnIceBreak()
    {
        // Each touch adds one. With a configured break count of 3, for example, touches 1 and 2
        // return false with a crack sound, and touch 3 thaws the unit.
        m_bIceTouchCount++;

        if (m_bIceTouchCount < GameConfig.GetIceBreakTouchCount())
        {
            GlobalData.OnFXSoundPlay(1015, m_pGameObject, 1.0f);
            return false;
        }

        m_bIceTouchCount = 0;
        
        m_flagIceStatus = false;
        m_fCurIceTime = 0;

        Transform pIceTransform = m_pObjectTransform.FindChild("ice");
        if (pIceTransform != null)
        {
            GlobalData.OnFXSoundPlay(1012, m_pGameObject, 1.0f);
            OnAddEffect(30, m_pGameObject);

            Object.Destroy(pIceTransform.gameObject);
            // Returns true only when the ice child existed. A freeze without an ice object still
            // thaws here but reports false.
            return true;
        }

        return false;
    }
     

    
    public void OnBuffUpdate(float fDeltaTime)
    {
        if (m_pBuffInfoMgr == null)
        {
            return;
        }
 
        // Ended buffs are collected after the manager's own update, and their effects are undone
        // before OnRefresh.
        m_pBuffInfoMgr.OnUpdate(fDeltaTime);


        ArrayList pListEndBuff = m_pBuffInfoMgr.GetListEndBuff();
        if (pListEndBuff.Count == 0)
        {
            return;
        }

        // 終わっているバフ処理へ。
        byte bSize = (byte)pListEndBuff.Count;
        for (byte i = 0; i < bSize; i++)
        {
            BuffInfo pBuffInfo = (BuffInfo)pListEndBuff[i];
            OnEndBuffInfo(pBuffInfo);    
        }

        m_pBuffInfoMgr.OnRefresh();
    }


    /// <summary>
    /// 攻撃を受けたなら、発動
    /// </summary>
    public void OnHittedBuffInfo(byte bType, float fTime, float fRatio = 0.2f)
    {
        BuffInfo pNewBuffInfo = new BuffInfo(bType, fTime, fRatio);
        OnAddBuffInfo(pNewBuffInfo);
    }

    /// <summary>
    /// BuffInfoの追加、動作処理
    /// </summary>
    public void OnAddBuffInfo(BuffInfo pBuffInfo)
    {
        if (m_pBuffInfoMgr == null)
        {
            return;
        }
        
        // ダブらないかチェック。
        BuffInfo pChkBuffInfo = m_pBuffInfoMgr.GetBuffInfo(pBuffInfo.m_bType);
        // Only one buff per type is kept: a second buff of the same type is dropped while the
        // first is still active, and its duration is not renewed.
        if (pChkBuffInfo != null)
        {
            return;
        }

        // 動作処理
        m_pBuffInfoMgr.AddBuffInfo(pBuffInfo);

        // バフ別の初期化ルーチン。
        byte bType = pBuffInfo.m_bType;

        // スタン状態。
        if (bType == BuffInfoType.stunning)
        {
            OnAddEffect(27, m_pGameObject);
            
            m_flagStunAttacked = true;
            // This line dereferences m_pStunEffect right after OnAddEffect(27), so the stun effect
            // must exist by then. Parenting it to the unit makes it follow the unit's movement.
            m_pStunEffect.m_pEffectObject.transform.parent = m_pObjectTransform;              
        }
    }



    /// <summary>
    /// 終わっているBuffInfoの動作処理。
    /// </summary>
    public void OnEndBuffInfo(BuffInfo pBuffInfo)
    {
        // 終わっているやつの動作処理

        // バフ別の終了ルーチン。
        byte bType = pBuffInfo.m_bType;

        // スタン状態が終わった。
        if (bType == BuffInfoType.stunning)
        {
            // OnDie, OnKickOut or OnRemoveNow may have stopped and cleared the effect already.
            if (m_pStunEffect != null)
                m_pStunEffect.OnStop();

            m_flagStunAttacked = false;
            m_pStunEffect = null;
        }
    }


    /// <summary>
    /// この個体が飛んでいるオブジェクトを攻撃できるのかを調べる。
    /// </summary>
    /// <returns></returns>
    bool CanAttackFlyObject()
    {
        // Lists the template refs that may target flying enemies; FindEnemy turns the result into
        // the fly flag it passes to GetPlayObject.
        switch (this.m_pTemplate.m_wRefID)
        {
            // ミサイル類
            case 321:
            case 322:
            case 323:

            // デイノ類
            case 327:
            case 328:
            case 329:

            // 氷結銃類
            case 309:
            case 310:
            case 311:

            // 大砲類
            case 337:
            case 338:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Every ref listed here is also accepted by CanAttackFlyObject. These refs switch to the next
    /// attack sprite and retarget their missile when the enemy flies.
    /// </summary>
    bool IsHaveSecondAttack()
    {
        switch (this.m_pTemplate.m_wRefID)
        {
            // デイノ類
            case 327:
            case 328:
            case 329:

            // 大砲類
            case 337:
            case 338:
                return true;
        }

        return false;
    }

    /// <summary>
    /// サウンドデータを再生
    /// </summary>
    void OnPlaySoundHitted(int nRefID, GameObject pObject)
    {
        // Random.Range with int arguments excludes its upper bound, so this plays sound 2 or 3.
        // The nRefID argument does not affect the choice.
        ushort wSoundRefID = (ushort)Random.Range(2, 4);

        GlobalData.OnFXSoundPlay(wSoundRefID, pObject, 0.6f);
    }
    /// <summary>
    /// 攻撃を受けた状態にする
    /// </summary>
    public void OnHitted(byte bType = AIStatusType.HITED_1)
    {
        // Dead or frozen units ignore hit reactions. Otherwise the hit sprite is SPRT_HITID plus
        // the hit type, and the AI waits 1 s.
        if (IsDie() == true)
        {
            return;
        }


        if (m_flagIceStatus == true)
        {
            return;
        }

        ushort wSpriteID = (ushort)(BaseObject.SPRT_HITID + bType);
        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);

        m_bHittedType = bType;

        OnChangeAIStatus(AIStatusType.HITED);
        m_fAITime = 1.0f;
    }
    /// <summary>
    /// 死亡状態にする
    /// </summary>
    public void OnDie(byte bType = AIStatusType.DIE_1)
    {
        // Repeated death calls are ignored, so the die sprite and the one-second removal delay are
        // set only once.
        if (m_wAIStatus == AIStatusType.DIE)
        {
            return;
        }

        ushort wSpriteID = (ushort)(BaseObject.SPRT_DIEID + bType);
        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);

        m_bDieType = bType;

        OnChangeAIStatus(AIStatusType.DIE);
        m_fAITime = 1.0f;


        // Stopping the stun effect here means the later stunning-buff end finds it null, which
        // OnEndBuffInfo checks for.
        if (m_pStunEffect != null)
        {
            m_pStunEffect.OnStop();
        }

        m_pStunEffect = null;
    }
    /// <summary>
    /// 突き落とし状態にする
    /// </summary>
    public void OnKickOut(byte bType = AIStatusType.MOVE_1)
    {
        if (m_pStone == null)
        {
            return;    
        }

        if (m_pShadowObject != null)
        {
            m_pShadowObject.Destroy();
        }

        // The arc ends near the line's spawn stone. Random.Range with int arguments excludes the
        // maximum, so x drops by 15 to 19, y rises by 20 to 24, and the speed is one of 0.25,
        // 0.30, 0.35, 0.40 or 0.45.
        Stone pStartStone = m_pStone.m_pStoneLine.m_pSpawnStone;

        Vector3 vPos = pStartStone.m_vPos;
        vPos.x -= (10 + Random.Range(5, 10));
        vPos.y += (15 + Random.Range(5, 10));
        vPos.z -= 1;

        vPos = GlobalData.FixObjectPosition(m_pTemplate.m_wRefID, vPos);

        m_pMove.m_fSpeed = 0.25f + 0.05f * Random.Range(0, 5);
        m_pMove.m_bType = AnimationEffect.PARABOLA;
        m_pMove.SetTargetPosition(vPos);

        GlobalData.OnFXSoundPlay(9, m_pGameObject, 0.6f);
        

        // The unit is moved to the spawn stone in the stone line immediately, before the arc is
        // shown.
        m_pStone.m_pStoneLine.ChangePlayObject(this, pStartStone); 

        // スプライトの状態。
        ushort wSpriteID = 0;
        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);

        OnChangeAIStatus(AIStatusType.MOVE);
        m_fAITime = 1.0f;
        // With the kick-out flag set, OnAI removes the unit once the move finishes.
        m_flagCickOut = true;

        if (m_pStunEffect != null)
        {
            m_pStunEffect.OnStop();
        }

        m_pStunEffect = null;

    }

    /// <summary>
    /// 落下状態にする
    /// </summary>
    public void OnDropDown()
    {
        // Starts 2 units nearer the camera and slides to the stone's position, offset 0.25 to the
        // left. Because the kick-out flag is also set, OnAI removes the unit when the drop ends,
        // 0.1 s ticks apart.
        Vector3 vPosPlayer = m_pObjectTransform.position;
        vPosPlayer.z -= 2;
        m_pObjectTransform.position = vPosPlayer;

        Vector3 vTargetPos = m_pStone.GetPosition();
        vTargetPos.x -= 0.25f;
        vTargetPos.z -= 2;
        m_pMove.m_fSpeed = 1.2f;
        m_pMove.m_bType = AnimationEffect.LINEARINTERPOLATION;
        m_pMove.SetTargetPosition(vTargetPos);

        ushort wSpriteID = 0;
        m_pSpriteManager.SetDNSprite(wSpriteID, 1.0f);


        OnChangeAIStatus(AIStatusType.MOVE);
        m_fAITime = 0.1f;
        m_flagCickOut = true;
    }

    /// <summary>
    /// AIステータスを変更
    /// </summary>
    public void OnChangeAIStatus(ushort wAIStatus)
    {
        // The idle effect exists only while standing: entering STAND adds it, and any other status
        // removes it.
        m_wPrevAIStatus = m_wAIStatus;
        m_wAIStatus = wAIStatus;


        if (m_wAIStatus == AIStatusType.STAND)
        {
            OnAddIdleEffect();    
        }
        else
        {
            OnRemoveIdleEffect();
        }
    }

    /// <summary>
    /// 攻撃した
    /// </summary>
    public void OnFire()
    {
        // 凍っているなら。
        if (m_flagIceStatus == true)
        {
            return;
        }


        // プリディレイ解除。
        SetPreAttack(false, 0);

        if (m_pWeaponObject != null)
        {
            byte bShotType = m_pTemplate.GetShotType();
            // Directional shots need a target to aim at. The other shot types fire straight along
            // the line even without one.
            if (bShotType == DefenceShotType.shot_type_direction)
            {
                if (m_pEnemyObject == null)
                {
                    // シュートタイプの偏差射撃は、ターゲットがいないと出ない。
                    return;
                }
            }

            OnPlayAtkFX();

            Vector3 vPos = m_pObjectTransform.position;

            // Muzzle offset per template ref. For ref 303, for example, the projectile starts 1.65
            // right and 0.5 below the unit.
            switch (m_pTemplate.m_wRefID)
            {
                case 303:
                    vPos.x += 1.65f;
                    vPos.y -= 0.50f;
                    break;

                case 304:
                case 305:
                    vPos.x += 2.0f;
                    vPos.y -= 0.9f;
                    break;

                case 306:
                case 307:
                case 308:
                    vPos.x += 1.2f;
                    vPos.y -= 0.7f;
                    break;

                case 309:
                case 310:
                case 311:
                    vPos.x += 0.8f;
                    vPos.y -= 0.3f;
                    break;

                case 315:
                case 316:
                case 317:
                    vPos.x += 1.8f;
                    vPos.y += 0.2f;
                    break;

                case 321:
                case 322:
                case 323:
                    vPos.x -= 0.8f;
                    vPos.y += 0.2f;
                    break;

                case 339:
                case 340:
                case 341:
                    vPos.x += 1.0f;
                    vPos.y += 0.2f;
                    break;


                case 333:
                case 334:
                case 335:
                    vPos.x += 1.0f;
                    vPos.y += 0.5f;
                    break;

                default:
                    vPos.x += 1.8f;
                    vPos.y -= 0.3f;
                    break;
            }

            // The flash sits 1.5 beyond the muzzle plus a per-type adjustment. For ref 303: x =
            // +1.65 + 1.5 − 1.1 = +2.05, y = −0.5 + 0.3 = −0.2, and z is pulled 0.01 forward.
            Vector3 vFXPos = vPos;
            vFXPos.x += 1.5f;

            switch (m_pTemplate.m_wRefID)
            {
                case 303:
                case 304:
                case 305:
                    vFXPos.x -= 1.1f;
                    vFXPos.y += 0.3f;
                    break;

                case 306:
                case 307:
                case 308:
                    vFXPos.x += 0.3f;
                    vFXPos.y += 0.2f;
                    break;

                case 309:
                case 310:
                case 311:
                    vFXPos.x -= 0.5f;
                    break;

                case 315:
                case 316:
                case 317:
                    vFXPos.x -= 1.1f;
                    vFXPos.y -= 0.1f;
                    break;

                case 321:
                case 322:
                case 323:
                    vFXPos.x -= 0.5f;
                    break;

                case 339:
                case 340:
                case 341:
                    break;

                case 333:
                case 334:
                case 335:
                    vFXPos.y -= 0.2f;
                    break;

                default:
                    break;
            }
            vFXPos.z -= 0.01f;
            OnAddEffect(m_wAttackEffectID, vFXPos);

            GameObject pGameObject = (GameObject)Object.Instantiate(m_pWeaponObject, vPos, Quaternion.identity);
            if (pGameObject != null)
            {
                GlobalData.SetBillBoardRation(pGameObject);
                pGameObject.renderer.material.mainTexture = m_pTemplate.m_pWeaponTexture;

                MissileObject objMissile = pGameObject.AddComponent<MissileObject>();


                // Directional shots fly on a parabola toward the enemy. The others travel in a
                // straight line, and types with a second attack are retargeted at a flying enemy's
                // current position.
                if (bShotType == DefenceShotType.shot_type_direction)
                {
                    objMissile.SetUp(this, m_pEnemyObject, AnimationEffect.PARABOLA, 0.2f);
                }
                else
                {
                    objMissile.SetUp(this, Attack_Head_RemoveMode.both, AnimationEffect.LINEARINTERPOLATION, 0.2f);

                    // 飛んでいるなら。
                    if (m_pEnemyObject != null && m_pEnemyObject.IsCanFlyObject() == true && IsHaveSecondAttack() == true)
                    {
                        Vector3 vTargetPos = objMissile.m_pMove.m_vPosTarget;
                        vTargetPos.y += 3.0f; // 頭の位置。

                        if (m_pEnemyObject != null)
                        {
                            vTargetPos = m_pEnemyObject.m_pObjectTransform.position;
                        }

                        objMissile.SetTargetPosition(vTargetPos);
                    }
                }

                // The missile carries the hit effect ID to play on impact.
                objMissile.m_wEffectRefID = m_wHitEffectID;
            }
        }
    }


    /// <summary>
    /// 攻撃音を立てる
    /// </summary>
    void OnPlayAtkFX()
    {
        // Attack sounds per template ref. A few play on the main camera instead of the unit, and
        // refs not listed play no sound.
        switch (m_pTemplate.m_wRefID)
        {

            // プラズマガン
            case 303:
                GlobalData.OnFXSoundPlay(310, m_pGameObject, 0.2f);
                break;

            // ディスインフェクター。
            case 304:
                GlobalData.OnFXSoundPlay(311, m_pGameObject, 0.2f);
                break;

            // バイオシュレッダー
            case 305:
                GlobalData.OnFXSoundPlay(312, m_pGameObject, 0.2f);
                break;

            // 火炎放射
            case 306:
                GlobalData.OnFXSoundPlay(315, m_pGameObject, 0.6f);
                break;


            // フレイムエンジェルL
            case 307:
                GlobalData.OnFXSoundPlay(316, m_pGameObject, 0.6f);
                break;


            // フレイムエンジェルF
            case 308:
                GlobalData.OnFXSoundPlay(317, m_pGameObject, 0.6f);
                break;


            // 氷結銃
            case 309:
                GlobalData.OnFXSoundPlay(310, m_pGameObject, 0.6f);
                break;


            // フレアコンクリートシューター
            case 310:
                GlobalData.OnFXSoundPlay(326, m_pGameObject, 0.6f);
                break;


            // スカルGWシューター
            case 311:
                GlobalData.OnFXSoundPlay(327, m_pGameObject, 0.6f);
                break;

            // ポイズンガス発生器
            case 312:
            case 313:
            case 314:
                GlobalData.OnFXSoundPlay(350, Camera.mainCamera.transform.gameObject, 0.6f);
                break;
            // エレクトロン
            case 315:
                GlobalData.OnFXSoundPlay(330, m_pGameObject, 0.6f);
                break;
            // アトミックショット
            case 316:
                GlobalData.OnFXSoundPlay(331, m_pGameObject, 0.6f);
                break;
            // アトミックグレネードL
            case 317:
                GlobalData.OnFXSoundPlay(332, m_pGameObject, 0.6f);
                break;
            // フレイムアドベンチャラー
            case 318:
                GlobalData.OnFXSoundPlay(360, m_pGameObject, 1f);
                break;

            // フレアコンクリートシューターL
            case 321:
                GlobalData.OnFXSoundPlay(315, m_pGameObject, 0.6f);
                break;

            // スカルGWシューターL
            case 322:
                GlobalData.OnFXSoundPlay(326, m_pGameObject, 0.6f);
                break;

            // クロミュウムマインガン
            case 323:
                GlobalData.OnFXSoundPlay(327, m_pGameObject, 0.6f);
                break;
            // プテラキング炎攻撃
            case 324:
                GlobalData.OnFXSoundPlay(351, Camera.mainCamera.transform.gameObject, 0.6f);
                break;
            // ディノシュレッダー
            case 327:
                GlobalData.OnFXSoundPlay(361, m_pGameObject, 1f);
                break;
            // エレクトロンL
            case 333:
                GlobalData.OnFXSoundPlay(345, m_pGameObject, 0.6f);
                break;
            // アトミックショットL
            case 336:
                GlobalData.OnFXSoundPlay(320, m_pGameObject, 0.6f);
                break;
            // アトミックグレネードF
            case 337:
                GlobalData.OnFXSoundPlay(321, m_pGameObject, 0.6f);
                break;
            // フレイムエンジェルRX
            case 338:
                GlobalData.OnFXSoundPlay(322, m_pGameObject, 0.6f);
                break;

            // フレアコンクリートシューター改
            case 339:
                GlobalData.OnFXSoundPlay(305, m_pGameObject, 0.6f);
                break;

            // スカルGWシューター改
            case 340:
                GlobalData.OnFXSoundPlay(306, m_pGameObject, 0.6f);
                break;

            // クロミュウムマインガン改  
            case 341:
                GlobalData.OnFXSoundPlay(307, m_pGameObject, 0.6f);
                break;
            // パンプキンボム
            case 342:
                GlobalData.OnFXSoundPlay(359, m_pGameObject, 0.6f);
                break;
            // バーストキャノン
            case 345:
                GlobalData.OnFXSoundPlay(355, Camera.mainCamera.transform.gameObject, 1f);
                break;
        }
    }

   
    /// <summary>
    /// 攻撃状態前のディレイを設定
    /// </summary>
    public void SetPreAttack(bool flagPreAttack = true, float fPreAttackTime = 0.25f)
    {
        // Arms or clears the wind-up. OnAI then checks the shared AI timer against this length on
        // each frame.
        m_flagPreAttack = flagPreAttack;
        m_fPreAttackTime = fPreAttackTime;
    }

    /// <summary>
    /// ダメージ処理
    /// 
    /// 死ぬかどうかを計算したい時は、再計算しない。
    /// 警告が重なるから。
    /// </summary>
    public override bool OnDamage(float fDamage, BaseObject pAttacker = null)
    {
        // Units without base info or a map take no damage and report no death.
        if (m_BaseInfo == null || m_pMapObject == null)
        {
            return false;
        }

        // The int overload excludes 5, so the damage sound is 2, 3 or 4.
        int nSoundRefID = Random.Range(2, 5);
        GlobalData.OnFXSoundPlay((ushort)nSoundRefID, m_pGameObject, 0.6f);

        bool flagCalDie = m_BaseInfo.OnDamage(fDamage);
        if (flagCalDie == true)
        {
            OnDie();    
        }
        else
        {
            // Non-attacking units that survive react differently: ref 312 dies on the first hit it
            // survives, and the others update their damage texture.
            if (m_wAttackType == DefenceAttackType.no_attack)
            {
                // キャンディなら。
                if (m_pTemplate.m_wRefID == 312)
                {
                    OnDie();
                    flagCalDie = true;
                }
                else
                {
                    OnTextureStatusChange();
                }
            }
        }


        // ポイズンガス生成器（プテラキングの毒攻撃演出）。
        if(m_pTemplate.m_wRefID == 312 || m_pTemplate.m_wRefID == 313 || m_pTemplate.m_wRefID == 314)
        {


            Monster pAttackObject = (Monster)pAttacker;
            if(pAttackObject != null)
            {
                pAttackObject.OnEatPosion(10f ,0.1f);
                GlobalData.OnFXSoundPlay(350, pAttackObject.m_pGameObject, 0.8f);
            }
        }

        return flagCalDie;
    }


    /// <summary>
    /// バリケードのテクスチャステータス変更
    /// </summary>
    void OnTextureStatusChange()
    {
        // Steps the damage texture one stage per call once HP falls below two thirds, then below
        // one third. At 20% HP from normal, for example, one hit gives chapped1 and the next gives
        // chapped2.
        if (m_bTextureStatus < DefenceStatus.chapped2)
        {
            m_pTemplate.SetBarricade(m_pTemplate.m_bGrade);

            float fRatio = m_BaseInfo.m_fHpRatio;
            if (fRatio < 0.666666f)
            {
                if (m_bTextureStatus == DefenceStatus.normal)
                {
                    m_pGameObject.renderer.material.mainTexture = m_pTemplate.m_listStatusTextureName[0];
                    m_bTextureStatus = DefenceStatus.chapped1;
                }
                else if (fRatio < 0.333333f && m_bTextureStatus == DefenceStatus.chapped1)
                {
                    m_pGameObject.renderer.material.mainTexture = m_pTemplate.m_listStatusTextureName[1];
                    m_bTextureStatus = DefenceStatus.chapped2;
                }
            }
        }
    }

    /// <summary>
    /// アイドリング時の、エフェクトを追加。
    /// </summary>
    public void OnAddIdleEffect()
    {
        // Only units with an idle effect ID get an effect. At most one exists at a time, and none
        // can be added before the unit is on a map.
        if (m_wIdleEffectID > 0)
        {
            if (m_pIdleEffect != null)
            {
                return;
            }

            if (m_pMapObject == null)
            {
                return;    
            }

            m_pIdleEffect = m_pMapObject.OnAddEffect(m_wIdleEffectID, m_pGameObject);
        }
    }

    public void OnRemoveIdleEffect()
    {
        if (m_pIdleEffect != null)
        {
            m_pIdleEffect.OnStop();
            m_pIdleEffect = null;
        }
    }


    /// <summary>
    /// トラップモンスター類を判定
    /// </summary>
    public bool IsTrap()
    {
        // Trap refs: they attack only on their own stone, kick out instead of damaging, and go on
        // cooldown afterwards.
        switch (m_pTemplate.m_wRefID)
        {
            // パンプキンボム。
            case 342:
            case 343:
            case 344:
                return true;
        }

        return false;
    }



    /// <summary>
    /// HP0からスタートする類は、この判定をする。
    /// </summary>
    public bool IsHpZeroStart()
    {
        // These refs skip the IsDie guard in OnAttack.
        switch (m_pTemplate.m_wRefID)
        {
            // パンプキンボム
            case 342:
            case 343:
            case 344:

            // バースとキャノン
            case 345:
            case 346:
            case 347:

            // 擬態キングスカル
            case 348:
            case 349:
            case 350:

            // 開発用の連結オブジェクトも。
            case 324:
            case 325:
            case 326:
                return true;
        }

        return false;
    }


    /// <summary>
    /// Statue refs skip the minimap, shadow and range setup, and they can remove a matching
    /// obstacle monster when kicked out.
    /// </summary>
    public bool IsStatueType()
    {
        switch (m_pTemplate.m_wRefID)
        {
            // 擬態キングスカル
            case 348:
            case 349:
            case 350:
                return true;
        }

        return false;
    }

    /// <summary>
    /// 恐竜に食わせるタイプかを判定
    /// </summary>
    public bool IsEatDinoType()
    {
        // Eat types wind up 0.66 s, remove their target instead of damaging it, and go to STAND_2
        // rather than dying after an attack.
        switch (m_pTemplate.m_wRefID)
        {
            case 318:
            case 319:
            case 320:
            case 327:
                return true;
        }

        return false;
    }


    /// <summary>
    /// プテラキング攻撃を受けるかを返す。
    /// </summary>
    public bool IsPteraKingAttack()
    {
        // True until OnProtectPteraKingAttack has run once.
        return m_flagPteraAttacked;
    }


}
