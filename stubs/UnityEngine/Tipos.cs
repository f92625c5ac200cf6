// Stand-in for Unity's engine: values, time, input, camera, physics, storage, sound and rendering, as src/ uses them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    /// <summary>Keeps its Euler angles: nothing in the code composes rotations.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
        public static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string encabezado) { }
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Random
    {
        static System.Random azar = new System.Random();
        public static void InitState(int semilla) => azar = new System.Random(semilla);
        public static int Range(int min, int max) => max <= min ? min : azar.Next(min, max);
        public static float Range(float min, float max) => min + azar.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object mensaje) => Console.WriteLine(mensaje);
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static bool clickEsteFrame;
        public static Vector3 mousePosition;
        /// <summary>
        /// Always zero, and GetTouch gives an empty touch, unlike Unity on a touch screen.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int i) => new Touch();
        /// <summary>
        /// The button's name is ignored: every button and mouse button reports the same per-frame
        /// click flag, unlike Unity, which checks the one named.
        /// </summary>
        public static bool GetButtonDown(string boton) => clickEsteFrame;
        public static bool GetMouseButtonDown(int boton) => clickEsteFrame;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed in this stub, unlike Unity, which reports the platform the game is running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Motor.Salir = true;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Motor.Activos<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
        /// <summary>Looks straight down: the ray passes through world (x + p.x, z + p.y).</summary>
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position + new Vector3(p.x, 0, p.y), new Vector3(0, -1, 0));
    }

    /// <summary>A box of the given size around its transform.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        float Borde(int eje, int lado)
        {
            Vector3 p = transform.position;
            float c = eje == 0 ? p.x : eje == 1 ? p.y : p.z, s = eje == 0 ? size.x : eje == 1 ? size.y : size.z;
            return c + lado * s / 2;
        }
        internal bool Toca(Collider o) => Enumerable.Range(0, 3).All(e => Borde(e, -1) <= o.Borde(e, 1) && o.Borde(e, -1) <= Borde(e, 1));
        internal bool Cruza(Vector3 p) => Borde(0, -1) <= p.x && p.x <= Borde(0, 1) && Borde(2, -1) <= p.z && p.z <= Borde(2, 1);
        internal float Alto => Borde(1, 1);
    }

    public static class Physics
    {
        /// <summary>Rays look straight down; triggers are passed through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distancia)
        {
            Collider c = Motor.Activos<Collider>()
                .Where(c => !c.isTrigger && c.Cruza(ray.origin) && c.Alto <= ray.origin.y && ray.origin.y - c.Alto <= distancia)
                .OrderByDescending(c => c.Alto).FirstOrDefault();
            hit = new RaycastHit { collider = c };
            return c != null;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> datos;
        static string Ruta => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";

        static Dictionary<string, object> Datos()
        {
            if (datos == null)
            {
                datos = new Dictionary<string, object>();
                if (File.Exists(Ruta))
                    foreach (var p in JsonDocument.Parse(File.ReadAllText(Ruta)).RootElement.EnumerateObject())
                        datos[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
            }
            return datos;
        }
        static void Poner(string clave, object valor)
        {
            Datos()[clave] = valor;
            // Writes the whole store to its file on every set, whereas Unity's PlayerPrefs reaches
            // disk on Save or on quitting.
            File.WriteAllText(Ruta, JsonSerializer.Serialize(datos));
        }
        public static int GetInt(string clave, int porDefecto = 0) => Datos().TryGetValue(clave, out var v) && v is int i ? i : porDefecto;
        public static string GetString(string clave, string porDefecto = "") => Datos().TryGetValue(clave, out var v) && v is string s ? s : porDefecto;
        public static void SetInt(string clave, int valor) => Poner(clave, valor);
        public static void SetString(string clave, string valor) => Poner(clave, valor);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/name.json beside the program.</summary>
        public static T Load<T>(string nombre) where T : Object
        {
            string ruta = Path.Combine(AppContext.BaseDirectory, "Resources", nombre + ".json");
            // Any T other than TextAsset gives null here, unlike Unity, which loads assets of
            // every type.
            return File.Exists(ruta) ? new TextAsset { name = nombre, text = File.ReadAllText(ruta) } as T : null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        public AudioClip clip;
        public void Play()
        {
            // Prints the clip's name instead of playing sound as Unity does.
            if (!mute) Console.WriteLine("suena " + clip?.name + (volume < 1 ? " (volumen " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")" : ""));
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parametros = new Dictionary<string, object>();
        public void SetBool(string nombre, bool valor) => parametros[nombre] = valor;
        public bool GetBool(string nombre) => parametros.TryGetValue(nombre, out var v) && (bool)v;
        public void SetInteger(string nombre, int valor) => parametros[nombre] = valor;
        public int GetInteger(string nombre) => parametros.TryGetValue(nombre, out var v) ? (int)v : 0;
        internal override void TrasClonar()
        {
            base.TrasClonar();
            parametros = new Dictionary<string, object>(parametros);
        }
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Material() { }
        /// <summary>
        /// Copies only the name, unlike Unity, which copies the shader and properties too.
        /// </summary>
        public Material(Material original) { name = original.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }
}
