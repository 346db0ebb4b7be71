// Stand-in for the Unity engine (UnityEngine): objects, game objects, transforms and the
// MonoBehaviour lifecycle, run on EngineHost's game clock. Only what the game calls; no renderer.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661	//Equalsは参照のまま(エンジン内のリストは参照で比べる)
namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool bDestroyed;

		// 破棄されたオブジェクトはnullと等しい(エンジンと同じ)
		public static bool operator ==(Object a, Object b)
		{
			bool bANull = ReferenceEquals(a, null) || a.bDestroyed;
			bool bBNull = ReferenceEquals(b, null) || b.bDestroyed;
			if (bANull || bBNull) return bANull && bBNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object o, float t = 0f) { EngineHost.Destroy(o, t); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here; any other Object fails the cast. Unity's
			// Instantiate also copies components and other objects.
			return EngineHost.Clone((GameObject)(Object)original) as T;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in EngineHost.lObjects)
			{
				// Scans every scene object, inactive ones included, while Unity's FindObjectOfType
				// returns only active objects.
				if (go.TryGetComponent(out T c)) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> lComponents = new List<Component>();
		internal bool bActiveSelf = true;
		internal bool bPlaceholder;	//プレハブの代用品: 無い子と無いコンポーネントを求められた時に作る
		internal bool bInScene;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return bActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool bScene)
		{
			this.name = name;
			bInScene = bScene;
			if (bScene) EngineHost.lObjects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		public void SetActive(bool bValue)
		{
			if (bActiveSelf == bValue) return;
			bActiveSelf = bValue;
			if (bValue) EngineHost.AwakeTree(this);
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(string sType)
		{
			Type t = EngineHost.FindType(sType);
			return t == null ? null : GetComponent(t);
		}
		public Component GetComponent(Type t)
		{
			foreach (Component c in lComponents)
			{
				if (t.IsInstanceOfType(c)) return c;
			}
			// Unity returns null for a missing component; a placeholder GameObject here adds one
			// instead.
			return bPlaceholder ? AddComponent(EngineHost.PlaceholderType(t)) : null;
		}

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = lComponents.Find(c => c is T) as T;
			return component != null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			Attach(c);
			if (c is MonoBehaviour mb && bInScene && activeInHierarchy) EngineHost.Awaken(mb);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			lComponents.Add(c);
			if (bInScene && c is MonoBehaviour mb) EngineHost.lBehaviours.Add(mb);
		}

		public void SendMessage(string methodName) { EngineHost.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { EngineHost.SendMessage(this, methodName, value, true); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform trParent;
		internal readonly List<Transform> lChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; }

		public Transform parent { get { return trParent; } set { SetParent(value); } }
		public void SetParent(Transform p)
		{
			// Keeps localPosition unchanged. Unity's parent setter and SetParent by default keep
			// the world position and change the local one instead.
			Attach(p);
			EngineHost.AwakeTree(gameObject);
		}
		internal void Attach(Transform p)
		{
			if (trParent != null) trParent.lChildren.Remove(this);
			trParent = p;
			if (p != null) p.lChildren.Add(this);
		}

		//ワールド座標(回転・拡大は持たない)
		public Vector3 position
		{
			get { return trParent == null ? localPosition : trParent.position + localPosition; }
			set { localPosition = trParent == null ? value : value - trParent.position; }
		}

		public Transform FindChild(string sPath)
		{
			Transform tr = this;
			foreach (string sName in sPath.Split('/'))
			{
				Transform trNext = tr.lChildren.Find(c => c.name == sName);
				if (trNext == null)
				{
					// Unity returns null for a missing child. Under a placeholder, the missing
					// child is created as another placeholder and the walk goes on down the path.
					if (!tr.gameObject.bPlaceholder) return null;
					GameObject go = new GameObject(sName, tr.gameObject.bInScene) { bPlaceholder = true };
					go.transform.SetParent(tr);
					trNext = go.transform;
				}
				tr = trNext;
			}
			return tr;
		}

		public IEnumerator GetEnumerator() { return lChildren.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bAwoken;
		internal bool bStarted;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return EngineHost.StartCoroutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return EngineHost.StartCoroutine(this, methodName, value, true); }
		public void StopCoroutine(string methodName) { EngineHost.StopCoroutine(this, methodName); }

		public void Invoke(string methodName, float time) { EngineHost.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mbOwner;
		internal string sName;
		internal IEnumerator routine;
		internal double dWakeTime;
		internal int iWakeFrame;
		internal bool bDone;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float fSeconds;
		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}
}
