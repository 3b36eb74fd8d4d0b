// Stand-in for the Unity player loop: the frame loop (this stand-in's own API), messages, coroutines, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// The frame loop. Engine.Frame(dt) runs one frame of dt seconds of real time.
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> s_nextFrame = new List<Action>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static float s_fixedAccumulator;

		/// Raised for every line the game logs (Debug.Log and friends).
		public static event Action<string> Logged;

		internal static void RaiseLogged(string line) { Logged?.Invoke(line); }

		/// Ends the running game as quitting it does (every object destroyed, with its OnDestroy), then clears
		/// the time and the input, ready for a fresh start.
		public static void Reset()
		{
			foreach (var g in s_objects.ToArray())
				if (!g._destroyed && g.transform._parent == null) Guarded(() => DestroyNow(g));
			s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_destroyQueue.Clear(); s_nextFrame.Clear();
			s_fixedAccumulator = 0f;
			Time.ResetClock();
			Input.Reset();
			Resources.Reset();
			Physics.Reset();
			Application.Reset();
			Screen.width = 320; Screen.height = 480;
			// A Unity player seeds Random differently at each start, but here every reset reseeds
			// it with one fixed value and sets a 320 by 480 screen, so runs repeat.
			Random.InitState(12345);
		}

		/// Queues an action for the start of the next frame.
		public static void NextFrame(Action action) { s_nextFrame.Add(action); }

		/// Runs one frame of deltaTime seconds (real time; the game's time is scaled by Time.timeScale).
		public static void Frame(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();
			var actions = s_nextFrame.ToArray();
			s_nextFrame.Clear();
			foreach (var a in actions) Guarded(a);

			CallStarts();

			s_fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				Time.SetDelta(Time.fixedDeltaTime);
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.SetDelta(frameDelta);

			CallAll("Update");
			RunCoroutines(1);
			CallAll("LateUpdate");
			RunCoroutines(2);
			// Destroys fall due here only after LateUpdate and the end-of-frame coroutines. Unity
			// carries out Destroy after the update loop and before rendering, so in Unity a
			// coroutine resumed by WaitForEndOfFrame finds the object already gone, but here it
			// still finds it.
			ProcessDestroys();
		}

		/// Tells every script that the application paused or resumed (OnApplicationPause).
		public static void ApplicationPause(bool paused)
		{
			foreach (var mb in s_behaviours.ToArray())
				if (!mb._destroyed && mb.gameObject.activeInHierarchy) Guarded(() => InvokeMessage(mb, "OnApplicationPause", paused));
		}

		// ---------------- registry

		internal static void Register(GameObject g) { s_objects.Add(g); }
		internal static void RegisterBehaviour(MonoBehaviour mb) { if (!mb.gameObject._isAsset) s_behaviours.Add(mb); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (var g in s_objects.ToArray()) if (!g._destroyed && !g._isAsset) yield return g;
		}

		internal static Type FindType(string name)
		{
			if (s_types.TryGetValue(name, out var t)) return t;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				t = types.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x) && !x.IsAbstract);
				if (t != null) break;
			}
			s_types[name] = t;
			return t;
		}

		internal static Type ConcreteFor(Type type)
		{
			if (type == typeof(Collider)) return typeof(BoxCollider);
			return type;
		}

		// ---------------- messages

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = type.FullName + "::" + name;
			if (s_methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			s_methods[key] = m;
			return m;
		}

		internal static bool InvokeMessage(Object target, string name, object arg)
		{
			var m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args;
			if (ps.Length == 0) args = new object[0];
			else
			{
				var a = arg;
				if (a == null && ps[0].ParameterType.IsValueType) a = Activator.CreateInstance(ps[0].ParameterType);
				else if (a != null && !ps[0].ParameterType.IsInstanceOfType(a))
				{
					try { a = Convert.ChangeType(a, ps[0].ParameterType); } catch { a = ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null; }
				}
				args = new[] { a };
			}
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			return true;
		}

		internal static bool Send(GameObject g, string name, object arg)
		{
			bool any = false;
			foreach (var c in g._components.ToArray())
				if (c is MonoBehaviour mb && !mb._destroyed) any |= InvokeMessage(mb, name, arg);
			return any;
		}

		/// Unity logs an exception thrown by a script and goes on with the frame.
		internal static void Guarded(Action call)
		{
			try { call(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static void CallStarts()
		{
			foreach (var mb in s_behaviours.ToArray())
			{
				if (mb._started || mb._destroyed || !mb._enabled || !mb._awoken || !mb.gameObject.activeInHierarchy) continue;
				mb._started = true;
				Guarded(() => InvokeMessage(mb, "Start", null));
			}
		}

		static void CallAll(string message)
		{
			foreach (var mb in s_behaviours.ToArray())
			{
				if (mb._destroyed || !mb._enabled || !mb.gameObject.activeInHierarchy) continue;
				if (!mb._started) { mb._started = true; Guarded(() => InvokeMessage(mb, "Start", null)); if (mb._destroyed || !mb._enabled || !mb.gameObject.activeInHierarchy) continue; }
				Guarded(() => InvokeMessage(mb, message, null));
			}
		}

		internal static void OnComponentAdded(Component c)
		{
			var g = c.gameObject;
			if (g._isAsset) return;
			if (c is MonoBehaviour mb && g.activeInHierarchy)
			{
				mb._awoken = true;
				InvokeMessage(mb, "Awake", null);
				if (mb._enabled && !mb._destroyed && g.activeInHierarchy) { mb._enabledDispatched = true; InvokeMessage(mb, "OnEnable", null); }
			}
		}

		internal static void OnEnabledChanged(MonoBehaviour mb)
		{
			if (!mb.gameObject.activeInHierarchy) return;
			if (mb._enabled && !mb._awoken) { mb._awoken = true; InvokeMessage(mb, "Awake", null); }
			if (mb._enabled && !mb._enabledDispatched) { mb._enabledDispatched = true; InvokeMessage(mb, "OnEnable", null); }
			else if (!mb._enabled && mb._enabledDispatched) { mb._enabledDispatched = false; InvokeMessage(mb, "OnDisable", null); }
		}

		/// Fires Awake / OnEnable / OnDisable for every object below root whose activeInHierarchy changed.
		internal static void UpdateActiveState(GameObject root)
		{
			if (root._isAsset) return;
			foreach (var t in root.transform.AllDescendantsAndSelf())
			{
				var g = t.gameObject;
				bool now = g.activeInHierarchy;
				if (now == g._wasActive) continue;
				g._wasActive = now;
				foreach (var c in g._components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
					if (now)
					{
						if (!mb._awoken) { mb._awoken = true; InvokeMessage(mb, "Awake", null); }
						if (mb._enabled && !mb._enabledDispatched && g.activeInHierarchy) { mb._enabledDispatched = true; InvokeMessage(mb, "OnEnable", null); }
					}
					else
					{
						if (mb._enabledDispatched) { mb._enabledDispatched = false; InvokeMessage(mb, "OnDisable", null); }
						StopCoroutines(mb);
					}
				}
			}
		}

		// ---------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { _owner = owner };
			if (routine == null) { co._done = true; return co; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co._done = true;
				return co;
			}
			co._stack.Push(routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (co._stack.Count > 0)
			{
				if (co._owner._destroyed || co._done) { Finish(co); return; }
				var top = co._stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch { Finish(co); throw; }
				if (co._done) return;
				if (!more) { co._stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { co._stack.Push(nested); continue; }
				co._waitFor = y;
				co._lastStepFrame = Time.frameCount;
				if (y is WaitForSeconds w) co._resumeAt = Time.time + w._seconds;
				return;
			}
			Finish(co);
		}

		static void Finish(Coroutine co) { co._done = true; s_coroutines.Remove(co); }

		// phase: 1 after Update, 2 end of frame
		static void RunCoroutines(int phase)
		{
			foreach (var co in s_coroutines.ToArray())
			{
				if (co._done) continue;
				if (co._owner._destroyed || !co._owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				var w = co._waitFor;
				int wp = w is WaitForEndOfFrame ? 2 : 1;
				if (wp != phase) continue;
				if (phase == 1 && co._lastStepFrame == Time.frameCount) continue;
				if (w is WaitForSeconds && Time.time < co._resumeAt - 1e-5f) continue;
				if (w is Coroutine inner && !inner._done) continue;
				Guarded(() => Step(co));
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in s_coroutines.ToArray())
				if (ReferenceEquals(co._owner, owner)) Finish(co);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var co in s_coroutines.ToArray())
				if (ReferenceEquals(co._owner, owner) && ReferenceEquals(co._stack.Last(), routine)) Finish(co);
		}

		// ---------------- destroy

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (var e in s_destroyQueue.ToArray())
			{
				if (e.Value > Time.time + 1e-5f) continue;
				s_destroyQueue.Remove(e);
				if (!e.Key._destroyed) DestroyNow(e.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject g)
			{
				var all = g.transform.AllDescendantsAndSelf().Select(t => t.gameObject).ToList();
				foreach (var go in all)
					foreach (var c in go._components.ToArray())
						if (c is MonoBehaviour mb && mb._enabledDispatched) { mb._enabledDispatched = false; SafeMessage(mb, "OnDisable"); }
				foreach (var go in all)
					foreach (var c in go._components.ToArray())
						if (c is MonoBehaviour mb && mb._awoken) SafeMessage(mb, "OnDestroy");
				if (g.transform._parent != null) g.transform._parent._children.Remove(g.transform);
				foreach (var go in all)
				{
					foreach (var c in go._components) { c._destroyed = true; if (c is MonoBehaviour mb) { s_behaviours.Remove(mb); StopCoroutines(mb); } }
					go._destroyed = true;
					s_objects.Remove(go);
				}
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is silently ignored here, whereas Unity keeps the
				// Transform and logs an error.
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					if (mb._enabledDispatched) { mb._enabledDispatched = false; SafeMessage(mb, "OnDisable"); }
					if (mb._awoken) SafeMessage(mb, "OnDestroy");
					s_behaviours.Remove(mb);
					StopCoroutines(mb);
				}
				c.gameObject?._components.Remove(c);
				c._destroyed = true;
			}
			else obj._destroyed = true;
		}

		static void SafeMessage(MonoBehaviour mb, string name)
		{
			try { InvokeMessage(mb, name, null); }
			catch (Exception e) { Debug.LogError(name + " of " + mb.GetType().Name + ": " + e); }
		}

		// ---------------- instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject g) return CloneGameObject(g, position, rotation);
			if (original is Component c)
			{
				var go = CloneGameObject(c.gameObject, position, rotation);
				return go.FindComponent(c.GetType());
			}
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				CopyFields(so, copy, new Dictionary<Object, Object>());
				copy.name = so.name + "(Clone)";
				return copy;
			}
			var o = (Object)MemberwiseCloneOf(original);
			o.name = original.name + "(Clone)";
			return o;
		}

		static object MemberwiseCloneOf(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static GameObject CloneGameObject(GameObject original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(original, null, map);
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
			copy.name = original.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var t in copy.transform.AllDescendantsAndSelf()) t.gameObject._wasActive = false;
			// Awake and OnEnable for every script of the new hierarchy, as Unity does after the copy
			foreach (var t in copy.transform.AllDescendantsAndSelf())
			{
				var go = t.gameObject;
				bool active = go.activeInHierarchy;
				go._wasActive = active;
				if (!active) continue;
				foreach (var c in go._components.ToArray())
					if (c is MonoBehaviour mb && !mb._awoken && !mb._destroyed) { mb._awoken = true; InvokeMessage(mb, "Awake", null); }
			}
			foreach (var t in copy.transform.AllDescendantsAndSelf())
			{
				var go = t.gameObject;
				if (!go.activeInHierarchy) continue;
				foreach (var c in go._components.ToArray())
					if (c is MonoBehaviour mb && mb._enabled && !mb._enabledDispatched && !mb._destroyed) { mb._enabledDispatched = true; InvokeMessage(mb, "OnEnable", null); }
			}
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, true);
			g.tag = src.tag;
			g._activeSelf = src._activeSelf;
			g._isPlaceholder = src._isPlaceholder;
			map[src] = g;
			map[src.transform] = g.transform;
			var t = g.transform;
			t._localPosition = src.transform._localPosition;
			t._localRotation = src.transform._localRotation;
			t._localScale = src.transform._localScale;
			if (parent != null) { t._parent = parent; parent._children.Add(t); }
			foreach (var c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc._gameObject = g;
				g._components.Add(nc);
				if (nc is Behaviour b) b._enabled = ((Behaviour)c)._enabled;
				if (nc is MonoBehaviour mb) s_behaviours.Add(mb);
				map[c] = nc;
			}
			foreach (var child in src.transform._children) CopyTree(child.gameObject, t, map);
			return g;
		}

		static readonly Type s_componentType = typeof(Component);

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
			for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != s_componentType && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					bool serialized = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField));
					if (!serialized && !engineType) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array arr && !arr.GetType().GetElementType().IsPrimitive)
			{
				var na = (Array)arr.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
				return na;
			}
			if (v is Array prim) return prim.Clone();
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(Remap(e, map));
				return nl;
			}
			// Any other value, such as a dictionary or an instance of a serializable class, is
			// copied by reference, so the original and the clone share it. Unity's Instantiate
			// gives the clone its own copy of serialized class fields and leaves unserializable
			// fields, such as dictionaries, at their initial values.
			return v;
		}
	}
}
