/*
 * Shows the end-of-level results screen. Start reads the score, the three hat thresholds and the
 * previous high score from JuegoScript's static fields, saves the level's high score, and picks
 * the Next button texture from whether that saved score reaches the first threshold. Update fades
 * the background and the three buttons in, then counts the shown score up toward the real one and
 * reveals each hat as its threshold is passed. Clicks, touches and Escape start coroutines that
 * play a sound, wait 0.2 s and load a scene.
 */
using UnityEngine;
using System.Collections;

public class LevelResultScript : MonoBehaviour {
	
	float multiX;
	float multiY;

	/// <summary>
	/// Set once in Start; click only lets the Next button act when this is true.
	/// </summary>
	bool completed;
	
	int puntos;
	/// <summary>
	/// The score shown on screen; kept as a float so small per-frame increments add up.
	/// </summary>
	float puntos0;
	int puntos1;
	int puntos2;
	int puntos3;
	int hiScore;
	
	GameObject sombrero1;
	GameObject sombrero2;
	GameObject sombrero3;
	
	GameObject selloMenu;
	GameObject selloRestart;
	GameObject selloNext;
	
	int lvl;
	int nLatas;
	
	GameObject puntuacion;
	GameObject highScore;
	
	bool pantallaMostrada;
	
	public Texture2D texNext0;
	public Texture2D texNext1;
	public Texture2D texNext2;
	
	public AudioClip[] sonidos;
	
	// Use this for initialization
	public void Start () {
		multiX = Camera.main.pixelWidth/1280.0f;
		multiY = Camera.main.pixelHeight/720.0f;
		
		JuegoScript resultados = (JuegoScript)Camera.main.gameObject.GetComponent(typeof(JuegoScript));
		
		puntos = JuegoScript.nPuntos;
		puntos0 = 0;
		puntos1 = JuegoScript.nPuntos1;
		puntos2 = JuegoScript.nPuntos2;
		puntos3 = JuegoScript.nPuntos3;
		hiScore = JuegoScript.hiScore;
		
		sombrero1 =  GameObject.Find("Hat1");
		sombrero2 =  GameObject.Find("Hat2");
		sombrero3 =  GameObject.Find("Hat3");

		selloMenu = GameObject.Find("SelloMenu");
		selloRestart = GameObject.Find("SelloRestart");
		selloNext = GameObject.Find("SelloNext");
		
		puntuacion = GameObject.Find("Puntuacion");
		puntuacion.guiText.fontSize = (int)(puntuacion.guiText.fontSize * multiY);
		highScore = GameObject.Find("HiScore");
		highScore.guiText.fontSize = (int)(highScore.guiText.fontSize * multiY);
		
		
		// Must run before the check below: it sets lvl, which builds the key, and writes
		// Max(puntos, hiScore), the value the check reads.
		guardarPlayerPrefs();

		// Si no hemos superado los puntos,
		if(PlayerPrefs.GetInt("Lvl" + lvl.ToString() + "HiScore", 0) < puntos1){
			completed = false;
			selloNext.guiTexture.texture = texNext0; // Boton de retry (restart)
		// Si hemos superado los puntos,
		}else{
			completed = true;
			if(lvl<21){ // Si es uno de los 20 primeros niveles,
				selloNext.guiTexture.texture = texNext1; // Boton de next (paso adelante)
			}else{ // Si es el ultimo nivel
				selloNext.guiTexture.texture = texNext2; // Boton de más
				// At level 21 and above the button shows texNext2, is shifted right by 0.15 of its
				// x scale and is widened 1.8 times.
				Vector3 posicion = selloNext.transform.localPosition;
				posicion.x = selloNext.transform.localPosition.x + selloNext.transform.localScale.x * 0.15f;
				selloNext.transform.localPosition = posicion;
				Vector3 escala = selloNext.transform.localScale;
				escala.x = selloNext.transform.localScale.x * 1.8f;
				selloNext.transform.localScale = escala;
			}
		}
	}
	
