// The host's part: loads a scene and feeds it typed commands, as the engine and a player would.
// dotnet run --project example -- SCENE, then: click NAME, wait SECONDS, pause, resume, show, quit.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1 || !Scenes.Names.Contains(args[0])) {
			Console.Error.WriteLine("Unknown scene: " + (args.Length < 1 ? "(none)" : args[0]) + ". Scenes: " + string.Join(", ", Scenes.Names));
			return 2;
		}
		Scenes.Load(args[0]);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Command(line)) {
				break;
			}
		}
		return 0;
	}

	// Runs one command; false for quit.
	public static bool Command(string line)
	{
		line = line.Trim();
		var space = line.IndexOf(' ');
		var verb = space < 0 ? line : line.Substring(0, space);
		var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		float seconds;
		switch (verb) {
		case "":
			break;
		case "click":
			var target = GameObject.Find(rest);
			if (target == null) {
				Console.WriteLine("No active object named '" + rest + "'");
			} else {
				target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			}
			break;
		case "wait":
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Console.WriteLine("wait needs a number of seconds");
				break;
			}
			for (int i = 0, frames = (int)Math.Round(seconds / Engine.FrameTime); i < frames; i++) {
				// A frame takes 1/60 s of real time while a web request is under way.
				var clock = Stopwatch.StartNew();
				while (WWW.Pending > 0 && clock.ElapsedMilliseconds < 16) {
					Thread.Sleep(1);
				}
				Engine.Frame();
			}
			break;
		case "pause":
		case "resume":
			Engine.Broadcast("OnApplicationPause", verb == "pause");
			break;
		case "show":
			Show();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("Unknown command: " + verb + " (click NAME, wait SECONDS, pause, resume, show, quit)");
			break;
		}
		return true;
	}

	static void Show()
	{
		foreach (var go in Engine.Objects.Where(o => o.transform.parent == null)) {
			Show(go.transform, "  ");
		}
		if (SaveData.instance) {
			Console.WriteLine("  save: " + JsonUtility.ToJson(SaveData.instance.data));
		}
	}

	// An active object with its label text or sprite name, then its children, indented.
	static void Show(Transform transform, string indent)
	{
		var go = transform.gameObject;
		var label = go.GetComponent<UILabel>();
		var sprite = go.GetComponent<UISprite>();
		if (!go.activeSelf || (label != null && !label.enabled) || (sprite != null && !sprite.enabled)) {
			return;
		}
		Console.WriteLine(indent + go.name + (label != null ? ": " + label.text.Replace("\n", "\\n") : sprite != null ? " [" + sprite.spriteName + "]" : string.Empty));
		for (int i = 0; i < transform.childCount; i++) {
			Show(transform.GetChild(i), indent + "  ");
		}
	}
}
