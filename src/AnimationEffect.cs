/*
 * Drives one timed effect on a Unity object: shaking, moving straight or along an arc, scattering,
 * growing, swaying, rotating, flashing a hit material, or only waiting. A constructor captures the
 * object's position and scale and applies setup for the type. Setters such as SetTargetPosition,
 * SetRotate, SetBounceMove or SetMoveLR fill in the values a type needs and must run before play.
 * The owner calls IsCanStart each frame until the start delay has passed, then OnPlay each frame,
 * which dispatches on the type byte. When an effect finishes it sets m_flagEnd and, depending on
 * the type, restores position, scale or material, flags a linked m_pRSEffect and sends the
 * callback message.
 */
using UnityEngine;

public class AnimationEffect
{
    /// <summary>
    /// Key under which the manager stores this effect; the first constructor takes it from the
    /// manager's counter, and the arc move checks it for its faster variant with id 121.
    /// </summary>
    public uint m_dwID;
    /// <summary>
    /// Handlers that check it end the effect once it compares equal to null, as a destroyed Unity
    /// object does.
    /// </summary>
    public GameObject m_pGameObject;
    /// <summary>
    /// Both the callback object and a non-empty m_szCallFunction are needed for SendMessage at the
    /// end. The constructors reset the object to null, so it must be assigned after construction.
    /// </summary>
    public GameObject m_pCallBackObject;
    /// <summary>
    /// A non-empty name also makes the manager keep a finished effect for one more update, clearing
    /// the name instead of removing it.
    /// </summary>
    public string m_szCallFunction = string.Empty;

    /// <summary>
    /// Selects both the setup in the constructors and the handler in OnPlay. Value 2 is shared by
    /// EFFECT_TYPE_BIG_VIBRATION and EFFECT_TYPE_TARGET_MOVE.
    /// </summary>
    public byte m_bType;

    /// <summary>
    /// Delay counted by IsCanStart before play; OnBigEffect reuses it as a second delay after play
    /// starts.
    /// </summary>
    public float m_fStartTime;

    /// 생명시간, 이 시간이 지나면 효과가 중지된다. loop qtdq True일때는 fCurTime과 같은의미이다. 
    public float m_fLifeTime = 0.5f;
    /// <summary>
    /// Accumulates delta time. IsCanStart resets it to 0 when the delay ends, so each handler
    /// measures life from the start of play, and OnHittedEffect treats 0 as its first play frame.
    /// </summary>
    public float m_fCurTime;

    // 이동 속도.
    public float m_fSpeed = 1f;

    // 회전 각도.
    public float m_fAngle = 1f;

    ///타격시 Animation, 물체를 흔들거나 칼라가 붉게 변하는등 ....
    /// 정지위치.
    public Vector3 m_vPosSrc;
    /// <summary>
    /// Set by SetTargetPosition with z forced to the object's current z; move and arc effects stop
    /// when they pass it and snap onto it.
    /// </summary>
    public Vector3 m_vPosTarget;
    /// 이동 방향
    public Vector3 m_vDir;
    public bool m_flagRotate;
    /// 물체 흔드는 방향 회수.
    public int m_nMaxCount = 2;
    /// 물체 흔드는 방향 가속도를 영용할것인가...
    public bool m_flagAcc = true;
    /// <summary>
    /// Once true, OnPlay does nothing and the manager collects the effect as finished.
    /// </summary>
    public bool m_flagEnd;
    /// <summary>
    /// Toggled on every shake or sway step; the direction is negated only when it turns true, so
    /// each direction is held for two steps.
    /// </summary>
    public bool m_flagReverce;
    /// 크기효과를 줄것인가.
    public bool m_flagScale;
    /// 실제 흔들리는 가속도.
    public Vector3 m_vAcc;
    /// <summary>
    /// Counts calls since the last shake step; a step runs when it reaches m_nMaxCount and then it
    /// resets, so a maximum of 0 or 1 steps on every call.
    /// </summary>
    private int m_nCount;
    /// 크기.
    public Vector3 m_vScaleSrc;

    /// 물체의 재질들, 효과를 주기 위해서는 재질을 바꾼다.
    public Material m_pMaterial;
    /// 물체의 실제 재질, 이 재질을 재질은 다시 지정한다.
    public Material m_pSrcMaterial;

    /// <summary>
    /// When set, it is told of each material swap made by the hit effect.
    /// </summary>
    public DNSprite m_pSprite;


