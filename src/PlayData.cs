/*
 * Tracks the play state of one stage and the set of all stages. A Stage is built from a
 * StageTemplate, and OnPlayStart resets it and spawns the mobs for second 0. Once OnSpawnStart
 * sets the start flag, OnUpdate pulls each new whole second's MobCount entries into
 * m_listCreateMob. Hearts, resources, stars and score live on the same object, and CalStar flags
 * an improved record that OnSaveLocalData then writes. StageMgr keys stages by reference ID,
 * tracks the highest ID and loads or saves records through the global prefs store.
 */
using System.Collections;
using System.Collections.Generic;

//stage info
public class Stage
{
    public ushort m_wRefID;
    public StageTemplate m_pStageTemplate;
    public PlayGameMain m_pPlayGameMain;

    public float m_fPlayTime;
    public float m_fCurTime;
    public ushort m_wCurSecond;
    public bool m_flagStart = false; // 게임 스타트 유무
    public bool m_flagMobCreate = true; //몹 생성 유무 control

    public ArrayList m_listCreateMob;

    public ushort m_wHeart; //심장 체력
    public bool m_flagAlert;

    public ushort m_wRecordStar; //기록된 별 개수
    public ushort m_wStar;
    public ushort m_TotalMobCount;

    public uint m_dwBonus = 100; //생존 공룡 보너스 단가
    public bool m_flagMiniGame;
    public bool m_flagFirst = true;

    /// <summary>
    /// CalStar sets this when the record changes, and OnSaveLocalData writes only while it is set,
    /// then clears it.
    /// </summary>
    bool m_flagSaveData = false;
    public uint m_dwGainResource;

    public Stage(ushort wRefID, StageTemplate pStageTemplate, ushort wRecordStar = 0)
    {
        m_wRefID = wRefID;
        m_pStageTemplate = pStageTemplate;
        m_fPlayTime = pStageTemplate.m_wPlayTime;
        m_fCurTime = 0.0f;
        m_wCurSecond = 0;
        m_flagStart = false;
        m_listCreateMob = new ArrayList();
        m_flagMobCreate = true;
        m_wHeart = m_pStageTemplate.m_wHeart;
        m_TotalMobCount = 0;

        m_wStar = 0;
        m_wRecordStar = wRecordStar;
        // Checks the six mini-game slots 0 to 5; this is the only place in Stage that sets the
        // flag, and nothing here clears it.
        for(byte i=0; i<6; i++)
        {
			if (wRefID == GameConfig.GetMiniGameStage(i))
            {
                m_flagMiniGame = true;
            }
        }
    }

    public void ResetStage()
    {
        m_fCurTime = 0.0f;
        m_wCurSecond = 0;
        m_listCreateMob = new ArrayList();
        m_flagMobCreate = true;
        m_wHeart = m_pStageTemplate.m_wHeart;
        m_TotalMobCount = 0;
        m_wStar = 0;
    }

    public void OnPlayStart()
    {
        m_fCurTime = 0.0f;
        m_wCurSecond = 0;
        m_listCreateMob.Clear();
        m_flagMobCreate = true;
        m_wHeart = m_pStageTemplate.m_wHeart;

		// Stages 1 to 3 start with half the configured resources, using integer division, so 301
		// gives 150.
		if (m_wRefID == 1 || m_wRefID == 2 || m_wRefID == 3)
        {
            m_dwGainResource = GameConfig.GetGainResource() / 2;
        }
        else
            m_dwGainResource = GameConfig.GetGainResource();
            
        // m_wCurSecond is 0 here, so this spawns the template's entries for second 0; OnUpdate
        // only reacts when the whole second changes, from 1 onward.
        OnCreateMob(); // 시작시 즉시 생성
    }

    public void OnSpawnStart()
    {
        m_flagStart = true;
    }

    public void OnClearMobList()
    {
        m_listCreateMob.Clear();
    }

    public void OnPlayEnd()
    {
        m_listCreateMob.Clear();
    }

    public uint OnAddResource(uint dwResource)
    {
        m_dwGainResource += dwResource;
        return m_dwGainResource;
    }

