// Stand-in for the Unity engine's player loop, the host side: scenes registered by name, frames
// stepped on a game clock (Start, Update, Invoke, coroutines, then destroys and level loads at the
// end of the frame), messages by method name. The example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float fFrameTime = 1f / 30f;
		public static readonly List<string> lErrors = new List<string>();

		internal static double dTime;
		internal static int iFrame;
		internal static readonly List<GameObject> lObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> lBehaviours = new List<MonoBehaviour>();

		static readonly Dictionary<string, Action> dicScenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> lCoroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string sMethod, double dTime)> lInvokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(Object o, double dTime)> lDestroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> dicMethods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly Dictionary<string, Type> dicTypes = new Dictionary<string, Type>();
		static string sPendingLevel;

		public static void RegisterScene(string sName, Action build) { dicScenes[sName] = build; }

		// 全シーンを破棄して時計を0に戻す(テスト毎の新しい起動)
		public static void Reset()
		{
			foreach (GameObject go in lObjects.ToArray()) DestroyNow(go);
			lCoroutines.Clear();
			lInvokes.Clear();
			lDestroys.Clear();
			sPendingLevel = null;
			dTime = 0;
			iFrame = 0;
			Resources.ClearCache();
			lErrors.Clear();
		}

		public static void Run(float fSeconds)
		{
			double dEnd = dTime + fSeconds - fFrameTime / 2;
			while (dTime < dEnd) Step();
		}

		// 1フレーム: Start, Update, 入力(onInput), Invoke, コルーチン, 破棄, シーン読み込み
		public static void Step(Action onInput = null)
		{
			iFrame++;
			dTime += fFrameTime;
			foreach (MonoBehaviour mb in lBehaviours.ToArray())
			{
				if (IsLive(mb) && mb.bAwoken && !mb.bStarted)
				{
					mb.bStarted = true;
					Call(mb, "Start", null, false);
				}
			}
			foreach (MonoBehaviour mb in lBehaviours.ToArray())
			{
				if (IsLive(mb) && mb.bStarted) Call(mb, "Update", null, false);
			}
			if (onInput != null) Guard(onInput);
			foreach (var inv in lInvokes.ToArray())
			{
				if (inv.dTime > dTime + 1e-6 || !lInvokes.Remove(inv) || inv.mb.bDestroyed) continue;
				Call(inv.mb, inv.sMethod, null, false);
			}
			foreach (Coroutine co in lCoroutines.ToArray())
			{
				if (co.bDone) continue;
				if (co.mbOwner.bDestroyed || !co.mbOwner.gameObject.activeInHierarchy) co.bDone = true;
				else if (iFrame >= co.iWakeFrame && dTime >= co.dWakeTime - 1e-6) Resume(co);
			}
			lCoroutines.RemoveAll(co => co.bDone);
			foreach (var d in lDestroys.ToArray())
			{
				if (d.dTime > dTime + 1e-6) continue;
				lDestroys.Remove(d);
				DestroyNow(d.o);
			}
			if (sPendingLevel != null)
			{
				string sLevel = sPendingLevel;
				sPendingLevel = null;
				foreach (GameObject go in lObjects.ToArray())
				{
					if (go.transform.parent == null) DestroyNow(go);
				}
				lCoroutines.Clear();
				lInvokes.Clear();
				lDestroys.Clear();
				if (dicScenes.TryGetValue(sLevel, out Action build)) Guard(build);
				else Debug.LogError("Scene '" + sLevel + "' couldn't be loaded");
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in lBehaviours.ToArray())
			{
				if (!mb.bDestroyed) Call(mb, "OnApplicationQuit", null, false);
			}
			PlayerPrefs.Save();
		}

		internal static void RequestLevel(string sName) { sPendingLevel = sName; }

		static bool IsLive(MonoBehaviour mb) { return !mb.bDestroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception ex) { LogException(ex); }
		}

		internal static void LogException(Exception ex)
		{
			if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		//---- 起動・破棄

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.bAwoken) return;
			mb.bAwoken = true;
			Call(mb, "Awake", null, false);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.bInScene || !go.activeInHierarchy) return;
			foreach (Component c in go.lComponents.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.bDestroyed) Awaken(mb);
			}
			foreach (Transform tr in go.transform.lChildren.ToArray())
			{
				if (tr.gameObject.bActiveSelf) AwakeTree(tr.gameObject);
			}
		}

		internal static void Destroy(Object o, float t)
		{
			if (o == null) return;
			lDestroys.Add((o, dTime + t));
		}

		static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				foreach (Transform tr in go.transform.lChildren.ToArray()) DestroyNow(tr.gameObject);
				foreach (Component c in go.lComponents.ToArray()) DestroyNow(c);
				go.bDestroyed = true;
				go.transform.parent?.lChildren.Remove(go.transform);
				lObjects.Remove(go);
				return;
			}
			Component comp = (Component)o;
			if (comp is MonoBehaviour mb)
			{
				if (mb.bAwoken) Call(mb, "OnDestroy", null, false);
				lBehaviours.Remove(mb);
			}
			comp.bDestroyed = true;
			comp.gameObject.lComponents.Remove(comp);
		}

		// Instantiate: 子・コンポーネントとフィールド値を複製し、複製内を指す参照は複製側へ付け替える
		internal static GameObject Clone(GameObject goSrc)
		{
			var dicMap = new Dictionary<Object, Object>();
			GameObject goNew = CloneTree(goSrc, dicMap);
			goNew.name = goSrc.name + "(Clone)";
			foreach (Object o in dicMap.Values)
			{
				if (!(o is Component c) || c is Transform) continue;
				foreach (FieldInfo fi in CopiedFields(c.GetType()))
				{
					if (fi.GetValue(c) is Object oRef && dicMap.TryGetValue(oRef, out Object oNew)) fi.SetValue(c, oNew);
				}
			}
			AwakeTree(goNew);
			return goNew;
		}

		static GameObject CloneTree(GameObject goSrc, Dictionary<Object, Object> dicMap)
		{
			var go = new GameObject(goSrc.name, true) { bPlaceholder = goSrc.bPlaceholder, bActiveSelf = goSrc.bActiveSelf };
			dicMap[goSrc] = go;
			go.transform.localPosition = goSrc.transform.localPosition;
			go.transform.localScale = goSrc.transform.localScale;
			go.transform.localRotation = goSrc.transform.localRotation;
			foreach (Component c in goSrc.lComponents)
			{
				if (c is Transform) continue;
				var cNew = (Component)Activator.CreateInstance(c.GetType());
				// Every instance field, private ones too, is copied as it stands, so a list, array
				// or other reference field ends up shared by the original and the clone. Unity's
				// Instantiate copies only serialized fields (public ones and those marked
				// SerializeField) and gives the clone its own copies of them; other fields keep
				// their initial values.
				foreach (FieldInfo fi in CopiedFields(c.GetType())) fi.SetValue(cNew, fi.GetValue(c));
				if (c is Behaviour b) ((Behaviour)cNew).enabled = b.enabled;
				go.Attach(cNew);
				dicMap[c] = cNew;
			}
			foreach (Transform tr in goSrc.transform.lChildren)
			{
				CloneTree(tr.gameObject, dicMap).transform.Attach(go.transform);
			}
			return go;
		}

		// エンジン側の基底クラスの状態は複製しない
		static IEnumerable<FieldInfo> CopiedFields(Type t)
		{
			for (; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return fi;
			}
		}

		// 代用品に求められた型: 派生が一つだけならその派生(どちらの名前で探しても同じ部品になる)
		internal static Type PlaceholderType(Type t)
		{
			Type[] aSub = t.Assembly.GetTypes().Where(s => s.BaseType == t).ToArray();
			return aSub.Length == 1 ? PlaceholderType(aSub[0]) : t;
		}

		internal static Type FindType(string sName)
		{
			if (!dicTypes.TryGetValue(sName, out Type t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.FirstOrDefault(x => x.Name == sName && typeof(Component).IsAssignableFrom(x));
				dicTypes[sName] = t;
			}
			return t;
		}

		//---- メッセージ・コルーチン・Invoke

		static MethodInfo FindMethod(Type t, string sName, bool bHasValue)
		{
			if (dicMethods.TryGetValue((t, sName, bHasValue), out MethodInfo mi)) return mi;
			var lFound = new List<MethodInfo>();
			for (Type x = t; x != null; x = x.BaseType)
			{
				lFound.AddRange(x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == sName && m.GetParameters().Length <= 1));
			}
			mi = lFound.OrderBy(m => m.GetParameters().Length == (bHasValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
			dicMethods[(t, sName, bHasValue)] = mi;
			return mi;
		}

		// 引数1つのメソッドには値を渡し、引数なしのメソッドには渡さない。IEnumeratorはコルーチンとして開始
		static bool Call(MonoBehaviour mb, string sMethod, object value, bool bHasValue)
		{
			MethodInfo mi = FindMethod(mb.GetType(), sMethod, bHasValue);
			if (mi == null) return false;
			object result = null;
			try { result = mi.Invoke(mb, Arguments(mi, value, bHasValue)); }
			catch (Exception ex) { LogException(ex); }
			if (result is IEnumerator routine) StartCoroutine(mb, routine, sMethod);
			return true;
		}

		static object[] Arguments(MethodInfo mi, object value, bool bHasValue)
		{
			ParameterInfo[] aParams = mi.GetParameters();
			if (aParams.Length == 0) return null;
			if (bHasValue) return new[] { value };
			ParameterInfo p = aParams[0];
			return new[] { p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null) };
		}

		internal static void SendMessage(GameObject go, string sMethod, object value, bool bHasValue)
		{
			bool bReceived = false;
			foreach (Component c in go.lComponents.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.bDestroyed) bReceived |= Call(mb, sMethod, value, bHasValue);
			}
			if (!bReceived) Debug.LogError("SendMessage " + sMethod + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string sName)
		{
			var co = new Coroutine { mbOwner = mb, routine = routine, sName = sName };
			lCoroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, string sMethod, object value, bool bHasValue)
		{
			MethodInfo mi = FindMethod(mb.GetType(), sMethod, bHasValue);
			if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
			{
				Debug.LogError("Coroutine '" + sMethod + "' couldn't be started!");
				return null;
			}
			return StartCoroutine(mb, (IEnumerator)mi.Invoke(mb, Arguments(mi, value, bHasValue)), sMethod);
		}

		static void Resume(Coroutine co)
		{
			bool bMore = false;
			try { bMore = co.routine.MoveNext(); }
			catch (Exception ex) { LogException(ex); }
			if (!bMore)
			{
				co.bDone = true;
				return;
			}
			co.iWakeFrame = iFrame + 1;
			// Only WaitForSeconds delays by time. Any other yielded value resumes on the next
			// frame, including WaitForEndOfFrame or a Coroutine from StartCoroutine, whereas Unity
			// waits for a yielded Coroutine to finish.
			co.dWakeTime = co.routine.Current is WaitForSeconds w ? dTime + w.fSeconds : 0;
		}

		internal static void StopCoroutine(MonoBehaviour mb, string sMethod)
		{
			foreach (Coroutine co in lCoroutines)
			{
				if (co.mbOwner == mb && co.sName == sMethod) co.bDone = true;
			}
		}

		internal static void Invoke(MonoBehaviour mb, string sMethod, float t) { lInvokes.Add((mb, sMethod, dTime + t)); }
		internal static void CancelInvoke(MonoBehaviour mb, string sMethod) { lInvokes.RemoveAll(i => i.mb == mb && i.sMethod == sMethod); }
		internal static bool IsInvoking(MonoBehaviour mb, string sMethod) { return lInvokes.Exists(i => i.mb == mb && i.sMethod == sMethod); }
	}
}
