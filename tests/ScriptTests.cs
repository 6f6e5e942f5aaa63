/*
 * Runs each game script through Host, which sets the screen size, clears the level and quit flags,
 * adds the script to a new GameObject and sends Start. Host then runs frames by sending Update and
 * OnGUI. The stubbed engine keeps input, prefs and GUI state in static fields, so tests run one at
 * a time and each sets the prefs it depends on.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host {
	public static T Start<T> (int width = 800, int height = 480) where T : MonoBehaviour, new() {
		Screen.width = width;
		Screen.height = height;
		Application.levelToLoad = -1;
		Application.quitting = false;
		T script = new GameObject().AddComponent<T>();
		script.gameObject.SendMessage("Start");
		return script;
	}

	public static void Frame (MonoBehaviour script, params Touch[] touches) {
		Input.touches = touches;
		GUI.drawn.Clear();
		script.gameObject.SendMessage("Update");
		script.gameObject.SendMessage("OnGUI");
		// Clearing after the frame lets a test set GUI.press or keys before calling Frame, and
		// that frame alone sees them.
		GUI.press = null;
		Input.keysHeld.Clear();
		Input.keysReleased.Clear();
	}
}

public class LevelsTests {
	[Fact]
	public void StartScalesTheLayoutOpensLevelOneAndDrawsEachLevelByItsState () {
		int[] states = { 0, 1, 2, 3, 0 };
		for (int i = 0; i < 5; i ++) {
			PlayerPrefs.SetInt((i + 1) + "d", states[i]);
		}
		Levels levels = Host.Start<Levels>(1200, 720);
		Host.Frame(levels);
		Assert.Equal(4, PlayerPrefs.GetInt("1d", 0));
		Assert.Equal(new Rect(0, 0, 1200, 720), GUI.drawn[0].rect);
		Assert.Equal(new Rect(52.5f, 25, 105, 105), GUI.drawn[1].rect);
		Assert.Equal(new Rect(52.5f, 132, 105, 105), GUI.drawn[2].rect);
		Assert.Equal(new Rect(52.5f, 239, 105, 105), GUI.drawn[12].rect);
		Assert.Equal(42, GUI.drawn.Count);
		Texture2D[] textures = { levels.textureOpen, levels.texture1Star, levels.texture2Star, levels.texture3Star, levels.textureLocked };
		string[] texts = { "1", "2", "3", "4", "" };
		for (int i = 0; i < 5; i ++) {
			Assert.Same(textures[i], GUI.drawn[i + 2].texture);
			Assert.Equal(texts[i], GUI.drawn[i + 2].text);
		}
	}

	[Theory]
	[InlineData(2, 3)]
	[InlineData(0, -1)]
	public void PressingALevelLoadsItsSceneUnlessItIsLocked (int state, int scene) {
		PlayerPrefs.SetInt("2d", state);
		GameControl.currentLevel = 0;
		Levels levels = Host.Start<Levels>();
		// (110, 100) is expected to hit level 2's button at 800 by 480. State 0 acts as locked: no
		// scene is requested and currentLevel stays 0.
		GUI.press = new Vector2(110, 100);
		Host.Frame(levels);
		Assert.Equal(scene, Application.levelToLoad);
		Assert.Equal(state == 0 ? 0 : 2, GameControl.currentLevel);
	}

	[Fact]
	public void HomeButtonAndHeldBackKeyLoadTheMainMenu () {
		Levels levels = Host.Start<Levels>();
		GUI.press = new Vector2(40, 30);
		Host.Frame(levels);
		Assert.Equal(0, Application.levelToLoad);
		Application.levelToLoad = -1;
		Input.keysHeld.Add(KeyCode.Escape);
		Host.Frame(levels);
		Assert.Equal(0, Application.levelToLoad);
	}
}

public class StartAppBackPluginTests {
	[Fact]
	public void BackKeyShowsTheLoadedAdThenQuits () {
		StartAppBackPlugin plugin = Host.Start<StartAppBackPlugin>();
		Input.keysReleased.Add(KeyCode.Escape);
		Host.Frame(plugin);
		Assert.False(Application.quitting);
		Input.keysReleased.Add(KeyCode.Escape);
		Host.Frame(plugin);
		Assert.True(Application.quitting);
	}
}

public class SteeringWheelControlTests {
	/// <summary>
	/// Sets a 0.1 s frame time and runs one frame in which finger 0 touches down at (x, y).
	/// </summary>
	static SteeringWheelControl Grab (float x, float y) {
		Time.deltaTime = 0.1f;
		SteeringWheelControl wheel = Host.Start<SteeringWheelControl>();
		Host.Frame(wheel, new Touch(0, TouchPhase.Began, new Vector2(x, y)));
		return wheel;
	}

	[Fact]
	public void DragTurnsTheWheelAndLetGoItTurnsBackAndStopsAtZero () {
		SteeringWheelControl wheel = Grab(120, 200);
		Host.Frame(wheel, new Touch(0, TouchPhase.Moved, new Vector2(200, 120)));
		// The wheel's angle is expected at -90 while it is drawn at +90 about (120, 360), and
		// GUI.matrix is expected back at 0 after OnGUI.
		Assert.Equal(-90, SteeringWheelControl.wheelAngle, 3);
		Assert.Equal(90, GUI.drawn[0].matrix.rotation, 3);
		Assert.Equal(new Vector2(120, 360), GUI.drawn[0].matrix.pivot);
		Assert.Equal(0, GUI.matrix.rotation);
		Host.Frame(wheel, new Touch(0, TouchPhase.Ended, new Vector2(200, 120)));
		Host.Frame(wheel);
		// Across the release frame and one empty 0.1 s frame, the wheel comes back 20 degrees,
		// from -90 to -70. A 0.5 s frame would carry it past zero, but it is expected to stop at
		// 0.
		Assert.Equal(-70, SteeringWheelControl.wheelAngle, 3);
		Time.deltaTime = 0.5f;
		Host.Frame(wheel);
		Assert.Equal(0, SteeringWheelControl.wheelAngle);
	}

	[Fact]
	public void TouchOffTheWheelGrabsNothing () {
		SteeringWheelControl wheel = Grab(600, 300);
		Host.Frame(wheel, new Touch(0, TouchPhase.Moved, new Vector2(200, 120)));
		Assert.Equal(0, SteeringWheelControl.wheelAngle);
	}

	[Fact]
	public void TurnIsClampedToMaximumAngle () {
		SteeringWheelControl wheel = Grab(120, 200);
		// A limit set after the grab still clamps the -90 turn to -45.
		wheel.maximumAngle = 45;
		Host.Frame(wheel, new Touch(0, TouchPhase.Moved, new Vector2(200, 120)));
		Assert.Equal(-45, SteeringWheelControl.wheelAngle);
	}
}
