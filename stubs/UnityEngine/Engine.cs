// Stands in for the Unity player's core: the object registry, component messages, the frame loop and scene loads, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances a fixed 0.02 s of unscaled time, where Unity measures the real time
		/// between frames; 0.02 s also matches Unity's default fixed timestep.
		/// </summary>
		public const float FrameTime = 0.02f;

		static List<GameObject> s_listObject = new List<GameObject>();				// live scene objects, creation order
		static List<MonoBehaviour> s_listBehaviour = new List<MonoBehaviour>();		// live scripts, add order
		static List<AudioSource> s_listAudio = new List<AudioSource>();
		static List<Object> s_listPendingDestroy = new List<Object>();
		static List<KeyValuePair<Object, float>> s_listTimedDestroy = new List<KeyValuePair<Object, float>>();
		static List<Routine> s_listRoutine = new List<Routine>();
		static Dictionary<string, MethodInfo> s_dicMethod = new Dictionary<string, MethodInfo>();
		static string s_szPendingLevel;
		static bool s_flagQuitPending;
		static bool s_flagQuit;
		static double s_dFixedAccum;
		static Camera s_pMainCamera;
		static TextWriter s_pOut, s_pErr;

		class Routine
		{
			public MonoBehaviour m_pOwner;
			public IEnumerator m_pEnum;
			public int m_nFrame;
		}

		// ---- set by the host ----

		// the game's log (Debug.Log, print, "play <clip>"); standard output unless set
		public static TextWriter Out
		{
			get { return s_pOut ?? Console.Out; }
			set { s_pOut = value; }
		}

		// exceptions and errors; standard error unless set
		public static TextWriter Err
		{
			get { return s_pErr ?? Console.Error; }
			set { s_pErr = value; }
		}

		// builds a scene once its old objects are gone (the host's scene table)
		public static Action<string> SceneBuilder;

		// the scenes that can be loaded; null accepts every name
		public static ICollection<string> SceneNames;

		// true once the game has called Application.Quit and the frame has ended
		public static bool QuitRequested { get { return s_flagQuit; } }

		// forgets every object, asset, input, time, pref and pending request (a fresh player)
		public static void Reset()
		{
			foreach (GameObject go in s_listObject.ToArray())
			{
				foreach (Component c in go.m_listComponent.ToArray()) DestroyComponent(c);
				go.m_flagDestroyed = true;
			}
			s_listObject.Clear();
			s_listBehaviour.Clear();
			s_listAudio.Clear();
			s_listPendingDestroy.Clear();
			s_listTimedDestroy.Clear();
			s_listRoutine.Clear();
			s_szPendingLevel = null;
			s_flagQuitPending = false;
			s_flagQuit = false;
			s_dFixedAccum = 0;
			s_pMainCamera = null;
			Application.s_Platform = RuntimePlatform.WindowsPlayer;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.Reset();
			PlayerPrefs.Open(null);
			// A fixed seed of 0, so every reset gives the same random numbers, whereas Unity seeds
			// its generator from an arbitrary value at startup.
			Random.s_pRandom = new System.Random(0);
		}

		// prefs file (null: kept in memory only) and platform (Android: touches, else the mouse)
		public static void Setup(string szPrefsFile, RuntimePlatform platform)
		{
			PlayerPrefs.Open(szPrefsFile);
			Application.s_Platform = platform;
		}

		// where Resources.Load reads (default: "Resources" beside the build)
		public static string ResourcesFolder
		{
			get { return Resources.s_szRoot; }
			set { Resources.s_szRoot = value; Resources.Reset(); }
		}

		public static void SetRandomSeed(int nSeed)
		{
			Random.s_pRandom = new System.Random(nSeed);
		}

		// the pointer for the next frames, in screen pixels (origin bottom-left)
		public static void SetPointer(float x, float y, bool flagDown)
		{
			Input.s_vPointer = new Vector2(x, y);
			Input.s_flagPointerDown = flagDown;
		}

		public static void SetKey(KeyCode key, bool flagHeld)
		{
			if (flagHeld) Input.s_setKeyHeld.Add(key);
			else Input.s_setKeyHeld.Remove(key);
		}

		// every live scene object, creation order
		public static List<GameObject> Objects
		{
			get { return s_listObject.FindAll(go => !go.m_flagDestroyed); }
		}

		public static string PathOf(GameObject go) { return go.transform.Path; }

		// name of the texture of the object's first material, or null (reads without making instances)
		public static string TextureOf(GameObject go)
		{
			Renderer r = go.GetComponent<Renderer>();
			if (r == null || r.m_pMaterials.Length == 0 || r.m_pMaterials[0] == null || r.m_pMaterials[0].mainTexture == null) return null;
			return r.m_pMaterials[0].mainTexture.name;
		}

		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All; } }

		// a scene load now (the start): the old objects go, then the builder runs
		public static void LoadLevelNow(string szName)
		{
			if (SceneNames != null && !SceneNames.Contains(szName))
			{
				Err.WriteLine("Level '" + szName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_listObject.ToArray())
			{
				if (!go.m_flagDestroyed && go.transform.m_pParent == null && !go.m_flagKeep) DestroyNow(go);
			}
			Purge();
			if (SceneBuilder != null)
			{
				try { SceneBuilder(szName); }
				catch (Exception e) { Report(e); }
			}
		}

		// one frame of 0.02 s: Start, FixedUpdate per 0.02 s of scaled time, mouse events, Update,
		// coroutines, OnGUI, then destroys, then a pending scene load
		public static void Frame()
		{
			if (s_flagQuit) return;
			float fScaled = FrameTime * Time.timeScale;
			Time.s_nFrameCount++;
			Time.s_fTime += fScaled;
			Input.BeginFrame();

			RunStarts();
			s_dFixedAccum += fScaled;
			while (s_dFixedAccum >= FrameTime - 1e-6)
			{
				s_dFixedAccum -= FrameTime;
				Time.s_fDeltaTime = FrameTime;
				RunStarts();
				CallAll("FixedUpdate");
			}
			Time.s_fDeltaTime = fScaled;
			RunStarts();
			MouseEvents();
			CallAll("Update");
			StepRoutines();
			// OnGUI runs once a frame with no event, whereas Unity calls it once for each GUI
			// event: a layout and a repaint pass every frame, plus one for each input event.
			CallAll("OnGUI");

			foreach (AudioSource a in s_listAudio.ToArray())
			{
				if (!a.m_flagDestroyed) a.Advance(FrameTime);
			}

			EndOfFrame();
		}

		// ---- used by the stand-in ----

		internal static void Register(GameObject go)
		{
			s_listObject.Add(go);
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Err.WriteLine(e.ToString());
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_pGameObject = go;
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				if (ctor != null) ctor.Invoke(c, null);
			}
			catch (Exception e) { Report(e); }
			go.m_listComponent.Add(c);
			if (go.m_flagAsset) return c;
			if (c is Camera) s_pMainCamera = null;
			if (c is AudioSource) s_listAudio.Add((AudioSource)c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				s_listBehaviour.Add(b);
				Awaken(b);
			}
			return c;
		}

		static void Awaken(MonoBehaviour b)
		{
			b.m_flagAwake = true;
			Call(b, "Awake");
			if (!b.m_flagDestroyed) Call(b, "OnEnable");
		}

		static MethodInfo FindMethod(Type type, string szName, bool flagNoParam)
		{
			string szKey = type.FullName + ":" + szName + (flagNoParam ? ":0" : ":n");
			MethodInfo m;
			if (s_dicMethod.TryGetValue(szKey, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (mi.Name != szName) continue;
					int n = mi.GetParameters().Length;
					if (flagNoParam ? n == 0 : n <= 1) { m = mi; break; }
				}
				if (m != null) break;
			}
			s_dicMethod[szKey] = m;
			return m;
		}

		// a message with no argument; a coroutine when it returns IEnumerator
		static void Call(MonoBehaviour b, string szName)
		{
			MethodInfo m = FindMethod(b.GetType(), szName, true);
			if (m == null) return;
			object r = null;
			try { r = m.Invoke(b, null); }
			catch (Exception e) { Report(e); }
			IEnumerator pEnum = r as IEnumerator;
			if (pEnum != null) StartRoutine(b, pEnum);
		}

		static void RunStarts()
		{
			bool flagMore = true;
			while (flagMore)
			{
				flagMore = false;
				foreach (MonoBehaviour b in s_listBehaviour.ToArray())
				{
					if (b.m_flagStarted || b.m_flagDestroyed) continue;
					b.m_flagStarted = true;
					flagMore = true;
					Call(b, "Start");
				}
			}
		}

		static void CallAll(string szName)
		{
			foreach (MonoBehaviour b in s_listBehaviour.ToArray())
			{
				if (!b.m_flagStarted || b.m_flagDestroyed) continue;
				Call(b, szName);
			}
		}

		static void StartRoutine(MonoBehaviour b, IEnumerator pEnum)
		{
			bool flagMore = false;
			try { flagMore = pEnum.MoveNext(); }
			catch (Exception e) { Report(e); }
			if (!flagMore) return;
			Routine r = new Routine();
			r.m_pOwner = b;
			r.m_pEnum = pEnum;
			r.m_nFrame = Time.s_nFrameCount;
			s_listRoutine.Add(r);
		}

		// "yield return null" resumes after the next frame's Update
		static void StepRoutines()
		{
			foreach (Routine r in s_listRoutine.ToArray())
			{
				if (r.m_nFrame == Time.s_nFrameCount) continue;
				bool flagMore = false;
				if (!r.m_pOwner.m_flagDestroyed)
				{
					// The routine moves on every frame, whatever it yielded, whereas Unity holds
					// it for a WaitForSeconds or a nested coroutine until that finishes.
					try { flagMore = r.m_pEnum.MoveNext(); }
					catch (Exception e) { Report(e); }
				}
				if (!flagMore) s_listRoutine.Remove(r);
			}
		}

		// OnMouseDown goes to the nearest object under the pointer (its renderer bounds) that has a script receiving it
		static void MouseEvents()
		{
			// Hits are tested against renderer bounds in x and y, and the lowest centre z wins.
			// Unity casts a ray against colliders instead, so an object with a collider but no
			// renderer, or a renderer but no collider, is handled differently here.
			if (!Input.GetMouseButtonDown(0)) return;
			Camera pCamera = FindMainCamera();
			if (pCamera == null) return;
			Vector3 vPoint = pCamera.ScreenToWorldPoint(Input.mousePosition);
			GameObject pHit = null;
			float fHitZ = 0f;
			foreach (GameObject go in s_listObject)
			{
				if (go.m_flagDestroyed) continue;
				Renderer r = go.renderer;
				if (r == null || !HasReceiver(go, "OnMouseDown")) continue;
				Bounds bound = r.bounds;
				if (vPoint.x < bound.min.x || vPoint.x > bound.max.x || vPoint.y < bound.min.y || vPoint.y > bound.max.y) continue;
				if (pHit == null || bound.center.z < fHitZ) { pHit = go; fHitZ = bound.center.z; }
			}
			if (pHit == null) return;
			foreach (Component c in pHit.m_listComponent.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_flagDestroyed) Call(b, "OnMouseDown");
			}
		}

		static bool HasReceiver(GameObject go, string szName)
		{
			foreach (Component c in go.m_listComponent)
			{
				if (c is MonoBehaviour && !c.m_flagDestroyed && FindMethod(c.GetType(), szName, true) != null) return true;
			}
			return false;
		}

		// by name, on every script of the object, public or not
		internal static void SendMessage(GameObject go, string szName, object value, bool flagValue)
		{
			if (go.m_flagDestroyed)
			{
				Err.WriteLine("SendMessage " + szName + " to a destroyed object " + go.name);
				return;
			}
			bool flagFound = false;
			foreach (Component c in go.m_listComponent.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_flagDestroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), szName, false);
				if (m == null) continue;
				flagFound = true;
				ParameterInfo[] p = m.GetParameters();
				object[] args = null;
				if (p.Length == 1)
				{
					if (!flagValue)
					{
						Err.WriteLine("Failed to call function " + szName + " of class " + b.GetType().Name + ": calling function " + szName + " with no parameters but the function requires 1.");
						continue;
					}
					args = new object[] { value };
				}
				object r = null;
				try { r = m.Invoke(b, args); }
				catch (Exception e) { Report(e); }
				IEnumerator pEnum = r as IEnumerator;
				if (pEnum != null) StartRoutine(b, pEnum);
			}
			if (!flagFound) Err.WriteLine("SendMessage " + szName + " has no receiver! (" + go.name + ")");
		}

		internal static GameObject Find(string szName)
		{
			if (szName.IndexOf('/') >= 0)
			{
				string szPath = szName.TrimStart('/');
				int n = szPath.IndexOf('/');
				string szRoot = n < 0 ? szPath : szPath.Substring(0, n);
				foreach (GameObject go in s_listObject)
				{
					if (go.m_flagDestroyed || go.transform.m_pParent != null || go.name != szRoot) continue;
					if (n < 0) return go;
					Transform t = go.transform.Find(szPath.Substring(n + 1));
					if (t != null) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in s_listObject)
			{
				if (!go.m_flagDestroyed && go.name == szName) return go;
			}
			return null;
		}

		internal static void ForgetMainCamera()
		{
			s_pMainCamera = null;
		}

		internal static Camera FindMainCamera()
		{
			if (s_pMainCamera != null && s_pMainCamera.gameObject.tag == "MainCamera") return s_pMainCamera;
			s_pMainCamera = null;
			foreach (GameObject go in s_listObject)
			{
				if (go.m_flagDestroyed || go.tag != "MainCamera") continue;
				Camera c = go.GetComponent<Camera>();
				if (c != null) { s_pMainCamera = c; break; }
			}
			return s_pMainCamera;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t > 0f) s_listTimedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!s_listPendingDestroy.Contains(obj)) s_listPendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_flagDestroyed || obj.m_flagAsset) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Transform t = go.transform;
				if (t.m_pParent != null) t.m_pParent.m_listChild.Remove(t);
				t.m_pParent = null;
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				// A Transform is kept without any message, whereas Unity refuses to destroy one
				// and logs an error.
				if (c is Transform) return;
				DestroyComponent(c);
				if (c.m_pGameObject != null) c.m_pGameObject.m_listComponent.Remove(c);
				return;
			}
			obj.m_flagDestroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_listChild.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.m_listComponent.ToArray()) DestroyComponent(c);
			go.m_flagDestroyed = true;
			if (s_pMainCamera != null && s_pMainCamera.m_pGameObject == go) s_pMainCamera = null;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_flagDestroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.m_flagAwake)
			{
				Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.m_flagDestroyed = true;
		}

		static void Purge()
		{
			s_listObject.RemoveAll(go => go.m_flagDestroyed);
			s_listBehaviour.RemoveAll(b => b.m_flagDestroyed);
			s_listAudio.RemoveAll(a => a.m_flagDestroyed);
			s_listRoutine.RemoveAll(r => r.m_pOwner.m_flagDestroyed);
		}

		static void EndOfFrame()
		{
			if (s_listTimedDestroy.Count > 0)
			{
				List<KeyValuePair<Object, float>> listDue = s_listTimedDestroy.FindAll(kv => kv.Value <= Time.time);
				s_listTimedDestroy.RemoveAll(kv => kv.Value <= Time.time);
				foreach (KeyValuePair<Object, float> kv in listDue) DestroyNow(kv.Key);
			}
			Object[] pPending = s_listPendingDestroy.ToArray();
			s_listPendingDestroy.Clear();
			foreach (Object o in pPending) DestroyNow(o);
			Purge();

			if (s_szPendingLevel != null)
			{
				string szLevel = s_szPendingLevel;
				s_szPendingLevel = null;
				LoadLevelNow(szLevel);
			}

			if (s_flagQuitPending)
			{
				foreach (MonoBehaviour b in s_listBehaviour.ToArray())
				{
					if (!b.m_flagDestroyed && b.m_flagAwake) Call(b, "OnApplicationQuit");
				}
				s_flagQuit = true;
			}
		}

		internal static void RequestLoad(string szName)
		{
			s_szPendingLevel = szName;
		}

		internal static void RequestQuit()
		{
			s_flagQuitPending = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, bool flagPlace, Vector3 vPos, Quaternion qRot)
		{
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (go == null && c == null)
			{
				Object o = original.CloneObject();
				o.name = original.name + "(Clone)";
				return o;
			}
			if (go == null) go = c.gameObject;

			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> listNew = new List<MonoBehaviour>();
			GameObject pCopy = CloneTree(go, dicMap, listNew);
			pCopy.name = go.name + "(Clone)";
			if (flagPlace)
			{
				pCopy.transform.m_vLocalPosition = vPos;
				pCopy.transform.m_qLocalRotation = qRot;
			}
			else
			{
				pCopy.transform.m_vLocalPosition = go.transform.position;
				pCopy.transform.m_qLocalRotation = go.transform.rotation;
			}

			// references into the copied hierarchy point at the copies
			foreach (MonoBehaviour b in listNew)
			{
				for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						// Only fields typed as an Object are pointed at the copies, so references
						// inside arrays or lists still reach the originals, whereas Unity remaps
						// those in serialized arrays and lists as well.
						if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
						object v = f.GetValue(b);
						Object mapped;
						if (v != null && dicMap.TryGetValue((Object)v, out mapped)) f.SetValue(b, mapped);
					}
				}
			}
			foreach (MonoBehaviour b in listNew)
			{
				s_listBehaviour.Add(b);
				if (!b.m_flagDestroyed) Awaken(b);
			}
			if (c != null) return (Object)dicMap[c];
			return pCopy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> dicMap, List<MonoBehaviour> listNew)
		{
			GameObject dst = new GameObject(src.name);
			dst.layer = src.layer;
			dst.tag = src.tag;
			Transform ts = src.transform, td = dst.transform;
			td.m_vLocalPosition = ts.m_vLocalPosition;
			td.m_qLocalRotation = ts.m_qLocalRotation;
			td.m_vLocalScale = ts.m_vLocalScale;
			dicMap[src] = dst;
			dicMap[ts] = td;
			foreach (Component c in src.m_listComponent)
			{
				if (c is Transform || c.m_flagDestroyed) continue;
				Component n = (Component)c.CloneObject();
				n.m_pGameObject = dst;
				Renderer r = n as Renderer;
				if (r != null) r.m_pMaterials = (Material[])r.m_pMaterials.Clone();
				GUIText g = n as GUIText;
				if (g != null && g.material != null) g.material = new Material(g.material);
				if (n is AudioSource) s_listAudio.Add((AudioSource)n);
				MonoBehaviour b = n as MonoBehaviour;
				if (b != null)
				{
					b.m_flagAwake = false;
					b.m_flagStarted = false;
					listNew.Add(b);
				}
				dst.m_listComponent.Add(n);
				dicMap[c] = n;
			}
			foreach (Transform child in ts.m_listChild)
			{
				if (child.gameObject.m_flagDestroyed) continue;
				GameObject pChild = CloneTree(child.gameObject, dicMap, listNew);
				pChild.transform.m_pParent = td;
				td.m_listChild.Add(pChild.transform);
			}
			return dst;
		}
	}
}
