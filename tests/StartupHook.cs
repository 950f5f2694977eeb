// Test code alone: loaded into the example's process through DOTNET_STARTUP_HOOKS by Session.
// TEST_PAID makes the billing stand-in answer purchases paid; TEST_EVENTS names events to print
// as they are dispatched, TEST_SCENE_ON events on which to print the spawned objects.
using System;
using System.Linq;
using UnityEngine;

internal class StartupHook
{
	public static void Initialize()
	{
		IAP.answerPaid = Environment.GetEnvironmentVariable("TEST_PAID") == "1";
		foreach (string name in Names("TEST_EVENTS"))
			EventManager.AddListener(name, (GameEvent)(info => Console.WriteLine("event " + name + ": " + Describe(info))));
		foreach (string name in Names("TEST_SCENE_ON"))
			EventManager.AddListener(name, (CoreEvent)PrintScene);
	}

	static string[] Names(string a_variable)
	{
		return (Environment.GetEnvironmentVariable(a_variable) ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries);
	}

	static string Describe(GameEventInfo a_info)
	{
		if (a_info == null)
			return string.Empty;
		if (a_info.gameObject == null)
			return a_info.message;
		Transform parent = a_info.gameObject.transform.parent;
		return a_info.gameObject.name + (parent != null ? " in " + parent.name : string.Empty);
	}

	static void PrintScene()
	{
		foreach (GameObject g in Engine.Objects.Where(g => g.name.EndsWith("(Clone)")))
			Console.WriteLine("scene " + g.name + (g.activeInHierarchy ? " active" : " inactive"));
	}
}
