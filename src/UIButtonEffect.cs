/*
 * Gives a button a blinking press effect before its action runs. StartEffect plays a sound and
 * arms the effect; OnEffectButton, called every frame, flips the overlay on or off whenever more
 * than 0.02 s has built up, and after the eleventh flip resets everything and sends OnButton to
 * the GameObject. DrawEffectButton, called from GUI drawing, paints the overlay texture only while
 * the flip flag is on.
 */
using UnityEngine;

public class UIButtonEffect
{
    private GameObject m_pGameObject;
    private Rect m_RectButton;
    private Texture2D m_TexButtonEffect;
    public int m_nId;
    public bool m_flagClck;
    public bool m_flagEffect;
    public float m_fEffectTime;
    public int m_nCnt;
    public byte m_bType;
    public int m_nID2;
    public bool m_flagSendcondCheck;
    public UIButtonEffect()
    {
    }

    public void Init(int nId, GameObject pGameObject, Rect RectButton, Texture2D TexButtonEffect)
    {
        this.m_nId = nId;
        this.m_pGameObject = pGameObject;
        this.m_RectButton = new Rect(RectButton);
        this.m_TexButtonEffect = TexButtonEffect;
        this.m_flagClck = false;
        this.m_flagEffect = false;
        this.m_fEffectTime = 0f;
        this.m_nCnt = 0;
        this.m_flagSendcondCheck = false;
        this.m_bType = 0;
        this.m_nID2 = 0;
    }

    public void InitSecondeEffect(int nID)
    {
        this.m_nID2 = nID;
        this.m_bType = 1;
    }

    public void OnEffectButton()
    {
        if (this.m_flagClck)
        {
            this.m_fEffectTime += Time.deltaTime;
            // At 60 frames per second, about 0.0167 s per frame, the time passes 0.02 s every
            // second frame, so eleven flips take about 22 frames.
            if (this.m_fEffectTime > 0.02f)
            {
                this.m_flagEffect = !this.m_flagEffect;
                this.m_fEffectTime = 0f;
                this.m_nCnt++;
            }
            if (this.m_bType == 0)
            {
                if (this.m_nCnt > 10)
                {
                    this.m_flagClck = false;
                    this.m_flagEffect = false;
                    this.m_fEffectTime = 0f;
                    this.m_nCnt = 0;
                    this.m_pGameObject.SendMessage("OnButton", this.m_nId);
                }
            }
            else
            {
                // After InitSecondeEffect, the first completed effect sends m_nId and later ones
                // send m_nID2; only Init clears that switch.
                if (this.m_nCnt > 10)
                {
                    this.m_flagClck = false;
                    this.m_flagEffect = false;
                    this.m_fEffectTime = 0f;
                    this.m_nCnt = 0;
                    if (this.m_flagSendcondCheck)
                    {
                        this.m_pGameObject.SendMessage("OnButton", this.m_nID2);
                    }
                    else
                    {
                        this.m_flagSendcondCheck = true;
                        this.m_pGameObject.SendMessage("OnButton", this.m_nId);
                    }
                }
            }
        }
    }

    public void StartEffect()
    {
        if (this.m_pGameObject != null)
        {
            GlobalData.OnFXSoundPlay(3, this.m_pGameObject, 0.6f);
        }
        // Calling this again mid-effect keeps the current count rather than restarting it.
        this.m_flagClck = true;
    }

    public void DrawEffectButton()
    {
        if (this.m_flagEffect)
        {
            GUI.DrawTexture(this.m_RectButton, this.m_TexButtonEffect);
        }
    }
}
