// Stands in for the Unity engine: time, input, the log and the application. The host sets the
// input through the methods marked as the host's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27 }

	public static class Input
	{
		static readonly HashSet<string> s_Buttons = new HashSet<string>();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static int s_Joysticks;

		public static bool GetButtonDown(string buttonName) { return s_Buttons.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
		public static float GetAxis(string axisName)
		{
			float value;
			return s_Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static string[] GetJoystickNames()
		{
			string[] names = new string[s_Joysticks];
			for (int i = 0; i < names.Length; ++i) names[i] = "Joystick " + (i + 1);
			return names;
		}

		/// <summary>The host's: the button is down until the end of the next frame.</summary>
		public static void PressButton(string buttonName) { s_Buttons.Add(buttonName); }
		/// <summary>The host's: the key is down until the end of the next frame.</summary>
		public static void PressKey(KeyCode key) { s_Keys.Add(key); }
		/// <summary>The host's: the axis holds the value until it is set again.</summary>
		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }
		/// <summary>The host's: how many joysticks are plugged in.</summary>
		public static void SetJoystickCount(int count) { s_Joysticks = count; }

		internal static void EndFrame()
		{
			s_Buttons.Clear();
			s_Keys.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.LoadedLevel; } }

		public static void Quit() { Engine.QuitRequested = true; }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
	}
}
