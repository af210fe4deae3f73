/*
 * Connects a Monster to Unity. FixedUpdate passes the frame time to Monster.OnUpdate only while
 * the global playing flag is set. OnRemoveObject unregisters the monster from its map, drops the
 * reference and destroys the GameObject at once.
 */
using UnityEngine;

public class MonsterObject : MonoBehaviour 
{
    public uint m_dwID;
    public string m_szName;

    public Monster m_pMonster;

	public MonsterObject ()
	{
	}

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        if (GlobalData.g_flagPlaying == false)
            return;

        if (m_pMonster != null)
        {
            m_pMonster.OnUpdate(Time.deltaTime);
        }
    }

    public void OnRemoveObject(float fDelayTime = 0.01f)
    {
        if (m_pMonster != null)
        {
            if (m_pMonster.m_pMapObject != null)
            {
                m_pMonster.m_pMapObject.RemovePlayObject(m_pMonster);
            }

            m_pMonster = null;
        }

        DestroyImmediate(gameObject);
    }
}
