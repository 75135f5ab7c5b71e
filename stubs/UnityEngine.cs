// A plain stand-in for the Unity engine, not Unity: only the members the scripts call (and the
// few the start needs), plus the engine's frame loop in Motor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destruido, conservar;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = (GameObject)original;
			var g = new GameObject(o.name + "(Clone)") { tag = o.tag };
			g.transform.position = position;
			g.renderer.material.mainTexture = o.renderer.material.mainTexture;
			foreach(var c in o.componentes.OfType<MonoBehaviour>())
			{
				var copia = (Component)c.MemberwiseClone();
				copia.gameObject = g;
				g.componentes.Add(copia);
			}
			return g;
		}

		// Unity defers it to the frame's end.
		public static void Destroy(Object obj) => Motor.porDestruir.Add((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => target.conservar = true;

		// Unity's null rule: a destroyed object, or a component of one, equals null.
		static bool Vivo(Object o) => o is Component c ? Vivo(c.gameObject) : (object)o != null && !o.destruido;
		public static implicit operator bool(Object o) => Vivo(o);
		public static bool operator ==(Object a, Object b) => (object)a == b || !Vivo(a) && !Vivo(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
	}

	public class GameObject : Object
	{
		internal List<Component> componentes = new List<Component>();
		public Transform transform;
		public Renderer renderer = new Renderer();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Motor.escena.Add(this);
		}

		// The oldest live object of that name.
		public static GameObject Find(string name) => Motor.escena.Find(g => g.name == name);

		public T GetComponent<T>() where T : Component => componentes.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			componentes.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;
		public string tag => gameObject.tag;
	}

	public class MonoBehaviour : Component
	{
		internal bool iniciado;
	}

	public class Transform : Component
	{
		public Vector3 position;

		public void Translate(Vector3 translation) => position = position + translation;
	}

	public class Renderer
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string name, Vector2 offset) => mainTextureOffset = offset;
	}

	// A blank placeholder: only its name.
	public class Texture : Object
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static float Distance(Vector3 a, Vector3 b) => (a + b * -1).magnitude;
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x},{y} {width}x{height})";
	}

	public static class Time
	{
		public const float deltaTime = 1 / 60f;
		public static float time;
	}

	public static class Random
	{
		static System.Random azar = new System.Random();

		public static int Range(int min, int max) => azar.Next(min, max);
		public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle();
	}

	// Each call is noted for the start's text screen; GUI pixels have a top-left origin.
	public static class GUI
	{
		public static List<string> notas = new List<string>();

		public static void Label(Rect position, string text) => notas.Add("Label " + text);
		public static bool Button(Rect position, string text, GUIStyle style) => Pulsado(position, text);
		public static bool Button(Rect position, Texture image) => Pulsado(position, image.name);

		static bool Pulsado(Rect position, string contenido)
		{
			notas.Add("Button " + position + " " + contenido);
			return Input.GetMouseButton(0) && position.Contains(new Vector2(Input.mousePosition.x, 800 - Input.mousePosition.y));
		}
	}

	// A click lasts one frame; mousePosition has Unity's bottom-left origin.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool clic;

		public static bool GetMouseButton(int button) => clic && button == 0;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	// The screen is 1100 x 800 pixels, 50 a world unit, world (0,0) at its centre.
	public class Camera
	{
		public static Camera main = new Camera();

		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3((position.x - 550) / 50, (position.y - 400) / 50) };
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// Hits the object nearest the ray's point, within 1 unit, where it stood when the frame
		// began: physics sees moves at its next step.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			Func<GameObject, float> distancia = g => Vector3.Distance(Motor.fisica[g], ray.origin);
			hitInfo = new RaycastHit { transform = Motor.fisica.Keys.Where(g => distancia(g) <= 1).MinBy(distancia)?.transform };
			return hitInfo.transform != null;
		}
	}

	public class Collision
	{
		public Transform transform;
	}

	public static class Application
	{
		public static bool isPlaying = true;

		public static void LoadLevel(int index) => Motor.nivel = index;
		public static void Quit() => isPlaying = false;
	}

	// The engine's frame loop and scene list; the start hands it the scene builder.
	public static class Motor
	{
		public static List<GameObject> escena = new List<GameObject>();
		internal static List<GameObject> porDestruir = new List<GameObject>();
		internal static int nivel = -1;
		internal static Dictionary<GameObject, Vector3> fisica;
		static Action<int> construir;

		// Clears the lists and time, then builds scene 0.
		public static void Reiniciar(Action<int> constructor)
		{
			escena.Clear();
			porDestruir.Clear();
			Time.time = 0;
			Application.isPlaying = true;
			construir = constructor;
			construir(0);
		}

		// Objects made during a frame start on the next.
		public static void Cuadro(Vector2? clic = null)
		{
			Time.time += Time.deltaTime;
			Input.clic = clic != null;
			if(clic != null)
			{
				Input.mousePosition = new Vector3(clic.Value.x, 800 - clic.Value.y);
			}
			GUI.notas.Clear();
			var objetos = escena.ToArray();
			fisica = objetos.ToDictionary(g => g, g => g.transform.position);
			var scripts = objetos.SelectMany(g => g.componentes.OfType<MonoBehaviour>()).ToArray();
			foreach(var s in scripts.Where(s => !s.iniciado))
			{
				s.iniciado = true;
				Llamar(s, "Start");
			}
			Array.ForEach(scripts, s => Llamar(s, "Update"));
			// Not for objects being destroyed.
			var vivos = objetos.Except(porDestruir).ToArray();
			foreach(var s in scripts.Where(s => vivos.Contains(s.gameObject)))
			{
				foreach(var o in vivos.Where(o => o != s.gameObject && Vector3.Distance(o.transform.position, s.transform.position) <= 0.5f))
				{
					Llamar(s, "OnCollisionEnter", new Collision { transform = o.transform });
				}
			}
			Array.ForEach(scripts, s => Llamar(s, "OnGUI"));
			var muertos = nivel < 0 ? porDestruir : porDestruir.Concat(escena.Where(g => !g.conservar));
			foreach(var g in muertos.ToArray())
			{
				g.destruido = true;
				escena.Remove(g);
			}
			porDestruir.Clear();
			if(nivel >= 0)
			{
				int n = nivel;
				nivel = -1;
				construir(n);
			}
		}

		// The scripts' methods are private, so they are called by name.
		static void Llamar(MonoBehaviour s, string metodo, params object[] argumentos)
		{
			s.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, argumentos);
		}
	}
}
