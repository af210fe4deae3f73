/*
 * Places and sizes a shadow or magic-circle sprite under a game object. The constructor keeps a
 * prefab, and Setup clones it, places the clone from the owner's world position and ID, applies
 * size and texture through ChangeShadow, and parents it to the owner. SelectSize maps the owner ID
 * or shadow type to a size class, a world rect and a SHADOWSIZE value. SetPos supplies a per-ID
 * offset and its own SHADOWSIZE, which SelectSize replaces during Setup. ChangeShadow can be
 * called again to switch between the object shadow and the two magic textures, and Destroy removes
 * only the clone.
 */
using UnityEngine;

public class ShadowObject
{
    /// <summary>
    /// The clone that Setup creates; every other method writes to it, so Setup must run first.
    /// </summary>
    public GameObject m_pGameObject;
    /// <summary>
    /// Prefab that Setup clones; Destroy leaves it alone.
    /// </summary>
    public GameObject m_pShadowObject;

    /// <summary>
    /// Written by SetPos and then overwritten by SelectSize; ChangeShadow uses it to index
    /// GlobalData.g_TexShadow.
    /// </summary>
    public byte m_bSize; // SHADOWSIZE;
    public byte m_bType; // SHADOWTYPE

    public Rect m_Rect;
    public Vector3 m_vPos;

    /// <summary>
    /// Owner ID that picks both the size class in SelectSize and the offset in SetPos.
    /// </summary>
    public uint m_dwID;

    // The magic circles of the protect items, as Defence passes them (1 and 2).
    public const byte SHADOW_TYPE_ICE = (byte)SHADOWTYPE.SHADOW_ATTACK;
    /// <summary>
    /// Passing these to ChangeShadow selects the 128x64 rect and the first or second g_TexMagic
    /// texture.
    /// </summary>
    public const byte SHADOW_TYPE_PTERAKING = (byte)SHADOWTYPE.SHADOW_HOPE;

    //Shadow & Magic texture setting
    public ShadowObject(GameObject pShadowObject)
    {
        m_pShadowObject = pShadowObject;
    }

    //Size setting
    void SelectSize(byte bType = (byte)SHADOWTYPE.SHADOW_OBJECT)
    {
        // Picks a size class from the shadow type and, for object shadows, from m_dwID, then maps
        // the class to a world rect and a SHADOWSIZE. Attack and hope types take class 8 (128x64),
        // and any other non-object type keeps the initial 0, which gives 32x8.
        byte bRect = 0;

        if(bType == (byte)SHADOWTYPE.SHADOW_ATTACK || bType == (byte)SHADOWTYPE.SHADOW_HOPE)
        {
			bRect = 8;
        }
        else if(bType == (byte)SHADOWTYPE.SHADOW_OBJECT)
        {
            // IDs are grouped by footprint: ID 100 gives class 1 and a 64x8 rect, and ID 303 gives
            // class 2 and 64x16. IDs not listed, such as 348 to 353, which SetPos does place,
            // reach the default and get the 0x0 rect.
            switch(m_dwID)
            {
            case 1:
            case 2:
            case 3:
                bRect = 0;
                break;
            case 100:
            case 101:
            case 109:
            case 110:
            case 112:
            case 113:
                bRect = 1;
                break;
            case 102:
            case 121:
            case 303:
            case 304:
            case 305:
            case 306:
            case 307:
            case 308:
            case 309:
            case 310:
            case 311:
            case 312:
            case 313:
            case 314:
            case 318:
            case 319:
            case 320:
            case 321:
            case 322:
            case 323:
            case 324:
            case 325:
            case 326:
            case 330:
            case 331:
            case 332:
            case 336:
            case 337:
            case 338:
            case 339:
            case 340:
            case 341:
                bRect = 2;
                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 111:
            case 114:
            case 118:
            case 119:
            case 300:
            case 315:
            case 316:
            case 317:
            case 333:
            case 334:
            case 335:
            case 345:
                bRect = 3;
                break;
            case 106:
            case 107:
            case 301:
            case 302:
            case 327:
            case 342:
                bRect = 4;
                break;
            case 103:
            case 104:
            case 108:
                bRect = 5;
                break;
            // 105 and 120 keep bRect at 0 and so get the 32x8 rect, the same as IDs 1 to 3.
            case 105:
            case 120:
                break;
            case 115:
            case 116:
                bRect = 7;
                break;
			default:
                bRect = 9;
                break;
            }
        }

        // Each class sets m_Rect through SizeControl.GetWorldRect, using the size named by its
        // SHADOWSIZE value; class 5, for example, is 128x16.
        switch (bRect)
        {
        case 0:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 32.0f, 8.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 1:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 64.0f, 8.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 2:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 64.0f, 16.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x16;
            break;
        case 3:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 64.0f, 32.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x32;
            break;
        case 4:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 128.0f, 8.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x8;
            break;
        case 5:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 128.0f, 16.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x16;
            break;
        case 6:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 256.0f, 16.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_256x16;
            break;
        case 7:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 128.0f, 32.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x32;
            break;
        case 8:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 128.0f, 64.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x64;
            break;
        case 9:
        // Class 9 and any unknown class shrink the shadow to a zero-size rect.
        default:
            m_Rect = SizeControl.GetWorldRect(0.0f, 0.0f, 0.0f, 0.0f);
            m_bSize = (byte)SHADOWSIZE.SHADOW_0x0;
            break;
        }
    }