    /// <summary>
    /// When set, the shake and sway handlers restart their time at the end of life instead of
    /// finishing, so they never end by themselves.
    /// </summary>
    public bool    m_flagLoop;
    /// 변화 방향
    private Vector3 m_vDistance;
    /// 변화 가속도.
    private Vector3 m_vSpeed;
    /// 위로 올라갔다가 아래로 내리가는 속도..
    public Vector3 m_vUpSpeed;
    //가속도
    public float m_fAcc;
    /// <summary>
    /// Gets its m_flagEnd set when this effect ends, in the handlers that flag it, so the two
    /// finish together.
    /// </summary>
    public RSEffect m_pRSEffect;
    /// <summary>
    /// Cached transform of m_pGameObject; every handler moves, scales or rotates through it.
    /// </summary>
    public Transform m_pObjectTransform;
    /// <summary>
    /// Length of one rotation cycle in seconds, set only by SetRotate. While it stays 0 the float
    /// remainder in OnRotateEffect is NaN and no rotation happens.
    /// </summary>
    private float m_fRepeatTime;
    /// <summary>
    /// Seconds spent turning one way at the start of each cycle; the same span follows turning
    /// back.
    /// </summary>
    private float m_fAngleMoveTime;
    /// <summary>
    /// Offset from the stored position used by the sways; its sign flips as they alternate sides.
    /// </summary>
    public float m_fDistance;

    // Move types as Defence names them: straight to the target, or in an arc.
    public const byte LINEARINTERPOLATION = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE;
    public const byte PARABOLA = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ARC_MOVE;
    // A button's push: waits out the click sound, then calls back, as the title's clicks do.
    public enum EFFECT_TYPE { EFT_PUSH = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TIME }

    // 효과초기화.
    public AnimationEffect(uint dwID, GameObject pGameObject, byte bType,
        float fStartTime, bool flagScale = false)
    {
        // With a null object nothing is set, so m_bType stays 0, which matches no case in OnPlay.
        if (pGameObject == null) return;


        m_dwID = dwID;
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;
        m_bType = bType;
        // Position and scale are captured before any scaling below, so handlers can restore the
        // originals at the end.
        m_vPosSrc = m_pObjectTransform.position;

        m_flagEnd = false;
        m_flagReverce = false;

        m_vScaleSrc = m_pObjectTransform.localScale;
        m_fStartTime = fStartTime;
        m_flagScale = flagScale;
        // Scaling applied here is already visible during the start delay; the handlers that end
        // with m_flagScale set put m_vScaleSrc back.
        switch (m_bType)
        {
            // 흔들림.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_VIBRATION: // 1
                if (m_flagScale)
                    m_pObjectTransform.localScale *= 1f;
                break;
            // Value 2 is also EFFECT_TYPE_TARGET_MOVE, so a target move created with flagScale
            // travels at 1.1 times its size until OnTargetMoveEffect restores it.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BIG_VIBRATION: // 2
                if (m_flagScale)
                    m_pObjectTransform.localScale *= 1.1f;
                break;
            // OnBigEffect overrides this scale once play starts, showing the original scale first
            // and then 1.2 times.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BIG:
                if (m_flagScale)
                    m_pObjectTransform.localScale *= 1.2f;
                break;
            // 회전.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ROTATE:	// 4
                // Default life for a rotation; SetRotate replaces it.
                m_fLifeTime = 0.2f;
                break;
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_HITTED: // 5
                // The renderer's own material is kept for OnEndHitEffect. Template 1 supplies the
                // flash material, which is copied, so destroying it later does not destroy the
                // template's material; without a template both fields hold the same material.
                m_pSrcMaterial = m_pGameObject.renderer.material;
                EffectMaterialTemplate pMaterialData = GlobalData.g_TemplateMgr.m_EffectMaterialTemplateMgr.GetEffectMaterialTemplate(1);
                if (pMaterialData != null)
                    m_pMaterial = new Material(pMaterialData.OnLoad());
                else
                    m_pMaterial = m_pSrcMaterial;

                // A zero delay lets IsCanStart pass on the first update with a positive delta; the
                // flash is applied now and again on the first play frame.
                m_fStartTime = 0f;
                m_fLifeTime = 0.15f;
                OnStartHitEffect();
                break;

            // Starts rising with a lift weight of 3; SetTargetPosition rescales m_fAcc by the
            // horizontal distance.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ARC_MOVE: // 6
                {
                    m_vUpSpeed = new Vector3(0f, 1f, 0f);
                    m_fAcc = 3f;
                }
                break;
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TIME: // 8
                {
                    // Only this constructor shortens the wait to 0.1 s; the other one leaves the
                    // 0.5 s default.
                    m_fLifeTime = 0.1f;
                }
                break;
        }
        m_pCallBackObject = null;
    }

