// Stand-in for Unity's engine: the UI, scene loading, navigation and web requests, as src/ uses them.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress;
        internal string escena;
        public virtual bool isDone => progress >= 1;

        /// <summary>Each frame the load advances; at 0.9 the scene changes.</summary>
        internal void Avanzar()
        {
            progress += 0.3f;
            if (progress < 0.9f) return;
            Motor.CargarEscena(escena);
            progress = 1;
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();
        public void AddField(string campo, string valor) => campos.Add(new KeyValuePair<string, string>(campo, valor));
        public void AddField(string campo, int valor) => AddField(campo, valor.ToString());
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Motor.escena };
        public static AsyncOperation LoadSceneAsync(string nombre)
        {
            var op = new AsyncOperation { escena = nombre };
            Motor.cargas.Add(op);
            return op;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? destino;
        public Vector3 destination { get => destino ?? transform.position; set => destino = value; }

        /// <summary>Walks in a straight line to the destination, facing its way.</summary>
        internal void Caminar()
        {
            if (destino == null) return;
            Vector3 d = destino.Value - transform.position;
            // A fixed speed of 3.5 along a straight line, with no path over a navigation mesh and
            // no acceleration, unlike Unity's NavMeshAgent.
            float paso = 3.5f * Time.deltaTime;
            if (d.magnitude < 0.0001f || paso == 0) return;
            transform.eulerAngles = new Vector3(0, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
            transform.position = d.magnitude <= paso ? destino.Value : transform.position + d * (paso / d.magnitude);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        float valor, maximo = 1;
        public float minValue;
        public float maxValue { get => maximo; set { maximo = value; this.value = valor; } }
        public float value { get => valor; set => valor = Math.Clamp(value, minValue, maximo); }
    }

    public class Scrollbar : Behaviour
    {
        float valor;
        public float value { get => valor; set => valor = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest pedido;
        /// <summary>Waits for the answer the first time it is asked, so that a frame sees the request end.</summary>
        public override bool isDone => pedido.Terminar();
    }

    /// <summary>A real HTTP POST of the form's fields, url-encoded.</summary>
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        WWWForm form;
        Task<HttpResponseMessage> tarea;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();
        bool hecho;

        public static UnityWebRequest Post(string url, WWWForm form) => new UnityWebRequest { url = url, form = form };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            tarea = cliente.PostAsync(url, new FormUrlEncodedContent(form.campos));
            return new UnityWebRequestAsyncOperation { pedido = this };
        }

        internal bool Terminar()
        {
            if (hecho) return true;
            try
            {
                // Blocks until the answer arrives, unlike Unity, where isDone only reports the
                // state and never waits.
                var respuesta = tarea.GetAwaiter().GetResult();
                downloadHandler.text = respuesta.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!respuesta.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)respuesta.StatusCode;
            }
            catch (Exception e) { error = e.Message; }
            return hecho = true;
        }

        /// <summary>
        /// Empty here; Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