    //UseType change
    public void ChangeShadow(byte bType)
    {
        // Stores the type, recomputes the size, rescales the shadow to m_Rect and then swaps its
        // texture. Both branches pass the type itself to SelectSize, since the object branch
        // passes SHADOW_OBJECT, which is m_bType there.
        m_bType = bType;
        if(m_bType == (byte)SHADOWTYPE.SHADOW_OBJECT)
        {
            SelectSize((byte)SHADOWTYPE.SHADOW_OBJECT);
        }
        else
        {
            SelectSize(m_bType);
        }
        // Scale is applied before the texture switch, so even the early return below keeps the new
        // size.
        m_pGameObject.transform.localScale = SizeControl.GetWorldScale(m_Rect.width, m_Rect.height);

        switch (m_bType)
        {
        case (byte)SHADOWTYPE.SHADOW_OBJECT:
            // g_TexShadow is indexed by m_bSize, so a size value above 7 keeps the current
            // texture.
            if (m_bSize > 7)
                return;
            GlobalData.ChangeTexture(m_pGameObject, GlobalData.g_TexShadow[m_bSize], 0);
            break;
        // Attack and hope shadows ignore m_bSize and take the first or second magic texture.
        case (byte)SHADOWTYPE.SHADOW_ATTACK:
            GlobalData.ChangeTexture(m_pGameObject, GlobalData.g_TexMagic[0], 0);
            break;
        case (byte)SHADOWTYPE.SHADOW_HOPE:
            GlobalData.ChangeTexture(m_pGameObject, GlobalData.g_TexMagic[1], 0);
            break;
        }
    }

    //SetPosition change
    public void SetPosition(GameObject pGameObject)
    {
        // Takes the owner's world position plus the per-ID offset from SetPos, then shifts it 0.01
        // in z and down 3 in y: ID 4 at (2, 5, 1) becomes (1.05, 6.1, 1) and then (1.05, 3.1,
        // 1.01).
        m_vPos = pGameObject.transform.position;
        // SetPos also writes m_bSize as a side effect.
        m_vPos = SetPos(m_dwID, m_vPos);

        m_vPos.z += 0.01f;
        m_vPos.y -= 3.0f;
        m_pGameObject.transform.position = m_vPos;
    }

    //Shadow setup
    public void Setup(GameObject pGameObject, uint dwID)
    {
        // Order matters. The clone must exist before SetPosition and ChangeShadow write to it, and
        // ChangeShadow runs after SetPosition so that SelectSize's size replaces the one SetPos
        // wrote. m_bType is used as it stands, so set it before calling or call ChangeShadow
        // afterwards.
        m_dwID = dwID;
        // Object.Instantiate returns Object, so the clone is cast to GameObject.
        m_pGameObject = (GameObject)Object.Instantiate(m_pShadowObject);

        SetPosition(pGameObject);
        ChangeShadow(m_bType);
        m_pGameObject.transform.localScale = SizeControl.GetWorldScale(m_Rect.width, m_Rect.height);

        m_pGameObject.name = "Shadow";
        // Parenting comes last; assigning Transform.parent keeps the world position just computed
        // and makes the shadow follow its owner.
        m_pGameObject.transform.parent = pGameObject.transform;
    }

    //Shadow destroy
    public void Destroy()
    {
        // Destroys only the clone; the prefab in m_pShadowObject stays for another Setup.
        Object.Destroy(m_pGameObject);
    }