    /// 효과 초기화.
    public AnimationEffect(GameObject pGameObject, byte bType,
        bool flagScale = false)
    {
        // Unlike the first constructor this one takes no id or delay, so m_dwID and m_fStartTime
        // stay 0, and it has no case for EFFECT_TYPE_TIME.
        m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;
        m_bType = bType;
        m_vPosSrc = m_pObjectTransform.position;

        m_flagEnd = false;
        m_flagReverce = false;

        m_vScaleSrc = m_pObjectTransform.localScale;
        m_flagScale = flagScale;
        switch (m_bType)
        {
            // 흔들림.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_VIBRATION: // 1
                if (m_flagScale)
                    m_pObjectTransform.localScale *= 1f;
                break;
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BIG_VIBRATION: // 2
                if (m_flagScale)
                    m_pObjectTransform.localScale *= 1.1f;
                break;
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BIG: // 3
                if (m_flagScale)
                    m_pObjectTransform.localScale *= 1.2f;
                break;
            // 회전.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ROTATE: // 4
                m_fLifeTime = 0.2f;
                break;
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_HITTED: // 5
                m_pSrcMaterial = m_pGameObject.renderer.material;
                EffectMaterialTemplate pMaterialData = GlobalData.g_TemplateMgr.m_EffectMaterialTemplateMgr.GetEffectMaterialTemplate(1);
                if (pMaterialData != null)
                    m_pMaterial = new Material(pMaterialData.OnLoad());
                else
                    m_pMaterial = m_pSrcMaterial;

                // The flash is not applied here; OnHittedEffect applies it on its first play
                // frame, when m_fCurTime is still 0.
                m_fLifeTime = 0.15f;
                break;

            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ARC_MOVE: // 6
                {
                    m_vUpSpeed = new Vector3(0f, 1f, 0f);
                    m_fAcc = 3f;
                }
                break;
        }
        m_pCallBackObject = null;
    }


    // 목표위치.
    public void SetTargetPosition(Vector3 vPosTarget)
    {
        if (m_pGameObject == null) return;

        Vector3 vPosSrc = m_pObjectTransform.position;
        m_vPosTarget = vPosTarget;
        // Keeping the current depth makes the direction and the end tests work in x and y only.
        m_vPosTarget.z = vPosSrc.z;
        m_vDir = (m_vPosTarget - vPosSrc);
        if (m_bType == AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ARC_MOVE)
        {
            // The arc's initial lift scales with horizontal distance either way. A dx of 17.5 or
            // -17.5 gives 3.
            m_fAcc = 3f * Mathf.Abs(m_vDir.x) / 17.5f;
            // The arc keeps a unit direction; OnArcEffect sets its own speed per second.
            m_vDir = m_vDir.normalized;
        }
        else
        {
            // Other moves step m_fSpeed units per call, not per second; m_vAcc is a tenth of that
            // step and is used by the shake. A target 4 units to the right at speed 1 gives a step
            // of (1, 0, 0) and m_vAcc of (0.1, 0, 0).
            m_vDir = m_vDir.normalized * m_fSpeed;
            m_vAcc = m_vDir * 0.1f;
        }
        // Resetting time and the end flag lets the effect be reused with a new target.
        m_fCurTime = 0f;
        m_flagEnd = false;
    }

    /// <summary>
    /// Adds the frame's delta and reports true once the total strictly exceeds m_fStartTime,
    /// resetting the time to 0 for play. With a delay of 0.25 s and 0.1 s frames it returns true on
    /// the third call, at 0.3.
    /// </summary>
    public bool IsCanStart(float fDeltaTime)
    {
        m_fCurTime += fDeltaTime;
        if (m_fStartTime < m_fCurTime)
        {
            m_fCurTime = 0f;
            return true;
        }
        return false;
    }

