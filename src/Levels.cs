/*
 * Draws a level-select screen: a home button and a 10-by-4 grid of forty level buttons whose look
 * comes from a per-level PlayerPrefs value, and starts the chosen level's scene. Start styles the
 * buttons, scales sizes by the screen's ratio to Menu's reference size, unlocks level one and
 * precomputes every button rect. OnGUI then reads PlayerPrefs every frame, so progress saved
 * elsewhere shows without a reload. A press sets GameControl.currentLevel before loading the
 * scene.
 */
using UnityEngine;

public class Levels : MonoBehaviour {

	public float backgroundWidth = 800;
	public float backgroundHeight = 480;
	public Texture2D backgroundTexture;
	
	public float width = 70;
	public float height = 70;
	public Texture2D texture1Star;
	public Texture2D texture2Star;
	public Texture2D texture3Star;
	public Texture2D textureLocked;
	public Texture2D textureOpen;
	public Texture2D textureHome;
	
	public Font fontPricedown;
	
	public GUIStyle gs1Star;
	public GUIStyle gs2Star;
	public GUIStyle gs3Star;
	public GUIStyle gsLocked;
	public GUIStyle gsOpen;
	public GUIStyle gsHome;
	
	private Rect backgroundPosition;
	private Rect[] position = new Rect[40];
	private Rect homePosition;

	void Start () {
		gs1Star.normal.background = texture1Star;
		gs1Star.font = fontPricedown;
		gs1Star.fontSize = 25;
		gs1Star.normal.textColor = Color.white;
		gs1Star.alignment = TextAnchor.MiddleCenter;
		
		gs2Star.normal.background = texture2Star;
		gs2Star.font = fontPricedown;
		gs2Star.fontSize = 25;
		gs2Star.normal.textColor = Color.white;
		gs2Star.alignment = TextAnchor.MiddleCenter;
		
		gs3Star.normal.background = texture3Star;
		gs3Star.font = fontPricedown;
		gs3Star.fontSize = 25;
		gs3Star.normal.textColor = Color.white;
		gs3Star.alignment = TextAnchor.MiddleCenter;
		
		gsLocked.normal.background = textureLocked;
		
		gsOpen.normal.background = textureOpen;
		gsOpen.font = fontPricedown;
		gsOpen.fontSize = 25;
		gsOpen.normal.textColor = Color.white;
		gsOpen.alignment = TextAnchor.MiddleCenter;
		
		gsHome.normal.background = textureHome;
		
		backgroundWidth = backgroundWidth * (Screen.width / Menu.scrWidth);
		backgroundHeight = backgroundHeight * (Screen.height / Menu.scrHeight);
		width = width * (Screen.width / Menu.scrWidth);
		height = height * (Screen.height / Menu.scrHeight);
		
		// On first run level one is stored as 4 (open, no stars), so at least one button can be
		// pressed.
		if (PlayerPrefs.GetInt("1d",0) == 0) {
			PlayerPrefs.SetInt("1d",4);
		}
		
		homePosition = new Rect(width / 2, 25, width, height);
		
		// L counts rows from 1 and rises at i = 0, 10, 20 and 30, leaving the top row to the home
		// button at y = 25. For i = 13 with unscaled 70-pixel buttons: x = 3*72+35 = 251 and y =
		// 72*2+25 = 169.
		int L = 0;
		for (int i = 0; i < 40; i ++) {
			
			if (i % 10 == 0) {
				L ++;
			}
			
			position[i] = new Rect(i % 10 * (width + 2) + width / 2, (height + 2) * L + 25, width, height);
			backgroundPosition = new Rect(0,0,backgroundWidth,backgroundHeight);
		}
		
	}
	
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (0);
		}
	}
	
	void OnGUI () {
		
		GUI.DrawTexture (backgroundPosition, backgroundTexture);
		
		if (GUI.Button (homePosition, "", gsHome)) {
			Application.LoadLevel(0);
		}
		
		for (int i = 0; i < 40; i ++) {
			// Key "(i+1)d" holds 0 for locked, 1 to 3 for a star style and 4 for open, and any
			// other value draws nothing. Level n loads scene n+1, and scene 0 is the menu.
			if (PlayerPrefs.GetInt((i+1) + "d",0) == 0) {
				if (GUI.Button(position[i],"",gsLocked)) {}
			}
			
			if (PlayerPrefs.GetInt((i+1) + "d",0) == 1) {
				if (GUI.Button(position[i],(i + 1) + "",gs1Star)) {
					GameControl.currentLevel = i + 1;
					Application.LoadLevel(i+2);
				}
			}
			
			if (PlayerPrefs.GetInt((i+1) + "d",0) == 2) {
				if (GUI.Button(position[i],(i + 1) + "",gs2Star)) {
					GameControl.currentLevel = i + 1;
					Application.LoadLevel(i+2);
				}
			}
			
			if (PlayerPrefs.GetInt((i+1) + "d",0) == 3) {
				if (GUI.Button(position[i],(i + 1) + "",gs3Star)) {
					GameControl.currentLevel = i + 1;
					Application.LoadLevel(i+2);
				}
			}
	
			if (PlayerPrefs.GetInt((i+1) + "d",0) == 4) {
				if (GUI.Button(position[i],(i + 1) + "",gsOpen)) {
					GameControl.currentLevel = i + 1;
					Application.LoadLevel(i+2);
				}
			}
		}
	}
}
