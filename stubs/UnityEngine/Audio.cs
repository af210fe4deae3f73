// Stands in for UnityEngine.AudioSource and AudioClip: no sound; Play writes "play <clip>" to the log and the play time runs.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float m_fLength = 1f;

		public float length { get { return m_fLength; } }
	}

	public class AudioSource : Component
	{
		internal bool m_flagPlaying;
		float m_fTime;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get { return m_flagPlaying; } }

		public float time
		{
			get { return m_fTime; }
			set { m_fTime = value; }
		}

		public void Play()
		{
			if (clip == null) return;
			m_flagPlaying = true;
			Engine.Out.WriteLine("play " + clip.name);
		}

		public void Stop()
		{
			m_flagPlaying = false;
			m_fTime = 0f;
		}

		// called by the engine each frame with the real (unscaled) frame time
		internal void Advance(float fDeltaTime)
		{
			if (!m_flagPlaying || clip == null) return;
			m_fTime += fDeltaTime * Math.Abs(pitch);
			if (m_fTime >= clip.length)
			{
				m_fTime = 0f;
				m_flagPlaying = false;
			}
		}
	}
}