    // 물체를 진동시키는 변화.
    public void OnPlay(float fDeltaTime)
    {
        if (m_flagEnd) return;			//동작이 끝나면 종료한다.

        // Value 2 reaches the target-move case, so an effect created as EFFECT_TYPE_BIG_VIBRATION
        // moves toward its target rather than shaking.
        switch (m_bType)
        {
            // 흔들림.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_VIBRATION: // 1
                OnVibrationEffect(fDeltaTime);
                break;
            // 목표로 이동.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE: // 2
                OnTargetMoveEffect(fDeltaTime);
                break;
            // 크게 변했다가 제크기로 돌아가기.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BIG:  // 3
                OnBigEffect(fDeltaTime);
                break;
            // 회전 효과.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ROTATE: // 4
                OnRotateEffect(fDeltaTime);
                break;
            // 타격시 효과.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_HITTED: // 5
                OnHittedEffect(fDeltaTime);
                break;
            // 위로 올라갔다가 떨어지는 곡선 운동.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ARC_MOVE: // 6
                OnArcEffect(fDeltaTime);
                break;
            // 힘을받아서 흩어져라 ㅡㅡㅋㅋ
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_BLITZ_MOVE: // 7
                OnBounceMoveTarget(fDeltaTime);
                break;
            // 시간 ㅡㅡㅋㅋ....
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TIME: // 8
                OnTime(fDeltaTime);
                break;
            // 좌우 흔들기.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_LEFT_RIGHT: // 9
                OnMoveLeftRight(fDeltaTime);
                break;
            // 상하 흔들기.
            case AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_UP_DOWN: // 10
                OnMoveUpDown(fDeltaTime);
                break;
         }
    }

    // 즉시 흔들림이 소멸한다.
    public void OnStopVibrateionEffect()
    {
        // A delta of 100 pushes the time past any life under 100 s, so position, scale and
        // callback are handled at once; with m_flagLoop set it only restarts the time.
        OnVibrationEffect(100f);
    }

    // 흔들림.
    private void OnVibrationEffect(float fDeltaTime)
    {
        if (m_pGameObject == null) return;

        m_fCurTime += fDeltaTime;
        // 생명이 끝나가면,.. 흔들기.
        if (m_fLifeTime < m_fCurTime)
        {
            //lifetime loop
            if (m_flagLoop)
            {
                m_fCurTime = 0.0f;
                return;
            }
            // 원래 위치로 되돌린다.			       
            m_flagEnd = true;
            m_pObjectTransform.position = m_vPosSrc;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;

            if (m_flagScale)
                m_pObjectTransform.localScale = m_vScaleSrc;
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
        }
        // 흔들기위한 준비... 체크.
        else
        {
            m_nCount++;
            // With the default maximum of 2 the object moves on every second call.
            if (m_nCount < m_nMaxCount) return;

            Vector3 vPosition = m_pObjectTransform.position;
            // The acceleration is added once per step and then multiplied by twice the delta, for
            // example by 0.032 at 0.016 s, so it fades after the first step.
            if (m_flagAcc)
            {
                vPosition += m_vDir + m_vAcc;
                m_vAcc *= fDeltaTime * 2;
            }
            else vPosition += m_vDir * m_fSpeed;
            m_pObjectTransform.position = vPosition;

            // 방향을 반전시킨다.
            m_flagReverce = !m_flagReverce;
            // Negating only when the flag turns true gives steps +d, −d, −d, +d, +d, so positions
            // run 0, d, 0, −d, 0, d and stay centred on the start.
            if (m_flagReverce)
            {
                m_vDir = -m_vDir;
                m_vAcc = -m_vAcc;
            }
            m_nCount = 0;
        }
    }


    // 특정좌표로 움직인다.
    private void OnTargetMoveEffect(float fDeltaTime)
    {
        // A missing object ends the effect without moving anything or sending the callback.
        if (m_pGameObject == null)
        {
            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
            return;
        }

        m_fCurTime += fDeltaTime;
        // The dot product of the remaining offset with the step is 0 or negative once the object
        // reaches or passes the target. From x 0 to 3 with step 1 it moves on three calls and ends
        // on the fourth, where the offset is 0; a zero step ends it at once.
        Vector3 vDistance = m_vPosTarget - m_pObjectTransform.position;
        vDistance.z = 0f;
        // 만약 목표를 벗어나면 멈추고 조정작업을한다..
        if (vDistance.x * m_vDir.x + vDistance.y * m_vDir.y <= 0f)
        {
            // The time is pushed past life as an end marker; the snap below puts the object
            // exactly on the target even after an overshoot.
            m_fCurTime = (m_fLifeTime + 1f);
            m_flagEnd = true;
        }
        if (m_flagEnd)	// 목표에 도달했다.
        {
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;

            m_pObjectTransform.position = m_vPosTarget;
            if (m_flagScale)
                m_pObjectTransform.localScale = m_vScaleSrc;
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
            return;
        }

        Vector3 vPos = m_pObjectTransform.position;
        // One full step is taken per call whatever fDeltaTime is, so the speed follows the frame
        // rate.
        vPos += m_vDir;
        m_pObjectTransform.position = vPos;
    }

