/*
 * Holds one item: an ID, the template it was made from, an amount and a grade, with most getters
 * reading straight from the template. Its record lives under "item" plus the ID. OnSaveLocalData
 * writes it as "refID|amount|grade|", and OnLoadLocalData reads it back, rebinding the template
 * and restoring the amount.
 */
using UnityEngine;

public class Item
{
    public uint m_dwID;
    public ushort m_wRefID;
    public ItemTemplate m_pItemTemplate;
    public ushort m_wAmount;
    public byte m_bGrade;

    public string name;

    /// <summary>
    /// Used when restoring from storage; the template stays null until OnLoadLocalData finds it.
    /// </summary>
    public Item(uint dwID)
    {
        m_dwID = dwID;
        m_wAmount = 1;
        m_bGrade = 1;
        m_pItemTemplate = null;
    }

    /// <summary>
    /// The ID is 0 here and the caller assigns the real one. With a null template the method
    /// returns early, leaving the amount and grade at 0.
    /// </summary>
    public Item(ItemTemplate pItemTemplate)
    {
        m_dwID = 0;
        if (pItemTemplate == null)
            return;

        m_pItemTemplate = pItemTemplate;
        m_wRefID = pItemTemplate.m_wRefID;
        m_wAmount = 1;
        m_bGrade = pItemTemplate.m_bGrade;
    }

    public void SetItemTemplate(ItemTemplate pItemTemplate)
    {
        if (pItemTemplate == null)
            return;

        m_pItemTemplate = pItemTemplate;
        m_wRefID = pItemTemplate.m_wRefID;
        m_bGrade = pItemTemplate.m_bGrade;
    }

    public void OnLoadLocalData()
    {
        string szLocal = "item" + m_dwID.ToString();
        string strInfo;
        strInfo = GlobalData.g_FileIO.LoadPrefsforString(szLocal);
        
        if (strInfo != null &&
            strInfo.Length > 0 )
        {
            char[] cSplit = { '|' };
            // A saved "12|3|1|" splits into "12", "3", "1" and an empty last part. Only the first
            // two are read; the grade comes from the template through SetItemTemplate, not from
            // the saved text.
            string[] szSplit = strInfo.Split(cSplit);
            int index = 0;
            if (szSplit.Length > 0)
            {
                ushort wRefID = System.Convert.ToUInt16(szSplit[index++]);
                ItemTemplate pTemplate = GlobalData.g_TemplateMgr.m_ItemTemplateMgr.GetItemTemplate(wRefID);
                if (pTemplate == null)
                {
                    Debug.Log("wRefID:" + wRefID + " NULL");
                }
                // With no template the item keeps a null template, and Inventory.OnLoadLocalData
                // then leaves it out.
                if (pTemplate != null)
                {
                    pTemplate.OnIconLoad(GlobalData.g_TemplateMgr.m_ItemTemplateMgr.m_pTextureManager);
                    SetItemTemplate(pTemplate);
                    m_wAmount = System.Convert.ToUInt16(szSplit[index++]);
                }
            }
        }
    }

    public void OnDeleteLocalData()
    {
        string szLocal = "item" + m_dwID.ToString();
        GlobalData.g_FileIO.Delete( szLocal );
    }
    public void OnSaveLocalData()
    {
        char cSplit = '|';
        string szLocal = "item" + m_dwID.ToString();
        string strInfo = "";
        strInfo += m_wRefID.ToString();
        strInfo += cSplit;
        strInfo += m_wAmount.ToString();
        strInfo += cSplit;
        strInfo += m_bGrade.ToString();
        strInfo += cSplit;

        GlobalData.g_FileIO.SavePrefsforString( szLocal , strInfo );

    }

    public ushort GetRefID()
    {
        return m_pItemTemplate.m_wRefID;
    }

    public ushort GetRefObjectID()
    {
        return m_pItemTemplate.m_wRefObjectID;
    }


    /// <summary>
    /// With no template this returns 1, while GetRefID, GetKind, GetName and the other template
    /// getters assume a template is set.
    /// </summary>
    public byte GetItemType()
    {
        if (m_pItemTemplate == null)
            return 1;
        return m_pItemTemplate.m_bType;
    }
    public byte GetKind()
    {
        return m_pItemTemplate.m_bKind;
    }

    public string GetName()
    {
        return m_pItemTemplate.m_szName;
    }

    /// <summary>
    /// Returns true only when the last unit is used (1 becomes 0). From 3 the amount goes to 2 and
    /// the method returns false. IsDeleteItem then reports the zero amount.
    /// </summary>
    public bool OnUseItem()
    {
        if (m_wAmount == 1)
        {
            m_wAmount = 0;
            return true;
        }
        m_wAmount--;
        return false;
    }

    public bool IsDeleteItem()
    {
        if (m_wAmount == 0)
        {
            return true;
        }
        return false;
    }
    public bool IsWorkerObject()
    {
        if (
            m_pItemTemplate.m_wRefObjectID == (ushort)EnumCharactor.Worker1ID ||
            m_pItemTemplate.m_wRefObjectID == (ushort)EnumCharactor.Worker2ID ||
            m_pItemTemplate.m_wRefObjectID == (ushort)EnumCharactor.Worker3ID
            )
        {
            return true;
        }
        return false;
    }

    public ushort GetNeedResourceAmount()
    {
        if (m_pItemTemplate == null)
            return 0;
        return m_pItemTemplate.m_wNeedResource;
    }


    /// <summary>
    /// Upgradable only when the template has a cost above zero and the grade is still below
    /// ObjectBaseInfo.GRADE_LV3.
    /// </summary>
    public bool CanUpgradeItem()
    {
        if (m_pItemTemplate.m_dwCost > 0 && m_bGrade < ObjectBaseInfo.GRADE_LV3)
        {
            return true;
        }
        return false;
    }

    public bool IsBuyItem()
    {
        return (m_pItemTemplate.IsBuyItem());
    }
}
