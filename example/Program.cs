// The start: it does the engine's host part, building what the two scenes hold and running
// frames from typed clicks, and prints the screen as text.
using System;
using System.Linq;
using UnityEngine;

public static class Programa
{
	static Texture[] imagenes = Enumerable.Range(0, 6).Select(i => new Texture { name = "ImagenProyectil" + i }).ToArray();
	static Texture[] fondos = Enumerable.Range(1, 3).Select(i => new Texture { name = "Fondo" + i }).ToArray();
	static GameObject[] proyectiles;

	// Loads scene 0 afresh; the prefabs are made once, and Reiniciar clears them out of the scene.
	public static void Iniciar()
	{
		proyectiles ??= Enumerable.Range(0, 6).Select(Prefab).ToArray();
		Motor.Reiniciar(Construir);
	}

	static GameObject Prefab(int i)
	{
		var prefab = new GameObject("Proyectil" + i);
		prefab.AddComponent<Proyectil>();
		prefab.renderer.material.mainTexture = imagenes[i];
		return prefab;
	}

	static void Construir(int escena)
	{
		if(escena == 0)
		{
			new GameObject("Fondo");
			var gm = new GameObject("GameManager").AddComponent<GameManager>();
			gm.prefabProyectil = proyectiles;
			gm.imagenesProyectiles = imagenes;
			var menu = new GameObject("MenuManager").AddComponent<MenuManager>();
			menu.sceneName = "MenuInicial";
			menu.fondo1 = fondos[0];
			menu.fondo2 = fondos[1];
			menu.fondo3 = fondos[2];
		}
		else
		{
			new GameObject("Piso");
			new GameObject("Edificios");
			new GameObject("Luna");
			new GameObject("Perro").AddComponent<Perro>().transform.position = new Vector3(0, -6);
		}
	}

	// "x y" clicks that point for one frame, "N" runs N frames, an empty line one.
	static void Main()
	{
		Iniciar();
		Mostrar();
		string linea;
		while(Application.isPlaying && (linea = Console.ReadLine()) != null)
		{
			var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(partes.Length == 2)
			{
				Motor.Cuadro(new Vector2(float.Parse(partes[0]), float.Parse(partes[1])));
			}
			else
			{
				for(int n = partes.Length == 1 ? int.Parse(partes[0]) : 1; n > 0; n--)
				{
					Motor.Cuadro();
				}
			}
			Mostrar();
		}
	}

	static void Mostrar()
	{
		Console.WriteLine("Tiempo " + Time.time.ToString("0.00"));
		foreach(var nota in GUI.notas)
		{
			Console.WriteLine(nota);
		}
		foreach(var g in Motor.escena)
		{
			var p = g.transform.position;
			var m = g.renderer.material;
			Console.WriteLine($"{g.name} ({550 + 50 * p.x:0}, {400 - 50 * p.y:0}) {m.mainTexture?.name} {m.mainTextureOffset.x:0.00}");
		}
		Console.WriteLine();
	}
}
