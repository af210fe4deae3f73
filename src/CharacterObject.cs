/*
 * Unity component that ticks its Character on each physics step while the global playing flag is
 * set, and removes it by unregistering it from its map and destroying the GameObject.
 */
using UnityEngine;

public class CharacterObject : MonoBehaviour
{
    // member object
    public Character m_pCharacter = null;

    // member functions
    public CharacterObject()
    {
    }

    public Character GetCharacter()
    {
        return m_pCharacter;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        // Ticks only while g_flagPlaying is true.
        if (GlobalData.g_flagPlaying == false)
        {
            return;
        }

        if (m_pCharacter != null)
        {
            m_pCharacter.OnUpdate(Time.deltaTime);
        }
    }

    public void OnRemoveObject()
    {
        if (m_pCharacter != null)
        {
            if (m_pCharacter.m_pMapObject != null)
            {
                m_pCharacter.m_pMapObject.RemovePlayObject(m_pCharacter);
            }
            m_pCharacter = null;
        }

        // DestroyImmediate removes the object within this call.
        DestroyImmediate(gameObject);
    }
}