    // 물체 크기 변하기.
    private void OnBigEffect(float fDeltaTime)
    {
        // With a delay of 0.1 and a life of 0.5 the object keeps its size for 0.1 s after play
        // starts and is 1.2 times larger until 0.5 s. If the delay is not below the life, the
        // middle branch never runs and the effect ends without enlarging.
        m_fCurTime += fDeltaTime;

        // The time restarted at 0 after the delay, so the object keeps its own scale for
        // m_fStartTime once more and is enlarged only until m_fLifeTime.
        if (m_fStartTime > m_fCurTime)
        {
            m_pObjectTransform.localScale = m_vScaleSrc;
        }
        else if (m_fLifeTime > m_fCurTime)
        {
            m_pObjectTransform.localScale = m_vScaleSrc * 1.2f;
        }
        else if (m_fLifeTime <= m_fCurTime)
        {
            m_pObjectTransform.localScale = m_vScaleSrc;
            m_flagEnd = true;

            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
        }

        if (m_flagEnd)	// 사이즈 변경 끝.
        {
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
            return;
        }
    }

    /// <summary>
    /// Sets the life, the speed in degrees per second and the cycle. The defaults give 1 s of life
    /// inside an 8 s cycle whose first 2 s turn one way, so only that first turn ever runs.
    /// </summary>
    public void SetRotate(float fLifeTime = 1f, float fAngle = 10f, float fRepeat = 8, float fMoveTime = 2)
    {
        m_fLifeTime = fLifeTime;
        m_fAngle = fAngle;
        m_fRepeatTime = fRepeat;
        m_fAngleMoveTime = fMoveTime;
    }

    // 물체 회전.
    private void OnRotateEffect(float fDeltaTime)
    {
        m_fCurTime += fDeltaTime;

        // 이미 종결되었으면 pulse.
        if (m_flagEnd)
            return;

        // Within each cycle the first m_fAngleMoveTime seconds turn by −m_fAngle per second about
        // the object's own up axis, the next equal span turns back, and the rest holds still. With
        // move 2 and repeat 8, time 3 turns back and time 5 holds.
        if ((m_fCurTime % m_fRepeatTime) <= m_fAngleMoveTime)
        {
            m_flagRotate = true;
            m_pObjectTransform.Rotate(Vector3.up, -m_fAngle * fDeltaTime);
        }
        else if ((m_fCurTime % m_fRepeatTime) <= m_fAngleMoveTime * 2)
        {
            m_flagRotate = true;
            m_pObjectTransform.Rotate(Vector3.up, m_fAngle * fDeltaTime);
        }

        if (m_fLifeTime <= m_fCurTime)
        {
            // Only the scale is reset at the end; any leftover rotation stays, and no callback is
            // sent.
            m_pObjectTransform.localScale = m_vScaleSrc;

            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
        }
    }

