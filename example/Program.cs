using System;
using UnityHost;

// The start: builds the first scene (default Home) and plays the player's part from standard input.
string scene = args.Length > 0 ? args[0] : "Home";
Scenes.Start(scene, Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt");
Host.Run(0.1f);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	if (line.Trim().Length == 0) continue;
	string said = Commands.Do(line.Trim());
	if (said.Length > 0) Console.WriteLine(said);
}
