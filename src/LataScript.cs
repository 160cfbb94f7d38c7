using UnityEngine;

public class LataScript : MonoBehaviour {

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
			// Above the can, hitPoint.y is below its centre and the push grows; a hit 0.2 above
			// the centre gives (−0.2+0.2)*3/0.2+4 = 4, a hit at the centre gives 7.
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
				  // Landing speed is usually negative, so the 2.5 floor is what lifts the can; a
				  // fast fall multiplied by 1.5 stays below it.
				  velocity.y = Mathf.Max(rigidbody.velocity.y * 1.5f, 2.5f);
				  rigidbody.velocity = velocity;

			// Decimos que la lata està en el suelo
				enSuelo = true;
				// Starts at once and repeats every 3 seconds; the guard against enSuelo being true
				// keeps a second repeat from starting while the can is still down.
				InvokeRepeating("quitarPuntos",0,3);
			}
		}
		if(colision.gameObject.name == "ParedI"){
			Vector3 velocity = rigidbody.velocity;
			// The left wall always sends the can right at 2 or faster to its left, as Min keeps
			// the more negative value.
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
		// Only indices 0 to 3 are picked, so sonidos needs at least four clips.
		audio.PlayOneShot(sonidos[Random.Range(0,4)]);
	}
	
	public void quitarPuntos(){
		if(enSuelo){
			JuegoScript resultados = (JuegoScript)Camera.main.gameObject.GetComponent(typeof(JuegoScript));
			resultados.quitarPuntos(gameObject.transform.position); // Quitar puntos
		}else{
			// The repeat stops itself on the first tick after a hit clears enSuelo, so up to one
			// interval can pass before it stops.
			CancelInvoke("quitarPuntos");
		}
	}
}
