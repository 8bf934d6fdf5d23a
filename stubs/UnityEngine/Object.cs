// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and life cycle
// that the game's scripts call, with no rendering. Engine (Engine.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// As in Unity, a destroyed object equals null and is false.
		/// </summary>
		internal static bool Alive(Object iObject)
		{
			return !ReferenceEquals(iObject, null) && !iObject.mDestroyed;
		}

		public static implicit operator bool(Object iObject) { return Alive(iObject); }
		public static bool operator ==(Object iA, Object iB) { return (Alive(iA) || Alive(iB)) ? ReferenceEquals(iA, iB) : true; }
		public static bool operator !=(Object iA, Object iB) { return !(iA == iB); }
		public override string ToString() { return name; }

		/// <summary>
		/// Unlike Unity, which destroys an object only after the current Update loop and calls
		/// OnDestroy, this stub marks the object destroyed at once and sends only OnDisable.
		/// </summary>
		public static void Destroy(Object iObject)
		{
			if (!Alive(iObject)) return;
			if (iObject is GameObject) { ((GameObject)iObject).destroy(); return; }
			Component aComponent = iObject as Component;
			if (aComponent != null)
			{
				if (aComponent is MonoBehaviour && Engine.IsLive((MonoBehaviour)aComponent)) Engine.Send((MonoBehaviour)aComponent, "OnDisable");
				aComponent.gameObject.mComponents.Remove(aComponent);
			}
			iObject.mDestroyed = true;
		}

		public static void DestroyObject(Object iObject) { Destroy(iObject); }

		public static void DontDestroyOnLoad(Object iObject)
		{
			GameObject aObject = iObject as GameObject ?? ((Component)iObject).gameObject;
			aObject.transform.root.gameObject.mKeep = true;
		}

		/// <summary>
		/// Prefabs only: runs the prefab's builder again.
		/// </summary>
		public static Object Instantiate(Object iOriginal)
		{
			// Unlike Unity, which copies any object, this stub takes only a GameObject loaded as a
			// prefab and runs its registered builder again, so changes made to the loaded prefab
			// do not reach the clone.
			return Engine.Instantiate((GameObject)iOriginal);
		}

		/// <summary>
		/// The first component of that type on a live, active object.
		/// </summary>
		public static Object FindObjectOfType(Type iType)
		{
			Object[] aFound = FindObjectsOfType(iType);
			return aFound.Length > 0 ? aFound[0] : null;
		}

		/// <summary>
		/// Each object adds at most its first component of the type, so an object with two matching
		/// components gives one here, whereas Unity returns every matching component.
		/// </summary>
		public static Object[] FindObjectsOfType(Type iType)
		{
			List<Object> aFound = new List<Object>();
			foreach (GameObject aObject in Engine.sObjects)
			{
				Component aComponent = aObject.activeInHierarchy ? aObject.GetComponent(iType) : null;
				if (aComponent != null) aFound.Add(aComponent);
			}
			return aFound.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mKeep;
		internal string mPrefab;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string iName = "New Game Object") : this(iName, true) { }

		internal GameObject(string iName, bool iInScene)
		{
			name = iName;
			transform = (Transform)attach(typeof(Transform));
			if (iInScene) Engine.sObjects.Add(this);
		}

		private Component attach(Type iType)
		{
			Component aComponent = (Component)Activator.CreateInstance(iType);
			aComponent.gameObject = this;
			mComponents.Add(aComponent);
			return aComponent;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Adds the [RequireComponent] types first. Awake runs at once unless a scene or prefab is
		/// being built.
		/// </summary>
		public Component AddComponent(Type iType)
		{
			foreach (RequireComponent aRequire in iType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(aRequire.mType) == null) AddComponent(aRequire.mType);
			}
			Component aComponent = attach(iType);
			Engine.AwakePending();
			return aComponent;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type iType)
		{
			foreach (Component aComponent in mComponents)
			{
				if (iType.IsInstanceOfType(aComponent)) return aComponent;
			}
			return null;
		}

		/// <summary>
		/// Inactive objects are included here, unlike Unity, whose GetComponentsInChildren without
		/// arguments skips components on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> aFound = new List<T>();
			foreach (GameObject aObject in Engine.Subtree(this))
			{
				foreach (Component aComponent in aObject.mComponents)
				{
					if (aComponent is T) aFound.Add((T)(object)aComponent);
				}
			}
			return aFound.ToArray();
		}

		/// <summary>
		/// Unlike Unity, which sends OnEnable when an object becomes active, this stub only runs
		/// any pending Awake on activation and sends OnDisable on deactivation.
		/// </summary>
		public void SetActive(bool iValue)
		{
			if (mActive == iValue) return;
			List<MonoBehaviour> aWasLive = Engine.Behaviours(this);
			mActive = iValue;
			if (iValue) Engine.AwakePending();
			else foreach (MonoBehaviour aBehaviour in aWasLive) Engine.Send(aBehaviour, "OnDisable");
		}

		/// <summary>
		/// Calls the named method, private ones too, on each script of an active object.
		/// </summary>
		public void SendMessage(string iMethod, object iValue)
		{
			bool aFound = false;
			foreach (Component aComponent in mComponents.ToArray())
			{
				if (activeInHierarchy && aComponent is MonoBehaviour && Engine.Send((MonoBehaviour)aComponent, iMethod, iValue)) aFound = true;
			}
			if (!aFound) Debug.LogError("SendMessage " + iMethod + " has no receiver!");
		}

		internal void destroy()
		{
			foreach (MonoBehaviour aBehaviour in Engine.Behaviours(this)) Engine.Send(aBehaviour, "OnDisable");
			if (transform.parent != null) transform.parent.mChildren.Remove(transform);
			foreach (GameObject aObject in Engine.Subtree(this))
			{
				aObject.mDestroyed = true;
				foreach (Component aComponent in aObject.mComponents) aComponent.mDestroyed = true;
				Engine.sObjects.Remove(aObject);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type iType) { return gameObject.GetComponent(iType); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so changing it sends no OnEnable or OnDisable, unlike Unity,
		/// where enabled is a property that does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;

		/// <summary>
		/// Runs to the first yield at once; the rest runs in later frames while this object lives
		/// and is active.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator iRoutine)
		{
			Coroutine aCoroutine = new Coroutine(this, iRoutine);
			Engine.sCoroutines.Add(aCoroutine);
			aCoroutine.advance();
			return aCoroutine;
		}

		public void Invoke(string iMethod, float iTime)
		{
			Engine.sInvokes.Add(Tuple.Create(this, iMethod, Time.time + iTime));
		}
	}

	public sealed class Coroutine
	{
		private readonly MonoBehaviour mOwner;
		private readonly IEnumerator mRoutine;
		private object mWait;
		private float mUntil;
		private int mFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour iOwner, IEnumerator iRoutine)
		{
			mOwner = iOwner;
			mRoutine = iRoutine;
		}

		/// <summary>
		/// Goes on at once past a finished coroutine or a WWW, which the stand-in loads at once.
		/// </summary>
		internal void advance()
		{
			while (true)
			{
				bool aMore = false;
				try { aMore = mRoutine.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); }
				if (!aMore) { done = true; return; }
				mWait = mRoutine.Current;
				if ((mWait is Coroutine && ((Coroutine)mWait).done) || mWait is WWW) continue;
				mUntil = mWait is WaitForSeconds ? Time.time + ((WaitForSeconds)mWait).mSeconds : 0f;
				mFrame = Engine.frameCount;
				return;
			}
		}

		internal void step()
		{
			if (done) return;
			if (!Object.Alive(mOwner) || !mOwner.gameObject.activeInHierarchy) { done = true; return; }
			bool aReady = mWait is Coroutine ? ((Coroutine)mWait).done
				: mWait is WaitForSeconds ? Time.time >= mUntil
				: Engine.frameCount > mFrame;
			if (aReady) advance();
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float iSeconds) { mSeconds = iSeconds; }
	}

	/// <summary>
	/// Position follows the parent (its position and lossy scale); rotation is only stored.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 aPosition = position;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = aPosition;
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
			set { localPosition = mParent == null ? value : Vector3.Scale(value - mParent.position, mParent.lossyScale.inverse()); }
		}

		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string iItemName) { menuItem = iItemName; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type mType;
		public RequireComponent(Type iType) { mType = iType; }
	}
}
