/*
 * Draws the menu as a three-step flow keyed by sceneName, swapping the background texture at each
 * step. Choices write straight into the GameManager found at Start. That manager is kept across
 * scene loads, so its mode, dog lives and projectile choice reach the game scene.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour 
{	
	public string sceneName = string.Empty;
	public string mensaje = string.Empty;
	
	public GameObject gm;
	public GameManager gms;
	
	private Rect posBotJugar = new Rect(500,95,250,110);
	private Rect posLabJugador = new Rect(330,50,200,100);
	private Rect posBotSalir = new Rect(580,470,160,75);
	private Rect posBotNatasha = new Rect(500, 180, 300,80);
	private Rect posBotBob = new Rect(570, 350, 150, 80);
	
	
	private float separacionX = 100;
	private float separacionY = 100;
	private float tamanio = 200;
	
	public GameObject fondo;
	public Texture fondo1;
	public Texture fondo2;
	public Texture fondo3;
	
	public Rect posicionador;
	
	void Start()
	{
		fondo = GameObject.Find("Fondo");
		gm = GameObject.Find ("GameManager");
		gms = gm.GetComponent<GameManager>();
		DontDestroyOnLoad(gm);
	}
	
	void Update () 
	{
	
	}
	
	
	void OnGUI()
	{
		switch(sceneName)
		{
			case "MenuInicial" :
				fondo.renderer.material.mainTexture = fondo1;
				GUI.Label(posicionador, mensaje);
				// Buttons with GUIStyle.none draw nothing, so they act as hotspots over art in the
				// background textures.
				if(GUI.Button(posBotJugar, string.Empty, GUIStyle.none))
				{
					sceneName = "Seleccion Personaje";
					fondo.renderer.material.mainTexture = fondo2;
				}

				if(GUI.Button(posBotSalir, string.Empty, GUIStyle.none))
				{
					Application.Quit();
				}
				break;
			case "Seleccion Personaje" :
				if(GUI.Button(posBotNatasha, string.Empty, GUIStyle.none))
				{
					sceneName = "Seleccion Enemigos";
					gms.mod = GameManager.modoJuego.JuegoErika;
					gms.vidaPerroMax = 100;
					fondo.renderer.material.mainTexture = fondo3;
				}
				if(GUI.Button(posBotBob, string.Empty, GUIStyle.none))
				{
					sceneName = "Seleccion Enemigos";
					gms.mod = GameManager.modoJuego.JuegoNormal;
					gms.vidaPerroMax = 5;
					fondo.renderer.material.mainTexture = fondo3;
				}
				break;
			case "Seleccion Enemigos" :
				GUI.Label(posLabJugador, "Selecciona tu enemigo");
				for(int i = 0; i < gms.imagenesProyectiles.Length; i++)
				{
					// Lays icons out three per row: i = 4 gives column 1, row 1, so both x and y
					// are 1 × 200 + 100 = 300.
					int col = i %3;
					
					float posX = col * tamanio + separacionX;
					float posY = (i / 3) * tamanio + separacionY;
					if(GUI.Button(new Rect(posX,posY,tamanio,tamanio),gms.imagenesProyectiles[i]))
					{
						gms.ProyectilSeleccionado = i;
						
						Application.LoadLevel(1);
						// Makes GameManager look up the new scene's floor and dog in Update before
						// spawning carries on there.
						gms.CargaInicial = true;
						gms.esc = GameManager.escena.Juego;
					}
				}
				break;
			default:
				break;
		}
	
	}
}
