// Stands in for the Unity engine: the members the game's scripts call, driven by a host
// (the example or a test) that sets the screen, the input and the time of each frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour {
		public GameObject gameObject;
	}

	public class GameObject {
		public string name;
		List<MonoBehaviour> components = new List<MonoBehaviour>();

		// As a scene does, gives each empty GUIStyle, Texture2D or Font field a blank placeholder.
		public T AddComponent<T> () where T : MonoBehaviour, new() {
			T component = new T();
			component.gameObject = this;
			foreach (FieldInfo field in typeof(T).GetFields()) {
				Type type = field.FieldType;
				if ((type == typeof(GUIStyle) || type == typeof(Texture2D) || type == typeof(Font)) && field.GetValue(component) == null) {
					object placeholder = Activator.CreateInstance(type);
					if (placeholder is Texture2D texture) {
						texture.name = field.Name;
					}
					field.SetValue(component, placeholder);
				}
			}
			components.Add(component);
			return component;
		}

		/// <summary>
		/// A component without the method is skipped silently here, unlike Unity, whose default
		/// options log an error when no component receives the message.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour component in components) {
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			}
		}
	}

	public class Texture2D {
		public string name;
	}

	public class Font {
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color white = new Color(1, 1, 1, 1);
	}

	public enum TextAnchor { MiddleCenter }

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public record struct Touch (int fingerId, TouchPhase phase, Vector2 position);

	public record struct Vector2 (float x, float y) {
		public static Vector2 zero = new Vector2(0, 0);
		public static Vector2 up = new Vector2(0, 1);

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static float Angle (Vector2 from, Vector2 to) {
			return (float)(Math.Abs(Math.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y)) * 180 / Math.PI);
		}

		public static float Distance (Vector2 a, Vector2 b) {
			Vector2 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y);
		}
	}

	public record struct Rect (float x, float y, float width, float height) {
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	// Only the rotation that GUIUtility.RotateAroundPivot gives, and its pivot.
	public struct Matrix4x4 {
		public float rotation;
		public Vector2 pivot;
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs(f);
		}

		/// <summary>
		/// The tolerance here is a fixed 1e-6, unlike Unity, which scales it by the larger
		/// magnitude, so large values compare stricter here.
		/// </summary>
		public static bool Approximately (float a, float b) {
			return Math.Abs(a - b) < 1e-6f;
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();

		public static bool GetKey (KeyCode key) {
			return keysHeld.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return keysReleased.Contains(key);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in memory here, unlike Unity, which saves them between runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue) {
			return ints.GetValueOrDefault(key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Application {
		public static int levelToLoad = -1;
		public static bool quitting;

		public static void LoadLevel (int index) {
			levelToLoad = index;
		}

		public static void Quit () {
			quitting = true;
		}
	}

	public record Drawn (Texture2D texture, Rect rect, string text, Matrix4x4 matrix);

	public static class GUI {
		public static Matrix4x4 matrix;
		public static Vector2? press;
		public static List<Drawn> drawn = new List<Drawn>();

		public static void DrawTexture (Rect position, Texture2D image) {
			drawn.Add(new Drawn(image, position, null, matrix));
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			drawn.Add(new Drawn(style.normal.background, position, text, matrix));
			return press.HasValue && position.Contains(press.Value);
		}
	}

	public static class GUIUtility {
		/// <summary>
		/// This only sums angles and keeps the last pivot, unlike Unity, which multiplies
		/// GUI.matrix by a rotation about the pivot.
		/// </summary>
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			GUI.matrix.rotation += angle;
			GUI.matrix.pivot = pivotPoint;
		}
	}
}
