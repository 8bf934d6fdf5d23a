// The start: builds the scenes as the Unity host would, loads the splash, then reads one command
// a line from standard input: tap NAME, wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	public static void Main()
	{
		// Scenes.Register gives the engine each scene's builder by name, including the Sc01Splash
		// loaded next, so it has to run first.
		Scenes.Register();
		SceneManager.LoadScene("Sc01Splash");
		Engine.Step();
		string aLine;
		// Reads until standard input ends; a quit line returns at once, and when input runs out
		// quit still runs, so Application.Quit is called either way.
		while ((aLine = Console.ReadLine()) != null)
		{
			if (!Execute(aLine, Console.Out)) return;
		}
		Execute("quit", Console.Out);
	}

	/// <summary>
	/// Runs one command; false after quit.
	/// </summary>
	public static bool Execute(string iLine, TextWriter iOut)
	{
		// At most two words: the command and the whole rest of the line, so a tap name may contain
		// spaces; a blank line gives no words and takes the empty case.
		string[] aWords = iLine.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		float aSeconds;
		switch (aWords.Length == 0 ? string.Empty : aWords[0])
		{
			case "":
				break;
			case "tap":
				tap(aWords.Length > 1 ? aWords[1].Trim() : string.Empty, iOut);
				break;
			case "wait":
				// Invariant culture, so wait 0.5 means half a second whatever the machine's
				// locale; a missing or non-numeric argument only prints the usage.
				if (aWords.Length > 1 && float.TryParse(aWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out aSeconds)) Engine.Run(aSeconds);
				else iOut.WriteLine("wait takes a number of seconds");
				break;
			case "show":
				show(iOut);
				break;
			case "quit":
				Application.Quit();
				// False tells Main to stop reading commands.
				return false;
			default:
				iOut.WriteLine("unknown command: " + iLine.Trim() + " (tap NAME, wait SECONDS, show, quit)");
				break;
		}
		return true;
	}

	/// <summary>
	/// Presses and releases the mouse over the middle of the object's collider, through the camera.
	/// </summary>
	private static void tap(string iName, TextWriter iOut)
	{
		// The first enabled box with exactly that name is tapped; later boxes with the same name
		// are ignored.
		foreach (BoxCollider aBox in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
		{
			if (aBox.name != iName || !aBox.enabled) continue;
			// The box's middle is its position plus center scaled by lossyScale, as
			// BoxCollider.distance computes it. Example: BtnStart sits at world (0, -1, -1); with
			// the camera at (0, 0, -10) and 0.01 units per pixel this gives screen (320, 468).
			Vector3 aPoint = Camera.main.WorldToScreenPoint(aBox.transform.position + Vector3.Scale(aBox.center, aBox.transform.lossyScale));
			Engine.Press(aPoint);
			Engine.Release(aPoint);
			return;
		}
		iOut.WriteLine("nothing to tap named " + iName);
	}

	private static void show(TextWriter iOut)
	{
		iOut.WriteLine("scene " + SceneManager.GetActiveScene().name);
		// An object is listed only when it has something to show: a set sprite on an enabled
		// renderer, a non-white tint, non-empty text or an enabled collider.
		foreach (Transform aTransform in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			List<string> aShown = new List<string>();
			SpriteRenderer aSprite = aTransform.GetComponent<SpriteRenderer>();
			if (aSprite != null && aSprite.enabled && aSprite.sprite != null) aShown.Add("sprite " + aSprite.sprite.name);
			// The tint is reported even when the renderer is disabled.
			if (aSprite != null && !aSprite.color.Equals(Color.white)) aShown.Add("color " + aSprite.color);
			TextMesh aText = aTransform.GetComponent<TextMesh>();
			// Line breaks become spaces so each object stays on one output line.
			if (aText != null && aText.text != string.Empty) aShown.Add("text \"" + aText.text.Replace("\n", " ") + "\"");
			Collider aCollider = aTransform.GetComponent<Collider>();
			if (aCollider != null && aCollider.enabled) aShown.Add("tappable");
			if (aShown.Count > 0) iOut.WriteLine("  " + aTransform.name + ": " + string.Join(", ", aShown));
		}
		ItemWindow aItems = (ItemWindow)UnityEngine.Object.FindObjectOfType(typeof(ItemWindow));
		// Of the scenes built here, only Sc03Main has an item window; the others end after the
		// object list.
		if (aItems == null) return;
		List<string> aHeld = new List<string>();
		// Empty boxes are skipped, so the held list does not show which box holds what.
		foreach (ItemBox aBox in aItems._itemBoxes) if (aBox._item != null) aHeld.Add(aBox._item.StringID);
		iOut.WriteLine("held: " + string.Join(", ", aHeld) + "; selected: " + (aItems._selectItemBox == null ? "none" : aItems._selectItemBox._item.StringID));
	}
}
