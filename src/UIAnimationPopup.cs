/*
 * Slides a caller's rectangle down from above the screen to a scaled top of 0 and, after Close,
 * back up to a scaled -480, one frame at a time. Call Init, then Show, then OnAniMation every
 * frame with the same rect, which it edits through the ref; Close starts the return trip. While
 * the popup is active and past its delay, the global GUI flag is held off, even while the popup
 * rests on screen, and it is turned back on only when the slide back up completes.
 */
using UnityEngine;

public class UIAnimationPopup
{
    /// <summary>
    /// 0 slides down, 1 rests in place, 2 slides back up.
    /// </summary>
    public int m_nPopupStatus;
    public bool m_flagPopup;
    public float m_fDownspeed;
    public float m_fStartTime;
    public float m_fCurTime;
    public UIAnimationPopup()
    {
    }

    public void Init()
    {
        this.m_nPopupStatus = 0;
        this.m_flagPopup = false;
        this.m_fDownspeed = 40f;
        this.m_fStartTime = 0f;
        this.m_fCurTime = 0f;
    }

    public void OnAniMation(ref Rect rectArea)
    {
        if (this.m_flagPopup)
        {
            if (this.m_fCurTime < this.m_fStartTime)
            {
                this.m_fCurTime += Time.deltaTime;
                return;
            }
            GlobalData.g_flagGUIEnabled = false;
            if (this.m_nPopupStatus == 0)
            {
                if (rectArea.y < (float)GlobalData.CalScreenHeight(0f))
                {
                    rectArea.y += (float)GlobalData.CalScreenHeight(40f) * Time.deltaTime * this.m_fDownspeed;
                }
                if (rectArea.y >= (float)GlobalData.CalScreenHeight(0f))
                {
                    rectArea.y = (float)GlobalData.CalScreenHeight(0f);
                    this.m_nPopupStatus = 1;
                }
            }
            if (this.m_nPopupStatus == 2)
            {
                if (rectArea.y > (float)GlobalData.CalScreenHeight(-480f))
                {
                    rectArea.y -= (float)GlobalData.CalScreenHeight(40f) * Time.deltaTime * this.m_fDownspeed;
                }
                else
                {
                    rectArea.y = (float)GlobalData.CalScreenHeight(-480f);
                    this.m_nPopupStatus = 0;
                    this.m_flagPopup = false;
                    GlobalData.g_flagGUIEnabled = true;
                }
            }
        }
    }

    public void Show()
    {
        this.m_flagPopup = true;
    }

    public void Close()
    {
        this.m_nPopupStatus = 2;
    }
}
