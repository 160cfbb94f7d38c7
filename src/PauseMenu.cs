/*
 * Runs the pause overlay for a level: escape toggles between pause and unpause, and OnGUI draws a
 * box with Resume, Restart and Menu buttons while paused. Pausing freezes game time with timeScale
 * 0 and silences everything through AudioListener.volume, and unpausing restores both. Start picks
 * the captions from the stored language and scales positions from a 1280x720 layout.
 */
using System;
using UnityEngine;
[Serializable]
public class PauseMenu : MonoBehaviour
{
	/// <summary>
	/// Screen size over the 1280x720 reference; used for every rectangle and for the font sizes.
	/// </summary>
	private float multiX;
	
	private float multiY;
	
	public Font pauseBoxFont;
	
	public Font pauseButtonFont;
	
	private bool pauseEnabled;
	
	/// <summary>
	/// Captions are set only for EN and ES.
	/// </summary>
	private string sPaused;
	
	private string sResume;
	
	private string sRestart;
	
	private string sMenu;
	
	public virtual void Start()
	{
		this.multiX = Camera.main.pixelWidth / 1280f;
		this.multiY = Camera.main.pixelHeight / 720f;
		if (PlayerPrefs.GetString("Idioma") == "EN")
		{
			this.sPaused = "Paused";
			this.sResume = "Resume";
			this.sRestart = "Restart";
			this.sMenu = "Menu";
		}
		else if (PlayerPrefs.GetString("Idioma") == "ES")
		{
			this.sPaused = "Pausa";
			this.sResume = "Reanudar";
			this.sRestart = "Reiniciar";
			this.sMenu = "Menú";
		}
		this.pauseEnabled = false;
		AudioListener.volume = 1f;
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			if (this.pauseEnabled)
			{
				this.unpause();
			}
			else if (!this.pauseEnabled)
			{
				this.pause();
			}
		}
	}
	
	public virtual void pause()
	{
		// The click ignores the listener's volume, so muting all audio below does not cut it off.
		this.audio.ignoreListenerVolume = true;
		this.audio.Play();
		this.pauseEnabled = true;
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
	
	/// <summary>
	/// Escape, Resume, Restart and Menu all call this, so the next scene starts with timeScale 1
	/// and the listener audible.
	/// </summary>
	public virtual void unpause()
	{
		AudioListener.volume = 1;
		this.audio.Play();
		this.pauseEnabled = false;
		Time.timeScale = 1;
	}
	
	public virtual void OnGUI()
	{
		if (this.pauseEnabled)
		{
			GUI.skin.box.font = this.pauseBoxFont;
			GUI.skin.button.font = this.pauseButtonFont;
			// The skin is shared and OnGUI runs every pass, so its sizes are scaled from the
			// unscaled ones and set back after drawing.
			int boxFontSize = GUI.skin.box.fontSize;
			int buttonFontSize = GUI.skin.button.fontSize;
			GUI.skin.box.fontSize = (int)(boxFontSize * this.multiY);
			GUI.skin.button.fontSize = (int)(buttonFontSize * this.multiY);
			// The box is 400x375 reference units centred horizontally. At 1920x1080 the scale is
			// 1.5, giving a 600x562.5 box at x 660, y 277.5.
			GUI.Box(new Rect(Screen.width / 2 - 200 * this.multiX, Screen.height / 2 - 175 * this.multiY, 400 * this.multiX, 375 * this.multiY), this.sPaused);
			if (GUI.Button(new Rect(Screen.width / 2 - 200 * this.multiX, Screen.height / 2 - 100 * this.multiY, 400 * this.multiX, 100 * this.multiY), this.sResume))
			{
				// For non-premium players, Resume first calls showHideAdMob on the JuegoScript
				// attached to the main camera.
				if (PlayerPrefs.GetInt("Premium", 0) == 0)
				{
					JuegoScript script = (JuegoScript) Camera.main.gameObject.GetComponent(typeof(JuegoScript));
					script.showHideAdMob();
				}
				this.unpause();
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 200 * this.multiX, Screen.height / 2, 400 * this.multiX, 100 * this.multiY), this.sRestart))
			{
				this.unpause();
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 200 * this.multiX, Screen.height / 2 + 100 * this.multiY, 400 * this.multiX, 100 * this.multiY), this.sMenu))
			{
				this.unpause();
				// Menu loads the level select scene named with the stored language, for example
				// LevelSelect_EN.
				Application.LoadLevel("LevelSelect_" + PlayerPrefs.GetString("Idioma"));
			}
			GUI.skin.box.fontSize = boxFontSize;
			GUI.skin.button.fontSize = buttonFontSize;
		}
	}
}
