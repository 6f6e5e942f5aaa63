/*
 * Holds a fixed 800 by 480 reference screen size in static fields.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public static float scrWidth = 800;
	public static float scrHeight = 480;
}
