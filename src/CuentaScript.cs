/*
 * Runs a countdown on this object's GUI texture. From one second after Start, timer fires every
 * second: it decrements cuenta, resets the texture to a centered 256x256 box scaled to the screen,
 * and shows texB3, texB2 or texB1 with a sound at 3, 2 and 1. At 0 it shows texGO in a box twice
 * as wide and stops repeating. Update then grows that texture each frame around its centre while
 * lowering its alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class CuentaScript : MonoBehaviour
{
	private float multiX;
	
	private float multiY;
	
	public Texture2D texB3;
	
	public Texture2D texB2;
	
	public Texture2D texB1;
	
	public Texture2D texGO;
	
	private int cuenta;
	
	public CuentaScript()
	{
		// Starting at 5 means the first tick only reaches 4 and resizes; the 3 appears two seconds
		// after Start.
		cuenta = 5;
	}
	
	public virtual  void Start()
	{
		multiX = Camera.main.pixelWidth / 1280f;
		multiY = Camera.main.pixelHeight / 720f;
		InvokeRepeating("timer", 1, 1);
	}
	
	public virtual  void Update()
	{
		if (cuenta == 0)
		{
			// Height grows by 2048 and width by 4096 reference pixels per second, matching the 2:1
			// shape of the GO box.
			float newHeight = guiTexture.pixelInset.height + 2048 * multiY * Time.deltaTime;
			Rect heightInset = guiTexture.pixelInset;
			heightInset.height = newHeight;
			guiTexture.pixelInset = heightInset;
			float newWidth = guiTexture.pixelInset.width + 4096 * multiX * Time.deltaTime;
			Rect widthInset = guiTexture.pixelInset;
			widthInset.width = newWidth;
			guiTexture.pixelInset = widthInset;
			// The offsets are recomputed after each resize so the rect stays centred on the
			// texture's position.
			float yPos = -guiTexture.pixelInset.height / 2;
			Rect yInset = guiTexture.pixelInset;
			yInset.y = yPos;
			guiTexture.pixelInset = yInset;
			float xPos = -guiTexture.pixelInset.width / 2;
			Rect xInset = guiTexture.pixelInset;
			xInset.x = xPos;
			guiTexture.pixelInset = xInset;
			float transp = guiTexture.color.a - Time.deltaTime;
			Color fadeColor = guiTexture.color;
			fadeColor.a = transp;
			guiTexture.color = fadeColor;
		}
	}
	
	public virtual  void timer()
	{
		cuenta--;
		float width = 256 * multiX;
		Rect widthInset = guiTexture.pixelInset;
		widthInset.width = width;
		guiTexture.pixelInset = widthInset;
		float height = 256 * multiY;
		Rect heightInset = guiTexture.pixelInset;
		heightInset.height = height;
		guiTexture.pixelInset = heightInset;
		// A negative offset of half the size centres the box; at 1280 wide this is x = -128.
		float xPos = -guiTexture.pixelInset.width / 2;
		Rect xInset = guiTexture.pixelInset;
		xInset.x = xPos;
		guiTexture.pixelInset = xInset;
		float yPos = -guiTexture.pixelInset.height / 2;
		Rect yInset = guiTexture.pixelInset;
		yInset.y = yPos;
		guiTexture.pixelInset = yInset;
		if (cuenta == 3)
		{
			audio.Play();
			guiTexture.texture = texB3;
		}
		if (cuenta == 2)
		{
			audio.Play();
			guiTexture.texture = texB2;
		}
		if (cuenta == 1)
		{
			audio.Play();
			guiTexture.texture = texB1;
		}
		if (cuenta == 0)
		{
			float goWidth = 512 * multiX;
			Rect goWidthInset = guiTexture.pixelInset;
			goWidthInset.width = goWidth;
			guiTexture.pixelInset = goWidthInset;
			float goXPos = -guiTexture.pixelInset.width / 2;
			Rect goXInset = guiTexture.pixelInset;
			goXInset.x = goXPos;
			guiTexture.pixelInset = goXInset;
			guiTexture.texture = texGO;
			// Cancelling here leaves cuenta at 0, the value Update waits for.
			CancelInvoke("timer");
		}
	}
}
