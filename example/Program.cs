// The start: does Unity's part for the scene. It builds the scene, runs the player loop at a fixed
// step and passes on each line of standard input: "Object.Method [argument]" or "wait SECONDS".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Scene.Build();
Engine.Frame();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
	{
		Engine.Run(seconds);
	}
	else if (!Press(words))
	{
		Console.WriteLine("Skipped, no such object or method: " + line);
		continue;
	}
	Show();
}

// Calls the public method on the component of the object so named, as a button wired in the scene would.
static bool Press(string[] words)
{
	string[] names = words.Length > 0 ? words[0].Split('.') : new string[0];
	GameObject target = names.Length == 2 ? Engine.objects.FirstOrDefault(g => g.name == names[0]) : null;
	foreach (Component component in target?.GetComponents<Component>() ?? new Component[0])
	{
		MethodInfo method = component.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
		ParameterInfo[] parameters = method?.GetParameters();
		if (parameters == null || parameters.Length != words.Length - 1) continue;
		object[] arguments;
		try
		{
			arguments = parameters.Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		}
		catch (FormatException)
		{
			return false;
		}
		try
		{
			method.Invoke(method.IsStatic ? null : component, arguments);
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine(e.InnerException);
		}
		Engine.Frame();
		return true;
	}
	return false;
}

// Prints what the screen shows.
static void Show()
{
	Console.WriteLine("--");
	foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
	{
		if (g.GetComponent<Text>() is Text text) Console.WriteLine($"{g.name}: {text.text}");
		if (g.GetComponent<Image>()?.sprite is Sprite sprite) Console.WriteLine($"{g.name} [{sprite.name}]");
	}
	Transform camera = GameObject.Find("Main Camera").transform;
	Console.WriteLine($"Camera at {camera.position}, rotation {camera.eulerAngles}");
}
