/*
 * Runs the options screen. On Start it looks up every widget by scene object name, scales the
 * fonts to the screen width, reads the saved settings from PlayerPrefs and paints each checkbox
 * and volume bar from them. Update fades a black overlay in, sends a mouse click or first touch to
 * click, and starts the exit on the escape key. click changes the matching setting, saves it at
 * once, applies live audio or quality values where it does so, and repaints through
 * rellenarOpciones. escape fades to black for one second and then loads the main menu scene for
 * the stored language.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class OptionsScript : MonoBehaviour
{
	/// <summary>
	/// Scale factors are the screen pixel size over a 1280x720 reference; only multiX is used to
	/// size fonts here.
	/// </summary>
	private float multiX;
	
	private float multiY;
	
	/// <summary>
	/// Full-screen black overlay whose alpha Update fades from 1 down on entry and back up to 1
	/// while exiting.
	/// </summary>
	private GameObject negro;
	
	/// <summary>
	/// Set by escape; switches Update from fading in to fading out.
	/// </summary>
	private bool exiting;
	
	private GameObject musica;
	
	/// <summary>
	/// Unchecked and checked images; every checkbox and volume box shows one of these two.
	/// </summary>
	public Texture2D tex0;
	
	public Texture2D tex1;
	
	private Texture2D texVacia;
	
	private GameObject lblSFX;
	
	private GameObject muteSFX;
	
	private GameObject topeSFX;
	
	/// <summary>
	/// Ten boxes per volume bar, where index i stands for volume level i + 1.
	/// </summary>
	private GameObject[] chkSFX;
	
	private GameObject lblMM;
	
	private GameObject muteMM;
	
	private GameObject topeMM;
	
	private GameObject[] chkMM;
	
	private GameObject lblMIG;
	
	private GameObject muteMIG;
	
	private GameObject topeMIG;
	
	private GameObject[] chkMIG;
	
	private GameObject lblRES;
	
	private GameObject chkRES0;
	
	private GameObject chkRES1;
	
	private GameObject descRES0;
	
	private GameObject descRES1;
	
	private GameObject lblAA;
	
	private GameObject chkAA;
	
	private GameObject descAA;
	
	private GameObject lblVS;
	
	private GameObject chkVS;
	
	private GameObject descVS;
	
	private GameObject lblAF;
	
	private GameObject chkAF;
	
	private GameObject descAF;
	
	private GameObject lblBT;
	
	private GameObject chkFPS;
	
	private GameObject descFPS;
	
	private GameObject chkSEND;
	
	private GameObject descSEND;
	
	private GameObject btnBack;
	
	/// <summary>
	/// Volumes run from 0 to 10, where 0 is mute and 10 fills the bar.
	/// </summary>
	private int volSFX;
	
	private int volMM;
	
	private int volMIG;
	
	/// <summary>
	/// Flags are 0 or 1 under the matching PlayerPrefs keys; res 0 means the full option and 1 the
	/// half option.
	/// </summary>
	private int res;
	
	private int aa;
	
	private int af;
	
	private int vsync;
	
	private int fps;
	
	private int send;
	
	/// <summary>
	/// Looked up only for non-premium players and hidden while this screen is open.
	/// </summary>
	private GameObject adMob;
	
	public virtual void Start()
	{
		// GameObject.Find skips inactive objects, so the ad object is found while still active;
		// escape turns it back on before leaving the scene.
		if (PlayerPrefs.GetInt("Premium", 0) == 0)
		{
			this.adMob = GameObject.Find("AdMobPlugin");
			this.adMob.SetActive(false);
		}
		this.musica = GameObject.Find("Musica");
		this.negro = GameObject.Find("Negro");
		// The overlay starts fully black so Update can fade the screen in.
		Color color = this.negro.guiTexture.color;
		color.a = 1;
		this.negro.guiTexture.color = color;
		this.exiting = false;
		// Lookups run before lblBT is deactivated below, because GameObject.Find does not return
		// inactive objects; font scaling needs the found objects too.
		this.cogerGameObjects();
		this.escalarFuentes();
		// With Prueba at 0 the beta label is hidden, and rellenarOpciones and click both skip the
		// FPS and SEND toggles.
		if (PlayerPrefs.GetInt("Prueba", 0) == 0)
		{
			this.lblBT.SetActive(false);
		}
		this.cargarPrefs();
		this.rellenarOpciones();
	}
	
	public virtual void cogerGameObjects()
	{
		int i;
		this.lblSFX = GameObject.Find("SoundEffects");
		this.lblMM = GameObject.Find("MusicMenu");
		this.lblMIG = GameObject.Find("MusicInGame");
		this.muteSFX = GameObject.Find("MuteSFX");
		this.muteMM = GameObject.Find("MuteMM");
		this.muteMIG = GameObject.Find("MuteMIG");
		this.topeSFX = GameObject.Find("TopeSFX");
		this.topeMM = GameObject.Find("TopeMM");
		this.topeMIG = GameObject.Find("TopeMIG");
		// Each bar gets ten slots filled by index; for example, i = 3 binds SFX3, MM3 and MIG3.
		this.chkSFX = new GameObject[10];
		this.chkMM = new GameObject[10];
		this.chkMIG = new GameObject[10];
		i = 0;
		while (i < 10)
		{
			this.chkSFX[i] = GameObject.Find("SFX" + i.ToString());
			this.chkMM[i] = GameObject.Find("MM" + i.ToString());
			this.chkMIG[i] = GameObject.Find("MIG" + i.ToString());
			i++;
		}
		this.lblRES = GameObject.Find("Resolution");
		this.chkRES0 = GameObject.Find("RES0");
		this.chkRES1 = GameObject.Find("RES1");
		this.descRES0 = GameObject.Find("RES0Desc");
		this.descRES1 = GameObject.Find("RES1Desc");
		this.lblAA = GameObject.Find("Antialiasing");
		this.chkAA = GameObject.Find("AA0");
		this.descAA = GameObject.Find("AA0Desc");
		this.lblVS = GameObject.Find("VSync");
		this.chkVS = GameObject.Find("VS0");
		this.descVS = GameObject.Find("VS0Desc");
		this.lblAF = GameObject.Find("Anisotropic");
		this.chkAF = GameObject.Find("AF0");
		this.descAF = GameObject.Find("AF0Desc");
		this.lblBT = GameObject.Find("BetaTesting");
		this.chkFPS = GameObject.Find("FPS0");
		this.descFPS = GameObject.Find("FPS0Desc");
		this.chkSEND = GameObject.Find("SEND0");
		this.descSEND = GameObject.Find("SEND0Desc");
		this.btnBack = GameObject.Find("Back");
	}
	
	/// <summary>
	/// Sizes fonts by screen width relative to 1280. At 1920 pixels multiX is 1.5, so 64 becomes 96
	/// and Back becomes 192. At 1000 pixels it is 0.78125, so 48 gives 37.5, which the cast
	/// truncates to 37.
	/// </summary>
	public virtual void escalarFuentes()
	{
		Camera.main.aspect = 1f;
		this.multiX = Camera.main.pixelWidth / 1280f;
		this.multiY = Camera.main.pixelHeight / 720f;
		this.lblSFX.guiText.fontSize = (int)(64 * this.multiX);
		this.lblMM.guiText.fontSize = (int)(64 * this.multiX);
		this.lblMIG.guiText.fontSize = (int)(64 * this.multiX);
		this.lblRES.guiText.fontSize = (int)(64 * this.multiX);
		this.descRES0.guiText.fontSize = (int)(48 * this.multiX);
		this.descRES1.guiText.fontSize = (int)(48 * this.multiX);
		this.lblAA.guiText.fontSize = (int)(64 * this.multiX);
		this.descAA.guiText.fontSize = (int)(48 * this.multiX);
		this.lblVS.guiText.fontSize = (int)(64 * this.multiX);
		this.descVS.guiText.fontSize = (int)(48 * this.multiX);
		this.lblAF.guiText.fontSize = (int)(64 * this.multiX);
		this.descAF.guiText.fontSize = (int)(48 * this.multiX);
		this.lblBT.guiText.fontSize = (int)(56 * this.multiX);
		this.descFPS.guiText.fontSize = (int)(40 * this.multiX);
		this.descSEND.guiText.fontSize = (int)(40 * this.multiX);
		this.btnBack.guiText.fontSize = (int)(128 * this.multiX);
	}
	
	/// <summary>
	/// Each setting falls back to a default when its key is absent: bars of 10, 8 and 6, vsync on,
	/// and 0 for the rest. Values are not range-checked; rellenarOpciones lights all ten boxes for
	/// anything above 10 and none for anything below 1.
	/// </summary>
	public virtual void cargarPrefs()
	{
		this.volSFX = PlayerPrefs.GetInt("VolSFX", 10);
		this.volMM = PlayerPrefs.GetInt("VolMM", 8);
		this.volMIG = PlayerPrefs.GetInt("VolMIG", 6);
		this.res = PlayerPrefs.GetInt("RES", 0);
		this.aa = PlayerPrefs.GetInt("AA", 0);
		this.af = PlayerPrefs.GetInt("AF", 0);
		this.vsync = PlayerPrefs.GetInt("VSync", 1);
		this.fps = PlayerPrefs.GetInt("FPS", 0);
		this.send = PlayerPrefs.GetInt("SEND", 0);
	}
	
	/// <summary>
	/// Repaints every widget from the fields and is the only place in this class that sets textures
	/// and descriptions, so click calls it after each change.
	/// </summary>
	public virtual void rellenarOpciones()
	{
		int i;
		i = 0;
		// Box i is lit when i is below the volume. With volSFX 6, boxes 0 to 5 show tex1 and boxes
		// 6 to 9 show tex0.
		while (i < 10)
		{
			if (i < this.volSFX)
			{
				this.chkSFX[i].guiTexture.texture = this.tex1;
			}
			else
			{
				this.chkSFX[i].guiTexture.texture = this.tex0;
			}
			if (i < this.volMM)
			{
				this.chkMM[i].guiTexture.texture = this.tex1;
			}
			else
			{
				this.chkMM[i].guiTexture.texture = this.tex0;
			}
			if (i < this.volMIG)
			{
				this.chkMIG[i].guiTexture.texture = this.tex1;
			}
			else
			{
				this.chkMIG[i].guiTexture.texture = this.tex0;
			}
			i++;
		}
		// Puts the larger stored dimension first. A 720x1280 reading shows Full (1280x720) and
		// Half (640x360). The halves use integer division, so an odd 1081 gives 540.
		if (PlayerPrefs.GetInt("ScreenWidth") < PlayerPrefs.GetInt("ScreenHeight"))
		{
			this.descRES0.guiText.text = "Full (" + PlayerPrefs.GetInt("ScreenHeight").ToString() + "x" + PlayerPrefs.GetInt("ScreenWidth").ToString() + ")";
			this.descRES1.guiText.text = "Half (" + (PlayerPrefs.GetInt("ScreenHeight") / 2).ToString() + "x" + (PlayerPrefs.GetInt("ScreenWidth") / 2).ToString() + ")";
		}
		else
		{
			this.descRES0.guiText.text = "Full (" + PlayerPrefs.GetInt("ScreenWidth").ToString() + "x" + PlayerPrefs.GetInt("ScreenHeight").ToString() + ")";
			this.descRES1.guiText.text = "Half (" + (PlayerPrefs.GetInt("ScreenWidth") / 2).ToString() + "x" + (PlayerPrefs.GetInt("ScreenHeight") / 2).ToString() + ")";
		}
		// Any res other than 0 marks the half option.
		if (this.res == 0)
		{
			this.chkRES0.guiTexture.texture = this.tex1;
			this.chkRES1.guiTexture.texture = this.tex0;
		}
		else
		{
			this.chkRES0.guiTexture.texture = this.tex0;
			this.chkRES1.guiTexture.texture = this.tex1;
		}
		// Only an exact 1 shows as checked for AA, AF, vsync, FPS and SEND.
		if (this.aa == 1)
		{
			this.chkAA.guiTexture.texture = this.tex1;
		}
		else
		{
			this.chkAA.guiTexture.texture = this.tex0;
		}
		if (this.af == 1)
		{
			this.chkAF.guiTexture.texture = this.tex1;
		}
		else
		{
			this.chkAF.guiTexture.texture = this.tex0;
		}
		// The anisotropic text is set only for EN and ES, and any other language keeps the scene's
		// text. The warning is added whenever the device name lacks NVIDIA.
		if (PlayerPrefs.GetString("Idioma") == "EN")
		{
			this.descAF.guiText.text = "On/off";
			if (!SystemInfo.graphicsDeviceName.Contains("NVIDIA"))
			{
				this.descAF.guiText.text = "On/off (May not supported on your device)";
			}
		}
		else if (PlayerPrefs.GetString("Idioma") == "ES")
		{
			this.descAF.guiText.text = "Sí/No";
			if (!SystemInfo.graphicsDeviceName.Contains("NVIDIA"))
			{
				this.descAF.guiText.text = "Sí/No (Puede no funcionar en tu dispositivo)";
			}
		}
		if (this.vsync == 1)
		{
			this.chkVS.guiTexture.texture = this.tex1;
		}
		else
		{
			this.chkVS.guiTexture.texture = this.tex0;
		}
		if (PlayerPrefs.GetInt("Prueba", 0) == 1)
		{
			if (this.fps == 1)
			{
				this.chkFPS.guiTexture.texture = this.tex1;
			}
			else
			{
				this.chkFPS.guiTexture.texture = this.tex0;
			}
			if (this.send == 1)
			{
				this.chkSEND.guiTexture.texture = this.tex1;
			}
			else
			{
				this.chkSEND.guiTexture.texture = this.tex0;
			}
		}
	}
	
	public virtual void Update()
	{
		// Alpha drops by deltaTime each frame, so the fade from 1 to 0 takes about one second and
		// is clamped at 0.
		if (!this.exiting)
		{
			if (!(this.negro.guiTexture.color.a <= 0))
			{
				float fadeInAlpha = Mathf.Max(0, this.negro.guiTexture.color.a - Time.deltaTime);
				Color fadeInColor = this.negro.guiTexture.color;
				fadeInColor.a = fadeInAlpha;
				this.negro.guiTexture.color = fadeInColor;
			}
		}
		// Alpha rises back to 1 over about a second, which matches the one-second wait in escape.
		if (this.exiting)
		{
			if (!(this.negro.guiTexture.color.a >= 1))
			{
				float fadeOutAlpha = Mathf.Min(1, this.negro.guiTexture.color.a + Time.deltaTime);
				Color fadeOutColor = this.negro.guiTexture.color;
				fadeOutColor.a = fadeOutAlpha;
				this.negro.guiTexture.color = fadeOutColor;
			}
		}
		// Desktop uses a left mouse press and handhelds use the first touch as it begins; other
		// device types respond only to the escape key.
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.click(Input.mousePosition);
			}
		}
		if (SystemInfo.deviceType == DeviceType.Handheld)
		{
			if (Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Began)
				{
					this.click(touch.position);
				}
			}
		}
		if (Input.GetKeyDown("escape"))
		{
			this.StartCoroutine(this.escape());
		}
	}
	
	/// <summary>
	/// Tests pos against every widget with separate ifs. Each hit updates its field, writes and
	/// saves the PlayerPrefs key at once, plays this object's click sound and repaints.
	/// </summary>
	public virtual void click(Vector3 pos)
	{
		int i;
		i = 0;
		while (i < 10)
		{
			// Box i sets volume i + 1, so box 0 gives 1 and box 9 gives 10. The effects volume is
			// applied before playing so the click sounds at the new level; level 7, for example,
			// plays at 0.7.
			if (this.chkSFX[i].guiTexture.HitTest(pos))
			{
				this.volSFX = i + 1;
				PlayerPrefs.SetInt("VolSFX", this.volSFX);
				PlayerPrefs.Save();
				this.audio.volume = this.volSFX * 0.1f;
				this.audio.Play();
				this.rellenarOpciones();
			}
			// The menu music volume is applied live to the Musica object, and the click plays
			// first at the current effects volume.
			if (this.chkMM[i].guiTexture.HitTest(pos))
			{
				this.audio.Play();
				this.volMM = i + 1;
				PlayerPrefs.SetInt("VolMM", this.volMM);
				PlayerPrefs.Save();
				this.musica.audio.volume = this.volMM * 0.1f;
				this.rellenarOpciones();
			}
			// In-game music volume is only stored here.
			if (this.chkMIG[i].guiTexture.HitTest(pos))
			{
				this.audio.Play();
				this.volMIG = i + 1;
				PlayerPrefs.SetInt("VolMIG", this.volMIG);
				PlayerPrefs.Save();
				this.rellenarOpciones();
			}
			i++;
		}
		// Mute buttons set 0 and the tope buttons set 10; unlike the boxes, they change no
		// AudioSource volume.
		if (this.muteSFX.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.volSFX = 0;
			PlayerPrefs.SetInt("VolSFX", this.volSFX);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		if (this.muteMM.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.volMM = 0;
			PlayerPrefs.SetInt("VolMM", this.volMM);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		if (this.muteMIG.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.volMIG = 0;
			PlayerPrefs.SetInt("VolMIG", this.volMIG);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		if (this.topeSFX.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.volSFX = 10;
			PlayerPrefs.SetInt("VolSFX", this.volSFX);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		if (this.topeMM.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.volMM = 10;
			PlayerPrefs.SetInt("VolMM", this.volMM);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		if (this.topeMIG.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.volMIG = 10;
			PlayerPrefs.SetInt("VolMIG", this.volMIG);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		// The resolution pair acts as a radio choice: each button stores its own value, and the
		// choice is only saved here.
		if (this.chkRES0.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.res = 0;
			PlayerPrefs.SetInt("RES", this.res);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		if (this.chkRES1.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			this.res = 1;
			PlayerPrefs.SetInt("RES", this.res);
			PlayerPrefs.Save();
			this.rellenarOpciones();
		}
		// Toggles flip between 0 and 1. AA maps to 0 or 2 samples through aa * 2, and vsync maps
		// to a vSyncCount of 0 or 1.
		if (this.chkAA.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			if (this.aa == 0)
			{
				this.aa = 1;
			}
			else
			{
				this.aa = 0;
			}
			PlayerPrefs.SetInt("AA", this.aa);
			PlayerPrefs.Save();
			QualitySettings.antiAliasing = this.aa * 2;
			this.rellenarOpciones();
		}
		if (this.chkVS.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			if (this.vsync == 0)
			{
				this.vsync = 1;
			}
			else
			{
				this.vsync = 0;
			}
			PlayerPrefs.SetInt("VSync", this.vsync);
			PlayerPrefs.Save();
			QualitySettings.vSyncCount = this.vsync;
			this.rellenarOpciones();
		}
		if (this.chkAF.guiTexture.HitTest(pos))
		{
			this.audio.Play();
			if (this.af == 0)
			{
				this.af = 1;
			}
			else
			{
				this.af = 0;
			}
			PlayerPrefs.SetInt("AF", this.af);
			PlayerPrefs.Save();
			if (this.af == 1)
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			}
			else
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			}
			this.rellenarOpciones();
		}
		// FPS and SEND respond only in beta testing mode, and here they are only stored.
		if (PlayerPrefs.GetInt("Prueba", 0) == 1)
		{
			if (this.chkFPS.guiTexture.HitTest(pos))
			{
				this.audio.Play();
				if (this.fps == 0)
				{
					this.fps = 1;
				}
				else
				{
					this.fps = 0;
				}
				PlayerPrefs.SetInt("FPS", this.fps);
				PlayerPrefs.Save();
				this.rellenarOpciones();
			}
			if (this.chkSEND.guiTexture.HitTest(pos))
			{
				this.audio.Play();
				if (this.send == 0)
				{
					this.send = 1;
				}
				else
				{
					this.send = 0;
				}
				PlayerPrefs.SetInt("SEND", this.send);
				PlayerPrefs.Save();
				this.rellenarOpciones();
			}
		}
		// Back is a text widget, so its GUIText is hit-tested.
		if (this.btnBack.guiText.HitTest(pos))
		{
			this.StartCoroutine(this.escape());
		}
	}
	
	/// <summary>
	/// Plays the click, sets exiting so Update fades to black, waits one second of scaled time,
	/// restores the ad object for non-premium players, then loads the main menu scene suffixed with
	/// the stored language, such as MenuPrincipal_EN.
	/// </summary>
	public virtual IEnumerator escape()
	{
		this.audio.Play();
		this.exiting = true;
		yield return new WaitForSeconds(1f);
		if (PlayerPrefs.GetInt("Premium", 0) == 0)
		{
			this.adMob.SetActive(true);
		}
		Application.LoadLevel("MenuPrincipal_" + PlayerPrefs.GetString("Idioma"));
	}
}
