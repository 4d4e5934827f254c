// Stand-in for the Unity engine (not rebuilt): math, logging, prefs, assets as blank placeholders,
// the components the scripts use and the UI widgets, with only the members they call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal Vector3 normalized { get { float m = (float)Math.Sqrt(x * x + y * y + z * z); return m > 1e-6f ? this * (1 / m) : zero; } }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>Unity's order: around z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double ex = Math.Asin(Math.Clamp(-m12, -1, 1)), ey, ez;
				if (Math.Abs(m12) < 0.99999) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
				else { ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)); ez = 0; }
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(double radians) { float d = (float)(radians * 180 / Math.PI) % 360; return d < 0 ? d + 360 : d; }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f).normalized, u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) delta -= 360;
			return a + delta * Clamp01(t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		static void Write(object message, LogType type)
		{
			string text = message + "";
			// The stack trace handed to the log callback is always an empty string in this stub,
			// whereas Unity passes the trace of the logging call.
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.logCallback?.Invoke(text, "", type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;
		/// <summary>The one handler that receives every logged message.</summary>
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
		/// <summary>
		/// This stub only prints the address to the console and opens nothing, unlike Unity, which
		/// hands the URL to the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
	}

	public class HideInInspector : Attribute { }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>There is no screen or pointer, so no button is ever pressed.</summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return false; }
	}

	/// <summary>Saved in a file that the next start reads back; the host may set its path.</summary>
	public static class PlayerPrefs
	{
		public static string path;
		static Dictionary<string, object> data;
		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (path != null && File.Exists(path))
					foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
						data[f[1]] = f[0] == "i" ? int.Parse(f[2]) : (object)f[2];
				return data;
			}
		}
		internal static void Clear() { data = null; path = null; }

		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteAll() { Data.Clear(); }
		public static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, Data.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
		}
	}

	// Assets: blank placeholders.
	public class ScriptableObject : Object { }
	public class Font : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Avatar : Object { }
	public class Sprite : Object { }
	public class RuntimeAnimatorController : Object { }
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
	}
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public AnimationClip this[string name]
		{
			get { return overrides.TryGetValue(name, out AnimationClip clip) ? clip : null; }
			set { overrides[name] = value; }
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.world.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public Avatar avatar;
		public bool applyRootMotion;
		public void SetFloat(string name, float value) { floats[name] = value; }
		/// <summary>
		/// This stub plays nothing and only prints the state name with every float set so far;
		/// Unity would switch the animator to that state.
		/// </summary>
		public void Play(string stateName) { Console.WriteLine("[Animator] " + name + " plays " + stateName + FloatsText()); }
		string FloatsText() { return string.Concat(floats.Select(p => " " + p.Key + "=" + p.Value)); }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public WrapMode wrapMode;
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public bool Play(string animation)
		{
			bool found = clips.ContainsKey(animation);
			if (found) Console.WriteLine("[Animation] " + name + " plays " + animation + " (" + clips[animation]?.name + ", " + wrapMode + ")");
			return found;
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// This stub only prints the clip's name and produces no audio, unlike Unity, which plays
		/// the clip once on this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[Sound] " + clip?.name); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Slider : Behaviour
	{
		float current;
		/// <summary>
		/// The range is fixed at 0 to 1 here; Unity clamps to the slider's minValue and maxValue,
		/// which default to 0 and 1.
		/// </summary>
		public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
	}
}