    /// <summary>
    /// Returns vPos shifted by a fixed offset for dwID and records a matching SHADOWSIZE in
    /// m_bSize; ID 1 at (0, 0, 0) gives (0, 1.6, 0).
    /// </summary>
    public Vector3 SetPos(uint dwID, Vector3 vPos)
    {
        switch (dwID)
        {
        // Most IDs raise the shadow by 1 to 2 units before SetPosition lowers it by 3, so ID 303,
        // for example, ends up 1.5 below the owner.
        case 1:
		case 2:
		case 3:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 1.6f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 4:
		case 5:
		case 6:
            vPos.x = vPos.x - 0.95f;
            vPos.y = vPos.y + 1.1f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 7:
		case 8:
		case 9:
            vPos.x = vPos.x - 0.3f;
            vPos.y = vPos.y + 0.72f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 10:
		case 11:
		case 12:
            vPos.x = vPos.x - 0.4f;
            vPos.y = vPos.y + 0.7f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 300:
            vPos.x = vPos.x - 0.1f;
            vPos.y = vPos.y + 2.05f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 301:
            vPos.x = vPos.x + 0.3f;
            vPos.y = vPos.y + 1.6f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 302:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 1.25f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 303:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 1.5f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 304:
            vPos.x = vPos.x + 0.1f;
            vPos.y = vPos.y + 1.0f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 305:
            vPos.x = vPos.x + 0.3f;
            vPos.y = vPos.y + 0.95f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 306:
            vPos.x = vPos.x - 0.2f;
            vPos.y = vPos.y + 1.3f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 307:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 1.4f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 308:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 1.15f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 309:
            vPos.x = vPos.x + 0.1f;
            vPos.y = vPos.y + 1.4f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 310:
            vPos.x = vPos.x - 0.05f;
            vPos.y = vPos.y + 1.33f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 311:
            vPos.x = vPos.x - 0.1f;
            vPos.y = vPos.y + 1.28f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 312:
        case 313:
        case 314:
            vPos.x = vPos.x + 0.0f;
            vPos.y = vPos.y + 2.05f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 315:
        case 316:
        case 317:
            vPos.x = vPos.x - 0.05f;
            vPos.y = vPos.y + 1.7f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 318:
        case 319:
        case 320:
            // 318 to 320 take the largest leftward shift among these cases, 1.85.
            vPos.x = vPos.x - 1.85f;
            vPos.y = vPos.y + 0.7f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 321:
            vPos.x = vPos.x + 0.15f;
            vPos.y = vPos.y + 1.43f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 322:
            vPos.x = vPos.x + 0.2f;
            vPos.y = vPos.y + 1.15f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 323:
            vPos.x = vPos.x + 0.3f;
            vPos.y = vPos.y + 1.0f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 324:
        case 325:
        case 326:
            vPos.x = vPos.x + 0.0f;
            vPos.y = vPos.y + 1.65f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 327:
            vPos.x = vPos.x - 1.1f;
            vPos.y = vPos.y + 0.5f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 333:
		case 334:
		case 335:
            vPos.x = vPos.x - 0.2f;
            vPos.y = vPos.y + 1.45f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 336:
            vPos.x = vPos.x - 0.4f;
            vPos.y = vPos.y + 1.5f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 337:
            vPos.x = vPos.x - 0.5f;
            vPos.y = vPos.y + 1.3f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 338:
            vPos.x = vPos.x - 0.6f;
            vPos.y = vPos.y + 1.3f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 339:
            vPos.x = vPos.x - 0.7f;
            vPos.y = vPos.y + 1.5f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 340:
            vPos.x = vPos.x - 0.5f;
            vPos.y = vPos.y + 1.4f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 341:
            vPos.x = vPos.x - 0.7f;
            vPos.y = vPos.y + 1.5f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 342:
            vPos.x = vPos.x + 0.0f;
            vPos.y = vPos.y + 1.8f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 345:
            vPos.x = vPos.x + 0.0f;
            vPos.y = vPos.y + 1.5f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 348:
        case 349:
        // IDs 348 to 353 keep the owner's x and y unchanged and set 128x8.
        case 350:
            vPos.x = vPos.x;
            vPos.y = vPos.y;
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x8;
            break;
        case 351:
        case 352:
        case 353:
            vPos.x = vPos.x;
            vPos.y = vPos.y;
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x8;
            break;
        case 100:
        case 101:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 1.7f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 102:
            vPos.x = vPos.x + 0.4f;
            vPos.y = vPos.y + 1.3f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 103:
        case 104:
            vPos.x = vPos.x + 0.2f;
            vPos.y = vPos.y + 1.2f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 105:
            vPos.x = vPos.x + 0.5f;
            vPos.y = vPos.y + 0.1f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 106:
        case 107:
            // 106 to 108 move far right, by 2.2 or 2.75, and slightly down.
            vPos.x = vPos.x + 2.2f;
            vPos.y = vPos.y - 0.2f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 108:
            vPos.x = vPos.x + 2.75f;
            vPos.y = vPos.y - 0.3f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 109:
        case 110:
            vPos.x = vPos.x + 0.3f;
            vPos.y = vPos.y + 1.6f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 111:
            vPos.x = vPos.x + 0.9f;
            vPos.y = vPos.y + 0.6f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 112:
        case 113:
            vPos.x = vPos.x + 0.7f;
            vPos.y = vPos.y + 1.4f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 114:
            vPos.x = vPos.x + 1.2f;
            vPos.y = vPos.y + 0.4f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_32x8;
            break;
        case 115:
        case 116:
            vPos.x = vPos.x - 0.1f;
            // Like 106 to 108, 115 and 116 shift the shadow down, by 1.2, before SetPosition drops
            // it a further 3.
            vPos.y = vPos.y - 1.2f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 118:
        case 119:
            vPos.x = vPos.x + 0.7f;
            vPos.y = vPos.y + 0.2f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 120:
            vPos.x = vPos.x + 0.5f;
            vPos.y = vPos.y + 1.8f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        case 121:
            vPos.x = vPos.x;
            vPos.y = vPos.y + 2.0f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_128x8;
            break;
        // Unlisted IDs keep x and y but have z forced to -3, so after SetPosition the shadow sits
        // at z -2.99 whatever the owner's depth.
        default:
            vPos.z = -3.0f;
            m_bSize = (byte)SHADOWSIZE.SHADOW_64x8;
            break;
        }

        return vPos;
    }
}
