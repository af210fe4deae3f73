/*
 * On Start, resets the effect template manager, attaches an AlmanacUI component and gives it a
 * back-reference to this object.
 */
using UnityEngine;

public class AlmanacMain : MonoBehaviour
{
    public AlmanacUI m_pAlmanacUI;

	public AlmanacMain ()
    {
	}

    void Start()
    {
        GlobalData.OnResetEffectTemplateMgr();
        m_pAlmanacUI = gameObject.AddComponent<AlmanacUI>();

        //Setup
        m_pAlmanacUI.m_pAlmanacMain = this;
    }

    void Update()
    {
    }
}
