/*
 * Keeps the chosen level in a static int that outlives scene loads.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

	public static int currentLevel;
}
