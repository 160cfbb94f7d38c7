/*
 * Runs once at launch to prepare the game and then show a splash. Start picks a language code from
 * the system language when none is set in the inspector, and locks handhelds to landscape
 * rotation. It then calls crearPlayerPrefs and cargarOpciones, in that order, so the audio and
 * quality options it applies are the ones just seeded or migrated into PlayerPrefs. Start and
 * Update share the estado field: Update fades the splash texture in, holds it, fades it out and
 * finally loads the menu scene for the chosen language. Start moves estado to 2 after four
 * seconds.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class AppStartScript : MonoBehaviour
{
	/// <summary>
	/// Saved under "Version" only on a launch where build is higher than the stored build.
	/// </summary>
	public String version;
	/// <summary>
	/// Compared with the stored "Build" key; raising it runs each migration block whose threshold
	/// the old build is below.
	/// </summary>
	public int build;
	/// <summary>
	/// Left empty to auto-detect, which gives "ES" for Spanish, Catalan or Basque and "EN" for
	/// anything else. The value also completes the menu scene name, e.g. "MenuPrincipal_ES".
	/// </summary>
	public String idioma;
	/// <summary>
	/// Forced to 1 on any non-handheld device before it is saved, so the inspector value only
	/// matters on handhelds.
	/// </summary>
	public int premium;
	/// <summary>
	/// Becomes 1 when the device is not a handheld; saved as "OnPC" on every launch.
	/// </summary>
	private int onPC = 0;
	
	/// <summary>
	/// At 1, Start writes the device line into "DebugData" and the FPS, SEND and UnlockAllLevels
	/// keys are kept. At 0, those three keys are zeroed on every launch.
	/// </summary>
	public int prueba;
	
	/// <summary>
	/// Build number stored by the previous run, or 0 when the key does not exist yet, as on a first
	/// install.
	/// </summary>
	private int oldBuild;
	
	/// <summary>
	/// Splash state read by Update: 0 fading in, 1 holding at full alpha, 2 fading out, 3 loading
	/// the menu.
	/// </summary>
	private int estado;
	
	/// <summary>
	/// Because it returns IEnumerator, Unity runs Start as a coroutine, so the four-second wait
	/// below does not block Update.
	/// </summary>
	public IEnumerator Start()
	{
		if(idioma == String.Empty)
		{
			if(Application.systemLanguage == SystemLanguage.Spanish ||
				Application.systemLanguage == SystemLanguage.Catalan ||
				Application.systemLanguage == SystemLanguage.Basque)
				idioma = "ES";
			else
				idioma = "EN";
		}
		
		// Update starts the fade-in on the next frame, while this coroutine keeps going.
		estado = 0;
		// Handhelds may rotate between the two landscape orientations but never into portrait.
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			Screen.orientation = ScreenOrientation.AutoRotation;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
		}
		else
		{
			onPC = 1;
			premium = 1;
		}
		// The prefs must be created before cargarOpciones reads them; otherwise a first launch
		// would fall back to cargarOpciones' own defaults.
		crearPlayerPrefs();
		cargarOpciones();
		if(prueba == 1)
			writeDeviceInfo();
		// The four seconds run independently of the fade-in. If alpha has not reached 1 by then,
		// estado jumps from 0 to 2 and the fade-out starts from the current alpha.
		yield return new WaitForSeconds(4);
		estado = 2;
	}
	/// <summary>
	/// Looks up "ElBotxoSplash" by name every frame and uses its guiTexture. If either is missing,
	/// the access throws on every frame.
	/// </summary>
	public void Update()
	{
		GameObject botxoSplash = GameObject.Find("ElBotxoSplash");
		if(estado == 0)
		{
			// Alpha rises by deltaTime/4, so 0 to 1 takes about four seconds; at 60 fps each frame
			// adds about 0.0042. The step that would pass 1 instead clamps alpha to exactly 1 and
			// moves to state 1.
			if(botxoSplash.guiTexture.color.a + Time.deltaTime/4 < 1)
			{
				float alpha = botxoSplash.guiTexture.color.a + Time.deltaTime/4;
				Color color = botxoSplash.guiTexture.color;
				color.a = alpha;
				botxoSplash.guiTexture.color = color;
			}
			else
			{
				Color color = botxoSplash.guiTexture.color;
				color.a = 1;
				botxoSplash.guiTexture.color = color;
				estado = 1;
			}
		}
		if(estado == 2)
		{
			// The fade-out subtracts deltaTime/2, twice the fade-in rate, so full alpha reaches 0
			// in about two seconds. It then clamps to 0 and moves to state 3.
			if(botxoSplash.guiTexture.color.a - Time.deltaTime/2 > 0)
			{
				float alpha = botxoSplash.guiTexture.color.a - Time.deltaTime/2;
				Color color = botxoSplash.guiTexture.color;
				color.a = alpha;
				botxoSplash.guiTexture.color = color;
			}
			else
			{
				Color color = botxoSplash.guiTexture.color;
				color.a = 0;
				botxoSplash.guiTexture.color = color;
				estado = 3;
			}
		}
		// With idioma "EN", this loads the scene "MenuPrincipal_EN".
		if(estado == 3)
			Application.LoadLevel("MenuPrincipal_" + idioma);
	}
	/// <summary>
	/// Brings the stored prefs up to the current build through cumulative blocks. oldBuild 0 with
	/// build 20 runs all three, so the per-level values from the first block are overwritten by the
	/// third. oldBuild 3 runs only the second and third blocks. When oldBuild is not below build,
	/// no block runs and Version and Build are left unchanged.
	/// </summary>
	public void crearPlayerPrefs()
	{
		oldBuild = PlayerPrefs.GetInt("Build", 0);
		if(oldBuild < build)
		{
			// First-install defaults: every high score for levels 1 to 21 is zeroed, and each
			// level gets Puntos1 to Puntos3, Fisicas, Tiempo and Latas. Latas is 1 for levels 1 to
			// 7, 2 for 8 to 14 and 3 for 15 to 21.
			if(oldBuild < 3)
			{
				PlayerPrefs.SetInt("Lvl1HiScore", 0);
				PlayerPrefs.SetInt("Lvl2HiScore", 0);
				PlayerPrefs.SetInt("Lvl3HiScore", 0);
				PlayerPrefs.SetInt("Lvl4HiScore", 0);
				PlayerPrefs.SetInt("Lvl5HiScore", 0);
				PlayerPrefs.SetInt("Lvl6HiScore", 0);
				PlayerPrefs.SetInt("Lvl7HiScore", 0);
				PlayerPrefs.SetInt("Lvl8HiScore", 0);
				PlayerPrefs.SetInt("Lvl9HiScore", 0);
				PlayerPrefs.SetInt("Lvl10HiScore", 0);
				PlayerPrefs.SetInt("Lvl11HiScore", 0);
				PlayerPrefs.SetInt("Lvl12HiScore", 0);
				PlayerPrefs.SetInt("Lvl13HiScore", 0);
				PlayerPrefs.SetInt("Lvl14HiScore", 0);
				PlayerPrefs.SetInt("Lvl15HiScore", 0);
				PlayerPrefs.SetInt("Lvl16HiScore", 0);
				PlayerPrefs.SetInt("Lvl17HiScore", 0);
				PlayerPrefs.SetInt("Lvl18HiScore", 0);
				PlayerPrefs.SetInt("Lvl19HiScore", 0);
				PlayerPrefs.SetInt("Lvl20HiScore", 0);
				PlayerPrefs.SetInt("Lvl21HiScore", 0);
				
				PlayerPrefs.SetInt("Lvl1Puntos1", 50);
				PlayerPrefs.SetInt("Lvl1Puntos2", 100);
				PlayerPrefs.SetInt("Lvl1Puntos3", 150);
				PlayerPrefs.SetInt("Lvl1Fisicas", 40);
				PlayerPrefs.SetInt("Lvl1Tiempo", 30);
				PlayerPrefs.SetInt("Lvl1Latas", 1);
				
				PlayerPrefs.SetInt("Lvl2Puntos1", 100);
				PlayerPrefs.SetInt("Lvl2Puntos2", 200);
				PlayerPrefs.SetInt("Lvl2Puntos3", 300);
				PlayerPrefs.SetInt("Lvl2Fisicas", 50);
				PlayerPrefs.SetInt("Lvl2Tiempo", 45);
				PlayerPrefs.SetInt("Lvl2Latas", 1);
				
				PlayerPrefs.SetInt("Lvl3Puntos1", 150);
				PlayerPrefs.SetInt("Lvl3Puntos2", 300);
				PlayerPrefs.SetInt("Lvl3Puntos3", 450);
				PlayerPrefs.SetInt("Lvl3Fisicas", 60);
				PlayerPrefs.SetInt("Lvl3Tiempo", 60);
				PlayerPrefs.SetInt("Lvl3Latas", 1);
				
				PlayerPrefs.SetInt("Lvl4Puntos1", 200);
				PlayerPrefs.SetInt("Lvl4Puntos2", 400);
				PlayerPrefs.SetInt("Lvl4Puntos3", 600);
				PlayerPrefs.SetInt("Lvl4Fisicas", 70);
				PlayerPrefs.SetInt("Lvl4Tiempo", 75);
				PlayerPrefs.SetInt("Lvl4Latas", 1);
				
				PlayerPrefs.SetInt("Lvl5Puntos1", 250);
				PlayerPrefs.SetInt("Lvl5Puntos2", 500);
				PlayerPrefs.SetInt("Lvl5Puntos3", 750);
				PlayerPrefs.SetInt("Lvl5Fisicas", 80);
				PlayerPrefs.SetInt("Lvl5Tiempo", 90);
				PlayerPrefs.SetInt("Lvl5Latas", 1);
				
				PlayerPrefs.SetInt("Lvl6Puntos1", 290);
				PlayerPrefs.SetInt("Lvl6Puntos2", 575);
				PlayerPrefs.SetInt("Lvl6Puntos3", 875);
				PlayerPrefs.SetInt("Lvl6Fisicas", 90);
				PlayerPrefs.SetInt("Lvl6Tiempo", 90);
				PlayerPrefs.SetInt("Lvl6Latas", 1);
				
				PlayerPrefs.SetInt("Lvl7Puntos1", 333);
				PlayerPrefs.SetInt("Lvl7Puntos2", 666);
				PlayerPrefs.SetInt("Lvl7Puntos3", 1000);
				PlayerPrefs.SetInt("Lvl7Fisicas", 100);
				PlayerPrefs.SetInt("Lvl7Tiempo", 90);
				PlayerPrefs.SetInt("Lvl7Latas", 1);
				
				PlayerPrefs.SetInt("Lvl8Puntos1", 100);
				PlayerPrefs.SetInt("Lvl8Puntos2", 200);
				PlayerPrefs.SetInt("Lvl8Puntos3", 300);
				PlayerPrefs.SetInt("Lvl8Fisicas", 40);
				PlayerPrefs.SetInt("Lvl8Tiempo", 30);
				PlayerPrefs.SetInt("Lvl8Latas", 2);
				
				PlayerPrefs.SetInt("Lvl9Puntos1", 200);
				PlayerPrefs.SetInt("Lvl9Puntos2", 400);
				PlayerPrefs.SetInt("Lvl9Puntos3", 600);
				PlayerPrefs.SetInt("Lvl9Fisicas", 50);
				PlayerPrefs.SetInt("Lvl9Tiempo", 45);
				PlayerPrefs.SetInt("Lvl9Latas", 2);
				
				PlayerPrefs.SetInt("Lvl10Puntos1", 300);
				PlayerPrefs.SetInt("Lvl10Puntos2", 600);
				PlayerPrefs.SetInt("Lvl10Puntos3", 900);
				PlayerPrefs.SetInt("Lvl10Fisicas", 60);
				PlayerPrefs.SetInt("Lvl10Tiempo", 60);
				PlayerPrefs.SetInt("Lvl10Latas", 2);
				
				PlayerPrefs.SetInt("Lvl11Puntos1", 400);
				PlayerPrefs.SetInt("Lvl11Puntos2", 800);
				PlayerPrefs.SetInt("Lvl11Puntos3", 1200);
				PlayerPrefs.SetInt("Lvl11Fisicas", 70);
				PlayerPrefs.SetInt("Lvl11Tiempo", 75);
				PlayerPrefs.SetInt("Lvl11Latas", 2);
				
				PlayerPrefs.SetInt("Lvl12Puntos1", 500);
				PlayerPrefs.SetInt("Lvl12Puntos2", 1000);
				PlayerPrefs.SetInt("Lvl12Puntos3", 1500);
				PlayerPrefs.SetInt("Lvl12Fisicas", 80);
				PlayerPrefs.SetInt("Lvl12Tiempo", 90);
				PlayerPrefs.SetInt("Lvl12Latas", 2);
				
				PlayerPrefs.SetInt("Lvl13Puntos1", 575);
				PlayerPrefs.SetInt("Lvl13Puntos2", 1150);
				PlayerPrefs.SetInt("Lvl13Puntos3", 1750);
				PlayerPrefs.SetInt("Lvl13Fisicas", 90);
				PlayerPrefs.SetInt("Lvl13Tiempo", 90);
				PlayerPrefs.SetInt("Lvl13Latas", 2);
				
				PlayerPrefs.SetInt("Lvl14Puntos1", 666);
				PlayerPrefs.SetInt("Lvl14Puntos2", 1333);
				PlayerPrefs.SetInt("Lvl14Puntos3", 2000);
				PlayerPrefs.SetInt("Lvl14Fisicas", 100);
				PlayerPrefs.SetInt("Lvl14Tiempo", 90);
				PlayerPrefs.SetInt("Lvl14Latas", 2);
				
				PlayerPrefs.SetInt("Lvl15Puntos1", 150);
				PlayerPrefs.SetInt("Lvl15Puntos2", 300);
				PlayerPrefs.SetInt("Lvl15Puntos3", 450);
				PlayerPrefs.SetInt("Lvl15Fisicas", 40);
				PlayerPrefs.SetInt("Lvl15Tiempo", 30);
				PlayerPrefs.SetInt("Lvl15Latas", 3);
				
				PlayerPrefs.SetInt("Lvl16Puntos1", 300);
				PlayerPrefs.SetInt("Lvl16Puntos2", 600);
				PlayerPrefs.SetInt("Lvl16Puntos3", 900);
				PlayerPrefs.SetInt("Lvl16Fisicas", 50);
				PlayerPrefs.SetInt("Lvl16Tiempo", 45);
				PlayerPrefs.SetInt("Lvl16Latas", 3);
				
				PlayerPrefs.SetInt("Lvl17Puntos1", 450);
				PlayerPrefs.SetInt("Lvl17Puntos2", 900);
				PlayerPrefs.SetInt("Lvl17Puntos3", 1350);
				PlayerPrefs.SetInt("Lvl17Fisicas", 60);
				PlayerPrefs.SetInt("Lvl17Tiempo", 60);
				PlayerPrefs.SetInt("Lvl17Latas", 3);
				
				PlayerPrefs.SetInt("Lvl18Puntos1", 600);
				PlayerPrefs.SetInt("Lvl18Puntos2", 1200);
				PlayerPrefs.SetInt("Lvl18Puntos3", 1800);
				PlayerPrefs.SetInt("Lvl18Fisicas", 70);
				PlayerPrefs.SetInt("Lvl18Tiempo", 75);
				PlayerPrefs.SetInt("Lvl18Latas", 3);
				
				PlayerPrefs.SetInt("Lvl19Puntos1", 750);
				PlayerPrefs.SetInt("Lvl19Puntos2", 1500);
				PlayerPrefs.SetInt("Lvl19Puntos3", 2250);
				PlayerPrefs.SetInt("Lvl19Fisicas", 80);
				PlayerPrefs.SetInt("Lvl19Tiempo", 90);
				PlayerPrefs.SetInt("Lvl19Latas", 3);
				
				PlayerPrefs.SetInt("Lvl20Puntos1", 875);
				PlayerPrefs.SetInt("Lvl20Puntos2", 1750);
				PlayerPrefs.SetInt("Lvl20Puntos3", 2600);
				PlayerPrefs.SetInt("Lvl20Fisicas", 90);
				PlayerPrefs.SetInt("Lvl20Tiempo", 90);
				PlayerPrefs.SetInt("Lvl20Latas", 3);
				
				PlayerPrefs.SetInt("Lvl21Puntos1", 1000);
				PlayerPrefs.SetInt("Lvl21Puntos2", 2000);
				PlayerPrefs.SetInt("Lvl21Puntos3", 3000);
				PlayerPrefs.SetInt("Lvl21Fisicas", 100);
				PlayerPrefs.SetInt("Lvl21Tiempo", 90);
				PlayerPrefs.SetInt("Lvl21Latas", 3);
				
				// Volumes use a 0 to 10 scale, because cargarOpciones multiplies VolMM by 0.1.
				PlayerPrefs.SetInt("VolSFX", 10);
				PlayerPrefs.SetInt("VolMM", 8);
				PlayerPrefs.SetInt("VolMIG", 6);
				PlayerPrefs.SetInt("RES", 0);
				PlayerPrefs.SetInt("AA", 0);
				PlayerPrefs.SetInt("AF", 0);
				PlayerPrefs.SetInt("VSync", 1);
				PlayerPrefs.SetInt("FPS", 1);
				PlayerPrefs.SetInt("SEND", 1);
				// Handhelds store the display's native size; other devices store the main camera's
				// pixel size, so a main camera must exist at this point.
				if(SystemInfo.deviceType == DeviceType.Handheld)
				{
					PlayerPrefs.SetInt("ScreenWidth", Display.main.systemWidth);
					PlayerPrefs.SetInt("ScreenHeight", Display.main.systemHeight);
				}
				else
				{
					PlayerPrefs.SetInt("ScreenWidth", (int)Camera.main.pixelWidth);
					PlayerPrefs.SetInt("ScreenHeight", (int)Camera.main.pixelHeight);
				}
			}
			// Adds two flags that builds before 4 did not store; both start at 0.
			if(oldBuild < 4)
			{
				PlayerPrefs.SetInt("Congratulations", 0);
				PlayerPrefs.SetInt("UnlockAllLevels", 0);
			}
			// Rewrites the whole per-level table for any install older than build 20. The same
			// keys as the first block are written, so a fresh install ends with these values.
			if(oldBuild < 20)
			{
				PlayerPrefs.SetInt("Lvl1Puntos1", 75);
				PlayerPrefs.SetInt("Lvl1Puntos2", 150);
				PlayerPrefs.SetInt("Lvl1Puntos3", 225);
				PlayerPrefs.SetInt("Lvl1Fisicas", 40);
				PlayerPrefs.SetInt("Lvl1Tiempo", 30);
				PlayerPrefs.SetInt("Lvl1Latas", 1);
				
				PlayerPrefs.SetInt("Lvl2Puntos1", 125);
				PlayerPrefs.SetInt("Lvl2Puntos2", 250);
				PlayerPrefs.SetInt("Lvl2Puntos3", 375);
				PlayerPrefs.SetInt("Lvl2Fisicas", 50);
				PlayerPrefs.SetInt("Lvl2Tiempo", 45);
				PlayerPrefs.SetInt("Lvl2Latas", 1);
				
				PlayerPrefs.SetInt("Lvl3Puntos1", 175);
				PlayerPrefs.SetInt("Lvl3Puntos2", 350);
				PlayerPrefs.SetInt("Lvl3Puntos3", 525);
				PlayerPrefs.SetInt("Lvl3Fisicas", 60);
				PlayerPrefs.SetInt("Lvl3Tiempo", 60);
				PlayerPrefs.SetInt("Lvl3Latas", 1);
				
				PlayerPrefs.SetInt("Lvl4Puntos1", 225);
				PlayerPrefs.SetInt("Lvl4Puntos2", 450);
				PlayerPrefs.SetInt("Lvl4Puntos3", 675);
				PlayerPrefs.SetInt("Lvl4Fisicas", 70);
				PlayerPrefs.SetInt("Lvl4Tiempo", 75);
				PlayerPrefs.SetInt("Lvl4Latas", 1);
				
				PlayerPrefs.SetInt("Lvl5Puntos1", 250);
				PlayerPrefs.SetInt("Lvl5Puntos2", 500);
				PlayerPrefs.SetInt("Lvl5Puntos3", 750);
				PlayerPrefs.SetInt("Lvl5Fisicas", 80);
				PlayerPrefs.SetInt("Lvl5Tiempo", 90);
				PlayerPrefs.SetInt("Lvl5Latas", 1);
				
				PlayerPrefs.SetInt("Lvl6Puntos1", 300);
				PlayerPrefs.SetInt("Lvl6Puntos2", 600);
				PlayerPrefs.SetInt("Lvl6Puntos3", 900);
				PlayerPrefs.SetInt("Lvl6Fisicas", 90);
				PlayerPrefs.SetInt("Lvl6Tiempo", 90);
				PlayerPrefs.SetInt("Lvl6Latas", 1);
				
				PlayerPrefs.SetInt("Lvl7Puntos1", 350);
				PlayerPrefs.SetInt("Lvl7Puntos2", 700);
				PlayerPrefs.SetInt("Lvl7Puntos3", 1050);
				PlayerPrefs.SetInt("Lvl7Fisicas", 95);
				PlayerPrefs.SetInt("Lvl7Tiempo", 90);
				PlayerPrefs.SetInt("Lvl7Latas", 1);
				
				PlayerPrefs.SetInt("Lvl8Puntos1", 150);
				PlayerPrefs.SetInt("Lvl8Puntos2", 300);
				PlayerPrefs.SetInt("Lvl8Puntos3", 450);
				PlayerPrefs.SetInt("Lvl8Fisicas", 40);
				PlayerPrefs.SetInt("Lvl8Tiempo", 30);
				PlayerPrefs.SetInt("Lvl8Latas", 2);
				
				PlayerPrefs.SetInt("Lvl9Puntos1", 250);
				PlayerPrefs.SetInt("Lvl9Puntos2", 500);
				PlayerPrefs.SetInt("Lvl9Puntos3", 750);
				PlayerPrefs.SetInt("Lvl9Fisicas", 50);
				PlayerPrefs.SetInt("Lvl9Tiempo", 45);
				PlayerPrefs.SetInt("Lvl9Latas", 2);
				
				PlayerPrefs.SetInt("Lvl10Puntos1", 350);
				PlayerPrefs.SetInt("Lvl10Puntos2", 700);
				PlayerPrefs.SetInt("Lvl10Puntos3", 1050);
				PlayerPrefs.SetInt("Lvl10Fisicas", 60);
				PlayerPrefs.SetInt("Lvl10Tiempo", 60);
				PlayerPrefs.SetInt("Lvl10Latas", 2);
				
				PlayerPrefs.SetInt("Lvl11Puntos1", 400);
				PlayerPrefs.SetInt("Lvl11Puntos2", 800);
				PlayerPrefs.SetInt("Lvl11Puntos3", 1200);
				PlayerPrefs.SetInt("Lvl11Fisicas", 70);
				PlayerPrefs.SetInt("Lvl11Tiempo", 75);
				PlayerPrefs.SetInt("Lvl11Latas", 2);
				
				PlayerPrefs.SetInt("Lvl12Puntos1", 500);
				PlayerPrefs.SetInt("Lvl12Puntos2", 1000);
				PlayerPrefs.SetInt("Lvl12Puntos3", 1500);
				PlayerPrefs.SetInt("Lvl12Fisicas", 80);
				PlayerPrefs.SetInt("Lvl12Tiempo", 90);
				PlayerPrefs.SetInt("Lvl12Latas", 2);
				
				PlayerPrefs.SetInt("Lvl13Puntos1", 550);
				PlayerPrefs.SetInt("Lvl13Puntos2", 1100);
				PlayerPrefs.SetInt("Lvl13Puntos3", 1650);
				PlayerPrefs.SetInt("Lvl13Fisicas", 90);
				PlayerPrefs.SetInt("Lvl13Tiempo", 90);
				PlayerPrefs.SetInt("Lvl13Latas", 2);
				
				PlayerPrefs.SetInt("Lvl14Puntos1", 600);
				PlayerPrefs.SetInt("Lvl14Puntos2", 1200);
				PlayerPrefs.SetInt("Lvl14Puntos3", 1800);
				PlayerPrefs.SetInt("Lvl14Fisicas", 95);
				PlayerPrefs.SetInt("Lvl14Tiempo", 90);
				PlayerPrefs.SetInt("Lvl14Latas", 2);
				
				PlayerPrefs.SetInt("Lvl15Puntos1", 250);
				PlayerPrefs.SetInt("Lvl15Puntos2", 500);
				PlayerPrefs.SetInt("Lvl15Puntos3", 750);
				PlayerPrefs.SetInt("Lvl15Fisicas", 40);
				PlayerPrefs.SetInt("Lvl15Tiempo", 30);
				PlayerPrefs.SetInt("Lvl15Latas", 3);
				
				PlayerPrefs.SetInt("Lvl16Puntos1", 400);
				PlayerPrefs.SetInt("Lvl16Puntos2", 800);
				PlayerPrefs.SetInt("Lvl16Puntos3", 1200);
				PlayerPrefs.SetInt("Lvl16Fisicas", 50);
				PlayerPrefs.SetInt("Lvl16Tiempo", 45);
				PlayerPrefs.SetInt("Lvl16Latas", 3);
				
				PlayerPrefs.SetInt("Lvl17Puntos1", 500);
				PlayerPrefs.SetInt("Lvl17Puntos2", 1000);
				PlayerPrefs.SetInt("Lvl17Puntos3", 1500);
				PlayerPrefs.SetInt("Lvl17Fisicas", 60);
				PlayerPrefs.SetInt("Lvl17Tiempo", 60);
				PlayerPrefs.SetInt("Lvl17Latas", 3);
				
				PlayerPrefs.SetInt("Lvl18Puntos1", 650);
				PlayerPrefs.SetInt("Lvl18Puntos2", 1300);
				PlayerPrefs.SetInt("Lvl18Puntos3", 1950);
				PlayerPrefs.SetInt("Lvl18Fisicas", 70);
				PlayerPrefs.SetInt("Lvl18Tiempo", 75);
				PlayerPrefs.SetInt("Lvl18Latas", 3);
				
				PlayerPrefs.SetInt("Lvl19Puntos1", 800);
				PlayerPrefs.SetInt("Lvl19Puntos2", 1600);
				PlayerPrefs.SetInt("Lvl19Puntos3", 2400);
				PlayerPrefs.SetInt("Lvl19Fisicas", 80);
				PlayerPrefs.SetInt("Lvl19Tiempo", 90);
				PlayerPrefs.SetInt("Lvl19Latas", 3);
				
				PlayerPrefs.SetInt("Lvl20Puntos1", 850);
				PlayerPrefs.SetInt("Lvl20Puntos2", 1700);
				PlayerPrefs.SetInt("Lvl20Puntos3", 2500);
				PlayerPrefs.SetInt("Lvl20Fisicas", 90);
				PlayerPrefs.SetInt("Lvl20Tiempo", 90);
				PlayerPrefs.SetInt("Lvl20Latas", 3);
				
				PlayerPrefs.SetInt("Lvl21Puntos1", 900);
				PlayerPrefs.SetInt("Lvl21Puntos2", 1800);
				PlayerPrefs.SetInt("Lvl21Puntos3", 2700);
				PlayerPrefs.SetInt("Lvl21Fisicas", 95);
				PlayerPrefs.SetInt("Lvl21Tiempo", 90);
				PlayerPrefs.SetInt("Lvl21Latas", 3);
			}
			// Written only inside the upgrade branch. If build is ever lowered below the stored
			// value, the stored Build stays higher and no migration runs.
			PlayerPrefs.SetString("Version", version);
			PlayerPrefs.SetInt("Build", build);
		}
		// These are written on every launch, whatever the build comparison gave.
		PlayerPrefs.SetString("Idioma", idioma);
		PlayerPrefs.SetInt("Premium", premium);
		PlayerPrefs.SetInt("OnPC", onPC);
		PlayerPrefs.SetInt("Prueba", prueba);
		// Zeroes FPS and SEND even though the first-install defaults set them to 1, so they only
		// stay enabled while prueba is 1.
		if(prueba == 0)
		{
			PlayerPrefs.SetInt("FPS", 0);
			PlayerPrefs.SetInt("SEND", 0);
			PlayerPrefs.SetInt("UnlockAllLevels", 0);
		}
		// Flushes all keys written above to disk in one call.
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Reads options using the same defaults the first-install block writes, then applies them. A
	/// "Musica" object with an audio source must exist, or the volume line throws.
	/// </summary>
	public void cargarOpciones()
	{
		int volMM, res, aa, af, vsync;
		volMM = PlayerPrefs.GetInt("VolMM", 8);
		res = PlayerPrefs.GetInt("RES", 0);
		aa = PlayerPrefs.GetInt("AA", 0);
		af = PlayerPrefs.GetInt("AF", 0);
		vsync = PlayerPrefs.GetInt("VSync", 1);
		
		
		// Maps the stored 0 to 10 value to AudioSource volume; the default 8 gives 0.8.
		GameObject.Find("Musica").audio.volume = volMM * 0.1f;
		// Stored level times two gives the sample count: 0 turns anti-aliasing off, 1 gives 2
		// samples and 2 gives 4.
		QualitySettings.antiAliasing = aa * 2;
		// The value goes to vSyncCount unchanged: 1 waits for every vertical blank and 0 turns
		// sync off.
		QualitySettings.vSyncCount = vsync;
		// Only a stored value of exactly 1 turns anisotropic filtering on; any other value turns
		// it off.
		if(af == 1)
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		else
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
	}
	/// <summary>
	/// SetString replaces any earlier "DebugData", so each launch with prueba at 1 starts the log
	/// again from a single device line. An example line is "Handheld &lt;gpu name&gt; 1280x720".
	/// </summary>
	public void writeDeviceInfo()
	{
		// One line describing the device; each game played appends its own line below it.
		PlayerPrefs.SetString("DebugData", SystemInfo.deviceType + " " + SystemInfo.graphicsDeviceName + " " + Screen.width + "x" + Screen.height + "\n");
		// Saved immediately so the device line is on disk before any game appends to it.
		PlayerPrefs.Save();
	}
}
