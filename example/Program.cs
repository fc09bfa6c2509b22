// The host's loop: builds the scene named on the command line, then for each typed line runs that many frames
// of 1/60 s with the inputs held (an underscore for a space: Mouse_X=0.5 Fire1) and prints the screen.
using System;
using System.Globalization;
using UnityEngine;

Game.Load (args.Length > 0 ? args[0] : "play");
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0 || !int.TryParse (words[0], out int frames)) continue;
	Input.axes.Clear ();
	Input.buttons.Clear ();
	for (int i = 1; i < words.Length; i++) {
		string[] input = words[i].Replace ('_', ' ').Split ('=');
		if (input.Length == 2) Input.axes[input[0]] = float.Parse (input[1], CultureInfo.InvariantCulture);
		else Input.buttons.Add (input[0]);
	}
	for (int i = 0; i < frames; i++) Engine.Frame (1 / 60f);
	Console.WriteLine (Game.Screen ());
}
