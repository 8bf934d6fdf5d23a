using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and empty PlayerPrefs, with the player's builders. Log
/// holds the console: the game's log and the player's answers.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter Log = new StringWriter();

	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		Engine.Reset();
		Console.SetOut(Log);
		Console.SetError(Log);
	}

	protected static void Load(string iScene)
	{
		SceneManager.LoadScene(iScene);
		Engine.Run(1f);
	}

	protected void Play(params string[] iCommands)
	{
		foreach (string aCommand in iCommands) Player.Execute(aCommand, Log);
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>
	/// The active object of that name, else null.
	/// </summary>
	protected static GameObject Active(string iName)
	{
		Transform aFound = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().FirstOrDefault(t => t.name == iName);
		return aFound == null ? null : aFound.gameObject;
	}

	protected static string Text(string iName) { return Active(iName).GetComponent<TextMesh>().text; }

	/// <summary>
	/// Calls a method by its [ContextMenu] item, as the editor does, on the type or a base type.
	/// </summary>
	protected static void Menu(Component iTarget, string iItem)
	{
		for (Type aType = iTarget.GetType(); ; aType = aType.BaseType)
		{
			foreach (MethodInfo aMethod in aType.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (aMethod.GetCustomAttributes(typeof(ContextMenu), true).Cast<ContextMenu>().Any(a => a.menuItem == iItem)) { aMethod.Invoke(iTarget, null); return; }
			}
		}
	}
}
