// Stand-in for Unity's engine: objects, components, messages and coroutines, as src/ uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool Destruido => false;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.Destruido, bn = b is null || b.Destruido;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && Destruido;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only GameObjects are queued here, so destroying a component does nothing in this stub,
        /// unlike Unity, which removes that component from its GameObject.
        /// </summary>
        public static void Destroy(Object o, float t = 0)
        {
            if (o is GameObject go) Motor.porDestruir.Add((go, Time.time + t));
        }
        /// <summary>
        /// A component passed here throws an invalid cast in this stub, unlike Unity, which then
        /// keeps the component's GameObject across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).conservar = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var mapa = new Dictionary<Object, Object>();
            GameObject copia = Clonar(go, null, mapa);
            foreach (var par in mapa)
                if (par.Value is Component c) Remapear(c, mapa);
            copia.name = go.name + "(Clone)";
            Motor.Despertar(copia);
            return (T)mapa[original];
        }
        public static T Instantiate<T>(T original, Vector3 posicion, Quaternion rotacion) where T : Object
        {
            T copia = Instantiate(original);
            Transform t = (copia as GameObject)?.transform ?? ((Component)(Object)copia).transform;
            t.position = posicion;
            t.rotation = rotacion;
            return copia;
        }

        static GameObject Clonar(GameObject go, Transform padre, Dictionary<Object, Object> mapa)
        {
            var copia = new GameObject(go.name, go.componentes.Skip(1).Select(c => c.GetType()).ToArray()) { layer = go.layer, tag = go.tag };
            copia.activo = go.activo;
            mapa[go] = copia;
            for (int i = 0; i < go.componentes.Count; i++)
            {
                Component nuevo = copia.componentes[i], viejo = go.componentes[i];
                foreach (var f in Campos(viejo.GetType())) f.SetValue(nuevo, f.GetValue(viejo));
                nuevo.gameObject = copia;
                nuevo.TrasClonar();
                mapa[viejo] = nuevo;
            }
            copia.transform.hijos = new List<Transform>();
            copia.transform.padre = null;
            if (padre != null) copia.transform.SetParent(padre, false);
            foreach (var h in go.transform.hijos) Clonar(h.gameObject, copia.transform, mapa);
            return copia;
        }

        static void Remapear(Component c, Dictionary<Object, Object> mapa)
        {
            foreach (var f in Campos(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && mapa.TryGetValue(o, out var nuevo)) f.SetValue(c, nuevo);
                else if (v is Object[] arr && arr.Any(x => x != null && mapa.ContainsKey(x)))
                {
                    var copia = (Object[])arr.Clone();
                    for (int i = 0; i < copia.Length; i++)
                        if (copia[i] is object x && mapa.ContainsKey((Object)x)) copia[i] = mapa[(Object)x];
                    f.SetValue(c, copia);
                }
            }
        }

        internal static IEnumerable<FieldInfo> Campos(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "<gameObject>k__BackingField") yield return f;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> componentes = new List<Component>();
        internal bool activo = true, destruido, conservar, prefab;
        public int layer;
        public string tag = "Untagged";
        public Transform transform => (Transform)componentes[0];
        internal override bool Destruido => destruido;

        public GameObject(string name = "GameObject", params Type[] tipos)
        {
            this.name = name;
            Agregar(typeof(Transform));
            foreach (var t in tipos) Agregar(t);
            Motor.objetos.Add(this);
        }

        Component Agregar(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            foreach (var f in Campos(t).Where(f => f.IsPublic && f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            componentes.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)Agregar(typeof(T));
        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.padre == null || transform.padre.gameObject.activeInHierarchy);
        internal GameObject raiz => transform.padre == null ? this : transform.padre.gameObject.raiz;
        internal bool EnEscena => !destruido && !raiz.prefab;

        public void SetActive(bool valor)
        {
            activo = valor;
            if (valor) Motor.Despertar(this);
        }

        public static GameObject Find(string nombre)
        {
            string[] ruta = nombre.Split('/');
            return Motor.objetos.FirstOrDefault(g => g.EnEscena && g.activeInHierarchy && Coincide(g.transform, ruta, ruta.Length - 1));
        }
        static bool Coincide(Transform t, string[] ruta, int i) =>
            t != null && t.name == ruta[i] && (i == 0 || Coincide(t.padre, ruta, i - 1));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Destruido => gameObject.destruido;
        internal bool despierto, iniciado;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void TrasClonar() { despierto = iniciado = false; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object mensaje) => Debug.Log(mensaje);

        public Coroutine StartCoroutine(string metodo, object argumento = null)
        {
            var m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { argumento }));
        }
        public Coroutine StartCoroutine(IEnumerator rutina)
        {
            var c = new Coroutine { rutina = rutina, duenio = this, frame = Motor.frame };
            c.Avanzar();
            if (!c.terminada) Motor.rutinas.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator rutina;
        internal MonoBehaviour duenio;
        internal object espera;
        internal bool terminada;
        internal int frame;

        internal bool Esperando => espera is Coroutine c && !c.terminada || espera is AsyncOperation op && !op.isDone;

        internal void Avanzar()
        {
            try
            {
                if (rutina.MoveNext()) espera = rutina.Current;
                else terminada = true;
            }
            catch (Exception e)
            {
                terminada = true;
                Debug.Log(e);
            }
        }
    }

    public class Transform : Component
    {
        internal Transform padre;
        internal List<Transform> hijos = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Adds only the parent's position, ignoring its rotation and scale, unlike Unity,
            // whose world position goes through the parent's whole transform.
            get => padre == null ? localPosition : padre.position + localPosition;
            set => localPosition = padre == null ? value : value - padre.position;
        }
        /// <summary>
        /// Gives the local rotation even under a parent in this stub, unlike Unity, which combines
        /// it with the parents' rotations.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Transform parent { get => padre; set => SetParent(value, true); }

        public void SetParent(Transform nuevo, bool worldPositionStays)
        {
            Vector3 p = position;
            padre?.hijos.Remove(this);
            padre = nuevo;
            nuevo?.hijos.Add(this);
            if (worldPositionStays) position = p;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
