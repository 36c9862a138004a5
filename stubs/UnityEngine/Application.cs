// Stand-in for the game engine (UnityEngine): scene loading, the device's outside effects and the
// saved settings (PlayerPrefs, kept in memory). Each outside effect prints one line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("scene loaded: " + name);
		}

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Console.WriteLine("scene loaded: #" + index);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("URL opened: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}
}
