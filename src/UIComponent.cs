/*
 * Holds what one IMGUI element needs: a rectangle registered by name with a RectManager, a text
 * from StringManager, a GUIStyle and a texture. Each constructor registers the rect, under the
 * given parent or under "All" when no parent is passed, with zero position and size, then fills
 * the text or the style or texture. Texture and style constructors without a parent take width and
 * height from the texture or the style's normal background when the registered rect has zero size.
 * The accessor methods return the stored members.
 */
using UnityEngine;

internal class UIComponent
{
    public CRect m_Rect;
    public string m_String;
    public GUIStyle m_Style;
    public Texture2D m_Texture;
    public UIComponent()
    {
    }

    public UIComponent(string strParentName, string strValueName, byte bStringType, byte bStringSubType, string strIndex, string strStyle, RectManager pRectManager)
    {
        this.m_Rect = pRectManager.RegisterRect(strParentName, strValueName, 0f, 0f, 0f, 0f);
        this.m_String = StringManager.GetString(bStringType, bStringSubType, strIndex);
        this.m_Style = GlobalData.GetGUIStyle(strStyle);
        this.m_Texture = null;
    }

    public UIComponent(string strValueName, byte bStringType, byte bStringSubType, string strIndex, string strStyle, RectManager pRectManager)
    {
        this.m_Rect = pRectManager.RegisterRect("All", strValueName, 0f, 0f, 0f, 0f);
        this.m_String = StringManager.GetString(bStringType, bStringSubType, strIndex);
        this.m_Style = GlobalData.GetGUIStyle(strStyle);
        this.m_Texture = null;
    }

    public UIComponent(string strValueName, byte bStringType, byte bStringSubType, string strIndex, GUIStyle style, RectManager pRectManager)
    {
        this.m_Rect = pRectManager.RegisterRect("All", strValueName, 0f, 0f, 0f, 0f);
        this.m_String = StringManager.GetString(bStringType, bStringSubType, strIndex);
        this.m_Style = style;
        this.m_Texture = null;
    }

    /// <summary>
    /// RECT_STYLE_STRING matches neither branch here, so style and texture stay null and the string
    /// is empty.
    /// </summary>
    public UIComponent(string strParentName, string strValueName, UIComponent.UIType uiType, string str, RectManager pRectManager)
    {
        this.m_Rect = pRectManager.RegisterRect(strParentName, strValueName, 0f, 0f, 0f, 0f);
        if (uiType == UIComponent.UIType.RECT_STYLE)
        {
            this.m_Style = GlobalData.GetGUIStyle(str);
            this.m_Texture = null;
        }
        else
        {
            if (uiType == UIComponent.UIType.RECT_TEXTURE)
            {
                this.m_Style = null;
                // Resources.Load returns null when no Texture2D exists at this path, leaving the
                // texture null.
                this.m_Texture = (Texture2D)Resources.Load(str, typeof(Texture2D));
            }
        }
        this.m_String = string.Empty;
    }

    public UIComponent(string strValueName, UIComponent.UIType uiType, string str, RectManager pRectManager)
    {
        this.m_Rect = pRectManager.RegisterRect("All", strValueName, 0f, 0f, 0f, 0f);
        if (uiType == UIComponent.UIType.RECT_STYLE)
        {
            this.m_Style = GlobalData.GetGUIStyle(str);
            this.m_Texture = null;
            // A zero width or height from registration is replaced with the size of the style's
            // normal background, which must then be set.
            if (this.m_Rect.rect.width == 0f)
            {
                this.m_Rect.rect.width = (float)this.m_Style.normal.background.width;
            }
            if (this.m_Rect.rect.height == 0f)
            {
                this.m_Rect.rect.height = (float)this.m_Style.normal.background.height;
            }
        }
        else
        {
            if (uiType == UIComponent.UIType.RECT_TEXTURE)
            {
                this.m_Style = null;
                this.m_Texture = (Texture2D)Resources.Load(str, typeof(Texture2D));
                // If Load found nothing, m_Texture is null here and reading its width throws.
                if (this.m_Rect.rect.width == 0f)
                {
                    this.m_Rect.rect.width = (float)this.m_Texture.width;
                }
                if (this.m_Rect.rect.height == 0f)
                {
                    this.m_Rect.rect.height = (float)this.m_Texture.height;
                }
            }
        }
        this.m_String = string.Empty;
    }

    public UIComponent(string strValueName, UIComponent.UIType uiType, Texture2D texture, RectManager pRectManager)
    {
        // The passed uiType is not read; the texture is used as given.
        this.m_Rect = pRectManager.RegisterRect("All", strValueName, 0f, 0f, 0f, 0f);
        this.m_Style = null;
        this.m_Texture = texture;
        if (this.m_Rect.rect.width == 0f)
        {
            this.m_Rect.rect.width = (float)this.m_Texture.width;
        }
        if (this.m_Rect.rect.height == 0f)
        {
            this.m_Rect.rect.height = (float)this.m_Texture.height;
        }
        this.m_String = string.Empty;
    }

    public CRect crect()
    {
        return this.m_Rect;
    }

    public Rect rect()
    {
        return this.m_Rect.rect;
    }

    /// <summary>
    /// Returns the same value as rect(): Rect is a struct, so callers get a copy and editing it
    /// does not change m_Rect.
    /// </summary>
    public Rect refRect()
    {
        return this.m_Rect.rect;
    }

    public string str()
    {
        return this.m_String;
    }

    public GUIStyle style()
    {
        return this.m_Style;
    }

    public Texture2D texture()
    {
        return this.m_Texture;
    }

    public enum UIType
    {
        RECT_STYLE_STRING,
        RECT_STYLE,
        RECT_TEXTURE
    }
}
