// The start: a short console program that plays the Unity engine's part for the two menus.
// Words KEY=VALUE are saved high scores; each other word is the user's next action.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Engine
{
	public static string scene;
	public static MonoBehaviour menu;
	public static CanvasGroup group;

	// Opens a menu scene as the engine does: fills the script's public UI fields, then calls Start.
	public static void Open(string name)
	{
		Application.loadedLevelName = scene = name;
		menu = name == "MainMenuScene" ? new MainMenuScript() : new PlayoffsMenuScript();
		foreach (FieldInfo field in menu.GetType().GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(Component))))
		{
			Component part = (Component)Activator.CreateInstance(field.FieldType);
			field.SetValue(menu, part);
			if (part is Text label)
				label.text = field.Name switch { "FBText" => "Free play", "CBText" => "Challenges", "textMenu" => "Menu", _ => "Choose a challenge!" };
			if (part is Canvas)
				group = part.AddComponent<CanvasGroup>();
		}
		menu.SendMessage("Start");
	}

	public static void Frame()
	{
		Time.time += 1f / 60;
		menu.SendMessage("Update");
	}

	// Frames until the menu settles, a scene load is asked or the application quits.
	public static void Settle()
	{
		for (float end = Time.time + 3.5f; Time.time < end && Application.loadedLevelName == scene && !Application.hasQuit; )
			Frame();
	}

	// Does the user's action; returns why it was not done, or null.
	public static string Do(string word)
	{
		if (word == "doubletap")
		{
			Input.touches = new Touch[] { new Touch { tapCount = 2 }, new Touch { tapCount = 2 } };
			Frame();
			Input.touches = new Touch[0];
		}
		else if (menu.GetType().GetMethod("OnClick" + word) == null)
			return scene + " has no button " + word;
		else if (menu is PlayoffsMenuScript playoffs && word.StartsWith("Ch") && !playoffs.BList[word[2] - '1'].interactable)
			return word + " is locked: the button does not click";
		else
			menu.SendMessage("OnClick" + word);
		return null;
	}

	// Prints what the frames led to; false when the program ends.
	static bool Report()
	{
		if (Application.hasQuit)
		{
			Console.WriteLine("The application quit.");
			return false;
		}
		if (Application.loadedLevelName == "MainMenuScene" || Application.loadedLevelName == "PlayoffsMenuScene")
		{
			if (Application.loadedLevelName != scene)
			{
				Open(Application.loadedLevelName);
				Settle();
				return Report();
			}
			Console.WriteLine(scene + ", canvas alpha " + group.alpha);
			foreach (FieldInfo field in menu.GetType().GetFields().Where(f => f.FieldType == typeof(Text)))
				Console.WriteLine("  " + field.Name + ": " + ((Text)field.GetValue(menu)).text);
			if (menu is PlayoffsMenuScript playoffs)
				for (int level = 0; level < 4; level++)
					Console.WriteLine("  challenge " + (level + 1) + (playoffs.BList[level].interactable ? ": open" : ": locked") + ", nut scales "
						+ string.Join(" ", playoffs.SList.Skip(3 * level).Take(3).Select(nut => nut.transform.localScale.x.ToString("0.00"))));
			return true;
		}
		Console.WriteLine(Application.loadedLevelName + " opens with level " + MainMenuScript.CurrentLevel + " (the rest of the game, outside this project)");
		return false;
	}

	static void Main(string[] args)
	{
		foreach (string[] pair in args.Where(word => word.Contains('=')).Select(word => word.Split('=')))
			PlayerPrefs.SetFloat(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
		Open("MainMenuScene");
		Settle();
		if (!Report())
			return;
		foreach (string word in args.Where(word => !word.Contains('=')))
		{
			Console.WriteLine("> " + word);
			string refused = Do(word);
			if (refused != null)
				Console.WriteLine(refused);
			Settle();
			if (!Report())
				return;
		}
	}
}