	public void guardarPlayerPrefs(){
		lvl = PlayerPrefs.GetInt("Level", 0);
		nLatas = PlayerPrefs.GetInt("Lvl" + lvl.ToString() + "Latas", 0);
		
		PlayerPrefs.SetInt("Lvl" + lvl.ToString() + "HiScore", Mathf.Max(puntos, hiScore));
		
		PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	public void Update () {
	
		if(!pantallaMostrada){ //Si no se ha mostrado la pantalla inicial
			Color colorFondo = guiTexture.color;
			colorFondo.a = guiTexture.color.a + Time.deltaTime;
			guiTexture.color = colorFondo;
			Color colorMenu = selloMenu.guiTexture.color;
			colorMenu.a = selloMenu.guiTexture.color.a + Time.deltaTime;
			selloMenu.guiTexture.color = colorMenu;
			Color colorRestart = selloRestart.guiTexture.color;
			colorRestart.a = selloRestart.guiTexture.color.a + Time.deltaTime;
			selloRestart.guiTexture.color = colorRestart;
			Color colorNext = selloNext.guiTexture.color;
			colorNext.a = selloNext.guiTexture.color.a + Time.deltaTime;
			selloNext.guiTexture.color = colorNext;
			
			// Alpha rises by one per second, so if it starts at 0 the screen counts as shown after
			// about half a second.
			pantallaMostrada = guiTexture.color.a < 0.5f? false : true;
		
			if(pantallaMostrada){
				puntuacion.guiText.text = "0";
				highScore.guiText.text = "Hi-score: " + hiScore.ToString();
				
				// Ticks every 0.1 s until the count-up finishes and cancels it.
				InvokeRepeating("sonidoPuntos", 0f, 0.1f);
			}
		}else{ // Si se ha mostrado la pantalla inicial
			// Counts at 100 points per can per second: with nLatas 5 and a 0.02 s frame, each step
			// adds 10. Comparing against puntos minus one step means it never overshoots, and the
			// last step snaps to puntos exactly.
			if(puntos0 < (puntos - 100 * nLatas * Time.deltaTime)){
				puntos0 += 100 * nLatas * Time.deltaTime;
			}else{
				puntos0 = puntos;
				CancelInvoke("sonidoPuntos");
			}
		
			puntuacion.guiText.text = Mathf.FloorToInt(puntos0).ToString();
			
			// Once passed, a hat is called every frame, which carries on its shrink and fade
			// animation.
			if(puntos0 >= puntos1)
				mostrarSombrero(sombrero1);
				
			if(puntos0 >= puntos2)
				mostrarSombrero(sombrero2);
				
			if(puntos0 >= puntos3)
				mostrarSombrero(sombrero3);
			
			// The text changes only for the "EN" or "ES" language; any other value keeps the
			// "Hi-score:" line.
			if(puntos0 > hiScore)
				if(PlayerPrefs.GetString("Idioma") == "EN")
					highScore.guiText.text = "New Hi-score!";
				else if(PlayerPrefs.GetString("Idioma") == "ES")
					highScore.guiText.text = "¡Nuevo Récord!";
			
		}
		
		// Desktop uses the left mouse button; handheld devices use only the first touch as it
		// begins.
		if((SystemInfo.deviceType == DeviceType.Desktop) && Input.GetMouseButtonDown(0))
			StartCoroutine(click(Input.mousePosition));
			
		if((SystemInfo.deviceType == DeviceType.Handheld) && Input.touchCount > 0){
			Touch touch = Input.touches[0];
			switch(touch.phase){
				case TouchPhase.Began:
					StartCoroutine(click(touch.position));
				break;
			}
		}
			
		if(Input.GetKeyDown("escape"))
			StartCoroutine(escape());
	}
	
	public void sonidoPuntos(){
		audio.PlayOneShot(sonidos[0]);
	}
	
	public void mostrarSombrero(GameObject sombrero){
		// Alpha exactly 0 marks the first call: the inset is set to a centred 720×720 box scaled
		// to the screen and the sound plays once, since alpha rises right after.
		if(sombrero.guiTexture.color.a == 0){
			Rect inicial = sombrero.guiTexture.pixelInset;
			inicial.height = 720 * multiY; // y:1440/720
			inicial.width = 720 * multiX;
			inicial.y = -360 * multiY; // y:-720/720
			inicial.x = -360 * multiX;
			sombrero.guiTexture.pixelInset = inicial;
			
			audio.PlayOneShot(sonidos[1]);
		}
		
		if(sombrero.guiTexture.pixelInset.height > 0){
			Rect alto = sombrero.guiTexture.pixelInset;
			// Height shrinks at 1440 per second while y rises at 720, keeping the box centred;
			// from 720 it reaches 0 in half a second, clamped there.
			alto.height = Mathf.Max(0, sombrero.guiTexture.pixelInset.height - 1440 * Time.deltaTime);
			alto.y = Mathf.Min(0, sombrero.guiTexture.pixelInset.y + 720 * Time.deltaTime);
			sombrero.guiTexture.pixelInset = alto;
		}
		if(sombrero.guiTexture.pixelInset.width > 0){
			Rect ancho = sombrero.guiTexture.pixelInset;
			ancho.width = Mathf.Max(0, sombrero.guiTexture.pixelInset.width - 1440 * Time.deltaTime);
			ancho.x = Mathf.Min(0, sombrero.guiTexture.pixelInset.x + 720 * Time.deltaTime);
			sombrero.guiTexture.pixelInset = ancho;
		}
		Color color = sombrero.guiTexture.color;
		// Rises 4 per second, so the hat is fully opaque after a quarter second.
		color.a = sombrero.guiTexture.color.a + Time.deltaTime *4;
		sombrero.guiTexture.color = color;

	}
	
	public IEnumerator escape(){
		audio.Play();
		yield return new WaitForSeconds (.2f);
			Application.LoadLevel("LevelSelect_" + PlayerPrefs.GetString("Idioma"));
	}
	
	/// <summary>
	/// Each button is tested separately, so one position can start only the loads whose areas it
	/// hits.
	/// </summary>
	public IEnumerator click(Vector3 pos){
		if(selloMenu.guiTexture.HitTest(pos)){
			audio.Play();
			yield return new WaitForSeconds (.2f);
			Application.LoadLevel("LevelSelect_" + PlayerPrefs.GetString("Idioma"));
		}
		if(selloRestart.guiTexture.HitTest(pos)){
			audio.Play();
			yield return new WaitForSeconds (.2f);
			Application.LoadLevel(Application.loadedLevel);
		}
		if(selloNext.guiTexture.HitTest(pos) && completed){
			int lvl;
			audio.Play();
			yield return new WaitForSeconds (.2f);
			lvl = PlayerPrefs.GetInt("Level", 0);
			lvl++;
			// After level 21, the Congratulations scene loads while its saved flag is 0; otherwise
			// Survival loads.
			if(lvl <= 21){
				PlayerPrefs.SetInt("Level", lvl);
				PlayerPrefs.Save();
				Application.LoadLevel(Application.loadedLevel);
			}else{
				if (PlayerPrefs.GetInt("Congratulations", 0) == 0)
					Application.LoadLevel("Congratulations_" + PlayerPrefs.GetString("Idioma"));
				else
					Application.LoadLevel("Survival_" + PlayerPrefs.GetString("Idioma"));
			}
		}
	}
	
}
