using UnityEngine;

public class LataSurvivalScript : MonoBehaviour {

	float multiX;
	float multiY;
	
	/// <summary>
	/// Each can keeps its own ground state, from its start in the scene.
	/// </summary>
	public bool enSuelo;

	public AudioClip[] sonidos;
	
	// Use this for initialization
	public void Start () {
		multiX = Camera.main.pixelWidth/1280.0f;
		multiY = Camera.main.pixelHeight/720.0f;
	}
	
	public void golpearLata(Vector3 hitPoint){

		// Si la lata esta en el suelo la empujamos hacia arriba
		// Si no, la empujamos hacia abajo
		if (enSuelo){
			float velocidad = Random.Range(7.0f,9.0f);
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, velocidad, 0 );
		}else{
			// Same lift rule as the level mode: a hit at the centre gives 7, one 0.2 above gives
			// 4.
			float velocidad = (transform.position.y - hitPoint.y + 0.2f) * 3 / 0.2f + 4;
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, velocidad, 0 );
		}
		
		// empujar la lata hacia derecha o izquierda segun el raton este a un lado o a otro
		float velocidadX = (transform.position.x - hitPoint.x) * 5 / 0.2f;
		rigidbody.velocity = new Vector3(velocidadX, rigidbody.velocity.y, 0);
		
		// Añadir un torque de efecto a la lata
		
		rigidbody.AddTorque(Random.insideUnitSphere * 100);
		
		
		// Decimos que la lata ya no està en el suelo
		enSuelo = false;
		sonido();
	}
	
	public void OnCollisionEnter(Collision colision){
		sonido();
		// Si entro en contacto con el suelo y no lo habia hecho ya...
		if (colision.gameObject.name == "Suelo"){
			if(!enSuelo){
			// la mando hacia arriba con su velocidad desde que tocò hasta que llega arriba
				  Vector3 velocity = rigidbody.velocity;
				  // The floor of 2.5 turns a downward landing into a small upward bounce.
				  velocity.y = Mathf.Max(rigidbody.velocity.y * 1.5f, 2.5f);
				  rigidbody.velocity = velocity;

			// Decimos que la lata està en el suelo
				enSuelo = true;
				// Points are taken every 5 seconds here, slower than the 3 seconds of the level
				// mode.
				InvokeRepeating("quitarPuntos",0,5);
			}
		}
		if(colision.gameObject.name == "ParedI"){
			Vector3 velocity = rigidbody.velocity;
			// Keeps the x speed at −2 or more negative after the left wall.
			velocity.x = Mathf.Min(rigidbody.velocity.x * 1.5f, -2f);
			rigidbody.velocity = velocity;
		}
		
		if(colision.gameObject.name == "ParedD"){
			Vector3 velocity = rigidbody.velocity;
			  velocity.x = Mathf.Max(rigidbody.velocity.x * 1.5f, 2f);
			  rigidbody.velocity = velocity;
		}
	}
	
	public void sonido(){
		// Random.Range with ints excludes 4, so four clips are needed.
		audio.PlayOneShot(sonidos[Random.Range(0,4)]);
	}
	
	public void quitarPuntos(){
		if(enSuelo){
			SurvivalScript resultados = (SurvivalScript)Camera.main.gameObject.GetComponent(typeof(SurvivalScript));
			resultados.quitarPuntos(gameObject.transform.position); // Quitar puntos
		}else{
			// Cancelling here ends the repeat started on landing once the can is struck off the
			// ground.
			CancelInvoke("quitarPuntos");
		}
	}
}
