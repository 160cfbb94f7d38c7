/*
 * Runs a credits screen. On start it finds the scene's text and texture objects by name, scales
 * their font sizes to the screen width, shows a version string read from player preferences, and
 * blanks two license lines when the premium preference is 1. Each frame, Update fades a
 * full-screen cover texture in or out depending on the exiting flag, sends a desktop mouse press
 * or the first handheld touch to click, and starts the escape coroutine on the escape key. The
 * click method opens a link for whichever text was hit and counts repeated presses on a hidden
 * texture. The escape method plays a sound, sets exiting so the fade reverses, and loads a menu
 * scene after one second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AboutScript : MonoBehaviour
{
    /// <summary>
    /// Width scale against a 1280-pixel reference; every font size below is multiplied by it.
    /// </summary>
    private float multiX;

    private float multiY;

    private GameObject titulo;

    private GameObject copyright;

    private GameObject play;

    private GameObject twitter;

    private GameObject plus;

    private GameObject facebook;

    private GameObject web;

    private GameObject adMobPluginLicense;

    private GameObject lgpl3;

    private GameObject graphics;

    private GameObject code;

    private GameObject music;

    private GameObject calnemex;

    private GameObject pridabex;

    private GameObject jason;

    private GameObject audionautix;

    private GameObject negro;

    /// <summary>
    /// When true, Update fades the cover texture back to opaque instead of clearing it.
    /// </summary>
    private bool exiting;

    private string version;

    private GameObject easterEgg;

    /// <summary>
    /// Consecutive presses on the hidden texture; any other click resets it to 0.
    /// </summary>
    private int easterClicks;

    public AboutScript()
    {
    }
    public virtual void Start()
    {
        this.easterEgg = GameObject.Find("EasterEgg");
        this.negro = GameObject.Find("Negro");
        Color color;
        // The cover starts fully opaque so Update can fade it away as the screen opens. Color is a
        // struct, so it is copied, changed and assigned back.
        color = this.negro.guiTexture.color;
        color.a = 1;
        this.negro.guiTexture.color = color;
        this.exiting = false;
        // For example, a 1920-pixel-wide camera gives a multiX of 1.5, so the 96-point title
        // becomes 144 and the 64-point links become 96.
        this.multiX = Camera.main.pixelWidth / 1280.0F;
        this.multiY = Camera.main.pixelHeight / 720.0F;
        this.titulo = GameObject.Find("Titulo");
        this.copyright = GameObject.Find("Copyright");
        this.play = GameObject.Find("Play");
        this.plus = GameObject.Find("Plus");
        this.twitter = GameObject.Find("Twitter");
        this.facebook = GameObject.Find("Facebook");
        this.web = GameObject.Find("Web");
        this.adMobPluginLicense = GameObject.Find("AdMobPluginLicense");
        this.lgpl3 = GameObject.Find("LGPL3");
        this.graphics = GameObject.Find("Graphics");
        this.code = GameObject.Find("Code");
        this.music = GameObject.Find("Music");
        this.calnemex = GameObject.Find("CreditArtist");
        this.pridabex = GameObject.Find("CreditCoder");
        this.jason = GameObject.Find("CreditComposer");
        this.audionautix = GameObject.Find("Audionautix");
        this.version = PlayerPrefs.GetString("Version", string.Empty);
        // The build number is appended in parentheses after the stored version text, with 0 when
        // no build is stored.
        this.version = this.version + " (build " + PlayerPrefs.GetInt("Build", 0) + ")";
        this.titulo.guiText.text = "Keep 'em up " + this.version;
        this.titulo.guiText.fontSize = (int)(96 * this.multiX);
        this.copyright.guiText.fontSize = (int)(64 * this.multiX);
        this.play.guiText.fontSize = (int)(64 * this.multiX);
        this.plus.guiText.fontSize = (int)(64 * this.multiX);
        this.twitter.guiText.fontSize = (int)(64 * this.multiX);
        this.facebook.guiText.fontSize = (int)(64 * this.multiX);
        this.web.guiText.fontSize = (int)(64 * this.multiX);
        this.adMobPluginLicense.guiText.fontSize = (int)(36 * this.multiX);
        this.lgpl3.guiText.fontSize = (int)(36 * this.multiX);
        this.graphics.guiText.fontSize = (int)(64 * this.multiX);
        this.code.guiText.fontSize = (int)(64 * this.multiX);
        this.music.guiText.fontSize = (int)(64 * this.multiX);
        this.calnemex.guiText.fontSize = (int)(48 * this.multiX);
        this.pridabex.guiText.fontSize = (int)(48 * this.multiX);
        this.jason.guiText.fontSize = (int)(48 * this.multiX);
        this.audionautix.guiText.fontSize = (int)(32 * this.multiX);
        // Blanking their text hides the two license lines when the premium preference is 1.
        if (PlayerPrefs.GetInt("Premium", 0) == 1)
        {
            this.adMobPluginLicense.guiText.text = string.Empty;
            this.lgpl3.guiText.text = string.Empty;
        }
    }
    public virtual void Update()
    {
        Touch touch;
        float fadeIn;
        Color fadeInColor;
        float fadeOut;
        Color fadeOutColor;
        if (!this.exiting)
        {
            if (!(this.negro.guiTexture.color.a <= 0))
            {
                // Alpha drops by the frame's elapsed time, so an opaque cover clears in about one
                // second; Mathf.Max stops it at 0.
                fadeIn = Mathf.Max(0f, this.negro.guiTexture.color.a - Time.deltaTime);
                fadeInColor = this.negro.guiTexture.color;
                fadeInColor.a = fadeIn;
                this.negro.guiTexture.color = fadeInColor;
            }
        }
        if (this.exiting)
        {
            if (!(this.negro.guiTexture.color.a >= 1))
            {
                // Alpha rises by the elapsed time, so a clear cover turns opaque in about one
                // second, which matches the one-second wait in escape.
                fadeOut = Mathf.Min(1f, this.negro.guiTexture.color.a + Time.deltaTime);
                fadeOutColor = this.negro.guiTexture.color;
                fadeOutColor.a = fadeOut;
                this.negro.guiTexture.color = fadeOutColor;
            }
        }
        // Only press-begin events count, so holding the button or finger does not repeat clicks.
        // On handhelds only the first touch is read.
        if (SystemInfo.deviceType == DeviceType.Desktop && Input.GetMouseButtonDown(0))
        {
            this.click(Input.mousePosition);
        }
        if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount > 0)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                this.click(touch.position);
            }
        }
        if (Input.GetKeyDown("escape"))
        {
            // Each escape key press starts a new coroutine.
            this.StartCoroutine(this.escape());
        }
    }
    public virtual IEnumerator escape()
    {
        this.audio.Play();
        // Setting exiting switches Update from the fade-in branch to the fade-out branch.
        this.exiting = true;
        yield return new WaitForSeconds(1);
        // The scene name is the menu prefix plus the stored language preference string.
        Application.LoadLevel("MenuPrincipal_" + PlayerPrefs.GetString("Idioma"));
    }
    /// <summary>
    /// Each link text is tested on its own, so a position inside several of them opens each
    /// matching link. Control then reaches the hidden-texture check.
    /// </summary>
    public virtual void click(Vector3 pos)
    {
        if (this.play.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("http://play.google.com/store/search?q=pub:El Rallerix Games");
        }
        if (this.plus.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("https://plus.google.com/000000000000000000000");
        }
        if (this.twitter.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("https://twitter.com/ElRallerixGames");
        }
        if (this.facebook.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("http://www.facebook.com/pages/El-Rallerix-Games/000000000000000");
        }
        if (this.web.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("http://www.elbotxogames.example");
        }
        if (this.adMobPluginLicense.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("https://github.com/plugin-author/admob-unity-plugin/");
        }
        if (this.lgpl3.guiText.HitTest(pos))
        {
            this.audio.Play();
            Application.OpenURL("http://www.gnu.org/licenses/lgpl-3.0.txt");
        }
        // Presses count only while the Prueba preference is 1 and the texture's alpha is below
        // 0.4. The 20th consecutive press plays the sound, sets UnlockAllLevels to 1 and raises
        // alpha to 0.5, after which presses no longer count.
        if (PlayerPrefs.GetInt("Prueba", 0) == 1 && this.easterEgg.guiTexture.HitTest(pos))
        {
            Color color;
            if (!(this.easterEgg.guiTexture.color.a >= 0.4F))
            {
                this.easterClicks++;
                if (this.easterClicks >= 20)
                {
                    this.audio.Play();
                    this.easterClicks = 0;
                    PlayerPrefs.SetInt("UnlockAllLevels", 1);
                    color = this.easterEgg.guiTexture.color;
                    color.a = 0.5F;
                    this.easterEgg.guiTexture.color = color;
                }
                // Returning skips the reset below, so the count carries over to the next press.
                return;
            }
        }
        // Any click that misses the counting case starts the count over, including link clicks and
        // presses after the reveal.
        this.easterClicks = 0;
    }
    public virtual void Main()
    {
    }
}
