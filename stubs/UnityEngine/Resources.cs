// Stands in for UnityEngine.Resources: placeholder assets read from the Resources folder beside the build.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		// the lookup order of an untyped load
		static readonly string[] s_szExtensions = { ".prefab", ".mat", ".png", ".json", ".txt", ".wav" };

		internal static string s_szRoot;
		static Dictionary<string, string> s_dicFiles;		// lower-case relative path with extension -> file
		static Dictionary<string, Object> s_dicCache = new Dictionary<string, Object>();

		internal static void Reset()
		{
			s_dicFiles = null;
			s_dicCache.Clear();
		}

		static string Root
		{
			get { return s_szRoot ?? System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		// Unity's Resources paths are not case-sensitive
		static string FindFile(string szPath)
		{
			if (s_dicFiles == null)
			{
				s_dicFiles = new Dictionary<string, string>();
				string szRoot = Root;
				if (Directory.Exists(szRoot))
				{
					foreach (string f in Directory.GetFiles(szRoot, "*", SearchOption.AllDirectories))
					{
						string szRel = System.IO.Path.GetRelativePath(szRoot, f).Replace('\\', '/').ToLowerInvariant();
						s_dicFiles[szRel] = f;
					}
				}
			}
			string szFile;
			return s_dicFiles.TryGetValue(szPath.Replace('\\', '/').ToLowerInvariant(), out szFile) ? szFile : null;
		}

		static bool Fits(string szExt, Type systemTypeInstance)
		{
			if (systemTypeInstance == null || systemTypeInstance == typeof(Object)) return true;
			switch (szExt)
			{
				case ".prefab": return systemTypeInstance == typeof(GameObject);
				case ".mat": return systemTypeInstance == typeof(Material);
				case ".png": return systemTypeInstance.IsAssignableFrom(typeof(Texture2D));
				case ".json":
				case ".txt": return systemTypeInstance == typeof(TextAsset);
				default: return systemTypeInstance == typeof(AudioClip);
			}
		}

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string szExt in s_szExtensions)
			{
				if (!Fits(szExt, systemTypeInstance)) continue;
				string szFile = FindFile(path + szExt);
				if (szFile == null) continue;
				string szKey = (path + szExt).ToLowerInvariant();
				Object o;
				if (!s_dicCache.TryGetValue(szKey, out o))
				{
					o = LoadFile(szFile, szExt, System.IO.Path.GetFileNameWithoutExtension(szFile));
					s_dicCache[szKey] = o;
				}
				return o;
			}
			// a typed load of a texture or a sound with no file gives a blank one
			if (systemTypeInstance == typeof(Texture) || systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(AudioClip))
			{
				// A missing texture or sound gives a blank texture or clip here, cached under the
				// lower-cased path plus the type name so a repeat load returns the same object,
				// unlike Unity, where loading a missing asset gives null.
				string szKey = path.ToLowerInvariant() + "|" + systemTypeInstance.Name;
				Object o;
				if (!s_dicCache.TryGetValue(szKey, out o))
				{
					string szName = path.Substring(path.LastIndexOf('/') + 1);
					if (systemTypeInstance == typeof(AudioClip)) o = NewClip(szName, "");
					else o = NewTexture(szName);
					s_dicCache[szKey] = o;
				}
				return o;
			}
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			List<string> listKey = new List<string>();
			foreach (KeyValuePair<string, Object> kv in s_dicCache)
			{
				// Only the cache entries are dropped here: the object stays as it is and a later
				// Load reads the file again into a new object, unlike Unity, which unloads the
				// asset's data from memory.
				if ((object)kv.Value == (object)assetToUnload) listKey.Add(kv.Key);
			}
			foreach (string szKey in listKey) s_dicCache.Remove(szKey);
		}

		// placeholders hold no memory worth freeing: loaded assets stay as they are (as assets still in use do in Unity)
		public static void UnloadUnusedAssets()
		{
		}

		static Object LoadFile(string szFile, string szExt, string szName)
		{
			string szText = File.ReadAllText(szFile, Encoding.UTF8);
			switch (szExt)
			{
				case ".prefab": return NewPrefab(szName, szText);
				case ".mat":
				{
					Material m = new Material(szName);
					m.m_flagAsset = true;
					return m;
				}
				case ".png": return NewTexture(szName);
				case ".json":
				case ".txt":
				{
					TextAsset t = new TextAsset();
					t.name = szName;
					t.m_szText = szText;
					t.m_flagAsset = true;
					return t;
				}
				default: return NewClip(szName, szText);
			}
		}

		// 64 x 64 blank pixels
		static Texture2D NewTexture(string szName)
		{
			Texture2D t = new Texture2D(64, 64);
			t.name = szName;
			t.m_flagAsset = true;
			return t;
		}

		// "length S" in the file, else 1 s
		static AudioClip NewClip(string szName, string szText)
		{
			AudioClip c = new AudioClip();
			c.name = szName;
			c.m_flagAsset = true;
			string[] p = szText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i + 1 < p.Length; i++)
			{
				if (p[i] == "length") float.TryParse(p[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out c.m_fLength);
			}
			return c;
		}

		// an object with a renderer and one material; lines "materials N", "child A/B" and "rotation X Y Z" (the root's, degrees)
		static GameObject NewPrefab(string szName, string szText)
		{
			GameObject go = NewPrefabObject(szName);
			foreach (string szRaw in szText.Split('\n'))
			{
				string szLine = szRaw.Trim();
				if (szLine.StartsWith("materials "))
				{
					int n;
					if (!int.TryParse(szLine.Substring(10).Trim(), out n) || n < 1) continue;
					Material[] m = new Material[n];
					for (int i = 0; i < n; i++) m[i] = new Material(szName);
					go.renderer.m_pMaterials = m;
				}
				else if (szLine.StartsWith("rotation "))
				{
					string[] p = szLine.Substring(9).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					float x, y, z;
					if (p.Length == 3 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
						&& float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
						&& float.TryParse(p[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
						go.transform.m_qLocalRotation = Quaternion.Euler(x, y, z);
				}
				else if (szLine.StartsWith("child "))
				{
					Transform t = go.transform;
					foreach (string szPart in szLine.Substring(6).Trim().Split('/'))
					{
						Transform c = t.Find(szPart);
						if (c == null)
						{
							c = NewPrefabObject(szPart).transform;
							c.m_pParent = t;
							t.m_listChild.Add(c);
						}
						t = c;
					}
				}
			}
			return go;
		}

		static GameObject NewPrefabObject(string szName)
		{
			GameObject go = new GameObject(szName, true);
			Renderer r = (Renderer)Engine.AddComponent(go, typeof(Renderer));
			r.m_pMaterials = new Material[] { new Material(szName) };
			return go;
		}
	}
}
