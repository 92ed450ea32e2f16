using System;
using System.IO;
using System.Linq;
using InfiniteRunner.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a new scene, built as the example builds it, after its first frame.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		// A new game: the statics that no Awake sets start as they would.
		DataManager.upgradeNumber = DataManager.numberForTriggerInShop = 0;
		DataManager.infoWasPress = false;
		Scene.Build();
		Engine.Frame();
	}

	protected static DataManager Data => DataManager.instance;

	protected static T Get<T>() => Engine.objects.SelectMany(g => g.GetComponents<T>()).First();

	protected static GameObject Named(string name) => Engine.objects.First(g => g.name == name);

	protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;

	protected static bool Shown(string name) => Named(name).activeInHierarchy;

	protected static void Near(float x, float y, float z, Vector3 actual)
	{
		Assert.True(Math.Abs(actual.x - x) < 0.005f && Math.Abs(actual.y - y) < 0.005f && Math.Abs(actual.z - z) < 0.005f, $"expected ({x}, {y}, {z}), was {actual}");
	}

	protected static Vector3 CameraAt => Named("Main Camera").transform.position;

	/// <summary>Goes to the shop with the given character selected, and waits there.</summary>
	protected static void GoToShop(int character = 0)
	{
		Data.selectedCharacter = character;
		Get<UpgradeControl>().MakeTransitionToShop();
		Engine.Run(3);
	}

	protected static string Logged(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(console); }
		return log.ToString();
	}
}
