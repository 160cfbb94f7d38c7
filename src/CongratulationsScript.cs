/*
 * Runs a congratulations screen. Start sets the "Congratulations" flag in PlayerPrefs, scales the
 * text sizes to the screen width, and makes the Negro overlay fully opaque. Update then fades that
 * overlay out. A click or first touch on the Survival texture, or the escape key, plays the sound
 * and sets exiting. That flag makes Update fade the overlay back in, and after one second a scene
 * is loaded whose name ends with the stored Idioma string.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CongratulationsScript : MonoBehaviour
{
	private float multiX;
	
	private float multiY;
	
	private GameObject congratulations;
	
	private GameObject completed;
	
	private GameObject unlocked;
	
	private GameObject keep;
	
	private GameObject skills;
	
	private GameObject survival;
	
	private GameObject negro;
	
	private bool exiting;
	
	public CongratulationsScript()
	{
	}
	
	public virtual  void Start()
	{
		negro = GameObject.Find("Negro");
		Color the_color = negro.guiTexture.color;
		the_color.a = 1;
		negro.guiTexture.color = the_color;
		exiting = false;
		// The scale factors use 1280x720 as the reference size; at 1920 pixels wide multiX is 1.5,
		// so the 192 title size becomes 288.
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
		congratulations = GameObject.Find("Congratulations");
		completed = GameObject.Find("Completed");
		unlocked = GameObject.Find("Unlocked");
		keep = GameObject.Find("Keep");
		skills = GameObject.Find("Skills");
		survival = GameObject.Find("Survival");
		congratulations.guiText.fontSize = (int)(192 * multiX);
		completed.guiText.fontSize = (int)(64 * multiX);
		unlocked.guiText.fontSize = (int)(64 * multiX);
		keep.guiText.fontSize = (int)(64 * multiX);
		skills.guiText.fontSize = (int)(64 * multiX);
		PlayerPrefs.SetInt("Congratulations", 1);
		PlayerPrefs.Save();
	}
	
	public virtual  void Update()
	{
		// Alpha changes by the elapsed seconds each frame, so either fade takes about one second;
		// Max and Min keep it within 0 to 1.
		if (!exiting && negro.guiTexture.color.a > 0)
		{
			float fadeIn = Mathf.Max(0, negro.guiTexture.color.a - Time.deltaTime);
			Color fadeInColor = negro.guiTexture.color;
			fadeInColor.a = fadeIn;
			negro.guiTexture.color = fadeInColor;
		}
		if (exiting && negro.guiTexture.color.a < 1)
		{
			float fadeOut = Mathf.Min(1, negro.guiTexture.color.a + Time.deltaTime);
			Color fadeOutColor = negro.guiTexture.color;
			fadeOutColor.a = fadeOut;
			negro.guiTexture.color = fadeOutColor;
		}
		if (SystemInfo.deviceType == DeviceType.Desktop && Input.GetMouseButtonDown(0))
		{
			StartCoroutine(click(Input.mousePosition));
		}
		if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount > 0)
		{
			// Only the first touch is checked on handheld devices, unlike the other input paths.
			Touch toque = Input.touches[0];
			if (toque.phase == TouchPhase.Began)
			{
				StartCoroutine(click(toque.position));
			}
		}
		if (Input.GetKeyDown("escape"))
		{
			StartCoroutine(escape());
		}
	}
	
	public virtual  IEnumerator escape()
	{
		audio.Play();
		exiting = true;
		// The one-second wait matches the fade-out rate, so the overlay is fully dark when the
		// level loads.
		yield return new WaitForSeconds(1);
		Application.LoadLevel("LevelSelect_" + PlayerPrefs.GetString("Idioma"));
	}
	
	public virtual  IEnumerator click( Vector3 pos )
	{
		// A position that misses the Survival texture ends the coroutine with no effect.
		if (survival.guiTexture.HitTest(pos))
		{
			audio.Play();
			exiting = true;
			yield return new WaitForSeconds(1);
			Application.LoadLevel("Survival_" + PlayerPrefs.GetString("Idioma"));
		}
	}
}
