/*
 * Shows the 21 level tiles and the survival tile, with each open tile's star texture picked from
 * its stored high score against three stored thresholds. A tile opens only if every earlier level
 * has at least one star, unless all levels are unlocked. Start restores the stored resolution,
 * finds the scene objects and then draws the tiles. Update fades the black overlay in or out
 * depending on `exiting`, and it starts `click` for mouse or touch input. A click on an open tile
 * stores the level number, sets `exiting` so the screen fades to black, and loads the game or
 * survival scene after one second.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LevelSelectScript : MonoBehaviour 
{
	
	private float multiX;
	private float multiY;
	private GameObject[] levels;
	private GameObject[] numeros;
	public Texture2D texAbierto0;
	public Texture2D texAbierto1;
	public Texture2D texAbierto2;
	public Texture2D texAbierto3;
	public Texture2D texCerrado;
	public Texture2D texSurvival;
	private GameObject negro;
	private bool exiting;
	private GameObject musica;
	private GameObject survival;
	
	public IEnumerator Start ()
	{
		// Sets the full stored resolution, because `click` divides it by 1+RES before loading a
		// game scene; coming back here needs it restored.
		Screen.SetResolution (PlayerPrefs.GetInt ("ScreenWidth"), PlayerPrefs.GetInt ("ScreenHeight"), Screen.fullScreen);
		
		// The overlay is found before the yield because Update reads it every frame, including the
		// frames while Start is waiting.
		negro = GameObject.Find ("Negro");
	  yield return new WaitForEndOfFrame ();
		musica = GameObject.Find ("Musica");
		// Volumes are stored as steps from 0 to 10, so a stored 7 gives a volume of 0.7.
		audio.volume = PlayerPrefs.GetInt ("VolSFX", 0) * 0.1f;
		musica.audio.volume = PlayerPrefs.GetInt ("VolMM", 0) * 0.1f;
		// These are ratios to a 1280x720 layout; only `multiY` is used, to scale the number
		// labels.
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
		
		// The overlay starts fully opaque so that Update fades the scene in from black.
		Color c = negro.guiTexture.color;
		c.a = 1;
		negro.guiTexture.color = c;
		exiting = false;
		levels = new GameObject[21];
		
		numeros = new GameObject[21];
		// The objects named Level1..Level21 and Num1..Num21 are stored at index i-1.
		for(int i = 1; i <= 21; i++)
		{
			levels[i-1] = GameObject.Find ("Level"+ i);
			numeros[i-1] = GameObject.Find ("Num"+ i);
			
		}
		survival = GameObject.Find ("Survival");
		
		
		
		dibujarNiveles();
	}
	
	/// <summary>
	/// `b` stays true until the first open level whose high score is below Puntos1; that level is
	/// still shown open with no stars, and every level after it is locked. For example, if level 3
	/// has no star, levels 1 to 3 are open and 4 to 21 are locked.
	/// </summary>
	public void dibujarNiveles()
	{
		bool b = true;
		int s = 0;
		for(int i = 1; i <= 21; i++)
		{
		    if (b || PlayerPrefs.GetInt ("UnlockAllLevels", 0) == 1)
		    {
		    	numeros [i-1].SetActive (true);
		    	// Scales the label by the height ratio: on a 1080-pixel screen `multiY` is 1.5, so
		    	// a size of 20 becomes 30.
		    	numeros [i-1].guiText.fontSize = (int)(numeros[i-1].guiText.fontSize * multiY);
		    	s = PlayerPrefs.GetInt("Lvl" + i + "HiScore", 0);
		      
	        // A threshold key that is not stored reads as 0, so any score meets it.
	        if (s >= PlayerPrefs.GetInt("Lvl" + i + "Puntos1", 0))
		      {
		        if (s >= PlayerPrefs.GetInt("Lvl" + i + "Puntos2", 0))
		        {
		          if (s >= PlayerPrefs.GetInt("Lvl" + i + "Puntos3", 0))
		          {
		            levels[i-1].guiTexture.texture = texAbierto3;
		          }
		          else
		          {
		            levels[i-1].guiTexture.texture = texAbierto2;
		          }
		        }
		        else
		        {
		          levels[i-1].guiTexture.texture = texAbierto1; 
		        }
		      }
		      else
		      {
		        levels[i-1].guiTexture.texture = texAbierto0;
		        b = false;
		      }
		      
		    }
		    else
		    {
		      numeros [i-1].SetActive (false);
		      levels[i-1].guiTexture.texture = texCerrado;
		      // Locked tiles get an alpha of 0.4, and `click` accepts only tiles with an alpha of
		      // at least 0.5.
		      Color c = levels[i-1].guiTexture.color;
		      c.a = 0.4f;
		      levels[i-1].guiTexture.color = c;
		    }
		}
		// `&&` binds tighter than `||`: survival opens when every level has a star, when Premium
		// is 1 and OnPC is 0, or when all levels are unlocked.
		if (b || PlayerPrefs.GetInt("Premium", 0) == 1 && PlayerPrefs.GetInt("OnPC") == 0 || PlayerPrefs.GetInt("UnlockAllLevels", 0) == 1)
	  {
	    // `click` allows survival only while this texture is set.
	    survival.guiTexture.texture = texSurvival;
	    if (PlayerPrefs.GetInt ("Congratulations", 0) == 0)
	    	Application.LoadLevel ("Congratulations_" + PlayerPrefs.GetString ("Idioma"));
	  }
	}
	
	public void Update ()
	{
		// The alpha moves by deltaTime each frame, so a full fade takes about one second, the same
		// as the waits before each scene load.
		Touch t;
		if (!exiting)
			if (negro.guiTexture.color.a > 0)
			{
				float a = Mathf.Max (0, negro.guiTexture.color.a - Time.deltaTime);
      	Color c = negro.guiTexture.color;
      	c.a = a;
      	negro.guiTexture.color = c;
			}
		if (exiting)
			if (negro.guiTexture.color.a < 1)
			{
				float a = Mathf.Min (1, negro.guiTexture.color.a + Time.deltaTime);
      	Color c = negro.guiTexture.color;
      	c.a = a;
      	negro.guiTexture.color = c;
			}
		// Mouse clicks count only on desktop; on handheld, only the first touch counts, and only
		// in its Began phase.
		if (Input.GetMouseButtonDown (0) && SystemInfo.deviceType == DeviceType.Desktop)
			StartCoroutine (click (Input.mousePosition));
		if (Input.touchCount > 0 && SystemInfo.deviceType == DeviceType.Handheld)
		{
			t = Input.touches[0];
			if (t.phase == TouchPhase.Began)
				StartCoroutine (click (t.position));
		}
		if (Input.GetKeyDown ("escape"))
			StartCoroutine (escape ());
	}
	
	public IEnumerator escape ()
	{
	    audio.Play ();
		  exiting = true;
			yield return new WaitForSeconds (1);
			Application.LoadLevel ("MenuPrincipal_" + PlayerPrefs.GetString ("Idioma"));
	}
	
	public IEnumerator click (Vector3 pos)
	{
		// Start finds the levels only at the end of its first frame; a click before that hits nothing.
		if (levels == null)
			yield break;
		for(int i = 0; i < 21; i++)
		{
			if (levels[i].guiTexture.HitTest (pos))
			if (levels[i].guiTexture.color.a >= 0.5f)
			{
				  audio.Play ();
				  // The level is stored 1-based, so tile index 0 is level 1.
				  PlayerPrefs.SetInt ("Level", i+1);
					PlayerPrefs.Save ();
					exiting = true;
					yield return new WaitForSeconds (1);
					// Lowers the resolution by the divisor 1+RES, so RES 1 on a 1920x1080 screen
					// gives 960x540.
					Screen.SetResolution (PlayerPrefs.GetInt ("ScreenWidth") / (1+PlayerPrefs.GetInt("RES", 0)), PlayerPrefs.GetInt ("ScreenHeight")/ (1+PlayerPrefs.GetInt("RES", 0)), Screen.fullScreen);
					yield return new WaitForEndOfFrame ();
					Application.LoadLevel ("Juego_" + PlayerPrefs.GetString ("Idioma"));
			}
			
		}
		if (survival.guiTexture.HitTest (pos))
			if (survival.guiTexture.texture == texSurvival)
			{
				  audio.Play ();
					exiting = true;
					yield return new WaitForSeconds (1);
				Screen.SetResolution (PlayerPrefs.GetInt ("ScreenWidth") / (1+PlayerPrefs.GetInt("RES", 0)), PlayerPrefs.GetInt ("ScreenHeight")/ (1+PlayerPrefs.GetInt("RES", 0)), Screen.fullScreen);
				yield return new WaitForEndOfFrame ();
					Application.LoadLevel ("Survival_" + PlayerPrefs.GetString ("Idioma"));
			}
	}
}
