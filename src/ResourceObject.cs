/*
 * Drives a Resource from FixedUpdate and removes the GameObject once the amount reaches zero.
 * Before destroying it, plays sound 1008 and unregisters the resource from its map.
 */
using UnityEngine;

public class ResourceObject : MonoBehaviour {
    public Resource m_pResource;

    public ResourceObject()
    {
    }

    public Resource GetResource()
    {
        return m_pResource;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        if (m_pResource != null)
        {
            m_pResource.OnUpdate(Time.deltaTime);

            if (m_pResource.GetAmount() == 0)
			{
				OnRemoveObject(0.01f);
			}
        }
    }

    public void OnRemoveObject(float fDelayTime = 0.01f)
    {
        if (m_pResource != null)
        {
            GlobalData.OnFXSoundPlay(1008, gameObject, 0.6f);
            if (m_pResource.m_pMapObject != null)
            {
                m_pResource.m_pMapObject.RemovePlayObject(m_pResource);
            }

            // Clearing the reference stops later FixedUpdate calls from repeating the removal
            // while Destroy waits out fDelayTime.
            m_pResource = null;
        }

        Destroy(gameObject, fDelayTime);
    }
}
