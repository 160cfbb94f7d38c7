/*
 * Shows a frame-rate counter in a draggable GUI window, enabled only when the "FPS" PlayerPrefs
 * value is 1. OnPostRender counts frames and adds up their time. Every frequency seconds, calcular
 * turns those totals into a rate and resets them. OnGUI draws the last rate, coloured by how fast
 * it is.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSScript : MonoBehaviour
{
	public Rect startRect;
	
	public bool updateColor;
	
	public bool allowDrag;
	
	public float frequency;
	
	public int nbDecimal;
	
	private float fps;
	
	private int frames;
	
	private float time;
	
	private Color color;
	
	private string sFPS;
	
	private GUIStyle style;
	
	public FPSScript()
	{
		startRect = new Rect(10, 10, 75, 50);
		updateColor = true;
		allowDrag = true;
		frequency = 0.5f;
		nbDecimal = 1;
		color = Color.white;
		sFPS = string.Empty;
	}
	
	public virtual  void Start()
	{
		if (PlayerPrefs.GetInt("FPS", 0) == 1)
		{
			enabled = true;
		}
		else
		{
			enabled = false;
		}
		// Places the window 55 pixels above the bottom of the camera's viewport, replacing the
		// constructor's default position.
		startRect = new Rect(5, Camera.main.pixelHeight - 55, 75, 50);
		InvokeRepeating("calcular", 1, frequency);
	}
	
	public virtual  void calcular()
	{
		// For example, 24 frames over 0.5 seconds gives 48, and with nbDecimal 1 the format "F1"
		// shows "48.0".
		fps = frames / time;
		sFPS = fps.ToString("F" + nbDecimal);
		frames = 0;
		time = 0;
		// At 30 or above the colour is green, above 15 and below 30 yellow, and 15 or less red.
		if (fps < 30)
		{
			if (fps <= 15)
			{
				color = Color.red;
			}
			else
			{
				color = Color.yellow;
			}
		}
		else
		{
			color = Color.green;
		}
	}
	
	public virtual  void OnPostRender()
	{
		frames++;
		time += Time.deltaTime;
	}
	
	public virtual  void OnGUI()
	{
		if (style == null)
		{
			style = new GUIStyle(GUI.skin.label);
			style.normal.textColor = Color.white;
			style.alignment = TextAnchor.MiddleCenter;
		}
		if (updateColor)
		{
			GUI.color = color;
		}
		else
		{
			GUI.color = Color.white;
		}
		// GUI.Window returns the rect after any drag, and storing it keeps the new position for
		// the next frame.
		startRect = GUI.Window(0, startRect, DoMyWindow, string.Empty);
	}
	
	public virtual  void DoMyWindow( int windowID )
	{
		GUI.Label(new Rect(0, 0, startRect.width, startRect.height), sFPS + " FPS", style);
		if (allowDrag)
		{
			GUI.DragWindow(new Rect(0, 0, Screen.width, Screen.height));
		}
	}
}
