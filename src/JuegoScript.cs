/*
 * Runs one timed shooting level. Start reads options and level data from PlayerPrefs, sets
 * gravity, and builds a 50-object popup pool, the GUITexture digit HUD and the targets. It then
 * starts cuentaAtras, during which fadeMusica lowers the music. After that, empezar drops the
 * targets and starts a 0.2 s timer that counts nTiempo down to acabarPartida. Meanwhile Update
 * turns clicks and new touches into disparo sphere casts that add a growing combo to nPuntos,
 * while the public quitarPuntos subtracts a penalty and resets the combo. Scores sit in static
 * fields, shared by every instance.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class JuegoScript : MonoBehaviour
{
    /// <summary>
    /// Scale factors against a 1280x720 layout, set in Start; every HUD and popup pixel inset is
    /// multiplied by one of them, e.g. a 1920x1080 view gives 1.5 for both.
    /// </summary>
    private float multiX;

    private float multiY;

    private bool isDesktop;

    private bool isHandheld;

    public GameObject prefabLata;

    public GameObject prefabSombra;

    public GameObject prefabChispas;

    public GameObject prefabPuntos;

    public GameObject prefabCuenta;

    public GameObject prefabGUITex;

    public GameObject prefabTimeUp;

    public GameObject prefabLevelCompleted;

    public GameObject prefabLevelFailed;

    public AudioClip[] sonidosDisparos;

    public AudioClip sonidosPuntos;

    private GameObject musica;

    private bool empezando;

    /// <summary>
    /// Texture put in any digit slot that should show nothing: padding positions, unused score
    /// slots and out-of-range digits.
    /// </summary>
    private Texture2D texVacia;

    /// <summary>
    /// Index of the last popup handed out by cogerCartelito; cargarPool sets it to -1 so the first
    /// call returns slot 0.
    /// </summary>
    private int lastPool;

    /// <summary>
    /// Looked up by name in Start only for non-premium players; every later use is behind the same
    /// premium check.
    /// </summary>
    [System.NonSerialized]
    public static GameObject adMob;

    public Texture2D texTimeUp;

    public Texture2D texPlus;

    public Texture2D texMinus;

    /// <summary>
    /// texV0 to texV9 are the digits texturaNumero returns for a positive tipo, which mostrarPuntos
    /// uses for gains.
    /// </summary>
    public Texture2D texV1;

    public Texture2D texV2;

    public Texture2D texV3;

    public Texture2D texV4;

    public Texture2D texV5;

    public Texture2D texV6;

    public Texture2D texV7;

    public Texture2D texV8;

    public Texture2D texV9;

    public Texture2D texV0;

    /// <summary>
    /// texR0 to texR9 are returned for a negative tipo, used by mostrarPuntos for penalties.
    /// </summary>
    public Texture2D texR1;

    public Texture2D texR2;

    public Texture2D texR3;

    public Texture2D texR4;

    public Texture2D texR5;

    public Texture2D texR6;

    public Texture2D texR7;

    public Texture2D texR8;

    public Texture2D texR9;

    public Texture2D texR0;

    /// <summary>
    /// texA0 to texA9 are returned for tipo 0, used for the level, hi-score, timer, score and bonus
    /// HUD digits.
    /// </summary>
    public Texture2D texA1;

    public Texture2D texA2;

    public Texture2D texA3;

    public Texture2D texA4;

    public Texture2D texA5;

    public Texture2D texA6;

    public Texture2D texA7;

    public Texture2D texA8;

    public Texture2D texA9;

    public Texture2D texA0;

    /// <summary>
    /// True only from empezar until acabarPartida starts; it gates input in Update and penalties in
    /// quitarPuntos.
    /// </summary>
    private bool bJuego;

    private int nNivel;

    private int nAciertos;

    private int nDisparos;

    /// <summary>
    /// Gravity factor: Start sets gravity.y to -0.0981 * nFisicas, so 100 gives the usual -9.81.
    /// </summary>
    private int nFisicas;

    private int nLatas;

    /// <summary>
    /// Whole-number hit percentage; disparo uses integer division before storing it here.
    /// </summary>
    private float nPorcentaje;

    private int nCaidas;

    [System.NonSerialized]
    public static int nPuntos;

    [System.NonSerialized]
    public static int nPuntos1;

    [System.NonSerialized]
    public static int nPuntos2;

    [System.NonSerialized]
    public static int nPuntos3;

    [System.NonSerialized]
    public static int hiScore;

    /// <summary>
    /// Points for the next hit. It grows by one per hit up to 10 * nLatas, and quitarPuntos resets
    /// it to 1.
    /// </summary>
    private int puntosSumar;

    private int puntosRestar;

    private float nTiempo;

    private GameObject[] hLatas;

    private GameObject[] hSombras;

    private GameObject[] hTiempo;

    private GameObject hScore;

    private GameObject[] hPuntos;

    private GameObject hAccuracy;

    private GameObject[] hBonus;

    private GameObject[] hLevel;

    private GameObject[] hHiscore;

    private GameObject[] poolCarteles;

    private int volSFX;

    private int volMM;

    private int volMIG;

    private int res;

    private int aa;

    private int af;

    private int vsync;

    private int fps;

    private int send;

    private bool premium;

    private float startTime;

    private float totTime;

    private int contFrames;

    /// <summary>
    /// These defaults are overwritten by cargarDatosLevel in Start. A missing level key yields 0
    /// there: nLatas 0 spawns no targets, and nTiempo 0 ends the level on the first timer tick.
    /// </summary>
    public JuegoScript()
    {
        nFisicas = 100;
        nLatas = 1;
        puntosSumar = 1;
        puntosRestar = 10;
        nTiempo = 30f;
    }

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("Premium", 0) == 1) premium = true;
        else premium = false;
        if (!premium) adMob = GameObject.Find("AdMobPlugin");
        // startTime and contFrames feed the average frame rate that writeDebugData records.
        startTime = Time.time;
        contFrames = 0;
        // musica must be found before cargarOpciones, which sets its volume.
        musica = GameObject.Find("Musica");
        cargarOpciones();
        empezando = true;
        // fadeMusica runs every 0.02 s until it cancels itself after the countdown.
        InvokeRepeating("fadeMusica", 0, 0.02f);
        Camera.main.aspect = 1.7777778f;
        isDesktop = SystemInfo.deviceType == DeviceType.Desktop;
        isHandheld = SystemInfo.deviceType == DeviceType.Handheld;
        // pixel size divided by the reference layout, e.g. 1280x720 gives 1 and 1.
        multiX = Camera.main.pixelWidth / 1280f;
        multiY = Camera.main.pixelHeight / 720f;
        nPuntos = 0;
        bJuego = false;
        // Level data must be loaded before the gravity step, cargarHUD (nNivel, hiScore) and
        // cargarLatas (nLatas).
        cargarDatosLevel();
        Vector3 gravity = Physics.gravity;
        gravity.y = -0.0981f * nFisicas;
        Physics.gravity = gravity;
        // The pool must exist before mostrarPuntos can run; cargarHUD must run before
        // actualizarHUD, which needs hPuntos, hBonus and hScore.
        cargarPool();
        cargarHUD();
        cargarLatas();
        if (!premium) adMob.SetActive(false);
        StartCoroutine(cuentaAtras());
    }

    public virtual void cargarDatosLevel()
    {
        nNivel = PlayerPrefs.GetInt("Level", 0);
        // Keys are "Lvl" plus the level number plus a suffix, e.g. level 3 reads "Lvl3Tiempo".
        nPuntos1 = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "Puntos1", 0);
        nPuntos2 = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "Puntos2", 0);
        nPuntos3 = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "Puntos3", 0);
        hiScore = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "HiScore", 0);
        nTiempo = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "Tiempo", 0);
        nFisicas = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "Fisicas", 0);
        nLatas = PlayerPrefs.GetInt("Lvl" + nNivel.ToString() + "Latas", 0);
    }

    public virtual void cargarOpciones()
    {
        volSFX = PlayerPrefs.GetInt("VolSFX", 0);
        volMM = PlayerPrefs.GetInt("VolMM", 0);
        volMIG = PlayerPrefs.GetInt("VolMIG", 0);
        res = PlayerPrefs.GetInt("RES", 0);
        aa = PlayerPrefs.GetInt("AA", 0);
        af = PlayerPrefs.GetInt("AF", 0);
        vsync = PlayerPrefs.GetInt("VSync", 0);
        send = PlayerPrefs.GetInt("SEND", 0);
        // Stored volumes are steps of 0.1, so 7 gives 0.7.
        audio.volume = volSFX * 0.1f;
        musica.audio.volume = volMIG * 0.1f;
        if (af == 1) QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        else QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        // aa 1 gives 2x and aa 2 gives 4x multisampling; 0 turns it off.
        QualitySettings.antiAliasing = aa * 2;
        QualitySettings.vSyncCount = vsync;
    }

    public virtual IEnumerator cuentaAtras()
    {
        empezando = true;
        // The countdown object is destroyed after 6 s. Music stops fading at 4.5 s, and play
        // starts at 5 s.
        GameObject cuenta = (GameObject)UnityEngine.Object.Instantiate(prefabCuenta, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
        UnityEngine.Object.Destroy(cuenta, 6f);
        yield return new WaitForSeconds(4.5f);
        // Clearing empezando makes the next fadeMusica call restore the volume and cancel its
        // invokes; this happens 0.5 s before empezar registers timer, so the timer survives that
        // CancelInvoke.
        empezando = false;
        yield return new WaitForSeconds(0.5f);
        empezar();
    }

    public virtual void Update()
    {
        Touch[] touches;
        int i;
        int index;
        // Runs physics at a fifth of the frame time, capped at 0.01 s. At 60 fps (deltaTime about
        // 0.0167) the step is about 0.0033 s, roughly five physics steps per frame.
        Time.fixedDeltaTime = Mathf.Min(0.01f, Time.deltaTime / 5);
        // Shots count only while the level runs and timeScale is exactly 1.
        if (bJuego && Time.timeScale == 1)
        {
            contFrames++;
            if (isDesktop && Input.GetMouseButtonDown(0)) disparo(Input.mousePosition);
            if (isHandheld && Input.touchCount > 0)
            {
                index = 0;
                touches = Input.touches;
                // Only touches in the Began phase fire, so a held finger shoots once, while
                // several fingers landing in one frame each shoot.
                for (i = touches.Length; index < i; index++) if (touches[index].phase == TouchPhase.Began) disparo(touches[index].position);
            }
        }

        if (Input.GetKeyDown("escape")) showHideAdMob();
        // Each shadow copies its target's position every frame, even before play starts; both
        // arrays have nLatas entries.
        for (i = 0; i < hSombras.Length; i++) hSombras[i].transform.position = hLatas[i].transform.position;
    }

    public virtual void showHideAdMob()
    {
        if (!premium) adMob.SetActive(!adMob.activeInHierarchy);
    }

    public virtual void fadeMusica()
    {
        MusicaScript script;
        if (empezando)
        {
            // Each call removes a hundredth of the target volume, so a full fade takes 100 calls,
            // about 2 s at the 0.02 s rate.
            if (musica.audio.volume > 0) musica.audio.volume = Mathf.Max(0f, musica.audio.volume - volMIG * 0.1f * 0.01f);
        }
        else if (musica.audio.volume < volMIG * 0.1f)
        {
            musica.audio.volume = volMIG * 0.1f;
            script = (MusicaScript)musica.GetComponent(typeof(MusicaScript));
            script.playNext();
            // CancelInvoke without a name stops every Invoke on this component, not only
            // fadeMusica.
            CancelInvoke();
        }
    }

    public virtual void cargarHUD()
    {
        int character;
        string auxString1;
        Color colorTiempo;
        Rect inset;
        hTiempo = new GameObject[2];
        hTiempo[0] = GameObject.Find("Tiempo1");
        hTiempo[1] = GameObject.Find("Tiempo2");
        colorTiempo = GameObject.Find("Tiempo").guiTexture.color;
        colorTiempo.a = 0.3f;
        GameObject.Find("Tiempo").guiTexture.color = colorTiempo;
        hLevel = new GameObject[2];
        hLevel[0] = GameObject.Find("Level1");
        hLevel[1] = GameObject.Find("Level2");
        auxString1 = nNivel.ToString();
        // The level is padded on the right with the "x" marker to two characters, e.g. 7 becomes
        // "7x", and the marker slot gets texVacia.
        if (nNivel < 10) auxString1 = auxString1 + "x";
        for (character = 0; character < 2; character++)
        {
            if (auxString1.Substring(character, 1) == "x") hLevel[character].guiTexture.texture = texVacia;
            else hLevel[character].guiTexture.texture = texturaNumero(int.Parse(auxString1.Substring(character, 1)), 0);
        }

        hHiscore = new GameObject[4];
        hHiscore[0] = GameObject.Find("HiScore1");
        hHiscore[1] = GameObject.Find("HiScore2");
        hHiscore[2] = GameObject.Find("HiScore3");
        hHiscore[3] = GameObject.Find("HiScore4");
        auxString1 = hiScore.ToString();
        // Same padding to four characters, e.g. 42 becomes "42xx", so the hi-score digits sit
        // left-aligned.
        if (hiScore < 10) auxString1 = auxString1 + "x";
        if (hiScore < 100) auxString1 = auxString1 + "x";
        if (hiScore < 1000) auxString1 = auxString1 + "x";
        for (character = 0; character < 4; character++)
        {
            if (auxString1.Substring(character, 1) == "x") hHiscore[character].guiTexture.texture = texVacia;
            else hHiscore[character].guiTexture.texture = texturaNumero(int.Parse(auxString1.Substring(character, 1)), 0);
        }

        hScore = GameObject.Find("Score");
        hPuntos = new GameObject[4];
        for (character = 0; character < hPuntos.Length; character++)
        {
            // Four score digit objects on layer 10, the layer acabarPartida later removes from the
            // camera.
            hPuntos[character] = (GameObject)UnityEngine.Object.Instantiate(prefabGUITex, Vector3.zero, Quaternion.identity);
            hPuntos[character].layer = 10;
            hPuntos[character].transform.position = new Vector3(1f, 1f, 0f);
            hPuntos[character].transform.lossyScale.Set(0f, 0f, 0f);
            inset = hPuntos[character].guiTexture.pixelInset;
            inset.height = 56 * multiY;
            inset.width = 48 * multiX;
            inset.x = -55 * multiX;
            inset.y = -60 * multiY;
            hPuntos[character].guiTexture.pixelInset = inset;
        }

        hAccuracy = GameObject.Find("AccuracyBonus");
        hBonus = new GameObject[3];
        for (character = 0; character < hBonus.Length; character++)
        {
            hBonus[character] = (GameObject)UnityEngine.Object.Instantiate(prefabGUITex, new Vector3(0.97f, 0.865f, 0f), Quaternion.identity);
            hBonus[character].layer = 10;
            hBonus[character].transform.lossyScale.Set(0f, 0f, 0f);
            inset = hBonus[character].guiTexture.pixelInset;
            inset.width = 24 * multiX;
            inset.height = 28 * multiY;
            // Each bonus digit starts 21 scaled pixels further left; actualizarHUD recomputes
            // these offsets.
            inset.x = -21 * multiX * character;
            hBonus[character].guiTexture.pixelInset = inset;
        }

        // Draws the starting timer and the zero score before the countdown begins.
        actualizarCrono();
        actualizarHUD();
    }

    public virtual void disparo(Vector3 posClick)
    {
        Ray ray;
        RaycastHit raycastHit;
        int layerMask;
        LataScript script;
        nDisparos++;
        // Random.Range with ints excludes 6, so this picks clips 0 to 5.
        audio.PlayOneShot(sonidosDisparos[UnityEngine.Random.Range(0, 6)]);
        ray = Camera.main.ScreenPointToRay(posClick);
        // 256 is bit 8, so the cast only finds colliders on layer 8, each of which is expected to
        // carry a LataScript.
        layerMask = 256;
        if (Physics.SphereCast(ray.origin, 0.5f, ray.direction, out raycastHit, 10f, layerMask))
        {
            nAciertos++;
            UnityEngine.Object.Instantiate(prefabChispas, raycastHit.point, Quaternion.identity);
            script = (LataScript)raycastHit.collider.gameObject.GetComponent(typeof(LataScript));
            script.golpearLata(raycastHit.point);
            nPuntos += puntosSumar;
            mostrarPuntos(puntosSumar, raycastHit.point);
            // The hit adds the current value, then the value grows; with nLatas 2 hits give 1, 2,
            // ..., 20, 20.
            if (puntosSumar < 10 * nLatas) puntosSumar++;
        }

        // nDisparos is at least 1 here because it was just incremented; 3 hits from 4 shots give
        // 300 / 4 = 75.
        nPorcentaje = (nAciertos * 100) / nDisparos;
        actualizarHUD();
    }

    public virtual void cargarLatas()
    {
        float locationX;
        locationX = -4f;
        hLatas = new GameObject[nLatas];
        hSombras = new GameObject[nLatas];
        for (int i = 0; i < nLatas; i++)
        {
            // Spreads targets evenly between x -4 and 4; nLatas 3 gives a step of 2, so x = -2, 0,
            // 2.
            locationX += 8f / (nLatas + 1f);
            hLatas[i] = (GameObject)UnityEngine.Object.Instantiate(prefabLata, new Vector3(locationX, 4f, -6f), UnityEngine.Random.rotation);
            hSombras[i] = (GameObject)UnityEngine.Object.Instantiate(prefabSombra, new Vector3(locationX, 4f, -6f), Quaternion.AngleAxis(90f, Vector3.right));
            hSombras[i].layer = 10;
            // Targets hang in place until empezar turns gravity on.
            hLatas[i].rigidbody.useGravity = false;
        }
    }

    public virtual void empezar()
    {
        bJuego = true;
        for (int i = 0; i < nLatas; i++) hLatas[i].rigidbody.useGravity = true;
        InvokeRepeating("timer", 0.2f, 0.2f);
    }

    public virtual void timer()
    {
        // Subtracts the 0.2 s tick interval, clamped at 0; acabarPartida cancels timer, which
        // stops further ticks.
        nTiempo = Mathf.Max(0f, nTiempo - 0.2f);
        actualizarCrono();
        if (nTiempo <= 0) StartCoroutine(acabarPartida());
    }

    public virtual void actualizarCrono()
    {
        string auxString;
        int character;
        int tiempoAux;
        tiempoAux = Mathf.FloorToInt(nTiempo);
        auxString = tiempoAux.ToString();
        // Pads to two digits, e.g. 7.8 floors to 7 and shows "07".
        if (tiempoAux < 10) auxString = "0" + auxString;
        for (character = 0; character < 2; character++) hTiempo[character].guiTexture.texture = texturaNumero(int.Parse(auxString.Substring(character, 1)), 0);
    }

    public virtual void actualizarHUD()
    {
        string auxString;
        int index;
        int accuracyValue;
        Rect inset;
        auxString = nPuntos.ToString();
        // All slots are blanked first, so a shorter score leaves no stale digits.
        for (index = 0; index < hPuntos.Length; index++) hPuntos[index].guiTexture.texture = texVacia;
        for (index = auxString.Length - 1; index >= 0; index--)
        {
            hPuntos[index].transform.position = new Vector3(1f, 1f, 0f);
            inset = hPuntos[index].guiTexture.pixelInset;
            inset.height = 56 * multiY;
            inset.width = 48 * multiX;
            // Right-aligns the score: for "123", index 2 gets -55, index 1 gets -95 and index 0
            // gets -135, each times multiX.
            inset.x = (-15 - 40 * (auxString.Length - index)) * multiX;
            inset.y = -60 * multiY;
            hPuntos[index].guiTexture.pixelInset = inset;
            hPuntos[index].guiTexture.texture = texturaNumero(int.Parse(auxString.Substring(index, 1)), 0);
            inset = hScore.guiTexture.pixelInset;
            // The loop ends at index 0, so the label ends up 55 scaled pixels right of the
            // leftmost digit's inset.
            inset.x = hPuntos[index].guiTexture.pixelInset.x + 55 * multiX;
            hScore.guiTexture.pixelInset = inset;
        }

        // The bonus is accuracy times target count, e.g. 75 with 2 targets shows 150;
        // acabarPartida adds the same amount to the final score.
        accuracyValue = (int)(nPorcentaje * nLatas);
        auxString = accuracyValue.ToString();
        for (index = 0; index < hBonus.Length; index++) hBonus[index].guiTexture.texture = texVacia;
        for (index = auxString.Length - 1; index >= 0; index--)
        {
            inset = hBonus[index].guiTexture.pixelInset;
            // The rightmost bonus digit gets offset 0, and each earlier digit sits 21 scaled
            // pixels further left.
            inset.x = -21 * (auxString.Length - (index + 1)) * multiX;
            hBonus[index].guiTexture.pixelInset = inset;
            hBonus[index].guiTexture.texture = texturaNumero(int.Parse(auxString.Substring(index, 1)), 0);
            inset = hAccuracy.guiTexture.pixelInset;
            inset.x = hBonus[index].guiTexture.pixelInset.x;
            hAccuracy.guiTexture.pixelInset = inset;
        }
    }

    public virtual IEnumerator acabarPartida()
    {
        bJuego = false;
        CancelInvoke("timer");
        GameObject hTimeUp = (GameObject)UnityEngine.Object.Instantiate(prefabTimeUp, Vector3.zero, Quaternion.identity);
        // Adds the accuracy bonus to the final score once time is up.
        nPuntos = (int)(nPuntos + nPorcentaje * nLatas);
        UnityEngine.Object.Destroy(hTimeUp, 5f);
        yield return new WaitForSeconds(4f);
        if (!premium) adMob.SetActive(true);
        // Only nPuntos1 decides the completed or failed result.
        if (nPuntos >= nPuntos1) UnityEngine.Object.Instantiate(prefabLevelCompleted, new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
        else UnityEngine.Object.Instantiate(prefabLevelFailed, new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        PauseMenu scriptPause = (PauseMenu)gameObject.GetComponent(typeof(PauseMenu));
        scriptPause.enabled = false;
        // Subtracting bits 10 and 8 hides layers 10 and 8; the subtraction assumes both bits are
        // set in the mask.
        Camera.main.cullingMask = Camera.main.cullingMask - 1024;
        Camera.main.cullingMask = Camera.main.cullingMask - 256;
        // The "Prueba" flag enables the appended debug record.
        if (PlayerPrefs.GetInt("Prueba", 0) == 1) writeDebugData();
    }

    public virtual void quitarPuntos(Vector3 posicionLata)
    {
        if (bJuego)
        {
            nCaidas++;
            // Clamps at zero, e.g. 8 points minus the 10-point penalty leaves 0.
            if (nPuntos > puntosRestar) nPuntos -= puntosRestar;
            else nPuntos = 0;
            audio.PlayOneShot(sonidosPuntos);
            mostrarPuntos(-puntosRestar, posicionLata);
            // A penalty also resets the hit combo to 1.
            puntosSumar = 1;
            actualizarHUD();
        }
    }

    public virtual void mostrarPuntos(int puntos, Vector3 posicion)
    {
        string auxString;
        Vector3 coordenadasPantalla;
        GameObject[] listaCarteles;
        int character;
        int gap;
        Rect inset;
        Color color;
        auxString = puntos.ToString();
        // Gains get a leading "+", and penalties already carry "-", so the first character is
        // always a sign, e.g. "+5" or "-10".
        if (puntos > 0) auxString = "+" + auxString;
        coordenadasPantalla = Camera.main.WorldToScreenPoint(posicion);
        listaCarteles = new GameObject[auxString.Length];
        listaCarteles[0] = cogerCartelito();
        if (puntos > 0)
        {
            listaCarteles[0].guiTexture.texture = texPlus;
            character = 1;
            while (character < auxString.Length)
            {
                listaCarteles[character] = cogerCartelito();
                // Gain digits use tipo 1 (texV) and penalty digits use tipo -1 (texR).
                listaCarteles[character].guiTexture.texture = texturaNumero(int.Parse(auxString.Substring(character, 1)), 1);
                character++;
            }
        }
        else
        {
            listaCarteles[0].guiTexture.texture = texMinus;
            character = 1;
            while (character < auxString.Length)
            {
                listaCarteles[character] = cogerCartelito();
                listaCarteles[character].guiTexture.texture = texturaNumero(int.Parse(auxString.Substring(character, 1)), -1);
                character++;
            }
        }

        gap = (int)(48 * multiY);
        // Places the popup one gap above the point; if that is within 64 scaled pixels of the top
        // edge, it moves one gap below instead.
        coordenadasPantalla.y = coordenadasPantalla.y + gap;
        if (coordenadasPantalla.y > Screen.height - 64 * multiY) coordenadasPantalla.y = coordenadasPantalla.y - gap * 2;
        coordenadasPantalla.x = coordenadasPantalla.x + gap;
        // If the row would overflow the right edge, it shifts left by one gap per character plus
        // one.
        if (coordenadasPantalla.x > Screen.width - 64 * multiX * listaCarteles.Length) coordenadasPantalla.x = coordenadasPantalla.x - (gap + gap * listaCarteles.Length);
        character = 0;
        while (character < listaCarteles.Length)
        {
            // Every character advances one gap, so characters sit gap pixels apart starting one
            // gap right of the computed x.
            coordenadasPantalla.x = coordenadasPantalla.x + gap;
            inset = listaCarteles[character].guiTexture.pixelInset;
            inset.x = coordenadasPantalla.x;
            inset.y = coordenadasPantalla.y;
            inset.height = 4;
            inset.width = 4;
            listaCarteles[character].guiTexture.pixelInset = inset;
            color = listaCarteles[character].guiTexture.color;
            // Pooled objects are reused, so each one is reset to fully opaque.
            color.a = 1;
            listaCarteles[character].guiTexture.color = color;
            character++;
        }
    }

    public virtual void cargarPool()
    {
        poolCarteles = new GameObject[50];
        for (int i = 0; i < poolCarteles.Length; i++)
        {
            // Fifty inactive popups are parked at z -100 and reused instead of created per hit.
            poolCarteles[i] = (GameObject)UnityEngine.Object.Instantiate(prefabPuntos, new Vector3(0f, 0f, -100f), Quaternion.identity);
            poolCarteles[i].SetActive(false);
        }

        lastPool = -1;
    }

    public virtual GameObject cogerCartelito()
    {
        lastPool++;
        // Round-robin: after 50 hand-outs slot 0 is reused even if still on screen; "-10" takes
        // three objects.
        if (lastPool >= poolCarteles.Length) lastPool = 0;
        poolCarteles[lastPool].SetActive(true);
        return poolCarteles[lastPool];
    }

    public virtual Texture2D texturaNumero(int num, int tipo)
    {
        Texture2D auxTexture;
        // Any num outside 0 to 9 falls through to texVacia in every set.
        auxTexture = texVacia;
        if (tipo < 0)
        {
            int digito;
            digito = num;
            if (digito == 1) auxTexture = texR1;
            else if (digito == 2) auxTexture = texR2;
            else if (digito == 3) auxTexture = texR3;
            else if (digito == 4) auxTexture = texR4;
            else if (digito == 5) auxTexture = texR5;
            else if (digito == 6) auxTexture = texR6;
            else if (digito == 7) auxTexture = texR7;
            else if (digito == 8) auxTexture = texR8;
            else if (digito == 9) auxTexture = texR9;
            else if (digito == 0) auxTexture = texR0;
            else auxTexture = texVacia;
        }
        else if (tipo == 0)
        {
            int digito;
            digito = num;
            if (digito == 1) auxTexture = texA1;
            else if (digito == 2) auxTexture = texA2;
            else if (digito == 3) auxTexture = texA3;
            else if (digito == 4) auxTexture = texA4;
            else if (digito == 5) auxTexture = texA5;
            else if (digito == 6) auxTexture = texA6;
            else if (digito == 7) auxTexture = texA7;
            else if (digito == 8) auxTexture = texA8;
            else if (digito == 9) auxTexture = texA9;
            else if (digito == 0) auxTexture = texA0;
            else auxTexture = texVacia;
        }
        else if (tipo > 0)
        {
            int digito;
            digito = num;
            if (digito == 1) auxTexture = texV1;
            else if (digito == 2) auxTexture = texV2;
            else if (digito == 3) auxTexture = texV3;
            else if (digito == 4) auxTexture = texV4;
            else if (digito == 5) auxTexture = texV5;
            else if (digito == 6) auxTexture = texV6;
            else if (digito == 7) auxTexture = texV7;
            else if (digito == 8) auxTexture = texV8;
            else if (digito == 9) auxTexture = texV9;
            else if (digito == 0) auxTexture = texV0;
            else auxTexture = texVacia;
        }

        return auxTexture;
    }

    public virtual void writeDebugData()
    {
        // The fps figure divides frames counted only during play by the time since Start, which
        // includes the countdown.
        totTime = Time.time - startTime;
        // Appends one line per finished level to the "DebugData" string, keeping earlier entries.
        PlayerPrefs.SetString("DebugData", PlayerPrefs.GetString("DebugData", string.Empty) + "Level " + nNivel + ": points " + nPuntos + ", shots " + nDisparos + ", hits " + nAciertos + ", accuracy " + nPorcentaje + "%, drops " + nCaidas + ", fps " + (contFrames / totTime) + ", res " + res + ", aa " + aa + ", af " + af + ", vsync " + vsync + "\n");
        PlayerPrefs.Save();
    }
}
