/*
 * Keeps the AnimationEffect objects of one owner in two maps keyed by a rising id: those waiting
 * out their start delay and those playing. AddAnimationEffect puts a new effect in the waiting
 * map. OnUpdate, called once per frame, ticks the waiting effects, plays the running ones, removes
 * finished ones and then moves effects whose delay ended into the playing map. After SetNotify,
 * the first update that leaves both maps empty sends one message to the callback object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class AnimationEffectMgr
{
    /// Effect types, numbered as the comments of AnimationEffect give them.
    public static class EFFECT_TYPE
    {
        public const byte EFFECT_TYPE_VIBRATION = 1;
        public const byte EFFECT_TYPE_BIG_VIBRATION = 2;
        /// <summary>
        /// Shares value 2 with EFFECT_TYPE_BIG_VIBRATION; OnPlay treats 2 as a target move, while
        /// the constructors apply the 1.1 scale for it.
        /// </summary>
        public const byte EFFECT_TYPE_TARGET_MOVE = 2;
        public const byte EFFECT_TYPE_BIG = 3;
        public const byte EFFECT_TYPE_ROTATE = 4;
        public const byte EFFECT_TYPE_HITTED = 5;
        public const byte EFFECT_TYPE_ARC_MOVE = 6;
        public const byte EFFECT_TYPE_BLITZ_MOVE = 7;
        public const byte EFFECT_TYPE_TIME = 8;
        public const byte EFFECT_TYPE_LEFT_RIGHT = 9;
        public const byte EFFECT_TYPE_UP_DOWN = 10;
    }

    /// <summary>
    /// Last id handed out; ids start at 1 and are not reused, so GetAnimationEffectNum counts
    /// effects created, not effects alive.
    /// </summary>
    private uint m_dwID;
    /// 현재 실행되고 있지 않은것들.
    private Dictionary<uint, AnimationEffect> m_mapReadyData;
    /// 실행 중인것들.
    private Dictionary<uint, AnimationEffect> m_mapPlayData;
  
    /// <summary>
    /// Scratch lists filled during the dictionary loops in OnUpdate, so the maps change only after
    /// enumeration, since a Dictionary throws if modified while being enumerated.
    /// </summary>
    private ArrayList m_PlayList = new ArrayList();
    private ArrayList m_EndList = new ArrayList();

    /// 통지 필요여부
    public bool  m_flagNotify;
    public GameObject m_pCallBackObject;
    public string  m_szCallFunction = string.Empty;

    public AnimationEffectMgr()
    {
        m_dwID = 0;
        m_mapReadyData = new Dictionary<uint, AnimationEffect>();
        m_mapPlayData = new Dictionary<uint, AnimationEffect>();
    }

    /// 콜백 지정하기
    public void SetNotify(GameObject pCallBackObject, string szCallFunction)
    {
        m_flagNotify = true;
        m_pCallBackObject = pCallBackObject;
        m_szCallFunction = szCallFunction;
    }

    // 효과얻기
    public AnimationEffect GetAnimationEffect(uint dwID, bool flagPlay)
    {
        AnimationEffect pAnimationEffect = null;
        // flagPlay picks the playing map, otherwise the waiting one; a missing id returns null.
        if (flagPlay)
        {
            if (!m_mapPlayData.ContainsKey(dwID)) return null;
            pAnimationEffect = m_mapPlayData[dwID];
        }
        else
        {
            if (!m_mapReadyData.ContainsKey(dwID)) return null;
            pAnimationEffect = m_mapReadyData[dwID];
        }
        return pAnimationEffect;
    }

    /// 실행중인 효과얻기  
    public AnimationEffect GetAnimationEffect(GameObject pGameObject)
    {
        // Waiting effects are searched before playing ones and the first match wins.
        foreach (KeyValuePair<uint, AnimationEffect> pParam in m_mapReadyData)
        {
            AnimationEffect pAnimationEffect = pParam.Value;
            if (pAnimationEffect.m_pGameObject == pGameObject)
                return pAnimationEffect;
        }

        foreach (KeyValuePair<uint, AnimationEffect> pParam in m_mapPlayData)
        {
            AnimationEffect pAnimationEffect = pParam.Value;
            if (pAnimationEffect.m_pGameObject == pGameObject)
                return pAnimationEffect;
        }
        return null;
    }

    /// 추가
    public AnimationEffect AddAnimationEffect(GameObject pGameObject, byte bType, float fStartTime,
        bool flagScale = true)
    {
        AnimationEffect pAnimationEffect = null;
        // find data
        if (bType == AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_HITTED)
        {
            // Any effect already on the object, of any type, has its life extended by 0.05 s and
            // is returned instead of a new one. For a running hit this lengthens the flash rather
            // than letting a second effect take the flash material as the object's own.
            pAnimationEffect = GetAnimationEffect(pGameObject);
            if (pAnimationEffect != null)
            {
                pAnimationEffect.m_fLifeTime += 0.05f;
                return pAnimationEffect;
            }
        }

        // The pre-increment makes the first id 1.
        pAnimationEffect = new AnimationEffect(++m_dwID, pGameObject, bType, fStartTime, flagScale);
        if (pAnimationEffect != null)
            m_mapReadyData.Add(m_dwID, pAnimationEffect);
        return pAnimationEffect;
    }
    /// 효과 얻기
    public uint GetAnimationEffectNum()
    {
        return m_dwID;
    }

    /// 효과 지우기.
    public void RemoveAnimationEffect(uint dwID)
    {
        // Removing an id that is absent does nothing, so the id may sit in either map.
        m_mapPlayData.Remove(dwID);
        m_mapReadyData.Remove(dwID);
    }

    // 준비되었으면 작용하게 한다.
    public void OnReadyForPlay(AnimationEffect pAnimationEffect)
    {
        uint dwID = pAnimationEffect.m_dwID;
        // Adds only once, then drops the effect from the waiting map in every case.
        if (!m_mapPlayData.ContainsKey(dwID))
            m_mapPlayData.Add(dwID, pAnimationEffect);
        m_mapReadyData.Remove(dwID);
    }

    /// 효과 업데이트...
    public void OnUpdate(float fDeltaTime)
    {
        m_PlayList.Clear();
        m_EndList.Clear();

        // 이미 준비된 목록이다.
        foreach (KeyValuePair<uint, AnimationEffect> pParam in m_mapReadyData)
        {
            AnimationEffect pAnimationEffect = pParam.Value;
            // IsCanStart also advances the delay timer, so each waiting effect is ticked once per
            // update.
            if (pAnimationEffect.IsCanStart(fDeltaTime))
            {
                m_PlayList.Add(pAnimationEffect);
            }
        }

        // 이미 실행되고 있는것들.
        foreach (KeyValuePair<uint, AnimationEffect> pParam in m_mapPlayData)
        {
            // Effects that finished on an earlier update return at once from OnPlay and are
            // collected again.
            AnimationEffect pAnimationEffect = pParam.Value;
            // 이펙트 업데이트를 한다... 
            pAnimationEffect.OnPlay(fDeltaTime);
            // 만약 종료되었으면 끝내기를 해준다.
            if (pAnimationEffect.m_flagEnd)
                m_EndList.Add(pAnimationEffect);
        }
        // 이펙트작용
        int nCount = m_EndList.Count;
        for (int i = 0; i < nCount; i++)
        {
            AnimationEffect pAnimationEffect = (AnimationEffect)m_EndList[i];
            // A finished effect with a callback name is kept one more update with the name
            // cleared, so the next update collects and removes it; an effect without a name goes
            // at once.
            if (pAnimationEffect.m_szCallFunction == string.Empty)
                RemoveAnimationEffect(pAnimationEffect.m_dwID);
            else pAnimationEffect.m_szCallFunction = string.Empty;

        }
        // 준비되었으면 준비목록에서 작용목록으로 옮긴다.
        for (int i = 0; i < m_PlayList.Count; i++)
        {
            // Moved after the play loop, so a newly started effect first plays on the next update.
            AnimationEffect pAnimationEffect = (AnimationEffect)m_PlayList[i];
            OnReadyForPlay(pAnimationEffect);
        }

        // 이펙트가 끝장났다고 통지한다.
        if (m_flagNotify && m_mapPlayData.Count == 0 && m_mapReadyData.Count == 0)
        {
            // The flag is cleared even when no callback is set, so each SetNotify yields at most
            // one message.
            m_flagNotify = false;
            if (m_pCallBackObject != null && m_szCallFunction != string.Empty)
            {
                m_pCallBackObject.SendMessage(m_szCallFunction);
                m_pCallBackObject = null;
                m_szCallFunction = string.Empty;
            }
        }
    }
}
