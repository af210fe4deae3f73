using UnityEngine;

/// <summary>
/// One sound of a sound template, played by its own AudioSource on the object it belongs to.
/// </summary>
public class RSSound
{
	public byte				m_bType;				// 1 music (RSSoundType.BGM)
	public float			m_fCurPlayTime;			// seconds into the clip
	public GameObject		m_pGameObject;
	public AudioClip		m_pAudioClip;
	public AudioSource		m_pAudioSource;
	public bool				m_flagEnd;				// played and over (or stopped)

	public RSSound(GameObject pGameObject, SoundTemplate pSoundTemplate)
	{
		m_pGameObject = pGameObject;
		m_pAudioClip = (AudioClip)Resources.Load(pSoundTemplate.m_szFileName, typeof(AudioClip));
		m_fCurPlayTime = 0.0f;
		m_flagEnd = false;
	}

	/// <summary>
	/// Plays the clip from fStartTime seconds (from the start when that is past its end).
	/// </summary>
	public void OnPlay(float fVolume, float fPitch, float fStartTime)
	{
		if (m_pAudioSource == null)
		{
			m_pAudioSource = m_pGameObject.AddComponent<AudioSource>();
		}
		if (fStartTime < 0.0f || fStartTime >= GetLength())
		{
			fStartTime = 0.0f;
		}

		m_pAudioSource.clip = m_pAudioClip;
		m_pAudioSource.volume = fVolume;
		m_pAudioSource.pitch = fPitch;
		m_pAudioSource.time = fStartTime;
		m_pAudioSource.Play();

		m_fCurPlayTime = fStartTime;
		m_flagEnd = false;
	}

	/// <summary>
	/// Follows the play time; the sound is over when its source has stopped or is gone with its
	/// object.
	/// </summary>
	public void OnUpdate(float fDeltaTime)
	{
		if (m_flagEnd || (object)m_pAudioSource == null)
		{
			return;		// not played yet, or over
		}
		if (m_pAudioSource == null || !m_pAudioSource.isPlaying)
		{
			OnStop();
			return;
		}
		m_fCurPlayTime = m_pAudioSource.time;
	}

	public void OnStop()
	{
		if (m_pAudioSource != null)
		{
			m_pAudioSource.Stop();
			Object.Destroy(m_pAudioSource);
		}
		m_pAudioSource = null;
		m_flagEnd = true;
	}

	public float GetLength()
	{
		if (m_pAudioClip == null)
		{
			return 0.0f;
		}
		return m_pAudioClip.length;
	}
}
