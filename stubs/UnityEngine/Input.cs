// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode: fed by the host, one pointer (mouse, or touch 0 on Android).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		internal Vector2 m_vPosition;
		internal Vector2 m_vDeltaPosition;
		internal TouchPhase m_Phase;

		public Vector2 position { get { return m_vPosition; } }
		public Vector2 deltaPosition { get { return m_vDeltaPosition; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	// the keys that the game reads (Unity's values)
	public enum KeyCode
	{
		Escape = 27,
		Mouse0 = 323
	}

	public static class Input
	{
		// what the host sets for the next frame
		internal static Vector2 s_vPointer;
		internal static bool s_flagPointerDown;
		internal static HashSet<KeyCode> s_setKeyHeld = new HashSet<KeyCode>();

		// the state of this frame
		static Vector2 s_vPos, s_vPrevPos;
		static bool s_flagDown, s_flagPrevDown;
		static HashSet<KeyCode> s_setKey = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_setPrevKey = new HashSet<KeyCode>();
		static Touch[] s_pTouches = new Touch[0];

		internal static void Reset()
		{
			s_vPointer = Vector2.zero;
			s_flagPointerDown = false;
			s_setKeyHeld.Clear();
			s_vPos = s_vPrevPos = Vector2.zero;
			s_flagDown = s_flagPrevDown = false;
			s_setKey.Clear();
			s_setPrevKey.Clear();
			s_pTouches = new Touch[0];
		}

		// called by the engine at the start of each frame
		internal static void BeginFrame()
		{
			s_flagPrevDown = s_flagDown;
			s_vPrevPos = s_vPos;
			s_flagDown = s_flagPointerDown;
			s_vPos = s_vPointer;
			HashSet<KeyCode> t = s_setPrevKey;
			s_setPrevKey = s_setKey;
			s_setKey = t;
			s_setKey.Clear();
			foreach (KeyCode k in s_setKeyHeld) s_setKey.Add(k);

			s_pTouches = new Touch[0];
			// At most one touch is ever reported here, built from the single pointer and only on
			// Android, unlike Unity, which reports one touch for each finger on the screen.
			if (Application.platform == RuntimePlatform.Android && (s_flagDown || s_flagPrevDown))
			{
				Touch touch = new Touch();
				touch.m_vPosition = s_vPos;
				if (s_flagDown && !s_flagPrevDown) touch.m_Phase = TouchPhase.Began;
				else if (!s_flagDown) { touch.m_Phase = TouchPhase.Ended; touch.m_vDeltaPosition = s_vPos - s_vPrevPos; }
				else
				{
					touch.m_vDeltaPosition = s_vPos - s_vPrevPos;
					touch.m_Phase = touch.m_vDeltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				s_pTouches = new Touch[] { touch };
			}
		}

		public static Vector3 mousePosition { get { return new Vector3(s_vPos.x, s_vPos.y, 0f); } }

		/// <summary>
		/// Only button 0 can ever read as down here, unlike Unity, which also reports the right and
		/// middle mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_flagDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_flagDown && !s_flagPrevDown; }
		static bool GetMouseButtonUp(int button) { return button == 0 && !s_flagDown && s_flagPrevDown; }

		public static bool GetKey(KeyCode key)
		{
			if (key == KeyCode.Mouse0) return GetMouseButton(0);
			return s_setKey.Contains(key);
		}
		public static bool GetKeyUp(KeyCode key)
		{
			if (key == KeyCode.Mouse0) return GetMouseButtonUp(0);
			return !s_setKey.Contains(key) && s_setPrevKey.Contains(key);
		}

		public static int touchCount { get { return s_pTouches.Length; } }
		public static Touch GetTouch(int index) { return s_pTouches[index]; }
	}
}
