// Stand-in for the Unity engine: the player loop. Host is this stand-in's own API (not Unity's): the
// example and the tests build scenes in code, register prefabs and step frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		internal class Inv { public MonoBehaviour mb; public string method; public double due; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double due)> pending = new List<(Object, double)>();
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		internal static readonly List<string> clicks = new List<string>();
		internal static string typed;

		public static void NewScene(string name) {
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) {
				try { DestroyNow(g); } catch (Exception e) { Debug.LogException(e); }
			}
			objects.Clear(); invokes.Clear(); coroutines.Clear(); pending.Clear(); registry.Clear(); clicks.Clear();
			typed = null;
			Input.Reset();
			Time.Reset();
			Application.loadedLevelName = name;
		}
		public static GameObject Prefab(string name, string resourcesPath = null) {
			var g = new GameObject(name, true);
			if (resourcesPath != null) Register(resourcesPath, g);
			return g;
		}
		public static void Register(string resourcesPath, GameObject prefab) => registry[resourcesPath] = prefab;
		public static void Press(KeyCode key) => Input.pendingKeys.Add(key);
		public static void MouseDown(int button) { Input.pendingDown.Add(button); }
		public static void MouseUp(int button) { Input.pendingUp.Add(button); }
		public static void Type(string text) => typed = text;
		public static void Click(string label) => clicks.Add(label);

		public static void Run(float seconds, float dt = 0.02f) {
			for (double t = 0; t < seconds - 1e-6; t += dt) Step(dt);
		}

		public static void Step(float dt = 0.02f) {
			Time.Advance(dt);
			Input.BeginFrame();
			foreach (var mb in Behaviours())
				if (mb.on && !mb.started && mb.go.Live) {
					mb.started = true;
					if (Messages.Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
				}
			// FixedUpdate runs exactly once per step whatever dt is, while Unity runs it zero or
			// more times a frame to keep pace with fixedDeltaTime.
			Phase("FixedUpdate");
			Phase("Update");
			foreach (var c in SceneComponents(true).ToList()) if (!c.destroyed && c.on) c.Tick(Time.deltaTime);
			foreach (var inv in invokes.ToList()) {
				if (inv.due > Time.t + 1e-5 || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (inv.mb.destroyed) { invokes.Remove(inv); continue; }
				var m = Messages.Find(inv.mb.GetType(), inv.method, 0);
				if (m == null || m.GetParameters().Length != 0) Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.method + " couldn't be called.");
				else Messages.Call(inv.mb, inv.method);
			}
			foreach (var co in coroutines.ToList()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.Live) co.done = true;
				else if (co.Ready) co.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			Phase("LateUpdate");
			// OnGUI is called once per step here, while Unity calls it at least twice a frame,
			// once per GUI event such as Layout and Repaint.
			Phase("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}
		static void Phase(string message) {
			foreach (var mb in Behaviours()) if (mb.on && mb.started && !mb.destroyed && mb.go.Live) Messages.Call(mb, message);
		}
		static List<MonoBehaviour> Behaviours() => SceneComponents(true).OfType<MonoBehaviour>().ToList();
		internal static IEnumerable<Component> SceneComponents(bool snapshot) {
			foreach (var g in snapshot ? objects.ToArray() : (IEnumerable<GameObject>)objects)
				if (g.Live) foreach (var c in snapshot ? g.comps.ToArray() : (IEnumerable<Component>)g.comps) if (!c.destroyed) yield return c;
		}
		internal static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (c.owner == (object)mb) c.done = true; }

		internal static void QueueDestroy(Object o, double due) {
			int i = pending.FindIndex(p => ReferenceEquals(p.obj, o));
			if (i < 0) pending.Add((o, due));
			else if (due < pending[i].due) pending[i] = (o, due);
		}
		static void EndOfFrame() {
			for (int guard = 0; guard < 100; guard++) {
				var due = pending.Where(p => p.due <= Time.t + 1e-5).ToList();
				if (due.Count == 0) break;
				pending.RemoveAll(p => p.due <= Time.t + 1e-5);
				foreach (var p in due) DestroyNow(p.obj);
			}
		}
		internal static void DestroyNow(Object o) {
			if (!o) return;
			if (o is GameObject g) {
				var tree = g.Tree().ToList();
				foreach (var x in tree) foreach (var c in x.comps.ToArray()) Disable(c);
				foreach (var x in tree) foreach (var c in x.comps.ToArray()) if (c.awoken && c is MonoBehaviour mb && !c.destroyed) { c.awoken = false; Messages.Call(mb, "OnDestroy"); }
				g.transform.p?.kids.Remove(g.transform);
				g.transform.p = null;
				foreach (var x in tree) {
					x.destroyed = true; objects.Remove(x);
					foreach (var c in x.comps) c.destroyed = true;
				}
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) {
				Disable(c);
				if (c.awoken && c is MonoBehaviour mb) Messages.Call(mb, "OnDestroy");
				c.go?.comps.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}
		static void Disable(Component c) {
			if (c is MonoBehaviour mb) StopCoroutines(mb);
			if (!c.on) return;
			c.on = false;
			if (c is MonoBehaviour m) Messages.Call(m, "OnDisable");
		}
	}
}
