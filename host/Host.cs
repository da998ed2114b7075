// The start: does what the Unity player does for these scripts. It registers the scene builders,
// loads Loader, and runs frames at 60 a second of game time. Each typed line stands for the touch
// screen or a key; after each, it prints the loaded scene, the visible labels and the bodies.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Game time per frame; Engine.Frame scales it by Time.timeScale, so with a timeScale of 0
	/// frames still run but Time.time stands.
	/// </summary>
	public const float FrameLength = 1f / 60;
	const string Usage = "lines: touch X Y [FRAMES] | wait FRAMES | escape\n";

	// dotnet run --project host [-- WIDTH HEIGHT]
	public static void Main(string[] args)
	{
		// Any other count of arguments keeps Screen's default of 1920 by 1080.
		if (args.Length == 2)
		{
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		Boot();
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null) Console.Write(Do(line));
	}

	public static void Boot()
	{
		Scenes.Register();
		Engine.Reset();
		Application.LoadLevel("Loader");
	}

	public static string Do(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A line of any other shape prints Usage and runs no frame.
		if ((word.Length == 3 || word.Length == 4) && word[0] == "touch") Touch(word);
		else if (word.Length == 2 && word[0] == "wait") Run(int.Parse(word[1]));
		else if (word.Length == 1 && word[0] == "escape") Hold(KeyCode.Escape);
		else return Usage;
		return Show();
	}

	// A finger down at X,Y for FRAMES frames (1 if not given), then lifted for one frame.
	static void Touch(string[] word)
	{
		// A new touch has phase Began; Input.Age makes it Stationary after its first frame.
		Input.held.Add(new Touch { position = new Vector2(float.Parse(word[1]), float.Parse(word[2])) });
		Run(word.Length == 4 ? int.Parse(word[3]) : 1);
		Input.held.Clear();
		Run(1);
	}

	static void Hold(KeyCode key)
	{
		Input.keys.Add(key);
		Run(1);
		Input.keys.Clear();
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.quitting; i++) Engine.Frame(FrameLength);
	}

	static string Show()
	{
		var text = new StringBuilder();
		text.AppendFormat("scene {0}, time {1:0.00}, volume {2}\n", Application.loadedLevelName, Time.time, AudioListener.volume);
		foreach (GameObject o in Engine.objects)
		{
			GUIText label = o.GetComponent<GUIText>();
			Vector3 p = o.transform.position;
			// Label positions are viewport units, printed in pixels: 0.5 at width 1920 gives 960.
			if (label != null && label.enabled) text.AppendFormat("label \"{0}\" at {1},{2}\n", label.text, (int)(p.x * Screen.width), (int)(p.y * Screen.height));
			if (o.GetComponent<Rigidbody2D>() != null) text.AppendFormat("body {0} at {1:0.00},{2:0.00}\n", o.name, p.x, p.y);
		}
		Camera camera = Camera.main;
		if (camera != null) text.AppendFormat("camera size {0:0.00}, background {1}\n", camera.orthographicSize, camera.backgroundColor);
		if (AudioSource.played.Count > 0) text.AppendLine("sounds " + string.Join(", ", AudioSource.played.Select(clip => clip.name)));
		// Cleared so each report lists only the sounds since the previous line.
		AudioSource.played.Clear();
		if (Engine.quitting) text.AppendLine("quit");
		return text.ToString();
	}
}
