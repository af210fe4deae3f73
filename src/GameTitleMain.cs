/*
 * On Start, builds a SizeControl, sets the game language to Korean and attaches the GameTitleUI
 * component.
 */
using UnityEngine;

public class GameTitleMain : MonoBehaviour
{
    public GameTitleUI m_pGameTitleUI;

	public GameTitleMain ()
    {
	}

    void Start()
    {
        SizeControl Size = new SizeControl();
        GameConfig.SetLanguage((byte)LANGUAGETYPE.KOREAN);

        m_pGameTitleUI = gameObject.AddComponent<GameTitleUI>();
    }

    void Update()
    {
    }
}
