// Plays Unity's part: loads a scene's script, then runs a frame for each line of standard input.
using System;
using UnityEngine;

// Loads scene 0, or the index in the first argument, then treats each input line as one frame.
// Each frame resets touches, keys and the GUI press, applies a touch, click or escape command,
// sends Update then OnGUI, and prints each drawn item. A pref line only stores a value and runs no
// frame. End of input or Application.Quit stops the loop, and a LoadLevel request replaces the
// scene after the frame.
GameObject scene = Load(args.Length > 0 ? int.Parse(args[0]) : 0);
Time.deltaTime = 0.1f;
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = (line.Trim() + " ").Split(' ');
	Input.touches = new Touch[0];
	Input.keysHeld.Clear();
	Input.keysReleased.Clear();
	GUI.press = null;
	GUI.drawn.Clear();
	if (words[0] == "pref") {
		PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
		continue;
	}
	if (words[0] == "touch") {
		Input.touches = new Touch[] { new Touch(int.Parse(words[1]), Enum.Parse<TouchPhase>(words[2]), new Vector2(float.Parse(words[3]), float.Parse(words[4]))) };
	}
	if (words[0] == "click") {
		GUI.press = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
	}
	if (words[0] == "escape") {
		Input.keysHeld.Add(KeyCode.Escape);
		Input.keysReleased.Add(KeyCode.Escape);
	}
	scene.SendMessage("Update");
	scene.SendMessage("OnGUI");
	Console.WriteLine("frame");
	foreach (Drawn drawn in GUI.drawn) {
		Rect r = drawn.rect;
		Console.WriteLine($"  {drawn.texture.name} at {r.x},{r.y} size {r.width}x{r.height} text \"{drawn.text}\" turned {drawn.matrix.rotation}");
	}
	if (Application.quitting) {
		Console.WriteLine("the app quits");
		break;
	}
	if (Application.levelToLoad >= 0) {
		scene = Load(Application.levelToLoad);
	}
}

GameObject Load (int index) {
	// Clearing the request here stops the loop from reloading the same scene after every later
	// frame.
	Application.levelToLoad = -1;
	GameObject gameObject = new GameObject { name = "scene " + index };
	if (index == 0) {
		gameObject.AddComponent<StartAppBackPlugin>();
	} else if (index == 1) {
		gameObject.AddComponent<Levels>();
	} else {
		gameObject.AddComponent<SteeringWheelControl>();
	}
	Console.WriteLine("loaded scene " + index + " (GameControl.currentLevel " + GameControl.currentLevel + ")");
	gameObject.SendMessage("Start");
	return gameObject;
}
