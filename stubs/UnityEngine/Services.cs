// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, Resources, Input, Application, Screen, GUILayout,
// JsonUtility, attributes; also the Android SDK class behind AD.Call (AndroidJavaClass), Social and the
// Unity IAP declarations (UnityEngine.Purchasing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine {
	public static class Time {
		internal static double t;
		public static float time => (float)t;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Game time moves only when the host calls Advance, one frame per call, not with the real
		/// clock as in Unity; timeScale scales each step and frameCount counts the calls.
		/// </summary>
		internal static void Advance(float dt) {
			deltaTime = dt * timeScale;
			t += deltaTime; frameCount++;
		}
		internal static void Reset() { t = 0; deltaTime = 0; timeScale = 1; frameCount = 0; }
	}

	public static class Debug {
		public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Console.Out.WriteLine("WARNING: " + message);
		public static void LogError(object message) => Console.Out.WriteLine("ERROR: " + message);
		public static void LogException(Exception e) => LogError(e);
	}

	public static class PlayerPrefs {
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static Store s;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Store S {
			get {
				if (s != null) return s;
				try { s = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : null; } catch { }
				return s ??= new Store();
			}
		}
		static void Set<T>(Dictionary<string, T> d, string key, T v) { S.ints.Remove(key); s.strings.Remove(key); d[key] = v; Save(); }
		public static void SetInt(string key, int v) => Set(S.ints, key, v);
		public static void SetString(string key, string v) => Set(S.strings, key, v ?? "");
		public static int GetInt(string key, int def = 0) => S.ints.TryGetValue(key, out var v) ? v : def;
		public static string GetString(string key, string def = "") => S.strings.TryGetValue(key, out var v) ? v : def;
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || s.strings.ContainsKey(key);
		public static void DeleteKey(string key) { S.ints.Remove(key); s.strings.Remove(key); Save(); }
		public static void DeleteAll() { s = new Store(); Save(); }
		/// <summary>
		/// Every set and delete rewrites the JSON file at once through Save, whereas Unity writes
		/// its prefs to disk on Save or on quit.
		/// </summary>
		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(S));
	}

	public class TextAsset : Object {
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}
	public class Sprite : Object { }

	public static class Resources {
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type) {
			if (Host.registry.TryGetValue(path, out var o) && type.IsInstanceOfType(o)) return o;
			// Other types give null unless the host registered an object under that path, and a
			// found Sprite carries only its name, unlike Unity, which loads the asset itself.
			if (type != typeof(Object) && type != typeof(TextAsset) && type != typeof(Sprite)) return null;
			var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta"));
			if (file == null) return null;
			var n = Path.GetFileNameWithoutExtension(file);
			return type == typeof(Sprite) ? new Sprite { name = n } : new TextAsset(System.IO.File.ReadAllText(file)) { name = n };
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		internal static HashSet<KeyCode> pendingKeys = new(), keysDown = new();
		internal static HashSet<int> pendingDown = new(), pendingUp = new(), down = new(), up = new();
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// Every axis reads 0 in this stub, unlike Unity, which reports the configured input axis.
		/// </summary>
		public static float GetAxis(string axisName) => 0;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => down.Contains(button);
		public static bool GetMouseButtonUp(int button) => up.Contains(button);
		internal static void BeginFrame() {
			keysDown = pendingKeys; pendingKeys = new();
			(down, pendingDown) = (pendingDown, down); (up, pendingUp) = (pendingUp, up);
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); keysDown = new(); }
		internal static void Reset() {
			foreach (var s in new[] { pendingKeys, keysDown }) s.Clear();
			foreach (var s in new[] { pendingDown, pendingUp, down, up }) s.Clear();
			acceleration = Vector3.zero;
		}
	}

	public enum RuntimePlatform { WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath { get { var p = Path.Combine(AppContext.BaseDirectory, "persistent"); Directory.CreateDirectory(p); return p; } }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 720 by 1280 here, unlike Unity, where these report the real screen size.
		/// </summary>
		public static int width { get; } = 720;
		public static int height { get; } = 1280;
	}

	public static class GUILayout {
		public static string TextField(string text) { var r = Host.typed ?? text; Host.typed = null; return r; }
		/// <summary>
		/// True only by removing a queued click with this label from Host.clicks, so each queued
		/// click fires once, unlike Unity's real pointer clicks.
		/// </summary>
		public static bool Button(string text) => Host.clicks.Remove(text);
	}

	public static class JsonUtility {
		static IEnumerable<FieldInfo> Fields(Type t) => (t.BaseType == null || t.BaseType == typeof(object) || t.IsValueType ? Enumerable.Empty<FieldInfo>() : Fields(t.BaseType))
			.Concat(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
		public static string ToJson(object obj, bool prettyPrint = false) =>
			obj == null ? "" : ToNode(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
		static JsonNode ToNode(object v, Type t) {
			if (t == typeof(string)) return JsonValue.Create((string)v ?? "");
			if (v == null) return null;
			if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
			if (t.IsPrimitive || t == typeof(decimal)) return JsonSerializer.SerializeToNode(v, t);
			if (v is Object o) return new JsonObject { ["instanceID"] = o.GetInstanceID() };
			if (v is IList list) { var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments().FirstOrDefault() ?? typeof(object); var a = new JsonArray(); foreach (var e in list) a.Add(ToNode(e, e?.GetType() ?? et)); return a; }
			var jo = new JsonObject();
			foreach (var f in Fields(t)) jo[f.Name] = ToNode(f.GetValue(v), f.FieldType);
			return jo;
		}
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => FromNode(JsonNode.Parse(json), type, null);
		static object FromNode(JsonNode n, Type t, object into) {
			if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsEnum) return Enum.ToObject(t, n.Deserialize<long>());
			if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal)) return n.Deserialize(t);
			if (typeof(Object).IsAssignableFrom(t)) return null;
			if (t.IsArray) { var a = n.AsArray(); var r = Array.CreateInstance(t.GetElementType(), a.Count); for (int i = 0; i < a.Count; i++) r.SetValue(FromNode(a[i], t.GetElementType(), null), i); return r; }
			if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType) { var l = (IList)Activator.CreateInstance(t); foreach (var e in n.AsArray()) l.Add(FromNode(e, t.GetGenericArguments()[0], null)); return l; }
			var obj = into ?? (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
			var jo = n.AsObject();
			foreach (var f in Fields(t)) if (jo.TryGetPropertyValue(f.Name, out var fn)) f.SetValue(obj, FromNode(fn, f.FieldType, null));
			return obj;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	public sealed class ExecuteInEditMode : Attribute { }

	// The Android SDK class "AD" that AD.Call reaches; it records each call and answers "pay" (unpaid by default).
	public class AndroidJavaClass : IDisposable {
		public static readonly List<string> Calls = new List<string>();
		static bool payPaid;
		public static void AnswerNextPayPaid(bool paid = true) => payPaid = paid;
		public AndroidJavaClass(string className) { }
		public void CallStatic(string methodName, params object[] args) {
			Calls.Add(args != null && args.Length > 0 ? methodName + ":" + string.Join(",", args) : methodName);
			if (methodName != "pay") return;
			bool paid = payPaid; payPaid = false;
			GameObject.Find("AD")?.SendMessage(paid ? "buySuccess" : "buyFail", paid ? "paid" : "unpaid");
		}
		public void Dispose() { }
	}

	// Leaderboards: no player is signed in, so every report fails.
	public static class Social {
		public static readonly List<string> Reports = new List<string>();
		public static void ReportScore(long score, string board, Action<bool> callback) { Reports.Add(board + ":" + score); callback?.Invoke(false); }
	}
}

namespace UnityEngine.Purchasing {
	public interface IStoreController { }
	public interface IExtensionProvider { }
	public class Product { }
	public class PurchaseEventArgs { }
	public enum PurchaseFailureReason { }
}
