/*
 * Tests drive the stub engine the way a player would: each one rebuilds scene 0 with
 * Programa.Iniciar, then feeds frames and top-left pixel clicks through Motor.Cuadro and reads
 * scene objects, GUI notes and the managers' fields. Objects are looked up by name, and
 * GameObject.Find returns the oldest live match. Esperar bounds every wait, so a condition that
 * never holds ends the test instead of hanging it.
 */
using System;
using UnityEngine;
using Xunit;

// Each test plays from the start's scene 0 with frames and clicks, as a player would.
public class JuegoTests
{
	static void Clic(float x, float y) => Motor.Cuadro(new Vector2(x, y));
	static T Buscar<T>(string nombre) where T : Component => GameObject.Find(nombre).GetComponent<T>();
	/// <summary>
	/// The implicit bool conversion makes a missing clone, where Find returns null, read as false.
	/// </summary>
	static bool Clon() => GameObject.Find("Proyectil4(Clone)");
	static float Desplazamiento(string nombre) => GameObject.Find(nombre).renderer.material.mainTextureOffset.x;

	// Runs frames until the condition holds, at most 2000; returns how many.
	static int Esperar(Func<bool> condicion)
	{
		int n = 0;
		// The condition is checked before each frame, so the result is 0 if it already holds and
		// 2000 if it never does.
		for(; !condicion() && n < 2000; n++)
		{
			Motor.Cuadro();
		}
		return n;
	}

	// Jugar, a character, then the enemy of index 4.
	static GameManager Jugar(bool natasha)
	{
		Programa.Iniciar();
		// Each click is one frame; a level load asked for in it is built at that frame's end, so
		// the next click already meets the new scene.
		Clic(600, 150);
		Clic(natasha ? 600 : 620, natasha ? 200 : 380);
		Clic(400, 400);
		return Buscar<GameManager>("GameManager");
	}

	[Fact]
	public void JugarLlevaALosPersonajes()
	{
		Programa.Iniciar();
		Clic(600, 150);
		var menu = Buscar<MenuManager>("MenuManager");
		Assert.Equal("Seleccion Personaje", menu.sceneName);
		Assert.Same(menu.fondo2, GameObject.Find("Fondo").renderer.material.mainTexture);
	}

	[Fact]
	public void SalirCierra()
	{
		Programa.Iniciar();
		Clic(650, 500);
		Assert.False(Application.isPlaying);
	}

	[Theory]
	[InlineData(600, 200, GameManager.modoJuego.JuegoErika, 100)]
	[InlineData(620, 380, GameManager.modoJuego.JuegoNormal, 5)]
	public void PersonajeFijaModoYVida(float x, float y, GameManager.modoJuego modo, int vida)
	{
		Programa.Iniciar();
		Clic(600, 150);
		Clic(x, y);
		var menu = Buscar<MenuManager>("MenuManager");
		Assert.Equal(modo, menu.gms.mod);
		Assert.Equal(vida, menu.gms.vidaPerroMax);
		Assert.Equal("Seleccion Enemigos", menu.sceneName);
	}

	[Fact]
	public void EnemigoCargaElJuego()
	{
		var gm = Jugar(false);
		Assert.Equal(4, gm.ProyectilSeleccionado);
		Assert.Equal(GameManager.escena.Juego, gm.esc);
		Assert.True(GameObject.Find("Perro") && !GameObject.Find("Fondo"));
	}

	[Fact]
	public void ElJuegoEmpiezaConLaVidaDelModo()
	{
		var gm = Jugar(true);
		// Objects built by the load only get Start on the next frame, and the GUI notes are
		// refilled on every frame.
		Motor.Cuadro();
		Assert.Equal(100, gm.perro.vida);
		Assert.Contains("Label Puntos:0\r\nVida:100", GUI.notas);
	}

	[Fact]
	public void ProyectilesSalenDeLosBordes()
	{
		Jugar(false);
		// 240 frames at 1/60 s each is 4 seconds.
		Assert.InRange(Esperar(Clon), 240, 241);
		Assert.InRange(Esperar(() => !Clon()) + Esperar(Clon), 224, 226);
		// Erika mode spawns every frame: the newest clone stands where it was made.
		Jugar(true);
		for(int i = 0; i < 20; i++)
		{
			Motor.Cuadro();
			var p = Motor.escena[^1].transform.position;
			Assert.Equal("Proyectil4(Clone)", Motor.escena[^1].name);
			// x = ±11 maps to pixel 0 or 1100 and y = 8 to pixel 0, so clones appear on the side
			// or top edges.
			Assert.True(p.x == -11 || p.x == 11 ? p.y >= 0 && p.y <= 8 : p.y == 8 && p.x >= -11 && p.x <= 11);
		}
	}

	[Fact]
	public void LosFondosSeDesplazan()
	{
		var gm = Jugar(false);
		Motor.Cuadro();
		Assert.Equal(Time.time * gm.speedPiso, Desplazamiento("Piso"));
		Assert.Equal(Time.time * gm.speedEdificio, Desplazamiento("Edificios"));
		Assert.Equal(Time.time * gm.speedLuna, Desplazamiento("Luna"));
	}

	[Fact]
	public void ProyectilQueLlegaQuitaUnaVida()
	{
		var gm = Jugar(false);
		Esperar(Clon);
		Esperar(() => gm.perro.vida < 5);
		// Normal mode starts with 5 lives, so one arrival leaves exactly 4.
		Assert.Equal(4, gm.perro.vida);
		Assert.False(Clon());
	}

	[Fact]
	public void ClicEnProyectilPuntua()
	{
		var gm = Jugar(false);
		Esperar(Clon);
		// Pixel (550, 700) becomes world (0, -6), where the dog stands, so no projectile is hit.
		Clic(550, 700);
		Assert.Equal(0, gm.puntos);
		var p = GameObject.Find("Proyectil4(Clone)").transform.position;
		// This inverts the Camera mapping; Raycast uses positions from the start of the frame,
		// which this read matches.
		Clic(550 + 50 * p.x, 400 - 50 * p.y);
		Assert.Equal(1, gm.puntos);
		Assert.False(Clon());
		// With several projectiles alive a click still scores once.
		gm = Jugar(true);
		Motor.Cuadro();
		Motor.Cuadro();
		p = GameObject.Find("Proyectil4(Clone)").transform.position;
		Clic(550 + 50 * p.x, 400 - 50 * p.y);
		Assert.Equal(1, gm.puntos);
	}

	[Fact]
	public void SinVidaVuelveAlMenu()
	{
		Jugar(false);
		// Between 1 and 1999 means the life ran out and the menu came back before the wait limit.
		Assert.InRange(Esperar(() => GameObject.Find("Fondo")), 1, 1999);
		Clic(600, 150);
		Clic(600, 200);
		// The game's manager is gone: the menu's own is the only one.
		Assert.Single(Motor.escena, g => g.name == "GameManager");
		Assert.Equal(GameManager.modoJuego.JuegoErika, Buscar<GameManager>("GameManager").mod);
	}
}
