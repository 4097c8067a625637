// Stand-in for the engine: input, screen, time, application, saved preferences, logging and the
// immediate-mode GUI, which records what it draws instead of rendering it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static Vector3 mouseBefore;
		static float wheel;

		public static Vector3 mousePosition = Vector3.zero;
		/// <summary>
		/// No touch ever arrives here, so this is always 0 and GetTouch always throws; Unity
		/// reports real touches on touch devices.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }

		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return buttons[b] && !buttonsBefore[b]; }
		public static bool GetMouseButtonUp(int b) { return !buttons[b] && buttonsBefore[b]; }

		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKey(string name) { return GetKey(Key(name)); }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !keysBefore.Contains(k); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }

		// Mouse axes are the pointer's movement since the last frame, a tenth of a unit a pixel.
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X") return (mousePosition.x - mouseBefore.x) * 0.1f;
			if (axis == "Mouse Y") return (mousePosition.y - mouseBefore.y) * 0.1f;
			if (axis == "Mouse ScrollWheel") return wheel;
			throw new ArgumentException("Input Axis " + axis + " is not setup.");
		}

		// Key names as the scripts spell them: "left shift", "space", "l", "left", ...
		public static KeyCode Key(string name)
		{
			switch (name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift;
				case "right shift": return KeyCode.RightShift;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt;
				case "right alt": return KeyCode.RightAlt;
			}
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			KeyCode k;
			if (Enum.TryParse(name, true, out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// The host's hands: these set what the next frames read.
		public static void SetButton(int b, bool down) { buttons[b] = down; }
		public static void SetKey(KeyCode k, bool down) { if (down) keys.Add(k); else keys.Remove(k); }
		public static void SetWheel(float delta) { wheel = delta; }

		internal static void EndFrame()
		{
			Array.Copy(buttons, buttonsBefore, buttons.Length);
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			mouseBefore = mousePosition;
			wheel = 0;
		}

		internal static void Reset()
		{
			Array.Clear(buttons, 0, 3);
			keys.Clear();
			EndFrame();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		/// <summary>
		/// The fullscreen flag is ignored here; Unity switches the window mode with it.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, Android
	}

	public static class Application
	{
		/// <summary>
		/// This is always the Windows editor here, whatever machine runs it; Unity reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static void LoadLevel(string level) { Engine.pendingLevel = level; }
		public static void Quit() { Engine.quit = true; }
	}

	// Preferences live in a file, read and written on every call, so they outlive the program:
	// the path is PLAYERPREFS_FILE, else playerprefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static string FilePath()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
		}

		static Dictionary<string, string> Load()
		{
			var prefs = new Dictionary<string, string>();
			if (!File.Exists(FilePath())) return prefs;
			foreach (string line in File.ReadAllLines(FilePath()))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			return prefs;
		}

		static void Store(Dictionary<string, string> prefs)
		{
			var lines = new List<string>();
			foreach (var pair in prefs) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath(), lines);
		}

		public static string GetString(string key)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : "";
		}
		public static void SetString(string key, string value)
		{
			var prefs = Load();
			prefs[key] = value;
			Store(prefs);
		}
		public static void DeleteAll() { Store(new Dictionary<string, string>()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		/// <summary>
		/// Draws nothing here; Unity shows the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class GUIStyle { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect rect, Texture image)
		{
			if (image != null) Record("texture", image.name, rect);
		}
		public static void Label(Rect rect, string text) { Record("label", text, rect); }
		/// <summary>
		/// The style is ignored here; Unity draws the label with it.
		/// </summary>
		public static void Label(Rect rect, string text, GUIStyle style) { Record("label", text, rect); }

		static void Record(string kind, string text, Rect rect)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(rect.x, rect.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(rect.xMax, rect.yMax, 0));
			Engine.drawn.Add(new GuiItem(kind, text, new Rect(a.x, a.y, b.x - a.x, b.y - a.y), color));
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1))
				* Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	// One thing the GUI drew in a frame: a "label" with its text or a "texture" with its name.
	public class GuiItem
	{
		public readonly string kind, text;
		public readonly Rect rect;
		public readonly Color color;
		public GuiItem(string kind, string text, Rect rect, Color color)
		{
			this.kind = kind; this.text = text; this.rect = rect; this.color = color;
		}
		public override string ToString()
		{
			return kind + " " + rect + (kind == "label" ? " \"" + (text ?? "").Replace("\n", "\\n") + "\"" : " " + text)
				+ (color.a < 1 ? string.Format(" alpha {0:F2}", color.a) : "");
		}
	}
}
