// Stand-in for Unity's engine: the player loop, the scenes and the record of what changed on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Motor
    {
        public static Dictionary<string, Action> Escenas = new Dictionary<string, Action>();
        public static bool Salir;
        internal static List<GameObject> objetos = new List<GameObject>();
        internal static List<Coroutine> rutinas = new List<Coroutine>();
        internal static List<(GameObject, float)> porDestruir = new List<(GameObject, float)>();
        internal static List<AsyncOperation> cargas = new List<AsyncOperation>();
        internal static string escena = "";
        internal static int frame;
        internal static Vector3? click;
        static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();
        static Dictionary<object, string> antes = new Dictionary<object, string>();
        static string escenaMostrada;
        static Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        public static void Reiniciar()
        {
            objetos.Clear(); rutinas.Clear(); porDestruir.Clear(); cargas.Clear(); contactos.Clear(); antes.Clear();
            escena = ""; escenaMostrada = null; frame = 0; click = null; Salir = false;
            Time.time = 0; Time.timeScale = 1;
            PlayerPrefs.datos = null;
        }

        public static void Prefab(GameObject go) => go.prefab = true;

        /// <summary>The first component of that class in the running scene, as a UI button names it.</summary>
        public static Component Componente(string clase) =>
            objetos.Where(g => g.EnEscena).SelectMany(g => g.componentes).FirstOrDefault(c => c.GetType().Name == clase);

        public static void CargarEscena(string nombre)
        {
            foreach (var g in objetos.Where(g => !g.raiz.conservar)) g.destruido = true;
            objetos.RemoveAll(g => g.destruido);
            escena = nombre;
            Escenas[nombre]();
            foreach (var g in objetos.ToList()) Despertar(g);
        }

        internal static IEnumerable<T> Activos<T>() =>
            objetos.Where(g => g.EnEscena && g.activeInHierarchy).SelectMany(g => g.componentes).OfType<T>().ToList();

        internal static void Despertar(GameObject go)
        {
            if (!go.EnEscena || !go.activeInHierarchy) return;
            foreach (var c in go.componentes.ToList().Where(c => !c.despierto))
            {
                c.despierto = true;
                Mensaje(c, "Awake");
            }
            foreach (var h in go.transform.hijos.ToList()) Despertar(h.gameObject);
        }

        internal static void Mensaje(object c, string nombre, params object[] args)
        {
            var clave = (c.GetType(), nombre);
            if (!metodos.TryGetValue(clave, out var m))
                metodos[clave] = m = c.GetType().GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a message is logged as its first two lines through Debug.Log,
            // unlike Unity, which logs the whole exception as an error.
            try { m?.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(string.Join("\n", e.InnerException.ToString().Split('\n').Take(2))); }
        }

        public static void Click(float x, float y) => click = new Vector3(x, y);

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !Salir; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Frames are a fixed 0.1 seconds times timeScale, unlike Unity, where deltaTime is the
            // measured length of the last frame.
            Time.deltaTime = 0.1f * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.clickEsteFrame = click.HasValue;
            if (click.HasValue) Input.mousePosition = click.Value;
            click = null;

            var mono = Activos<MonoBehaviour>();
            foreach (var c in mono.Where(c => c.isActiveAndEnabled && !c.iniciado))
            {
                c.iniciado = true;
                Mensaje(c, "Start");
            }
            foreach (var c in mono.Where(c => c.iniciado)) if (c.isActiveAndEnabled && !c.Destruido) Mensaje(c, "Update");

            foreach (var r in rutinas.ToList())
            {
                if (r.duenio.Destruido) r.terminada = true;
                else if (r.frame < frame && !r.Esperando) r.Avanzar();
            }
            rutinas.RemoveAll(r => r.terminada);

            foreach (var a in Activos<NavMeshAgent>().Where(a => a.enabled)) a.Caminar();

            var colliders = Activos<Collider>();
            foreach (var t in colliders.Where(c => c.isTrigger))
                foreach (var o in colliders.Where(o => o != t))
                {
                    if (t.Destruido || o.Destruido) continue;
                    // Triggers here need no Rigidbody, are checked after Update and coroutines,
                    // and send no OnTriggerEnter, unlike Unity, which needs a Rigidbody on one
                    // side, checks them in the physics step before Update and sends OnTriggerEnter
                    // on first contact.
                    if (t.Toca(o))
                    {
                        contactos.Add((t, o));
                        foreach (var c in t.gameObject.componentes.OfType<MonoBehaviour>()) Mensaje(c, "OnTriggerStay", o);
                    }
                    else if (contactos.Remove((t, o)))
                        foreach (var c in t.gameObject.componentes.OfType<MonoBehaviour>()) Mensaje(c, "OnTriggerExit", o);
                }

            foreach (var c in Activos<MonoBehaviour>()) if (c.isActiveAndEnabled) Mensaje(c, "OnGUI");

            foreach (var (go, t) in porDestruir.Where(d => d.Item2 <= Time.time).ToList())
            {
                porDestruir.Remove((go, t));
                foreach (var g in objetos.Where(g => !g.destruido && EsDe(g.transform, go.transform))) g.destruido = true;
                go.transform.padre?.hijos.Remove(go.transform);
            }
            objetos.RemoveAll(g => g.destruido);

            foreach (var op in cargas.ToList()) op.Avanzar();
            cargas.RemoveAll(op => op.isDone);
        }

        static bool EsDe(Transform t, Transform ancestro) => !(t is null) && (ReferenceEquals(t, ancestro) || EsDe(t.padre, ancestro));

        /// <summary>What changed on screen since the last call: texts, images, objects shown, hidden, created or destroyed.</summary>
        public static List<string> Pantalla()
        {
            var lineas = new List<string>();
            bool nueva = escenaMostrada != escena;
            if (nueva) { lineas.Add("== escena " + escena + " =="); escenaMostrada = escena; antes.Clear(); }
            var ahora = new Dictionary<object, string>();
            foreach (var g in objetos.Where(g => g.EnEscena))
            {
                bool visible = g.activeInHierarchy;
                ahora[g] = g.activo ? "se muestra" : "se oculta";
                if (!antes.TryGetValue(g, out var previo))
                {
                    if (!nueva && visible && (g.transform.padre is null || antes.ContainsKey(g.transform.padre.gameObject))) lineas.Add(g.name + ": aparece");
                }
                else if (previo != ahora[g]) lineas.Add(g.name + ": " + ahora[g]);
                foreach (var c in g.componentes.Where(c => c is UI.Text || c is UI.Image))
                {
                    string estado = !visible ? null : c is UI.Text t ? (t.enabled ? t.text : null)
                        : "imagen " + (((UI.Image)c).enabled ? ((UI.Image)c).sprite?.name ?? "vacia" : "oculta");
                    antes.TryGetValue(c, out var anterior);
                    if (estado != anterior && !string.IsNullOrEmpty(estado) && !(nueva && estado == "imagen vacia")) lineas.Add(g.name + ": " + estado);
                    ahora[c] = estado;
                }
            }
            foreach (var g in antes.Keys.OfType<GameObject>().Where(g => !ahora.ContainsKey(g) && (g.transform.padre is null || ahora.ContainsKey(g.transform.padre.gameObject))))
                lineas.Add(g.name + ": desaparece");
            antes = ahora;
            return lineas;
        }
    }
}
