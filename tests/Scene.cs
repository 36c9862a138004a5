using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts an empty scene and reads what the stand-ins print.
public class Scene
{
	public StringWriter printed = new StringWriter();

	public Scene()
	{
		Engine.Clear();
		Console.SetOut(printed);
	}

	// Fills the script's unset public fields with fresh objects, as the scene's wiring would;
	// scripts made so are wired too.
	public static T Wire<T>(T script) where T : Component
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, new GameObject(field.Name));
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(script, Wire(Add(new GameObject(field.Name), field.FieldType)));
		}
		return script;
	}

	public static Component Add(GameObject o, Type type)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null);
	}

	public static Collider Contact(string name, string tag)
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		return o.AddComponent<BoxCollider>();
	}

	public static void Run(float seconds, float dt = 0.25f)
	{
		for (float t = 0; t < seconds; t += dt)
			Engine.Frame(dt);
	}
}
