// Stands in for UnityEngine.Renderer, Material, Texture, Texture2D and TextAsset (blank pixels, no drawing).
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal Material[] m_pMaterials = new Material[0];		// the shared materials as assigned

		// as Unity: a material that this renderer does not own yet is replaced by its own copy, "X (Instance)"
		Material Own(int i)
		{
			Material m = m_pMaterials[i];
			if (m != null && !ReferenceEquals(m.m_pOwner, this))
			{
				m = new Material(m);
				m.name = m_pMaterials[i].name + " (Instance)";
				m.m_pOwner = this;
				m_pMaterials[i] = m;
			}
			return m;
		}

		public Material material
		{
			get { return m_pMaterials.Length > 0 ? Own(0) : null; }
			set
			{
				if (m_pMaterials.Length == 0) m_pMaterials = new Material[1];
				m_pMaterials[0] = value;
			}
		}

		// a copy of the array; its entries are this renderer's own materials
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_pMaterials.Length; i++) Own(i);
				return (Material[])m_pMaterials.Clone();
			}
			set { m_pMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// the placeholder mesh is Unity's plane: 10 x 10 on its local x and z; world axis-aligned box of it
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 vMin = Vector3.zero, vMax = Vector3.zero;
				for (int i = 0; i < 4; i++)
				{
					Vector3 v = t.LocalToWorld(new Vector3(i % 2 == 0 ? -5f : 5f, 0f, i < 2 ? -5f : 5f));
					if (i == 0) { vMin = v; vMax = v; continue; }
					vMin = new Vector3(Math.Min(vMin.x, v.x), Math.Min(vMin.y, v.y), Math.Min(vMin.z, v.z));
					vMax = new Vector3(Math.Max(vMax.x, v.x), Math.Max(vMax.y, v.y), Math.Max(vMax.z, v.z));
				}
				return new Bounds((vMin + vMax) * 0.5f, vMax - vMin);
			}
		}
	}

	public class Material : Object
	{
		internal Renderer m_pOwner;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public Color color = Color.white;

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			color = source.color;
		}

		internal Material(string name)
		{
			this.name = name;
		}
	}

	public class Texture : Object
	{
		internal int m_nWidth;
		internal int m_nHeight;

		public virtual int width { get { return m_nWidth; } }
		public virtual int height { get { return m_nHeight; } }
	}

	public class Texture2D : Texture
	{
		Color[] m_pPixels;

		public Texture2D(int width, int height)
		{
			m_nWidth = width;
			m_nHeight = height;
		}

		// blank: the pixels of a loaded placeholder are all clear
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] c = new Color[blockWidth * blockHeight];
			if (m_pPixels != null)
			{
				for (int j = 0; j < blockHeight; j++)
					for (int i = 0; i < blockWidth; i++)
						c[j * blockWidth + i] = m_pPixels[(y + j) * m_nWidth + x + i];
			}
			return c;
		}

		public void SetPixels(Color[] colors)
		{
			m_pPixels = colors;
		}

		// no GPU copy to update
		public void Apply(bool updateMipmaps)
		{
		}
	}

	public class TextAsset : Object
	{
		internal string m_szText;

		public string text { get { return m_szText; } }
	}
}
