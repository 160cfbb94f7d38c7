/*
 * Saves numbered PNG screenshots named with the Idioma preference. In video mode Update captures
 * every frame while captureFramerate fixes game time per frame; otherwise capturaPantalla repeats
 * every rate seconds, and a rate below 1 turns capture off.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenShotScript : MonoBehaviour
{
	public bool capturarVideo;

	public float rate;

	public int ultimoNumero;

	public virtual void Start()
	{
		if (capturarVideo)
		{
			Time.captureFramerate = (int) rate;
		}
		else
		{
			if (!(rate < 1))
			{
				InvokeRepeating("capturaPantalla", rate, rate);
			}
		}
	}

	public virtual void Update()
	{
		if (capturarVideo)
		{
			ultimoNumero++;
			Application.CaptureScreenshot("keepemup_video_" + PlayerPrefs.GetString("Idioma") + "_" + ultimoNumero + ".png");
		}
	}

	public virtual void capturaPantalla()
	{
		ultimoNumero++;
		Application.CaptureScreenshot("keepemup_" + PlayerPrefs.GetString("Idioma") + "_" + ultimoNumero + ".png");
	}
}
