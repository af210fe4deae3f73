/*
 * A map resource whose remaining amount shrinks through OnReduceAmount, with its texture swapped
 * as it runs low. Each frame, OnUpdate advances the inherited sprite and sound managers. For ID
 * 401 only, it also counts three seconds and then sets m_flagOnMove.
 */
using UnityEngine;

public class Resource : BaseObject 
{
    public ResourceTemplate m_pTemplate;
    uint m_dwAmount;

    public bool m_flagOnMove = false;
    public bool m_flagOnPang = false;

    public float m_fCurTime;

    /// <summary>
    /// Texture stage from 1 to 3; each step down happens at most once, and stage 3 stops further
    /// checks.
    /// </summary>
    private byte m_bTextureStatus = 1;

    public Resource(GameObject pGameObject)
    {
        this.m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;

        m_dwID = 0;
        m_bType = (byte)TEMPLATETYPE.TEMPLATE_RESOURCE;
        m_pTemplate = null;

        m_dwAmount = 0;

        SetRect(128.0f, 128.0f);
    }

    public Resource(GameObject pGameObject, ResourceTemplate pTemplate)
    {
        m_szName = pGameObject.name;
        this.m_pGameObject = pGameObject;
        m_pObjectTransform = pGameObject.transform;

        m_dwID = pTemplate.m_wRefID;
        m_bType = (byte)TEMPLATETYPE.TEMPLATE_RESOURCE;
        m_pTemplate = pTemplate;
        m_BaseInfo = new BaseInfo(m_pTemplate);

        m_pTemplate.OnLoadResourceAmount();
        m_dwAmount = m_pTemplate.m_dwResourceAmount;

        m_Rect = m_pTemplate.m_Rect;
        m_vCenterOffset = m_pTemplate.m_vCenterOffset;

        m_fCurTime = 0.0f;
        m_flagOnMove = false;
        m_flagOnPang = false;
    }

    public override void OnUpdate(float fDeltaTime)
    {
        m_pSpriteManager.OnPlay(fDeltaTime);
        m_pSoundMgr.OnUpdate(fDeltaTime);
        if (m_flagOnMove == false)
        {
            if (m_dwID == 401)
                m_fCurTime += fDeltaTime;
        }

       // The flag is set once the timer passes 3.0, and nothing in this class clears it, so the
       // timer runs only once per object.
       if (m_fCurTime > 3.0f && m_flagOnMove == false)
        {
            m_flagOnMove = true;
            m_fCurTime = 0.0f;
        }
    }

    /// <summary>
    /// A cut at least as large as the amount empties it without a texture update: 100 minus 30
    /// leaves 70, and 100 minus 100 leaves 0. Returns what is left.
    /// </summary>
    public uint OnReduceAmount(uint dwChangeAmount)
    {
        if (m_dwAmount > dwChangeAmount)
        {
            m_dwAmount -= dwChangeAmount;
            OnTextureStatusChange();
       }
        else
		    m_dwAmount = 0;

        return m_dwAmount;
    }

    public uint GetAmount()
    {
        return m_dwAmount;
    }

    /// <summary>
    /// A ratio below 0.6 moves stage 1 to 2 using the first status texture, and a ratio below 0.3
    /// moves stage 2 to 3 using the second. From stage 1 the inner branch is skipped, so a drop
    /// from 100 to 20 of 100 stops at stage 2 and reaches 3 only on the next cut.
    /// </summary>
    void OnTextureStatusChange()
    {
        if (m_bTextureStatus < 3)
        {
            float fAmount = (float)m_dwAmount;
            float fAmountMax = (float)m_pTemplate.m_dwResourceAmount;
            float fAmountRatio = fAmount / fAmountMax;

            bool flagChange = false;
            string szTextureName = m_pTemplate.m_listStatusTextureName[0];

            if (fAmountRatio < 0.6f)	
            {
                if (m_bTextureStatus == 1)
                {
                    flagChange = true;
                    m_bTextureStatus = 2;
                }
                else if (fAmountRatio < 0.3f)
                {
                    if (m_bTextureStatus == 2)
                    {
                        flagChange = true;
                        szTextureName = m_pTemplate.m_listStatusTextureName[1];
                        m_bTextureStatus = 3;
                    }
                }
            }

            if (flagChange == true)
            {
                // Loaded by path through Resources.Load; if no texture is found, the material
                // stays as it was.
                Texture pTexture = (Texture)Resources.Load(szTextureName, typeof(Texture));
                if (pTexture != null)
                {
                    m_pGameObject.renderer.material.mainTexture = pTexture;
                }
            }
        }
    }

    public bool IsMush()
    {
        ushort wID = m_pTemplate.m_wRefID;
        if (wID == 401)
        {
            return true;
        }
        return false;
    }

    public bool IsTouched(Vector2 vPos)
    {
        return IsHitted(vPos);
    }
}
