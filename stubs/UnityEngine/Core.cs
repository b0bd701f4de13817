// Stand-in for the Unity engine: object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform), Instantiate/Destroy, coroutines and invokes. The frame loop itself is Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string _name;
		int id;
		internal bool destroyed;
		static int nextId;
		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id != 0 ? id : (id = ++nextId);
		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		internal Object CloneRaw() { var o = this is Material mt ? new Material(mt) : (Object)MemberwiseClone(); o.id = 0; o.name = name + "(Clone)"; return o; }

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) Host.QueueDestroy(obj, Time.t + t); }
		// Nothing to keep: no scene is loaded over another here, each the host starts is new.
		public static void DontDestroyOnLoad(Object obj) { }
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Host.SceneComponents(false).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool isAsset;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset) {
			this.name = name; isAsset = asset;
			var tr = new Transform(); tr.go = this; comps.Add(tr);
			if (!asset) Host.objects.Add(this);
		}
		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.p == null || transform.p.gameObject.activeInHierarchy);
		internal bool Live => !isAsset && !destroyed && activeInHierarchy;
		public void SetActive(bool v) { if (active == v) return; active = v; SyncTree(); }
		internal void SyncTree() {
			foreach (var c in comps.ToArray()) c.Sync();
			foreach (var ch in transform.kids.ToArray()) ch.gameObject.SyncTree();
		}
		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (var ch in transform.kids.ToArray()) foreach (var g in ch.gameObject.Tree()) yield return g;
		}
		internal void SetAsset(bool asset) {
			foreach (var g in Tree().ToList()) {
				if (g.isAsset == asset) continue;
				g.isAsset = asset;
				if (asset) Host.objects.Remove(g); else Host.objects.Add(g);
			}
			if (!asset) SyncTree();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			var c = Cloner.New(type);
			c.go = this; comps.Add(c);
			c.Sync();
			return c;
		}
		public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.destroyed) return t; return default; }
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool inactive) {
			list.AddRange(GetComponents<T>());
			foreach (var ch in transform.kids) if (inactive || ch.gameObject.activeSelf) ch.gameObject.Collect(list, inactive);
		}
		/// <summary>
		/// A message that no component answers is dropped silently here, while Unity's default
		/// SendMessageOptions.RequireReceiver logs an error for it.
		/// </summary>
		public void SendMessage(string methodName) => Send(methodName, false, null);
		public void SendMessage(string methodName, object value) => Send(methodName, true, value);
		void Send(string name, bool hasArg, object value) {
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, name, hasArg, value);
		}

		public static GameObject Find(string path) {
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path[0] == '/';
			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			foreach (var g in Host.objects.ToArray()) {
				if (g.name != parts[0] || !g.Live || (rooted && g.transform.p != null)) continue;
				var t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.kids.FirstOrDefault(k => k.name == parts[i] && k.gameObject.activeSelf);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws for a tag missing
		/// from its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.Live);
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started, on;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get => go?.tag; set => go.tag = value; }
		public T GetComponent<T>() => go != null ? go.GetComponent<T>() : default;
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		internal virtual bool SelfEnabled => true;
		internal virtual void Tick(float dt) { }
		internal virtual void OnEngineEnable() { }

		// Brings Awake / OnEnable / OnDisable in line with the object's state.
		internal void Sync() {
			if (destroyed || go == null) return;
			bool live = go.Live;
			if (!live && this is MonoBehaviour mo) Host.StopCoroutines(mo);
			if (live && !awoken) {
				awoken = true;
				if (this is MonoBehaviour mb) Messages.Call(mb, "Awake");
				live = go.Live && !destroyed;
			}
			bool want = live && SelfEnabled;
			if (want == on) return;
			on = want;
			if (this is MonoBehaviour m) Messages.Call(m, want ? "OnEnable" : "OnDisable");
			else if (want) OnEngineEnable();
		}
	}

	public class Behaviour : Component {
		internal bool en = true;
		public bool enabled { get => en; set { if (en == value) return; en = value; Sync(); } }
		internal override bool SelfEnabled => en;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Inv { mb = this, method = methodName, due = Time.t + time });
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.mb == (object)this && i.method == methodName);
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (go == null || !go.Live) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			co.Advance();
			return co;
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double wait;
		internal int frame = -1;
		internal Coroutine waitFor;
		internal bool Ready => !done && frame != Time.frameCount && Time.t + 1e-5 >= wait && (waitFor == null || waitFor.done);
		internal void Advance() {
			frame = Time.frameCount; waitFor = null;
			// An exception ends the coroutine and is rethrown to whatever advanced it,
			// StartCoroutine or Host.Step, while Unity logs such an exception and lets its caller
			// go on.
			try {
				while (stack.Count > 0 && !done) {
					var top = stack.Peek();
					if (!top.MoveNext()) { stack.Pop(); continue; }
					switch (top.Current) {
						case WaitForSeconds w: wait = Time.t + w.seconds; return;
						case IEnumerator e: stack.Push(e); continue;
						case Coroutine c: waitFor = c; return;
						default: return;
					}
				}
				done = true;
			} catch { done = true; throw; }
		}
	}

	// Finds and calls messages (private ones too) by name; lookups are cached per type.
	static class Messages {
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, int argc) {
			if (cache.TryGetValue((type, name, argc), out var m)) return m;
			var all = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				all.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition));
			m = all.FirstOrDefault(x => x.GetParameters().Length == argc) ?? all.FirstOrDefault();
			return cache[(type, name, argc)] = m;
		}
		internal static object Call(MonoBehaviour mb, string name) {
			var m = Find(mb.GetType(), name, 0);
			return m == null || m.GetParameters().Length != 0 ? null : m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
		internal static void Call(MonoBehaviour mb, string name, bool hasArg, object value) {
			var m = Find(mb.GetType(), name, hasArg ? 1 : 0);
			if (m == null) return;
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) {
				var pt = ps[0].ParameterType;
				if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, pt);
				args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public sealed class Transform : Component, IEnumerable {
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		/// <summary>
		/// This is read-only here, as is eulerAngles below, while Unity lets both be set.
		/// </summary>
		public Vector3 localEulerAngles { get => lr.eulerAngles; }
		public Vector3 position { get => p == null ? lp : p.TransformPoint(lp); set => lp = p == null ? value : p.InverseTransformPoint(value); }
		public Quaternion rotation { get => p == null ? lr : p.rotation * lr; set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; }
		public Vector3 lossyScale => p == null ? ls : Vector3.Scale(p.lossyScale, ls);
		public Vector3 TransformPoint(Vector3 v) { var r = lp + lr * Vector3.Scale(ls, v); return p == null ? r : p.TransformPoint(r); }
		public Vector3 InverseTransformPoint(Vector3 v) {
			if (p != null) v = p.InverseTransformPoint(v);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
		public void Translate(Vector3 v) => position += rotation * v;
		public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);

		public Transform parent { get => p; set => SetParent(value, true); }
		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
			p?.kids.Remove(this);
			p = parent;
			p?.kids.Add(this);
			if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? wsc : Div(wsc, p.lossyScale); }
			if (go.destroyed) return;
			if (p != null && p.go.isAsset != go.isAsset) go.SetAsset(p.go.isAsset);
			else go.SyncTree();
		}
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
		public Transform Find(string path) {
			if (string.IsNullOrEmpty(path)) return null;
			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			IEnumerable<Transform> level = path[0] == '/' ? Host.objects.Where(g => g.transform.p == null).Select(g => g.transform).ToList() : kids;
			Transform t = null;
			foreach (var part in parts) {
				t = level.FirstOrDefault(k => k.name == part);
				if (t == null) return null;
				level = t.kids;
			}
			return t;
		}
		internal void CopyLocal(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
	}

	// Instantiate: deep copy of a GameObject tree with references inside the tree remapped.
	static class Cloner {
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly HashSet<Type> core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };
		internal static bool IsStandIn(Assembly a) { var n = a.GetName().Name; return n == "UnityEngine" || n == "NGUI"; }

		internal static Component New(Type t) {
			var c = (Component)NewObj(t);
			if (c is Behaviour b) b.en = true;
			return c;
		}
		static object NewObj(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		internal static Object Clone(Object original, Transform parent, bool pose, Vector3 pos, Quaternion rot) {
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return original.CloneRaw();
			var map = new Dictionary<Object, Object>();
			var root = CopyGo(src, map);
			root.name = src.name + "(Clone)";
			var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (var kv in map.ToList())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map, seen);
			var t = root.transform;
			if (parent != null) { t.CopyLocal(src.transform); t.p = parent; parent.kids.Add(t); }
			else { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
			if (pose) { t.position = pos; t.rotation = rot; }
			root.SetAsset(parent != null && parent.go.isAsset);
			return map[original];
		}
		static GameObject CopyGo(GameObject s, Dictionary<Object, Object> map) {
			var g = new GameObject(s.name, true) { tag = s.tag, layer = s.layer };
			if (!s.activeSelf) g.SetActive(false);
			map[s] = g; map[s.transform] = g.transform;
			g.transform.CopyLocal(s.transform);
			foreach (var c in s.comps) {
				if (c is Transform || c.destroyed) continue;
				var n = New(c.GetType());
				n.go = g; g.comps.Add(n); map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).en = b.en;
			}
			foreach (var k in s.transform.kids) {
				var kt = CopyGo(k.gameObject, map).transform;
				kt.p = g.transform; g.transform.kids.Add(kt);
			}
			return g;
		}
		static FieldInfo[] FieldsOf(Type type) {
			if (fields.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var b = type; b != null && b != typeof(object); b = b.BaseType) {
				if (core.Contains(b)) continue;
				bool standIn = IsStandIn(b.Assembly);
				foreach (var f in b.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!standIn && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
					list.Add(f);
				}
			}
			return fields[type] = list.ToArray();
		}
		static void CopyFields(object s, object d, Dictionary<Object, Object> map, Dictionary<object, object> seen) {
			foreach (var f in FieldsOf(s.GetType())) f.SetValue(d, Copy(f.GetValue(s), map, seen));
		}
		static object Copy(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is Type) return v;
			if (t.IsValueType && (t.Assembly == typeof(object).Assembly || IsStandIn(t.Assembly))) return v;
			// A plain object reached through two fields yields one shared copy here, while Unity's
			// serializer without SerializeReference gives each field a copy of its own.
			if (seen.TryGetValue(v, out var done)) return done;
			if (v is Array a) {
				var na = Array.CreateInstance(t.GetElementType(), a.Length); seen[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, seen), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var nl = (IList)Activator.CreateInstance(t); seen[v] = nl;
				foreach (var e in (IList)v) nl.Add(Copy(e, map, seen));
				return nl;
			}
			// Dictionary contents are copied into the clone here, while Unity does not serialize
			// dictionaries, so its Instantiate leaves such a field as the new object's initializer
			// set it.
			if (v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null) {
				var nd = (IDictionary)Activator.CreateInstance(t); seen[v] = nd;
				foreach (DictionaryEntry e in dict) nd[Copy(e.Key, map, seen)] = Copy(e.Value, map, seen);
				return nd;
			}
			if (t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System")) return v;
			// Any other class is copied field by field here even without [Serializable], while
			// Unity's Instantiate skips fields of a custom class type that lacks that attribute.
			var n = NewObj(t); seen[v] = n;
			CopyFields(v, n, map, seen);
			return n;
		}
	}
}
