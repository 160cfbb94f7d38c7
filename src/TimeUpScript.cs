/*
 * Enlarges a GUI texture in Start, then shrinks it every frame until it vanishes, keeping it
 * centred on screen. Start stores scale factors relative to 1280x720, and Update reuses them so
 * sizes and shrink speeds follow the resolution.
 */
using System;
using UnityEngine;


[Serializable]
public class TimeUpScript : MonoBehaviour
{
	float multiX, multiY;

	
	public virtual void Start ()
	{
		// At 1280x720 both factors are 1, so the inset grows by 4096 by 2048 pixels.
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
		transform.position = new Vector3(0.5f, 0.5f, 5);

		// Muestro el texto
		Rect m_Rect;
		m_Rect = guiTexture.pixelInset;
		m_Rect.height = (guiTexture.pixelInset.height + 2048 * multiY);
		guiTexture.pixelInset = m_Rect;
		m_Rect = guiTexture.pixelInset;
		m_Rect.width = (guiTexture.pixelInset.width + 4096 * multiX);
		guiTexture.pixelInset = m_Rect;
		m_Rect = guiTexture.pixelInset;
		// Negative half-size offsets centre the inset on the transform, which sits at the viewport
		// middle.
		m_Rect.y = (-guiTexture.pixelInset.height / 2);
		guiTexture.pixelInset = m_Rect;
		m_Rect = guiTexture.pixelInset;
		m_Rect.x = (-guiTexture.pixelInset.width / 2);
		guiTexture.pixelInset = m_Rect;
		
	}	

	public virtual void Update ()
	{
		Rect m_Rect;
		m_Rect = guiTexture.pixelInset;
		// This shrinks at twice the growth rate, so at factor 1 the added 2048 height is gone in
		// 0.25 seconds.
		m_Rect.height = (Mathf.Max(0, guiTexture.pixelInset.height - 8192 * multiY * Time.deltaTime));
		guiTexture.pixelInset = m_Rect;
		m_Rect = guiTexture.pixelInset;
		m_Rect.width = (Mathf.Max(0, guiTexture.pixelInset.width - 16384 * multiX * Time.deltaTime));
		guiTexture.pixelInset = m_Rect;
		m_Rect = guiTexture.pixelInset;
		m_Rect.y = (-guiTexture.pixelInset.height / 2);
		guiTexture.pixelInset = m_Rect;
		m_Rect = guiTexture.pixelInset;
		m_Rect.x = (-guiTexture.pixelInset.width / 2);
		guiTexture.pixelInset = m_Rect;
	}
}
