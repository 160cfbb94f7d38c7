/*
 * Runs a survival round in which falling cans are shot by mouse click or touch while gravity keeps
 * rising. Start reads the options and the stored high score, builds a 50-entry popup pool, the HUD
 * digits and the first can, and then the cuentaAtras coroutine calls empezar, which turns on can
 * gravity and a repeating timer that raises gravity and adds cans. Update turns input into disparo
 * calls, which score hits with a growing combo. quitarPuntos handles a dropped can, uses up lives
 * and finally starts acabarPartida. The score is kept in the static nPuntos, and both the HUD and
 * the popups draw it with per-digit textures from texturaNumero.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SurvivalScript : MonoBehaviour
{
    /// <summary>
    /// Defaults before Start runs; cargarDatosLevel later sets nFisicas to 40 before any gravity is
    /// applied, so this 100 never reaches Physics.gravity.
    /// </summary>
    public SurvivalScript()
    {
        this.nVidas = 3;
        this.nFisicas = 100f;
        this.nLatas = 1;
        this.puntosSumar = 1;
        this.puntosRestar = 10;
    }

    public virtual void cargarDatosLevel()
    {
        // Reads the stored best score into the static field that cargarHUD formats, so this has to
        // run before cargarHUD.
        SurvivalScript.hiScore = PlayerPrefs.GetInt("SurvivalHiScore", 0);
        // Gravity is -0.0981 per nFisicas unit, so 40 gives a y of -3.924 and the cap of 100 in
        // timer gives -9.81.
        this.nFisicas = 40f;
        this.nLatas = 1;
    }

    public virtual void cargarLatas()
    {
        float locationX = -4f;
        // Nine slots put a limit on cans. nuevaLata writes to index nLatas, so timer stops adding
        // cans once all nine are in play.
        this.hLatas = new GameObject[9];
        this.hSombras = new GameObject[9];
        for (int i = 0; i < this.nLatas; i++)
        {
            // Spreads cans evenly over x from -4 to 4: with nLatas 1 the step is 8 / 2 = 4, so the
            // only can sits at x 0; with 3 cans they would sit at -2, 0 and 2.
            locationX += 8f / (this.nLatas + 1f);
            this.hLatas[i] = (GameObject) UnityEngine.Object.Instantiate(this.prefabLata, new Vector3(locationX, 4f, -6f), UnityEngine.Random.rotation);
            // The shadow is laid flat by a 90° turn about X and put on layer 10, the same layer as
            // the score digits, which acabarPartida later removes from the camera.
            this.hSombras[i] = (GameObject) UnityEngine.Object.Instantiate(this.prefabSombra, new Vector3(locationX, 4f, -6f), Quaternion.AngleAxis(90f, Vector3.right));
            this.hSombras[i].layer = 10;
            // Cans hang still until empezar turns gravity on after the countdown.
            this.hLatas[i].rigidbody.useGravity = false;
        }
    }

    public virtual void cargarOpciones()
    {
        this.volSFX = PlayerPrefs.GetInt("VolSFX", 0);
        this.volMM = PlayerPrefs.GetInt("VolMM", 0);
        this.volMIG = PlayerPrefs.GetInt("VolMIG", 0);
        this.res = PlayerPrefs.GetInt("RES", 0);
        this.aa = PlayerPrefs.GetInt("AA", 0);
        this.af = PlayerPrefs.GetInt("AF", 0);
        this.vsync = PlayerPrefs.GetInt("VSync", 0);
        this.send = PlayerPrefs.GetInt("SEND", 0);
        // Volumes are stored in tenths, so a saved 7 gives 0.7; musica must already be found,
        // which Start does before calling this.
        this.audio.volume = this.volSFX * 0.1f;
        this.musica.audio.volume = this.volMIG * 0.1f;
        if (this.af == 1)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        }
        else
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        }
        // The AA setting doubles into the sample count: 1 gives 2, 2 gives 4, and 0 turns it off.
        QualitySettings.antiAliasing = this.aa * 2;
        QualitySettings.vSyncCount = this.vsync;
    }

    public virtual void cargarPool()
    {
        // A fixed set of 50 score popups is made once, parked at z -100 and left inactive;
        // cogerCartelito hands them out in turn.
        this.poolCarteles = new GameObject[50];
        for (int i = 0; i < this.poolCarteles.Length; i++)
        {
            this.poolCarteles[i] = (GameObject) UnityEngine.Object.Instantiate(this.prefabPuntos, new Vector3(0f, 0f, -100f), Quaternion.identity);
            this.poolCarteles[i].SetActive(false);
        }
        // Starting at -1 makes the first cogerCartelito call return slot 0.
        this.lastPool = -1;
    }

    public virtual void cargarHUD()
    {
        int index = 0;
        string str = string.Empty;
        this.hLives = new GameObject[] { GameObject.Find("Live1"), GameObject.Find("Live2"), GameObject.Find("Live3") };
        this.hHiscore = new GameObject[] { GameObject.Find("HiScore1"), GameObject.Find("HiScore2"), GameObject.Find("HiScore3"), GameObject.Find("HiScore4"), GameObject.Find("HiScore5"), GameObject.Find("HiScore6"), GameObject.Find("HiScore7"), GameObject.Find("HiScore8"), GameObject.Find("HiScore9") };
        // Pads the high-score text to nine characters with one "x" for each power of ten from 10
        // to 100000000 that exceeds the score, and each x becomes a blank slot. Example: 123 is
        // below the six values 1000 to 100000000, giving "123xxxxxx", so its digits fill HiScore1
        // to HiScore3 from the left; a score of 0 gives "0xxxxxxxx".
        str = SurvivalScript.hiScore.ToString();
        for (index = 10; index <= 100000000; index *= 10)
        {
            if (SurvivalScript.hiScore < index)
            {
                str = str + "x";
            }
        }
        for (index = 0; index < 9; index++)
        {
            if (str.Substring(index, 1) == "x")
            {
                this.hHiscore[index].guiTexture.texture = this.texVacia;
            }
            else
            {
                this.hHiscore[index].guiTexture.texture = this.texturaNumero(int.Parse(str.Substring(index, 1)), 0);
            }
        }
        this.hScore = GameObject.Find("Score");
        // Nine score digit slots are anchored at the top-right corner of the viewport on layer 10;
        // actualizarHUD later places and textures the ones in use.
        this.hPuntos = new GameObject[9];
        for (index = 0; index < this.hPuntos.Length; index++)
        {
            this.hPuntos[index] = (GameObject) UnityEngine.Object.Instantiate(this.prefabGUITex, Vector3.zero, Quaternion.identity);
            this.hPuntos[index].layer = 10;
            this.hPuntos[index].transform.position = new Vector3(1f, 1f, 0f);
            this.hPuntos[index].transform.lossyScale.Set(0f, 0f, 0f);
            // Rect is a struct, so each inset change is read, edited and written back; a field of
            // the returned copy cannot be set in place.
            Rect inset = this.hPuntos[index].guiTexture.pixelInset;
            // Sizes are given for a 1280×720 screen and scaled by multiX and multiY, here a 48×56
            // digit.
            inset.height = 56f * this.multiY;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.width = 48f * this.multiX;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.x = -55f * this.multiX;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.y = -60f * this.multiY;
            this.hPuntos[index].guiTexture.pixelInset = inset;
        }
        // Draws the current score, which needs hPuntos to be filled first.
        this.actualizarHUD();
    }

    public virtual IEnumerator cuentaAtras()
    {
        // While empezando is true, fadeMusica keeps fading the music out.
        this.empezando = true;
        GameObject cuenta = (GameObject) UnityEngine.Object.Instantiate(this.prefabCuenta, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
        // The countdown object is removed after 6 s, one second after play starts at the 5 s mark.
        UnityEngine.Object.Destroy(cuenta, 6f);
        yield return new WaitForSeconds(4.5f);
        // Clearing empezando half a second before play lets fadeMusica restore the volume and call
        // CancelInvoke(), which stops every Invoke on this script, before empezar schedules timer;
        // reversing these steps would cancel timer too.
        this.empezando = false;
        yield return new WaitForSeconds(0.5f);
        this.empezar();
    }

    public virtual void disparo(Vector3 posClick)
    {
        this.nDisparos++;
        // Random.Range with integers excludes the upper bound, so this picks clips 0 to 5 and
        // sonidosDisparos needs at least six entries.
        this.audio.PlayOneShot(this.sonidosDisparos[UnityEngine.Random.Range(0, 6)]);
        RaycastHit info = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(posClick);
        // Bit 8, so the sphere cast only finds colliders on layer 8, and anything found there is
        // expected to carry a LataSurvivalScript for the call below.
        int layerMask = 0x100;
        // The ray is thickened to a 0.5 radius and limited to 10 units.
        if (Physics.SphereCast(ray.origin, 0.5f, ray.direction, out info, 10f, layerMask))
        {
            this.nAciertos++;
            UnityEngine.Object.Instantiate(this.prefabChispas, info.point, Quaternion.identity);
            ((LataSurvivalScript) info.collider.gameObject.GetComponent(typeof(LataSurvivalScript))).golpearLata(info.point);
            // A hit pays puntosSumar and then raises it, so a run of hits pays 1, 2 and 3, for 6
            // in all; a miss here, or a drop in quitarPuntos, sets it back to 1.
            SurvivalScript.nPuntos += this.puntosSumar;
            this.mostrarPuntos(this.puntosSumar, info.point);
            this.puntosSumar++;
            this.actualizarHUD();
        }
        else
        {
            this.puntosSumar = 1;
        }
        // Integer division runs before the result is stored as a float: 2 hits in 3 shots gives
        // 200 / 3 = 66. nDisparos was raised above, so it is at least 1 here.
        this.nPorcentaje = (this.nAciertos * 100) / this.nDisparos;
    }

    public virtual void empezar()
    {
        this.bJuego = true;
        // Play runs at three-quarter speed; WaitForSeconds and InvokeRepeating follow this scale,
        // so timer's 0.2 s period lasts about 0.27 s of real time.
        Time.timeScale = 0.75f;
        for (int i = 0; i < this.nLatas; i++)
        {
            this.hLatas[i].rigidbody.useGravity = true;
        }
        this.InvokeRepeating("timer", 0.2f, 0.2f);
    }

    public virtual void timer()
    {
        // Each tick adds 1 up to 100, so gravity climbs from -3.924 at 40 to -9.81 at 100 over 60
        // ticks, 12 s of scaled time; quitarPuntos and nuevaLata pull it back to 40.
        if (this.nFisicas < 100f)
        {
            this.nFisicas++;
        }
        Vector3 gravity = Physics.gravity;
        gravity.y = -0.0981f * this.nFisicas;
        Physics.gravity = gravity;
        // nTiempo counts in timer ticks. When it reaches 20 it resets and a new can comes in, while
        // a slot is free. Each dropped can also resets it in quitarPuntos.
        this.nTiempo += 0.2f;
        if (this.nTiempo >= 20f)
        {
            this.nTiempo = 0f;
            if (this.nLatas < this.hLatas.Length)
            {
                this.StartCoroutine(this.nuevaLata());
            }
        }
    }

    public virtual void Start()
    {
        // Premium players get no ad object: adMob is only looked up when not premium, and each
        // later use checks premium first.
        if (PlayerPrefs.GetInt("Premium", 0) == 1)
        {
            this.premium = true;
        }
        else
        {
            this.premium = false;
        }
        if (!this.premium)
        {
            SurvivalScript.adMob = GameObject.Find("AdMobPlugin");
        }
        this.startTime = Time.time;
        this.contFrames = 0;
        // musica has to be found before cargarOpciones sets its volume.
        this.musica = GameObject.Find("Musica");
        this.cargarOpciones();
        this.empezando = true;
        // Repeats every 0.02 s until fadeMusica cancels it.
        this.InvokeRepeating("fadeMusica", 0f, 0.02f);
        // Forces a 16:9 projection whatever the window shape.
        Camera.main.aspect = 1.7777778f;
        this.isDesktop = SystemInfo.deviceType == DeviceType.Desktop;
        this.isHandheld = SystemInfo.deviceType == DeviceType.Handheld;
        // Scale factors against a 1280×720 layout: a 1920×1080 camera gives 1.5 on both axes. They
        // must be set before cargarHUD, which uses them.
        this.multiX = Camera.main.pixelWidth / 1280f;
        this.multiY = Camera.main.pixelHeight / 720f;
        SurvivalScript.nPuntos = 0;
        this.bJuego = false;
        this.cargarDatosLevel();
        // Applies the starting gravity from cargarDatosLevel before any can exists.
        Vector3 gravity = Physics.gravity;
        gravity.y = -0.0981f * this.nFisicas;
        Physics.gravity = gravity;
        // Order matters: cargarHUD reads the hiScore set by cargarDatosLevel and draws through
        // actualizarHUD, and Update walks hLatas and hSombras, which cargarLatas fills.
        this.cargarPool();
        this.cargarHUD();
        this.cargarLatas();
        if (!this.premium)
        {
            SurvivalScript.adMob.SetActive(false);
        }
        // Play starts only when this coroutine reaches empezar.
        this.StartCoroutine(this.cuentaAtras());
    }

    public virtual void actualizarHUD()
    {
        // Blanks all nine slots first, so digits left over from a longer score disappear, e.g.
        // when a drop takes 105 down to 95.
        string str = SurvivalScript.nPuntos.ToString();
        int index;
        for (index = 0; index < this.hPuntos.Length; index++)
        {
            this.hPuntos[index].guiTexture.texture = this.texVacia;
        }
        // Slot i of the score text sits at x = (-15 - 40 × (length - i)) × multiX from the right
        // edge, so the last digit lands rightmost. With a score of 42 and multiX 1, "2" goes to
        // -55 and "4" to -95.
        for (index = str.Length - 1; index >= 0; index--)
        {
            this.hPuntos[index].transform.position = new Vector3(1f, 1f, 0f);
            Rect inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.height = 56f * this.multiY;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.width = 48f * this.multiX;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.x = (-15f - (40f * (str.Length - index))) * this.multiX;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            inset = this.hPuntos[index].guiTexture.pixelInset;
            inset.y = -60f * this.multiY;
            this.hPuntos[index].guiTexture.pixelInset = inset;
            this.hPuntos[index].guiTexture.texture = this.texturaNumero(int.Parse(str.Substring(index, 1)), 0);
            // The loop ends on slot 0, so the Score label ends up 55 × multiX right of the first
            // digit: -95 + 55 = -40 in the score 42 example.
            inset = this.hScore.guiTexture.pixelInset;
            inset.x = this.hPuntos[index].guiTexture.pixelInset.x + (55f * this.multiX);
            this.hScore.guiTexture.pixelInset = inset;
        }
    }

    public virtual IEnumerator acabarPartida()
    {
        // Real time returns, and timer stops, so no more cans arrive and gravity no longer
        // changes.
        Time.timeScale = 1f;
        // Clearing bJuego stops input in Update and makes quitarPuntos ignore later drops, so this
        // coroutine is started only once per round.
        this.bJuego = false;
        this.CancelInvoke("timer");
        GameObject hGameOver = (GameObject) UnityEngine.Object.Instantiate(this.prefabGameOver, Vector3.zero, Quaternion.identity);
        UnityEngine.Object.Destroy(hGameOver, 5f);
        // The game-over object shows for 5 s; the ad and the results appear after 4.
        yield return new WaitForSeconds(4f);
        if (!this.premium)
        {
            SurvivalScript.adMob.SetActive(true);
        }
        UnityEngine.Object.Instantiate(this.prefabResults, new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        PauseMenuSurvival scriptPause = (PauseMenuSurvival) this.gameObject.GetComponent(typeof(PauseMenuSurvival));
        scriptPause.enabled = false;
        // Subtracting drops layer 10, where the shadows and score digits sit, and layer 8 from the
        // camera's culling mask. Subtraction equals clearing only while each bit is set, so these
        // lines must not run twice.
        Camera.main.cullingMask -= 0x400;
        Camera.main.cullingMask -= 0x100;
        // Appends a stats line to DebugData only when the Prueba preference is 1.
        if (PlayerPrefs.GetInt("Prueba", 0) == 1)
        {
            this.writeDebugData();
        }
    }

    public virtual void quitarPuntos(Vector3 posicionLata)
    {
        // Drops after the round ends change nothing.
        if (this.bJuego)
        {
            // Every drop takes puntosRestar points, as its popup shows, never below zero. The
            // player can lose three cans. The fourth drop happens with nVidas at 0 and ends
            // the game. Each drop also sets gravity back to 40 and restarts the timer for the next
            // can.
            SurvivalScript.nPuntos = Mathf.Max(0, SurvivalScript.nPuntos - this.puntosRestar);
            this.actualizarHUD();
            // nVidas is checked before it is lowered; sound and popup are the same in both
            // branches, but only this one uses up a life and resets the combo, the can timer and
            // gravity.
            if (this.nVidas > 0)
            {
                this.nCaidas++;
                this.nVidas--;
                this.audio.PlayOneShot(this.sonidosPuntos);
                this.mostrarPuntos(-this.puntosRestar, posicionLata);
                this.puntosSumar = 1;
                this.nTiempo = 0f;
                this.nFisicas = 40f;
                Vector3 gravity = Physics.gravity;
                gravity.y = -0.0981f * this.nFisicas;
                Physics.gravity = gravity;
            }
            else
            {
                this.audio.PlayOneShot(this.sonidosPuntos);
                this.mostrarPuntos(-this.puntosRestar, posicionLata);
                this.StartCoroutine(this.acabarPartida());
            }
        }
    }

    public virtual IEnumerator nuevaLata()
    {
        // The slot is taken before the 0.6 s wait, and nLatas only grows once both objects exist,
        // so Update, which loops up to nLatas, never reads an empty slot.
        int slot = this.nLatas;
        // The integer overload is used, so x is one of the whole numbers -4 to 3.
        float posX = UnityEngine.Random.Range(-4, 4);
        this.audio.PlayOneShot(this.sonidoNuevaLata);
        yield return new WaitForSeconds(0.6f);
        // Each new can also sets gravity back to 40, slowing every can in play.
        this.nFisicas = 40f;
        Vector3 gravity = Physics.gravity;
        gravity.y = -0.0981f * this.nFisicas;
        Physics.gravity = gravity;
        this.hLatas[slot] = (GameObject) UnityEngine.Object.Instantiate(this.prefabLata, new Vector3(posX, 4.2f, -6f), UnityEngine.Random.rotation);
        this.hSombras[slot] = (GameObject) UnityEngine.Object.Instantiate(this.prefabSombra, new Vector3(posX, 4.2f, -6f), Quaternion.AngleAxis(90f, Vector3.right));
        this.nLatas++;
        this.hSombras[slot].layer = 10;
        // The new can hovers for 0.4 s before it falls.
        this.hLatas[slot].rigidbody.useGravity = false;
        yield return new WaitForSeconds(0.4f);
        this.hLatas[slot].rigidbody.useGravity = true;
    }

    public virtual void fadeMusica()
    {
        if (this.empezando)
        {
            if (this.musica.audio.volume > 0f)
            {
                // The fade step is a hundredth of the target volume volMIG × 0.1 on each 0.02 s
                // call: at volMIG 10 the volume falls by 0.01 per call, from 1.0 to 0 in 100
                // calls, or 2 s of scaled time.
                this.musica.audio.volume = Mathf.Max(0f, this.musica.audio.volume - this.volMIG * 0.1f * 0.01f);
            }
        }
        else if (this.musica.audio.volume < (this.volMIG * 0.1f))
        {
            // Once the countdown clears empezando, the volume snaps back to the options level, the
            // next track starts and CancelInvoke() stops all Invoke calls on this script. With
            // volMIG at 0 the volume is never below the target, so this branch never runs and the
            // fade keeps repeating.
            this.musica.audio.volume = this.volMIG * 0.1f;
            MusicaScript script = (MusicaScript) this.musica.GetComponent(typeof(MusicaScript));
            script.playNext();
            this.CancelInvoke();
        }
    }

    public virtual void mostrarPuntos(int puntos, Vector3 posicion)
    {
        int character;
        // Positive values get a "+", so both signs put a sign glyph at index 0 and digits from
        // index 1: 5 gives "+5" and -10 gives "-10".
        string str = puntos.ToString();
        Vector3 coordenadasPantalla = Camera.main.WorldToScreenPoint(posicion);
        GameObject[] listaCarteles;
        if (puntos > 0)
        {
            str = "+" + str;
        }
        listaCarteles = new GameObject[str.Length];
        listaCarteles[0] = this.cogerCartelito();
        if (puntos > 0)
        {
            listaCarteles[0].guiTexture.texture = this.texPlus;
            for (character = 1; character < str.Length; character++)
            {
                listaCarteles[character] = this.cogerCartelito();
                listaCarteles[character].guiTexture.texture = this.texturaNumero(int.Parse(str.Substring(character, 1)), 1);
            }
        }
        else
        {
            listaCarteles[0].guiTexture.texture = this.texMinus;
            for (character = 1; character < str.Length; character++)
            {
                listaCarteles[character] = this.cogerCartelito();
                // Negative digits use tipo -1, which texturaNumero maps only for 0 and 1; any
                // other digit draws blank, so the puntosRestar of 10 shows in full.
                listaCarteles[character].guiTexture.texture = this.texturaNumero(int.Parse(str.Substring(character, 1)), -1);
            }
        }
        // Popups start one gap, 48 × multiY pixels, above the hit point's screen position and drop
        // to a gap below when within 64 × multiY of the top. Example: on a 720-high screen with
        // multiY 1, a hit at y 700 moves to 748, which is over 656, so it goes to 652. Sideways
        // they shift right, or left by one gap per glyph plus one when the row would pass the
        // right edge.
        int gap = (int) (48f * this.multiY);
        coordenadasPantalla.y += gap;
        if (coordenadasPantalla.y > (Screen.height - (64f * this.multiY)))
        {
            coordenadasPantalla.y -= gap * 2;
        }
        coordenadasPantalla.x += gap;
        if (coordenadasPantalla.x > (Screen.width - ((64f * this.multiX) * listaCarteles.Length)))
        {
            coordenadasPantalla.x -= gap + (gap * listaCarteles.Length);
        }
        for (character = 0; character < listaCarteles.Length; character++)
        {
            // Each glyph advances by one gap before it is placed, so the first sits a gap right of
            // the shifted point and the rest follow 48 × multiY apart.
            coordenadasPantalla.x += gap;
            Rect inset = listaCarteles[character].guiTexture.pixelInset;
            inset.x = coordenadasPantalla.x;
            listaCarteles[character].guiTexture.pixelInset = inset;
            inset = listaCarteles[character].guiTexture.pixelInset;
            inset.y = coordenadasPantalla.y;
            listaCarteles[character].guiTexture.pixelInset = inset;
            inset = listaCarteles[character].guiTexture.pixelInset;
            // Size and alpha are set on every use because pool entries are reused.
            inset.height = 4;
            listaCarteles[character].guiTexture.pixelInset = inset;
            inset = listaCarteles[character].guiTexture.pixelInset;
            inset.width = 4;
            listaCarteles[character].guiTexture.pixelInset = inset;
            Color color = listaCarteles[character].guiTexture.color;
            color.a = 1;
            listaCarteles[character].guiTexture.color = color;
        }
    }

    public virtual GameObject cogerCartelito()
    {
        // Round-robin over the 50 pool entries: slot 0 follows slot 49 even if that popup is still
        // showing, so with more than 50 glyphs the oldest ones are reused.
        this.lastPool++;
        if (this.lastPool >= this.poolCarteles.Length)
        {
            this.lastPool = 0;
        }
        this.poolCarteles[this.lastPool].SetActive(true);
        return this.poolCarteles[this.lastPool];
    }

    /// <summary>
    /// tipo picks the texture set: below 0 the texR set, which has only 0 and 1; 0 the texA set
    /// used by the HUD; above 0 the texV set used by positive popups. A digit missing from a set
    /// gets texVacia.
    /// </summary>
    public virtual Texture2D texturaNumero(int num, int tipo)
    {
        if (tipo < 0)
        {
            switch (num)
            {
                case 1:
                    return this.texR1;

                case 0:
                    return this.texR0;
            }
            return this.texVacia;
        }
        if (tipo == 0)
        {
            switch (num)
            {
                case 1:
                    return this.texA1;

                case 2:
                    return this.texA2;

                case 3:
                    return this.texA3;

                case 4:
                    return this.texA4;

                case 5:
                    return this.texA5;

                case 6:
                    return this.texA6;

                case 7:
                    return this.texA7;

                case 8:
                    return this.texA8;

                case 9:
                    return this.texA9;

                case 0:
                    return this.texA0;
            }
            return this.texVacia;
        }
        if (tipo <= 0)
        {
            return this.texVacia;
        }
        switch (num)
        {
            case 1:
                return this.texV1;

            case 2:
                return this.texV2;

            case 3:
                return this.texV3;

            case 4:
                return this.texV4;

            case 5:
                return this.texV5;

            case 6:
                return this.texV6;

            case 7:
                return this.texV7;

            case 8:
                return this.texV8;

            case 9:
                return this.texV9;

            case 0:
                return this.texV0;
        }
        return this.texVacia;
    }

    public virtual void showHideAdMob()
    {
        if (!this.premium)
        {
            // Toggles the ad object's active state; for premium players adMob was never looked up,
            // so nothing happens.
            SurvivalScript.adMob.SetActive(!SurvivalScript.adMob.activeInHierarchy);
        }
    }

    public virtual void Update()
    {
        // The physics step follows a fifth of the frame time, capped at 0.01 s. deltaTime is
        // scaled, so at the 0.75 time scale a 60 fps frame gives 0.0125 / 5 = 0.0025, and a 20 fps
        // frame at full speed gives 0.05 / 5 = 0.01.
        Time.fixedDeltaTime = Mathf.Min(0.01f, Time.deltaTime / 5f);
        // Input and frame counting run only while a round is on and the time scale is not near
        // zero.
        if (this.bJuego && (Time.timeScale > 0.01f))
        {
            this.contFrames++;
            if (this.isDesktop && Input.GetMouseButtonDown(0))
            {
                this.disparo(Input.mousePosition);
            }
            // Each touch that began this frame fires its own shot, so several fingers shoot
            // several times in one frame.
            if (this.isHandheld && (Input.touchCount > 0))
            {
                int index = 0;
                Touch[] touches = Input.touches;
                while (index < touches.Length)
                {
                    Touch touch = touches[index];
                    if (touch.phase == TouchPhase.Began)
                    {
                        this.disparo(touch.position);
                    }
                    index++;
                }
            }
        }
        if (Input.GetKeyDown("escape"))
        {
            this.showHideAdMob();
        }
        for (int i = 0; i < this.nLatas; i++)
        {
            this.hSombras[i].transform.position = this.hLatas[i].transform.position;
        }
        // Life icons whose index has reached nVidas lose 0.5 alpha per second: after the first
        // drop nVidas is 2, so Live3 fades out over 2 s of scaled time.
        for (int j = 0; j < 3; j++)
        {
            if ((j >= this.nVidas) && (this.hLives[j].guiTexture.color.a > 0f))
            {
                Color color = this.hLives[j].guiTexture.color;
                color.a = this.hLives[j].guiTexture.color.a - (Time.deltaTime / 2f);
                this.hLives[j].guiTexture.color = color;
            }
        }
    }

    public virtual void writeDebugData()
    {
        // fps divides the frames counted only during play by the whole time since Start, countdown
        // and game over included.
        this.totTime = Time.time - this.startTime;
        // Appends to the existing DebugData string, so each finished round with Prueba set adds
        // one line.
        PlayerPrefs.SetString("DebugData", PlayerPrefs.GetString("DebugData", string.Empty) + "Survival: points " + SurvivalScript.nPuntos + ", shots " + this.nDisparos + ", hits " + this.nAciertos + ", accuracy " + this.nPorcentaje + "%, drops " + this.nCaidas + ", fps " + (this.contFrames / this.totTime) + ", res " + this.res + ", aa " + this.aa + ", af " + this.af + ", vsync " + this.vsync + "\n");
        PlayerPrefs.Save();
    }

    public virtual void Main()
    {
    }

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
    public GameObject prefabGameOver;
    public GameObject prefabResults;
    public AudioClip[] sonidosDisparos;
    public AudioClip sonidosPuntos;
    public AudioClip sonidoNuevaLata;
    private GameObject musica;
    /// <summary>
    /// True during the countdown; fadeMusica fades out while it is set and restores the volume once
    /// it clears.
    /// </summary>
    private bool empezando;
    private Texture2D texVacia;
    /// <summary>
    /// Index of the pool entry handed out last, or -1 before any.
    /// </summary>
    private int lastPool;
    /// <summary>
    /// Shared across instances and left out of serialization; it stays null for premium players.
    /// </summary>
    [NonSerialized]
    public static GameObject adMob;
    public Texture2D texGameOver;
    public Texture2D texPlus;
    public Texture2D texMinus;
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
    public Texture2D texR1;
    public Texture2D texR0;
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
    private bool bJuego;
    private int nVidas;
    private int nAciertos;
    private int nDisparos;
    /// <summary>
    /// Gravity level: the physics y gravity is -0.0981 times this value.
    /// </summary>
    private float nFisicas;
    private float nTiempo;
    private int nLatas;
    private float nPorcentaje;
    private int nCaidas;
    /// <summary>
    /// The score is static and is read by actualizarHUD and writeDebugData.
    /// </summary>
    [NonSerialized]
    public static int nPuntos;
    [NonSerialized]
    public static int hiScore;
    /// <summary>
    /// Points the next hit earns; it grows with each hit in a row.
    /// </summary>
    private int puntosSumar;
    private int puntosRestar;
    /// <summary>
    /// hLatas and hSombras are parallel arrays: slot i of each holds one can and its shadow.
    /// </summary>
    private GameObject[] hLatas;
    private GameObject[] hSombras;
    private GameObject[] hLives;
    private GameObject hScore;
    private GameObject[] hPuntos;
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
}
