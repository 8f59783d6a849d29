// The host: loads a level, feeds the player's input and prints what is on screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Register must come first because Load calls into the level list by index; the first argument
// picks the level, and 0 is the default.
Levels.Register ();
Engine.Load (args.Length > 0 ? int.Parse (args[0]) : 0);
string line;
while ((line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	// Axis names can hold spaces, so every word between the first and the number is the name:
	// "axis Mouse X 22.5" sets "Mouse X".
	if (words.Length > 2 && words[0] == "axis" && float.TryParse (words[^1], out var value))
		Input.axes[string.Join (" ", words[1..^1])] = value;
	else if (words.Length == 2 && words[0] == "key")
		Input.Press (words[1]);
	else if (line.Trim () == "click")
		Input.Press ("mouse 0");
	else if (words.Length == 2 && words[0] == "wait" && float.TryParse (words[1], out var seconds)) {
		Engine.Run (seconds);
		Console.WriteLine ($"t={Time.time:F2}");
		// Only root objects are printed, and their children's texts follow; TextMeshes whose
		// Renderer is off and Texts with alpha of 0 or less are skipped.
		foreach (var g in Engine.objects.Where (g => !g.transform.parent)) {
			var texts = g.GetComponentsInChildren<TextMesh> ().Where (m => m.GetComponent<Renderer> ().enabled).Select (m => m.text)
				.Concat (g.GetComponentsInChildren<Text> ().Where (m => m.color.a > 0).Select (m => m.text));
			Console.WriteLine ($"{g.name} {g.transform.position} {g.transform.eulerAngles.y:F1}" + string.Concat (texts.Select (s => " | " + s?.Replace ('\n', ' '))));
		}
	} else
		Console.WriteLine ("unknown command: " + line);
}
