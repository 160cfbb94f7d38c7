/*
 * Animates a GUITexture badge in three phases: it grows until its width reaches 64 reference
 * pixels, rises 96 reference pixels, then keeps rising while fading out until it deactivates
 * itself. Sizes and speeds are scaled from a 1280x720 reference by the factors set in Start, and
 * OnEnable restarts the sequence at the growing phase.
 */
using System;
using UnityEngine;

[Serializable]
public class PuntosScript : MonoBehaviour
{
	private float multiX;

	private float multiY;

	private int pos;

	private estados estado = estados.aparecer;

	public virtual void Start()
	{
		// On a 1920x1080 screen both factors are 1.5, so the badge ends 96 px square and rises 144
		// px before fading.
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
	}

	public virtual void OnEnable()
	{
		estado = estados.aparecer;
	}

	public virtual void Update()
	{
		if (estado == estados.aparecer)
		{
			Rect rect = guiTexture.pixelInset;
			rect.height = guiTexture.pixelInset.height + 600 * multiY * Time.deltaTime;
			guiTexture.pixelInset = rect;
			rect = guiTexture.pixelInset;
			rect.width = guiTexture.pixelInset.width + 600 * multiX * Time.deltaTime;
			guiTexture.pixelInset = rect;
			// Only width is tested; once it is reached, both sides snap to exactly 64 scaled
			// pixels, which removes any overshoot from a long frame.
			if (!(guiTexture.pixelInset.width < 64 * multiX))
			{
				rect = guiTexture.pixelInset;
				rect.height = 64 * multiY;
				guiTexture.pixelInset = rect;
				rect = guiTexture.pixelInset;
				rect.width = 64 * multiX;
				guiTexture.pixelInset = rect;
				// The rise distance is measured from this y, taken after the snap.
				pos = (int) guiTexture.pixelInset.y;
				estado = estados.subir;
			}
		}
		else if (estado == estados.subir)
		{
			Rect rect = guiTexture.pixelInset;
			rect.y = guiTexture.pixelInset.y + 160 * multiY * Time.deltaTime;
			guiTexture.pixelInset = rect;
			if (!(guiTexture.pixelInset.y < pos + 96 * multiY))
			{
				estado = estados.desaparecer;
			}
		}
		else if (estado == estados.desaparecer)
		{
			Rect rect = guiTexture.pixelInset;
			rect.y = guiTexture.pixelInset.y + 160 * multiY * Time.deltaTime;
			guiTexture.pixelInset = rect;
			// Alpha drops 3.33 per second, so a fully opaque badge is gone in about 0.3 s. Alpha
			// is not restored on enable: mostrarPuntos sets it and the size back on reuse.
			Color color = guiTexture.color;
			color.a = guiTexture.color.a - 3.33f * Time.deltaTime;
			guiTexture.color = color;
			if (!(guiTexture.color.a > 0))
			{
				gameObject.SetActive(false);
			}
		}
	}
}
