// Opens the game as the engine would: the first scene against the game server's stand-in, the loop
// run until the next scene loads, then what the scripts logged, the tables loaded and the scene loaded.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string server = args.Length > 0 ? args[0] : "http://127.0.0.1:8765/";
		if(!server.EndsWith("/")) server += "/";
		Engine.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data"));
		WebDataController controller = FirstScene.Build(server);
		FirstScene.Run(controller);

		foreach(string line in Debug.Logs) Console.WriteLine("log: " + line);
		foreach(KeyValuePair<string, ItemInfo> item in Globals.Items) Console.WriteLine("item: " + item.Key + " = " + item.Value);
		foreach(KeyValuePair<string, int> entry in Globals.WorldGoldGearRequirement) Console.WriteLine("world requirement: " + entry.Key + " = " + entry.Value);
		foreach(KeyValuePair<string, float> entry in Globals.DropChance) Console.WriteLine("drop chance: " + entry.Key + " = " + entry.Value);
		if(controller.FailureNotification.activeSelf) Console.WriteLine("notice: " + controller.Text_FailureMsg.Text);
		Console.WriteLine("scene loaded: " + (Application.loadedLevelName == "" ? "(none)" : Application.loadedLevelName));
		return Application.loadedLevelName == "" ? 1 : 0;
	}
}
