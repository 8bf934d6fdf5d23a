// Stand-in for the Unity engine: the driver calls that Unity has no public form of. The host
// (player/) registers the scene and prefab builders, steps frames and moves the mouse.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> sInvokes = new List<Tuple<MonoBehaviour, string, float>>();
		private static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Func<GameObject>> sPrefabs = new Dictionary<string, Func<GameObject>>();
		private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		private static int sBuilding;
		internal static string sPendingScene;
		internal static string sSceneName = string.Empty;

		public static int frameCount { get; private set; }

		public static void RegisterScene(string iName, Action iBuilder) { sScenes[iName] = iBuilder; }
		public static void RegisterPrefab(string iPath, Func<GameObject> iBuilder) { sPrefabs[iPath] = iBuilder; }

		/// <summary>
		/// An empty world at time zero. PlayerPrefs are emptied too, unless the saved file is kept,
		/// as for a restart of the game.
		/// </summary>
		public static void Reset(bool iKeepSavedPrefs = false)
		{
			foreach (GameObject aObject in sObjects.ToArray())
			{
				aObject.mDestroyed = true;
				foreach (Component aComponent in aObject.mComponents) aComponent.mDestroyed = true;
			}
			sObjects.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sPendingScene = null;
			sSceneName = string.Empty;
			frameCount = 0;
			Time.time = 0f;
			Input.set(Vector3.zero, false, false, false);
			PlayerPrefs.reset(iKeepSavedPrefs);
		}

		/// <summary>
		/// One frame: a pending scene load, Start, Update, Invoke, then coroutines.
		/// </summary>
		public static void Step()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			if (sPendingScene != null) loadScene();
			foreach (MonoBehaviour aBehaviour in Behaviours(null))
			{
				if (!aBehaviour.mStarted && IsLive(aBehaviour)) { aBehaviour.mStarted = true; Send(aBehaviour, "Start"); }
			}
			foreach (MonoBehaviour aBehaviour in Behaviours(null))
			{
				if (aBehaviour.mStarted && IsLive(aBehaviour)) Send(aBehaviour, "Update");
			}
			foreach (Tuple<MonoBehaviour, string, float> aInvoke in sInvokes.ToArray())
			{
				if (aInvoke.Item3 > Time.time) continue;
				sInvokes.Remove(aInvoke);
				if (Object.Alive(aInvoke.Item1)) Send(aInvoke.Item1, aInvoke.Item2);
			}
			foreach (Coroutine aCoroutine in sCoroutines.ToArray()) aCoroutine.step();
			sCoroutines.RemoveAll(c => c.done);
		}

		public static void Run(float iSeconds)
		{
			for (int i = 0; i < Math.Round(iSeconds / Time.deltaTime); i++) Step();
		}

		/// <summary>
		/// Presses the mouse at a screen point for one frame; it stays held until Release.
		/// </summary>
		public static void Press(Vector3 iScreenPoint)
		{
			Input.set(iScreenPoint, true, false, true);
			Step();
			Input.set(iScreenPoint, false, false, true);
		}

		/// <summary>
		/// Releases the mouse at a screen point for one frame.
		/// </summary>
		public static void Release(Vector3 iScreenPoint)
		{
			Input.set(iScreenPoint, false, true, false);
			Step();
			Input.set(iScreenPoint, false, false, false);
		}

		public static void Pause(bool iPause)
		{
			foreach (MonoBehaviour aBehaviour in Behaviours(null)) Send(aBehaviour, "OnApplicationPause", iPause);
		}

		private static void loadScene()
		{
			string aName = sPendingScene;
			sPendingScene = null;
			foreach (GameObject aObject in sObjects.ToArray())
			{
				if (aObject.transform.parent == null && !aObject.mKeep) Object.Destroy(aObject);
			}
			sSceneName = aName;
			Action aBuilder;
			if (sScenes.TryGetValue(aName, out aBuilder)) build(() => { aBuilder(); return null; });
		}

		/// <summary>
		/// Objects built for a scene or a prefab have their fields set before any Awake runs.
		/// </summary>
		private static GameObject build(Func<GameObject> iBuilder)
		{
			sBuilding++;
			GameObject aRoot;
			try { aRoot = iBuilder(); }
			finally { sBuilding--; }
			AwakePending();
			return aRoot;
		}

		internal static GameObject LoadPrefab(string iPath)
		{
			return sPrefabs.ContainsKey(iPath) ? new GameObject(iPath, false) { mPrefab = iPath } : null;
		}

		internal static GameObject Instantiate(GameObject iPrefab)
		{
			GameObject aObject = build(sPrefabs[iPrefab.mPrefab]);
			aObject.name += "(Clone)";
			return aObject;
		}

		/// <summary>
		/// Awake, once, for every script of an active object that has not had it.
		/// </summary>
		internal static void AwakePending()
		{
			if (sBuilding > 0) return;
			foreach (GameObject aObject in sObjects.ToArray())
			{
				foreach (Component aComponent in aObject.mComponents.ToArray())
				{
					MonoBehaviour aBehaviour = aComponent as MonoBehaviour;
					if (aBehaviour == null || aBehaviour.mAwoken || !aObject.activeInHierarchy) continue;
					aBehaviour.mAwoken = true;
					Send(aBehaviour, "Awake");
				}
			}
		}

		internal static bool IsLive(MonoBehaviour iBehaviour)
		{
			return Object.Alive(iBehaviour) && iBehaviour.mAwoken && iBehaviour.enabled && iBehaviour.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// The live scripts of a subtree, or of the whole world when the root is null.
		/// </summary>
		internal static List<MonoBehaviour> Behaviours(GameObject iRoot)
		{
			List<MonoBehaviour> aFound = new List<MonoBehaviour>();
			foreach (GameObject aObject in iRoot == null ? sObjects : Subtree(iRoot))
			{
				foreach (Component aComponent in aObject.mComponents)
				{
					if (aComponent is MonoBehaviour && IsLive((MonoBehaviour)aComponent)) aFound.Add((MonoBehaviour)aComponent);
				}
			}
			return aFound;
		}

		internal static List<GameObject> Subtree(GameObject iRoot)
		{
			List<GameObject> aFound = new List<GameObject> { iRoot };
			for (int i = 0; i < aFound.Count; i++)
			{
				foreach (Transform aChild in aFound[i].transform) aFound.Add(aChild.gameObject);
			}
			return aFound;
		}

		/// <summary>
		/// Calls a message by name, most derived type first, private ones included. An exception is
		/// logged, as Unity does, and the frame goes on. False when the script has no such method.
		/// </summary>
		internal static bool Send(MonoBehaviour iBehaviour, string iMethod, object iValue = null)
		{
			MethodInfo aMethod = find(iBehaviour.GetType(), iMethod);
			if (aMethod == null) return false;
			try { aMethod.Invoke(iBehaviour, aMethod.GetParameters().Length == 0 ? null : new object[] { iValue }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		private static MethodInfo find(Type iType, string iMethod)
		{
			string aKey = iType.FullName + ":" + iMethod;
			MethodInfo aFound;
			if (sMethods.TryGetValue(aKey, out aFound)) return aFound;
			for (Type aType = iType; aFound == null && aType != typeof(MonoBehaviour); aType = aType.BaseType)
			{
				foreach (MethodInfo aMethod in aType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (aMethod.Name == iMethod && aMethod.GetParameters().Length <= 1) { aFound = aMethod; break; }
				}
			}
			return sMethods[aKey] = aFound;
		}
	}
}
