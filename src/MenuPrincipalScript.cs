/*
 * Runs the main menu: it fades the scene in from black, and each button press plays a sound, fades
 * to black and loads the matching scene one second later. The back key and the Exit button both go
 * through `escape`, which acts only on handheld devices. There it fades the music out, hides the
 * ad object for non-premium players and quits the app.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MenuPrincipalScript : MonoBehaviour 
{
	
	private float multiX;
	private float multiY;
	private GameObject btnPlay;
	private GameObject btnOptions;
  private GameObject btnAbout;
	private GameObject btnExit;
	private GameObject negro;
	private bool exiting;
	private bool cerrando;
	private GameObject musica;
	private float volMusica;
	private GameObject adMob;
	
	public void Start ()
	{
    // The ad object is looked up only for non-premium handheld players; `escape` deactivates it
    // under the same Premium check and runs only on handheld.
    if(PlayerPrefs.GetInt("Premium",0)==0 && SystemInfo.deviceType== DeviceType.Handheld)
			adMob = GameObject.Find ("AdMobPlugin");

		
		musica = GameObject.Find ("Musica");
		// The starting volume sets the fade rate: at 0.6, the volume drops by 0.9 per second and
		// reaches zero in about 0.67 s, before the one-second wait ends.
		volMusica = musica.audio.volume;
		
		negro = GameObject.Find ("Negro");
		Color c = negro.guiTexture.color;
		c.a = 1;
		negro.guiTexture.color = c;
		exiting = false;
		cerrando = false;
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
		btnPlay = GameObject.Find ("Play");
		btnOptions = GameObject.Find ("Options");
    btnAbout = GameObject.Find ("About");
		btnExit = GameObject.Find ("Exit");
	}
	
	public void Update ()
	{
		if (cerrando)
			if (musica.audio.volume > 0)
				musica.audio.volume = Mathf.Max (0, musica.audio.volume - volMusica * 1.5f * Time.deltaTime);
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
	  // On a device other than a handheld, the coroutine ends at once and nothing happens.
	  if (SystemInfo.deviceType == DeviceType.Handheld) {
	    audio.Play ();
			// Only when Prueba is 1 are the stored debug lines handed to `sendDebugData`.
			if (PlayerPrefs.GetInt ("Prueba", 0) == 1)
				sendDebugData ();
			exiting = true;
			cerrando = true;
			if (PlayerPrefs.GetInt ("Premium", 0) == 0)
				adMob.SetActive (false);
			yield return new WaitForSeconds (1);
			Application.Quit ();
		}
	}
	
	public IEnumerator click (Vector3 pos)
	{
		if (btnPlay.guiTexture.HitTest (pos))
		{
			audio.Play ();
			exiting = true;
			yield return new WaitForSeconds (1);
			Application.LoadLevel ("LevelSelect_" + PlayerPrefs.GetString ("Idioma"));
		}
		if (btnOptions.guiTexture.HitTest (pos))
		{
			  audio.Play ();
				exiting = true;
				yield return new WaitForSeconds (1);
				Application.LoadLevel ("Opciones_" + PlayerPrefs.GetString ("Idioma"));
		}
		if (btnAbout.guiTexture.HitTest (pos))
		{
			  audio.Play ();
				exiting = true;
				yield return new WaitForSeconds (1);
				Application.LoadLevel ("About_" + PlayerPrefs.GetString ("Idioma"));
		}
		// Exit uses the same path as the back key, so it does nothing on desktop.
		if (btnExit.guiTexture.HitTest (pos))
			StartCoroutine (escape ());
	}
	
	public void sendDebugData ()
	{
		// With SEND on, the stored lines go to the mail program and are then cleared.
		if (PlayerPrefs.GetInt ("SEND", 0) == 1)
		{
			// Escaping the subject and body keeps spaces and line breaks intact in the mail link.
			Application.OpenURL ("mailto:?subject=" + Uri.EscapeDataString ("Debug data") + "&body=" + Uri.EscapeDataString (PlayerPrefs.GetString ("DebugData", string.Empty)));
			PlayerPrefs.SetString ("DebugData", string.Empty);
			PlayerPrefs.Save ();
		}
	}
}
