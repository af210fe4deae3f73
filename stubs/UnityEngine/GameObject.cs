// Stands in for UnityEngine.GameObject: components, the old shortcuts, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_listComponent = new List<Component>();
		internal Transform m_pTransform;
		internal bool m_flagKeep;		// DontDestroyOnLoad

		string m_szTag = "Untagged";

		/// <summary>
		/// Any int is accepted as a layer here, unlike Unity, which only accepts layers 0 to 31.
		/// </summary>
		public int layer;

		public string tag
		{
			get { return m_szTag; }
			// Any string is accepted as a tag here, unlike Unity, which rejects a tag that is not
			// defined in the project's tag list.
			set { m_szTag = value; Engine.ForgetMainCamera(); }
		}

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool flagAsset)
		{
			this.name = name;
			m_flagAsset = flagAsset;
			m_pTransform = new Transform();
			m_pTransform.m_pGameObject = this;
			m_listComponent.Add(m_pTransform);
			if (!flagAsset) Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_pTransform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_listComponent)
			{
				if (!c.m_flagDestroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true);
		}

		// by name, or by path "a/b" from a root object
		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}
	}
}
