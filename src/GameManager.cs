/*
 * Runs the play scene. It finds the floor, background and dog objects, spawns projectiles on a
 * shrinking timer, scrolls the background textures and shows score and lives. CargaObjetos runs at
 * Start and again each frame while CargaInicial is true, until both floor and dog are found.
 * Projectiles call SumaPunto when clicked and lower the dog's lives. At zero lives OnGUI loads
 * scene 0 and removes this manager.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	public enum escena {Menus = 0, Juego = 1};
	public enum modoJuego {JuegoErika = 0, JuegoNormal = 1};
	public modoJuego mod = modoJuego.JuegoNormal;
	
	public GameObject[] prefabProyectil;
	public Texture[] imagenesProyectiles;
	public int ProyectilSeleccionado;
	
	public int valorPorPunto = 1;
	public int vidaPerroMax = 5;
	
	private float timeCount;
	private float timeMax;
	
	public escena esc;
	public GameObject piso;
	public GameObject edificios;
	public GameObject luna;
	public float speedPiso = 0.5f;
	public float speedEdificio = 0.5f;
	public float speedLuna = 0.5f;
	
	public int puntos;
	
	public Perro perro;
	
	public bool CargaInicial;

	
	void Start()
	{
		CargaObjetos();
	}
	
	private void CargaObjetos()
	{
		if(GameObject.Find("Piso"))
		{
			piso = GameObject.Find("Piso");
		}
		if(GameObject.Find("Edificios"))
		{
			edificios = GameObject.Find("Edificios");
		}
		if(GameObject.Find("Luna"))
		{
			luna = GameObject.Find("Luna");
		}
		if(GameObject.Find("Perro"))
		{
			perro = GameObject.Find("Perro").GetComponent<Perro>();
		}
		if(perro != null)
		{
			perro.vida = vidaPerroMax;
		}
		
		
		// Each call resets the spawn interval, so the speed-up starts over while loading keeps
		// retrying.
		switch(mod)
		{
		case modoJuego.JuegoErika:
			timeMax = 0;
			break;
		case modoJuego.JuegoNormal:
			timeMax = 4;
			break;
		}
		
		
		if(piso!=null && perro != null)
		{
			CargaInicial = false;
		}
	}
	
	void Update () 
	{
		if(CargaInicial)
		{
			CargaObjetos();
		}
		
		
		if(esc == escena.Juego)
		{
			timeCount += Time.deltaTime;
			// Normal mode starts at 4 seconds and loses 0.25 per spawn, reaching 1 after 12
			// spawns. From then, and from the start in JuegoErika where the limit is 0 and every
			// frame qualifies, each spawn makes 1 or 2 projectiles, since the int Random.Range
			// excludes 3.
			if(timeCount >= timeMax)
			{
				timeCount = 0;
				int n = 1;
				if(timeMax>1)
				{
					timeMax-= 0.25f;
				}
				else
				{
					n = Random.Range(1,3);
				}
				for(int i = 0; i < n; i++)
				{
					CrearProyectil();
				}
			}
			
			
			// Offsets come from total time, not from the frame step, so each layer scrolls at its
			// own constant speed.
			float desplazamientoPiso = Time.time * speedPiso;
			float desplazamientoEdificio = Time.time * speedEdificio;
			float desplazamientoLuna = Time.time * speedLuna;
			
			
			if(piso != null)
			{
				piso.renderer.material.SetTextureOffset ("_MainTex", new Vector2(desplazamientoPiso, 0));
			}
			if(edificios != null)
			{
				edificios.renderer.material.SetTextureOffset ("_MainTex", new Vector2(desplazamientoEdificio, 0));
			}
			if(luna != null)
			{
				luna.renderer.material.SetTextureOffset ("_MainTex", new Vector2(desplazamientoLuna, 0));
			}
		}
	}
	
	private void CrearProyectil()
	{
			
		// 0 and 1 pick the left or right edge at a random height; 2 picks the top edge at a random
		// x.
		int bordePantalla = Random.Range(0,3);
		float x = 0;
		float y = 0;
		switch(bordePantalla)
		{
		case 0:
				x = -11;
				y = Random.Range(0f,8f);
				break;
		case 1:
				x = 11; 
				y = Random.Range(0f,8f);
				break;
		case 2:
				x = Random.Range (-11f,11f);
				y = 8;
				break;
		}
			
		Instantiate(prefabProyectil[ProyectilSeleccionado],new Vector3(x,y),Quaternion.identity);
		
	}
	
	public void SumaPunto()
	{
		puntos += valorPorPunto;
	}
		
	void OnGUI()
	{
		if(esc == escena.Juego)
		{
			if(perro != null)
			GUI.Label(new Rect(0, 0, 100, 100), "Puntos:" + puntos.ToString() + "\r\nVida:" + perro.vida.ToString());
		}
		if(perro != null)
		{
			if(perro.vida <= 0)
			{
				esc = escena.Menus;
				Application.LoadLevel(0);
				// The menu scene brings its own manager, so this one goes with its game.
				Destroy(gameObject);
			}
		}
	}
}