    // 호효과.
    private void OnArcEffect(float fDeltaTime)
    {
        Vector3 pos = new Vector3();
        // Each call moves along a blend of the unit direction with weight 2 and the vertical lift
        // with weight m_fAcc, at 10 units per second, or 30 for id 121. With dx 17.5 the lift
        // starts at 3, so the first step heads along (2, 3) normalised, about 56° upward.
        if (m_dwID == 121)
            pos = (m_vDir * 2 + m_vUpSpeed * m_fAcc).normalized * fDeltaTime * 30;
        else
            pos = (m_vDir * 2 + m_vUpSpeed * m_fAcc).normalized * fDeltaTime * 10;

        pos += m_pObjectTransform.position;
        if (m_vUpSpeed.y > 0)
        {
            // While rising, the lift decays by 2 × (1 + lift) per second. Once it drops below 0 it
            // is clamped and the vertical flips to down, so the path levels out and then falls.
            m_fAcc -= fDeltaTime * (1f + m_fAcc) * 2;
            if (m_fAcc < 0f)
            {
                m_fAcc = 0f;
                m_vUpSpeed = new Vector3(0f, -1f, 0f);
            }
        }
        else
        {
            // While falling, the lift grows by (1 + lift) per second, so the descent steepens.
            m_fAcc += fDeltaTime * (1f + m_fAcc) * 1;
        }
        m_pObjectTransform.position = pos;
        Vector3 vDistance = m_vPosTarget - m_pObjectTransform.position;
        // Ends when the object has passed the target along the start direction, or when, falling,
        // it is below the target's height; it then snaps onto the target.
        if (vDistance.x * m_vDir.x + vDistance.y * m_vDir.y < 0
            || (m_vUpSpeed.y < 0 && m_vPosTarget.y > pos.y))
        {
            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;

            pos = m_vPosTarget;
            if (m_flagScale)
                m_pObjectTransform.localScale = m_vScaleSrc;
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
            m_pObjectTransform.position = pos;
        }

        // Spins about the local forward axis on every call, including the ending one, using
        // Time.deltaTime rather than the passed delta.
        if (m_dwID == 121)
            m_pObjectTransform.RotateAroundLocal(Vector3.forward, (Time.deltaTime * 15));
        else
            m_pObjectTransform.RotateAroundLocal(Vector3.forward, (Time.deltaTime * 10));
    }

    /// <summary>
    /// Reads m_vPosTarget and the construction position, so the target must be set first.
    /// </summary>
    public void SetBounceMove()
    {
        // Random.Range with ints excludes its maximum, so nX is −4 to 5 and nY is −2 or −1, a
        // random spread added to the source-to-target offset.
        int nX = Random.Range(1, 11) - 5;
        int nY = Random.Range(1, 3) - 3;

        m_vDistance.x = m_vPosTarget.x - m_vPosSrc.x + nX;
        m_vDistance.y = m_vPosTarget.y - m_vPosSrc.y + nY;

        // Each call then moves 2% of that offset, while m_fAcc takes 0.1 from the vertical speed
        // per call. An offset of (10, −1) gives a speed of (0.2, −0.02), so the first call moves
        // by (0.2, −0.12).
        m_vSpeed = m_vDistance * 0.02f;
        m_fAcc = -0.1f;
    }

    // 파편같이 폭발물이 튀는 움직임	
    private void OnBounceMoveTarget(float fDeltaTime)
    {
        if (m_pGameObject == null)
        {
            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
            return;
        }

        // Motion is per call, and the effect ends only by life, leaving the object where it flew,
        // with no snap and no m_pRSEffect flag.
        m_fCurTime += fDeltaTime;

        m_vSpeed.y += m_fAcc;

        Vector3 vPos = m_pObjectTransform.position;
        vPos += m_vSpeed;
        m_pObjectTransform.position = vPos;

        if (m_fLifeTime < m_fCurTime)
            m_flagEnd = true;

        // 최종 목표 도착!
        if (m_flagEnd)
        {
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
            return;
        }
    }

    // 시간 stop.
    private void OnTime(float fDeltaTime)
    {
        if (m_pGameObject == null)
        {
            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
            return;
        }

        // The object is never touched; the effect only waits out m_fLifeTime after the start delay
        // and then sends the callback.
        m_fCurTime += fDeltaTime;
        if (m_fLifeTime < m_fCurTime)
            m_flagEnd = true;

        // 최종 목표 도착!
        if (m_flagEnd)
        {
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
            return;
        }
    }

    /// <summary>
    /// A maximum of 0, the default, makes the sway step on every call; SetMoveUD sets the same
    /// fields for the vertical sway.
    /// </summary>
    public void SetMoveLR(float fLifeTime = 0.3f, float fDistance = 0.1f, int nMaxCount = 0)
    {
        m_fLifeTime = fLifeTime;
        m_fDistance = fDistance;
        m_nMaxCount = nMaxCount;
    }

    public void SetMoveUD(float fLifeTime = 0.3f, float fDistance = 0.1f, int nMaxCount = 0)
    {
        m_fLifeTime = fLifeTime;
        m_fDistance = fDistance;
        m_nMaxCount = nMaxCount;
    }


