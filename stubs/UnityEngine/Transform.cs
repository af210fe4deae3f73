// Stands in for UnityEngine.Transform: hierarchy, local and world position/rotation/scale, Find/FindChild, Rotate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 m_vLocalPosition = Vector3.zero;
		internal Quaternion m_qLocalRotation = Quaternion.identity;
		internal Vector3 m_vLocalScale = Vector3.one;
		internal Transform m_pParent;
		internal List<Transform> m_listChild = new List<Transform>();

		public Vector3 localScale
		{
			get { return m_vLocalScale; }
			set { m_vLocalScale = value; }
		}

		public Vector3 position
		{
			get { return m_pParent == null ? m_vLocalPosition : m_pParent.LocalToWorld(m_vLocalPosition); }
			set { m_vLocalPosition = m_pParent == null ? value : m_pParent.WorldToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return m_pParent == null ? m_qLocalRotation : m_pParent.rotation * m_qLocalRotation; }
			set { m_qLocalRotation = m_pParent == null ? value : Quaternion.Inverse(m_pParent.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get { return m_pParent == null ? m_vLocalScale : Vector3.Scale(m_pParent.lossyScale, m_vLocalScale); }
		}

		// Setting the parent keeps the world position, rotation and scale (as Unity 4 does).
		public Transform parent
		{
			get { return m_pParent; }
			set
			{
				if (ReferenceEquals(value, m_pParent)) return;
				Vector3 vPos = position;
				Quaternion qRot = rotation;
				Vector3 vScale = lossyScale;
				if (m_pParent != null) m_pParent.m_listChild.Remove(this);
				m_pParent = value;
				if (m_pParent != null) m_pParent.m_listChild.Add(this);
				position = vPos;
				rotation = qRot;
				if (m_pParent == null) m_vLocalScale = vScale;
				else
				{
					Vector3 vParent = m_pParent.lossyScale;
					m_vLocalScale = new Vector3(Div(vScale.x, vParent.x), Div(vScale.y, vParent.y), Div(vScale.z, vParent.z));
				}
			}
		}

		internal Transform root
		{
			get { Transform t = this; while (t.m_pParent != null) t = t.m_pParent; return t; }
		}

		public int childCount { get { return m_listChild.Count; } }
		public int GetChildCount() { return m_listChild.Count; }
		public Transform GetChild(int index) { return m_listChild[index]; }

		// a child by name, or a path "a/b" of children
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string szPart in name.Split('/'))
			{
				Transform pFound = null;
				foreach (Transform c in t.m_listChild)
				{
					if (c.name == szPart) { pFound = c; break; }
				}
				if (pFound == null) return null;
				t = pFound;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		// angle in degrees about an axis of the object's own space
		public void Rotate(Vector3 axis, float angle)
		{
			m_qLocalRotation = m_qLocalRotation * Quaternion.AngleAxis(angle, axis);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_qLocalRotation = m_qLocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		// old API: angle in radians about a world axis through the object's own pivot
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}
		// old API: angle in radians about a local axis
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			m_qLocalRotation = m_qLocalRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		internal Vector3 LocalToWorld(Vector3 p)
		{
			Vector3 v = m_vLocalPosition + m_qLocalRotation * Vector3.Scale(m_vLocalScale, p);
			return m_pParent == null ? v : m_pParent.LocalToWorld(v);
		}

		internal Vector3 WorldToLocal(Vector3 p)
		{
			Vector3 v = m_pParent == null ? p : m_pParent.WorldToLocal(p);
			v = Quaternion.Inverse(m_qLocalRotation) * (v - m_vLocalPosition);
			return new Vector3(Div(v.x, m_vLocalScale.x), Div(v.y, m_vLocalScale.y), Div(v.z, m_vLocalScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// path from the root, for the host's dump
		internal string Path
		{
			get { return m_pParent == null ? name : m_pParent.Path + "/" + name; }
		}
	}
}
