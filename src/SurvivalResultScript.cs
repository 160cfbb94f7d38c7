/*
 * Shows the survival result screen. Start reads the score and stored high score from
 * SurvivalScript's static fields, scales the text to screen height and saves the larger value.
 * Update fades in the background and both stamp buttons, then counts the shown score up with a
 * ticking sound, flags a new record, and sends clicks, touches and Escape to scene loads.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SurvivalResultScript : MonoBehaviour
{
	private float multiX;

	private float multiY;

	private bool completed;

	private int puntos;

	private float puntos0;

	private int hiScore;

	private GameObject selloMenu;

	private GameObject selloRestart;

	private GameObject puntuacion;

	private GameObject highScore;

	private bool pantallaMostrada;

	public AudioClip[] sonidos;

	public virtual void Start()
	{
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
		SurvivalScript survivalScript = (SurvivalScript) Camera.main.gameObject.GetComponent(typeof(SurvivalScript));
		puntos = SurvivalScript.nPuntos;
		puntos0 = 0;
		hiScore = SurvivalScript.hiScore;
		selloMenu = GameObject.Find("SelloMenu");
		selloRestart = GameObject.Find("SelloRestart");
		puntuacion = GameObject.Find("Puntuacion");
		puntuacion.guiText.fontSize = (int) (puntuacion.guiText.fontSize * multiY);
		highScore = GameObject.Find("HiScore");
		highScore.guiText.fontSize = (int) (highScore.guiText.fontSize * multiY);
		guardarPlayerPrefs();
	}

	public virtual void guardarPlayerPrefs()
	{
		// This runs once in Start, before the count-up animation, so leaving the screen early
		// still keeps the record.
		PlayerPrefs.SetInt("SurvivalHiScore", Mathf.Max(puntos, hiScore));
		PlayerPrefs.Save();
	}

	public virtual void Update()
	{
		if (!pantallaMostrada)
		{
			Color colorFondo = guiTexture.color;
			colorFondo.a = guiTexture.color.a + Time.deltaTime;
			guiTexture.color = colorFondo;
			Color colorMenu = selloMenu.guiTexture.color;
			colorMenu.a = selloMenu.guiTexture.color.a + Time.deltaTime;
			selloMenu.guiTexture.color = colorMenu;
			Color colorRestart = selloRestart.guiTexture.color;
			colorRestart.a = selloRestart.guiTexture.color.a + Time.deltaTime;
			selloRestart.guiTexture.color = colorRestart;
			// Alpha rises by 1 per second, so from alpha 0 the background reaches the 0.5
			// threshold after about half a second.
			pantallaMostrada = !(guiTexture.color.a < 0.5f);
			if (pantallaMostrada)
			{
				puntuacion.guiText.text = "0";
				highScore.guiText.text = "Hi-score: " + hiScore.ToString();
				InvokeRepeating("sonidoPuntos", 0, 0.1f);
			}
		}
		else
		{
			// The counting speed is half the score per second, clamped to 500..1000. A score of
			// 1600 counts at 800 per second and takes 2 s, while a score of 300 counts at 500 and
			// takes 0.6 s.
			int velocidad = Mathf.Clamp(puntos / 2, 500, 1000);
			// When the next step would reach the score, the counter snaps to the exact value and
			// the tick sound stops, so it never overshoots.
			if (puntos0 >= puntos - velocidad * Time.deltaTime)
			{
				puntos0 = puntos;
				CancelInvoke("sonidoPuntos");
			}
			else
			{
				puntos0 += velocidad * Time.deltaTime;
			}
			puntuacion.guiText.text = Mathf.FloorToInt(puntos0).ToString();
			// Once the count passes the old high score, hiScore is raised to the final score. The
			// count never exceeds that score, so this block and its sound run on only one frame.
			if (!(puntos0 <= hiScore))
			{
				audio.PlayOneShot(sonidos[1]);
				if (PlayerPrefs.GetString("Idioma") == "EN")
				{
					highScore.guiText.text = "New Hi-score!";
				}
				else
				{
					if (PlayerPrefs.GetString("Idioma") == "ES")
					{
						highScore.guiText.text = "¡Nuevo Récord!";
					}
				}
				hiScore = puntos;
			}
		}
		if (SystemInfo.deviceType == DeviceType.Desktop && Input.GetMouseButtonDown(0))
		{
			StartCoroutine(click(Input.mousePosition));
		}
		if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				StartCoroutine(click(touch.position));
			}
		}
		if (Input.GetKeyDown("escape"))
		{
			StartCoroutine(escape());
		}
	}

	public virtual void sonidoPuntos()
	{
		audio.PlayOneShot(sonidos[0]);
	}

	public virtual IEnumerator escape()
	{
		audio.Play();
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("LevelSelect_" + PlayerPrefs.GetString("Idioma"));
	}

	public virtual IEnumerator click(Vector3 pos)
	{
		// Both hit tests run independently, and each scene load waits 0.2 s after the click sound
		// starts.
		if (selloMenu.guiTexture.HitTest(pos))
		{
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Application.LoadLevel("LevelSelect_" + PlayerPrefs.GetString("Idioma"));
		}
		if (selloRestart.guiTexture.HitTest(pos))
		{
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