    /// <summary>
    /// Deducts only when the whole cost is covered, so the uint balance never goes below zero; a
    /// balance of 120 against a cost of 150 returns false and keeps 120.
    /// </summary>
    public bool OnUseResource(ObjectTemplate pObject)
    {
        if (m_dwGainResource >= pObject.m_wNeedResource)
        {
            m_dwGainResource -= pObject.m_wNeedResource;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as OnUseResource but without deducting; CanCreate below runs the same test.
    /// </summary>
    public bool IsEnoughResource(ObjectTemplate pObject)
    {
        if (m_dwGainResource >= pObject.m_wNeedResource)
        {
            return true;
        }
        return false;
    }

    public bool CanCreate(ObjectTemplate pObject)
    {
        if (m_dwGainResource >= pObject.m_wNeedResource)
            return true;
        return false;
    }

    /// <summary>
    /// Does nothing until OnSpawnStart. The clock is truncated to whole seconds, and a spawn lookup
    /// runs each time that integer changes: with 0.4 s frames, 0.4 and 0.8 stay at second 0 and 1.2
    /// triggers second 1.
    /// </summary>
    public void OnUpdate(float fDeltaTime)
    {
        if (m_flagStart == false)
            return;

        //초를 확인하여 몹을 생성
        m_fCurTime += fDeltaTime;
        ushort wTime = (ushort)m_fCurTime;

        if (m_wCurSecond != wTime)
        {
            m_wCurSecond = wTime;

            // Once m_flagMobCreate is false this returns before the play-time check; only
            // OnPlayStart or ResetStage sets it true again.
            if (m_flagMobCreate == false)
                return;

            OnCreateMob();
        }

        // Checked after spawning, so the second in which play time runs out still spawns: with a
        // play time of 60, a clock of 60.1 first spawns second 60 and then stops creation.
        if (m_fCurTime > m_fPlayTime)
        {
            m_flagMobCreate = false;
        }
    }

    /// <summary>
    /// Writes the best star count under "stage" plus the ID, for example "stage12", and only after
    /// CalStar has flagged a change.
    /// </summary>
    public void OnSaveLocalData()
    {
        if (m_flagSaveData == false)
            return;

        string szKey = "stage" + m_wRefID.ToString();
        GlobalData.g_FileIO.SavePrefsforInt(szKey, m_wRecordStar);

        m_flagSaveData = false;
        if (m_flagFirst == true)
        {
            m_flagFirst = false;
        }
    }

    public void OnLoadLocalData()
    {
        string szKey = "stage" + m_wRefID.ToString();
        m_wRecordStar = (ushort)GlobalData.g_FileIO.LoadPrefsforint(szKey);
        m_flagFirst = false;
    }
    /// <summary>
    /// Calls CalStar, which may update the record and mark it for saving. Normal stages score 10
    /// per counted mob plus the bonus for each star above one: 20 mobs, 3 stars and a bonus of 100
    /// give 200 + 200 = 400. Mini-game slots 0, 3 and 5 score the remaining resources, and slots 1,
    /// 2 and 4 score 200 per heart.
    /// </summary>
    public int CalScore()
    {
        int nScore;

        int nStar = CalStar();
        nScore = m_TotalMobCount * 10 + (nStar - 1) * (int)m_dwBonus;

        if (m_wRefID == GameConfig.GetMiniGameStage(0) ||
            m_wRefID == GameConfig.GetMiniGameStage(3) ||
            m_wRefID == GameConfig.GetMiniGameStage(5))
        {
            nScore = (int)m_dwGainResource;
        }
        else if (m_wRefID == GameConfig.GetMiniGameStage(1) ||
                 m_wRefID == GameConfig.GetMiniGameStage(2) ||
                 m_wRefID == GameConfig.GetMiniGameStage(4))
        {
            nScore = m_wHeart * 200;
        }
        return nScore;
    }
    public int CalStar()
    {
        // Each lost heart costs one of three stars, with a floor of one: with 5 template hearts, 4
        // left gives 2, and 1 left gives 3 - 4 = -1, which is raised to 1.
        int nStar = 3 - (m_pStageTemplate.m_wHeart - m_wHeart);

        if (nStar < 1)
        {
            nStar = 1;
        }

        m_wStar = (ushort)nStar;

        // While m_flagFirst is set, the result always becomes the record; after that, only a
        // higher count replaces it.
        if (m_flagFirst == true || m_wRecordStar < m_wStar)
        {
            m_wRecordStar = m_wStar;
            m_flagSaveData = true;
        }

        return nStar;
    }

    /// <summary>
    /// Walks the template's entries for the current second. An entry with reference ID 0 and count
    /// 1 shows GETREADY, and with count 2 shows GO; any other entry queues count copies of its mob
    /// template. Any entry with a nonzero item ID also calls OnNewDino.
    /// </summary>
    public void OnCreateMob()
    {
        ArrayList listMobCount = m_pStageTemplate.GetListMobCount(m_wCurSecond);
        if (listMobCount == null)
            return;

        for (int i = 0; i < listMobCount.Count; i++)
        {
            MobCount pMobCount = (MobCount)listMobCount[i];
            if (pMobCount.m_wRefID == 0 && pMobCount.m_wCount == 1)
            {
                OnAlertDisplay((byte)ALERTTEMPLATE.GETREADY);
            }
            else if (pMobCount.m_wRefID == 0 && pMobCount.m_wCount == 2)
            {
                OnAlertDisplay((byte)ALERTTEMPLATE.GO);
            }
            else
            {
                // The notice starts only on the first entry of a second, when that entry is a real
                // spawn and no mob has been counted since construction or ResetStage.
                if (i == 0 && pMobCount.m_wRefID != 0 && pMobCount.m_wCount != 0 && m_TotalMobCount == 0)
                    InitNotice(m_wCurSecond);

                for (int j = 0; j < pMobCount.m_wCount; j++)
                {
                    MobTemplate pMobTemplate = GlobalData.g_TemplateMgr.m_MobTemplateMgr.GetMobTemplate(pMobCount.m_wRefID);
                    if (pMobTemplate != null)
                    {
						// Mob template 121 is queued but not added to the total that CalScore
						// uses.
						if (pMobTemplate.m_wRefID != 121)
                        {
                            AddMobCount();
                        }
                        m_listCreateMob.Add(pMobTemplate);
                    }
                }
            }
            if (pMobCount.m_wItemID != 0)
            {
                OnNewDino(pMobCount.m_wItemID);
            }
        }
    }

    public void AddMobCount()
    {
        m_TotalMobCount++;
    }

    public void InitNotice(ushort wStartTime)
    {
        m_pPlayGameMain.m_pPlayGameUI.InitNotice(wStartTime);
    }

    /// <summary>
    /// STIR is not passed on to PlayGameMain, but every type, STIR included, raises m_flagAlert.
    /// </summary>
    public void OnAlertDisplay(byte bType = (byte)ALERTTEMPLATE.GETREADY)
    {
        if (bType != (byte)ALERTTEMPLATE.STIR)
        {
            m_pPlayGameMain.OnAlertDisplay(bType);
        }
        m_flagAlert = true;
    }

    public void OnNewDino(ushort wRefID)
    {
        if (wRefID == 0)
            return;

        m_pPlayGameMain.OnNewDino(wRefID);
    }

    /// <summary>
    /// Type 0 removes one heart, and type 1 removes one on stage 59 and all of them elsewhere;
    /// other types change nothing. The zero guard keeps the ushort from wrapping to 65535, and the
    /// method returns false once no hearts are left.
    /// </summary>
    public bool LoseHeart(byte bType = 0)
    {
        if (m_wHeart > 0)
        {
            switch (bType)
            {
            case 1: //store_dino
                if (m_wRefID == 59)
                {
                    m_wHeart--;
                }
                else
                {
                    m_wHeart = 0;
                }
                break;
            case 0: //normal
                m_wHeart--;
                break;
            }
        }

        if (m_wHeart == 0)
        {
            return false;
        }

        return true;
    }
}

//stage manager
public class StageMgr
{
    /// <summary>
    /// Highest stage ID ever added or loaded; it is saved under "topStage" and is the upper bound
    /// when loading.
    /// </summary>
    public ushort m_wTopStage;
    private Dictionary<ushort, Stage> m_mapData;

    public StageMgr()
    {
        m_mapData = new Dictionary<ushort, Stage>();
        m_wTopStage = 0;
    }

    public ushort OnReturnMapID(ushort wStageID)
    {
        StageTemplate pTemplate = GlobalData.g_TemplateMgr.m_StageTemplateMgr.GetStageTemplate(wStageID);
        if (pTemplate == null)
        {
            return 0;
        }

        return pTemplate.m_wMapID;
    }

    /// <summary>
    /// Loads stored records for stages 1 up to the saved top stage, skipping IDs with no template
    /// and, through OnLoadData, IDs already in memory; a saved top of 0 loads nothing.
    /// </summary>
    public void OnLoadLocalData()
    {
        string szKey = "topStage";
        m_wTopStage = (ushort)GlobalData.g_FileIO.LoadPrefsforint(szKey);

        if (m_wTopStage == 0)
            return;

        for (ushort wRefID = 1; wRefID <= m_wTopStage; wRefID++)
        {
            StageTemplate pTemplate = GlobalData.g_TemplateMgr.m_StageTemplateMgr.GetStageTemplate(wRefID);
            if (pTemplate != null)
            {
                OnLoadData(wRefID, pTemplate);
            }
        }
    }


    public void OnLoadData(ushort wRefID, StageTemplate pStageTemplate)
    {
        Stage pStageTemp = GetStage(wRefID);
        if (pStageTemp != null)
            return;

        pStageTemp = new Stage(wRefID, pStageTemplate);
        pStageTemp.OnLoadLocalData();
        AddStage(pStageTemp);

    }

    public Stage GetStage(ushort wRefID)
    {
        if(m_mapData.ContainsKey(wRefID) == false)
        {
            return null;
        }

        return m_mapData[wRefID];
    }

    /// <summary>
    /// Replaces any stage with the same ID and raises m_wTopStage if this ID is higher; RemoveStage
    /// never lowers it.
    /// </summary>
    public void AddStage(Stage pStage)
    {
        if (m_mapData.ContainsKey(pStage.m_wRefID))
            m_mapData.Remove(pStage.m_wRefID);
        m_mapData.Add(pStage.m_wRefID, pStage);

        if (m_wTopStage < pStage.m_wRefID)
        {
            m_wTopStage = pStage.m_wRefID;
        }
    }

    public Stage RemoveStage(ushort wRefID)
    {
        Stage pStage = GetStage(wRefID);
        if (pStage != null)
        {
            m_mapData.Remove(wRefID);
        }
        return pStage;
    }

    public void RemoveAll()
    {
        m_mapData.Clear();
    }

    public int GetCount()
    {
        return m_mapData.Count;
    }

    public ArrayList GetList()
    {
        int nCount = GetCount();
        ArrayList list = new ArrayList();
        list.Capacity = nCount;

        foreach (KeyValuePair<ushort, Stage> item in m_mapData)
        {
            list.Add(item.Value);
        }

        return list;
    }

    public void LocalDataLoad()
    {
    }

    /// <summary>
    /// Nothing is written while the top stage is 0; after the top stage is saved, each stage writes
    /// its record only if CalStar flagged a change.
    /// </summary>
    public void LocalDataSave()
    {
        if (m_wTopStage == 0)
            return;

        string szKey = "topStage";
        GlobalData.g_FileIO.SavePrefsforInt(szKey, m_wTopStage);

        foreach (KeyValuePair<ushort, Stage> item in m_mapData)
        {
            item.Value.OnSaveLocalData();
        }
    }

    public void LocalDataSave(ushort wStage)
    {
        Stage pStage = GetStage(wStage);
        if (pStage != null)
        {
            pStage.OnSaveLocalData();
        }
    }

    /// <summary>
    /// Deletes the per-stage keys only for stages in memory; the "topStage" key and the Stage
    /// objects stay.
    /// </summary>
    public void LocalDataRemoveAll()
    {
        foreach (KeyValuePair<ushort, Stage> item in m_mapData)
        {
            LocalDataRemove(item.Key);
        }
    }

    public void LocalDataRemove(ushort wStage)
    {
        string szKey = "stage" + wStage.ToString();
        GlobalData.g_FileIO.Delete(szKey);
    }
}