    // 물체를 좌우로 흔들기.
    private void OnMoveLeftRight(float fDeltaTime)
    {
        if (m_pGameObject == null) return;

        m_fCurTime += fDeltaTime;
        // 생명이 끝나가면,.. 흔들기.
        if (m_fLifeTime < m_fCurTime)
        {
            //lifetime loop
            if (m_flagLoop)
            {
                m_fCurTime = 0.0f;
                return;
            }
            // 원래 위치로 되돌린다.
            m_flagEnd = true;
            m_pObjectTransform.position = m_vPosSrc;

            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;

            if (m_flagScale)
                m_pObjectTransform.localScale = m_vScaleSrc;
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
        }
        // 흔들기위한 준비... 체크.
        else
        {
            m_nCount++;
            if (m_nCount < m_nMaxCount) return;

            // Positions are set from the stored source, not accumulated, so the object never
            // drifts. With distance 0.1 the x offsets run −0.1, −0.1, +0.1, +0.1 as the sign flips
            // every second step.
            Vector3 vPosition = m_vPosSrc;

            // 방향을 반전시킨다.
            m_flagReverce = !m_flagReverce;
            if (m_flagReverce)
                m_fDistance = -m_fDistance;
            vPosition.x += m_fDistance;
            m_pObjectTransform.position = vPosition;
            m_nCount = 0;
        }
    }
    /// <summary>
    /// Same stepping as OnMoveLeftRight but on y; a missing object ends the effect here.
    /// </summary>
    private void OnMoveUpDown(float fDeltaTime)
    {
        if (m_pGameObject == null)
        {
            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
            return;
        }

        m_fCurTime += fDeltaTime;
        if (m_fLifeTime < m_fCurTime)
        {
            //lifetime loop
            if (m_flagLoop)
            {
                m_fCurTime = 0.0f;
                return;
            }
            // 원래 위치로 되돌린다.
            m_flagEnd = true;
            m_pObjectTransform.position = m_vPosSrc;

            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
            if (m_flagScale)
                m_pObjectTransform.localScale = m_vScaleSrc;
            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
        }
        // 흔들기위한 준비... 체크.
        else
        {
            m_nCount++;
            if (m_nCount < m_nMaxCount) return;

            Vector3 vPosition = m_vPosSrc;

            // 방향을 반전시킨다.
            m_flagReverce = !m_flagReverce;
            if (m_flagReverce)
                m_fDistance = -m_fDistance;
            vPosition.y += m_fDistance;
            m_pObjectTransform.position = vPosition;
            m_nCount = 0;
        }
    }

    // 물체 타격시 효과.
    private void OnStartHitEffect()
    {
        if (m_pSrcMaterial == null || m_pMaterial == null) return;

        // Copying the source texture keeps the object's own image under the flash material.
        m_pMaterial.mainTexture = m_pSrcMaterial.mainTexture;

        m_pGameObject.renderer.material = m_pMaterial;
        if (m_pSprite != null)
            m_pSprite.OnChangeMaterial(m_pMaterial);
    }

    private void OnEndHitEffect()
    {
        if (m_pMaterial == null) return;

        // Copies the texture back, restores the original on the renderer and sprite, and destroys
        // the copy made in the constructor unless both fields are the same fallback material.
        m_pSrcMaterial.mainTexture = m_pMaterial.mainTexture;

        m_pGameObject.renderer.material = m_pSrcMaterial;
        if (m_pSprite != null) m_pSprite.OnChangeMaterial(m_pSrcMaterial);
        if (m_pMaterial != m_pSrcMaterial) Object.Destroy(m_pMaterial);

    }

    private void OnHittedEffect(float fDelTaTime)
    {
        if (m_pGameObject == null)
        {
            m_flagEnd = true;
            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;
            return;
        }

        // Time 0 marks the first play call, because IsCanStart reset it, so the flash is applied
        // here.
        if (m_fCurTime == 0f)
            OnStartHitEffect();

        m_fCurTime += fDelTaTime;
        // The 0.15 s life grows by 0.05 s for each extra hit the manager folds in, so two more
        // hits give 0.25 s.
        if (m_fLifeTime < m_fCurTime)
        {
            m_nCount = 0;
            m_flagEnd = true;
            OnEndHitEffect();

            if (m_pRSEffect != null)
                m_pRSEffect.m_flagEnd = true;

            if (m_szCallFunction != string.Empty && m_pCallBackObject != null)
                m_pCallBackObject.SendMessage(m_szCallFunction);
            return;
        }
    }
}
