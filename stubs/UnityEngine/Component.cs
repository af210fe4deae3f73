// Stands in for UnityEngine.Component and MonoBehaviour: the old shortcuts, GetComponent, print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_pGameObject;

		public GameObject gameObject { get { return m_pGameObject; } }
		public Transform transform { get { return m_pGameObject == null ? null : m_pGameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name
		{
			get { return m_pGameObject == null ? base.name : m_pGameObject.name; }
			set { if (m_pGameObject == null) base.name = value; else m_pGameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_pGameObject == null ? null : m_pGameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_flagAwake;
		internal bool m_flagStarted;

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
