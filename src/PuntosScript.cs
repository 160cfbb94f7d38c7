using System;
using UnityEngine;

/// <summary>
/// Points badge driven by a three-state machine: grow to 64x64 reference pixels, rise 96, then rise
/// while fading and deactivate. OnEnable resets the state so a pooled badge replays.
/// </summary>
[Serializable]
public class PuntosScript : MonoBehaviour
{
	private float multiX;

	private float multiY;

	private int pos;

	private estados estado = estados.aparecer;

	public virtual void Start()
	{
		// Scale factors against a 1280x720 reference; at 1920x1080 both are 1.5.
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
	}

	public virtual void OnEnable()
	{
		estado = estados.aparecer;
	}

	public virtual void Update()
	{
		estados expressionValue = estado;
		if (expressionValue == estados.aparecer)
		{
			float num = guiTexture.pixelInset.height + 600 * multiY * Time.deltaTime;
			Rect rect = guiTexture.pixelInset;
			rect.height = num;
			guiTexture.pixelInset = rect;
			float num3 = guiTexture.pixelInset.width + 600 * multiX * Time.deltaTime;
			Rect rect4 = guiTexture.pixelInset;
			rect4.width = num3;
			guiTexture.pixelInset = rect4;
			// Only width is tested; height is snapped to its final size here too, so it may
			// overshoot briefly before this branch runs.
			if (!(guiTexture.pixelInset.width < 64 * multiX))
			{
				float num5 = 64 * multiY;
				Rect rect7 = guiTexture.pixelInset;
				rect7.height = num5;
				guiTexture.pixelInset = rect7;
				float num7 = 64 * multiX;
				Rect rect10 = guiTexture.pixelInset;
				rect10.width = num7;
				guiTexture.pixelInset = rect10;
				// Start height of the rise; the rise stops 96 reference pixels above it.
				pos = (int) guiTexture.pixelInset.y;
				estado = estados.subir;
			}
		}
		else if (expressionValue == estados.subir)
		{
			float num9 = guiTexture.pixelInset.y + 160 * multiY * Time.deltaTime;
			Rect rect13 = guiTexture.pixelInset;
			rect13.y = num9;
			guiTexture.pixelInset = rect13;
			if (!(guiTexture.pixelInset.y < pos + 96 * multiY))
			{
				estado = estados.desaparecer;
			}
		}
		else if (expressionValue == estados.desaparecer)
		{
			float num11 = guiTexture.pixelInset.y + 160 * multiY * Time.deltaTime;
			Rect rect16 = guiTexture.pixelInset;
			rect16.y = num11;
			guiTexture.pixelInset = rect16;
			// Alpha drops 3.33 per second, so a fully opaque badge is gone in about 0.3 s. Alpha
			// is not restored on enable: mostrarPuntos sets it and the size back on reuse.
			float num13 = guiTexture.color.a - 3.33f * Time.deltaTime;
			Color color = guiTexture.color;
			color.a = num13;
			guiTexture.color = color;
			if (!(guiTexture.color.a > 0))
			{
				gameObject.SetActive(false);
			}
		}
	}
}
