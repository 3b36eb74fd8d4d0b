// Stand-in for UnityEngine's Time, Input, Debug, Application, Screen and SystemInfo on an Android phone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float s_deltaTime;
		public static float time { get; private set; }
		public static float deltaTime { get { return s_deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Unity restarts this count at each scene load; here it always equals time, which goes
		/// back to zero only in ResetClock.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }

		internal static void BeginFrame(float realDelta)
		{
			frameCount++;
			realtimeSinceStartup += realDelta;
			s_deltaTime = realDelta * timeScale;
			time += s_deltaTime;
		}

		internal static void SetDelta(float d) { s_deltaTime = d; }

		internal static void ResetClock()
		{
			time = 0f; s_deltaTime = 0f; realtimeSinceStartup = 0f; frameCount = 0;
			timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		Mouse0 = 323
	}

	/// Input as the caller of the frame loop sets it: touches, mouse and keys (stand-in setters below).
	public static class Input
	{
		static readonly List<Touch> s_touches = new List<Touch>();
		static readonly List<Touch> s_pendingTouches = new List<Touch>();
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> s_pendingKeys = new List<KeyValuePair<KeyCode, bool>>();

		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && GetKeyDown(KeyCode.Mouse0); }
		public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && GetKeyUp(KeyCode.Mouse0); }

		// ---- stand-in setters: each takes effect in the next frame

		/// A finger touches, moves or lifts at a screen point (pixels, origin bottom left).
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			s_pendingTouches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
		}

		/// A key is pressed (down in the next frame) and released (up in the frame after).
		public static void PressKey(KeyCode key)
		{
			s_pendingKeys.Add(new KeyValuePair<KeyCode, bool>(key, true));
			s_pendingKeys.Add(new KeyValuePair<KeyCode, bool>(key, false));
		}

		internal static void Reset()
		{
			s_touches.Clear(); s_pendingTouches.Clear(); s_down.Clear(); s_held.Clear(); s_up.Clear(); s_pendingKeys.Clear();
			mousePosition = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			s_down.Clear();
			s_up.Clear();
			if (s_pendingKeys.Count > 0)
			{
				var k = s_pendingKeys[0];
				s_pendingKeys.RemoveAt(0);
				if (k.Value) { s_down.Add(k.Key); s_held.Add(k.Key); }
				else { s_held.Remove(k.Key); s_up.Add(k.Key); }
			}
			s_touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < s_touches.Count; i++)
			{
				var t = s_touches[i];
				t.phase = TouchPhase.Stationary;
				s_touches[i] = t;
			}
			// one change of each finger a frame, as a real touch screen reports it
			var done = new HashSet<int>();
			foreach (var p in s_pendingTouches.ToArray())
			{
				if (!done.Add(p.fingerId)) continue;
				s_pendingTouches.Remove(p);
				int i = s_touches.FindIndex(t => t.fingerId == p.fingerId);
				var n = p;
				if (i >= 0) s_touches[i] = n;
				else s_touches.Add(n);
				mousePosition = p.position;
				if (p.fingerId == 0)
				{
					if (p.phase == TouchPhase.Began) { s_down.Add(KeyCode.Mouse0); s_held.Add(KeyCode.Mouse0); }
					if (p.phase == TouchPhase.Ended || p.phase == TouchPhase.Canceled) { s_held.Remove(KeyCode.Mouse0); s_up.Add(KeyCode.Mouse0); }
				}
			}
		}
	}

	public static class Debug
	{

		static void Write(string prefix, object message)
		{
			Engine.RaiseLogged(prefix + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		static readonly List<string> s_openedUrls = new List<string>();

		/// <summary>
		/// Always Android, whatever machine runs it; Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// Set once the game asked to quit (the host ends its loop).
		public static bool QuitRequested { get; private set; }

		/// The URLs the game asked the device to open.
		public static IList<string> OpenedURLs { get { return s_openedUrls; } }

		/// <summary>
		/// Unity shuts the player down; this only sets QuitRequested and writes a log line.
		/// </summary>
		public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }

		/// <summary>
		/// Unity hands the URL to the device to open; this only records it and logs it.
		/// </summary>
		public static void OpenURL(string url) { s_openedUrls.Add(url); Debug.Log("Application.OpenURL " + url); }

		internal static void Reset() { QuitRequested = false; s_openedUrls.Clear(); }
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, LandscapeRight = 4 }

	public static class Screen
	{
		/// <summary>
		/// Writable here with fixed defaults; in Unity width and height are read-only and give the
		/// real screen size in pixels.
		/// </summary>
		public static int width { get; set; } = 320;
		public static int height { get; set; } = 480;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public enum DeviceType { Handheld = 1, Desktop = 3 }

	public static class SystemInfo
	{
		/// <summary>
		/// Always Handheld; Unity reports the kind of device actually running.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}
}
