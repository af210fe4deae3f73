// Stands in for UnityEngine.Object: null-equality of destroyed objects, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nNextID = 1;

		internal int m_nInstanceID;
		internal bool m_flagDestroyed;
		internal bool m_flagAsset;		// loaded by Resources: not in the scene, never destroyed
		string m_szName = "";

		public Object()
		{
			// IDs here are counted up from 1 for every object made, unlike Unity, where objects
			// created at run time get negative instance IDs.
			m_nInstanceID = s_nNextID++;
		}

		public virtual string name
		{
			get { return m_szName; }
			set { m_szName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.m_flagDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool flagANull = (object)a == null;
			bool flagBNull = (object)b == null;
			if (flagANull && flagBNull) return true;
			if (flagBNull) return a.m_flagDestroyed;
			if (flagANull) return b.m_flagDestroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (other as Object);
		}
		public override int GetHashCode() { return m_nInstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroy: at the end of the frame, or after t seconds of game time.
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.m_flagKeep = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Clone(original, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Clone(original, true, position, rotation);
		}

		// copy for Instantiate of a non-GameObject (materials, textures ...)
		internal virtual Object CloneObject()
		{
			Object o = (Object)MemberwiseClone();
			o.m_nInstanceID = s_nNextID++;
			o.m_flagAsset = false;
			o.m_flagDestroyed = false;
			return o;
		}
	}
}
