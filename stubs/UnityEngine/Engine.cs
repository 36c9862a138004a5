// Stand-in for the game engine (UnityEngine): the frame loop that every scene runs on, with Time,
// WaitForSeconds and Input. The host (a test or the start) builds a scene and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static int frame;

		public class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
			public float resumeAt;
		}

		// Starts an empty scene: no objects, no coroutines, time at 0, timeScale 1.
		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		// One frame of dt seconds: Awake and Start once, FixedUpdate while time runs, Update, then
		// the coroutines that are due; the keys held are kept for the next frame's GetKeyDown.
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Each(b => { if (!b.awake) { b.awake = true; Call(b, "Awake"); } });
			Each(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
			if (Time.timeScale > 0)
				Each(b => Call(b, "FixedUpdate"));
			Each(b => Call(b, "Update"));
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.frame < frame && Time.time >= c.resumeAt)
				{
					coroutines.Remove(c);
					Run(c);
				}
			}
			Input.before = new HashSet<KeyCode>(Input.held);
		}

		static void Each(Action<MonoBehaviour> call)
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component component in o.components.ToArray())
					if (component is MonoBehaviour && o.activeInHierarchy)
						call((MonoBehaviour)component);
		}

		static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = Method(behaviour, name);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static MethodInfo Method(object target, string name)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Runs the routine to its next yield and keeps it until it is due again.
		internal static void Run(Coroutine c)
		{
			if (!c.routine.MoveNext())
				return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = frame;
			c.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			coroutines.Add(c);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// The keys the host holds down, and those it held in the last frame.
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

		// True only in the frame in which the key goes down.
		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !before.Contains(key);
		}
	}
}
