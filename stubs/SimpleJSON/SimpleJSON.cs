// Stands in for SimpleJSON; hands the parsing to LitJson.
using System.Collections;
using LitJson;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string texto)
        {
            return new JSONNode(JsonMapper.ToObject(texto));
        }
    }

    public class JSONNode
    {
        private readonly JsonData datos;

        public JSONNode(JsonData datos) { this.datos = datos; }

        public JSONNode this[int i] { get { return new JSONNode(datos[i]); } }

        /// <summary>
        /// A missing key throws here; SimpleJSON instead returns a node equal to null.
        /// </summary>
        public JSONNode this[string clave] { get { return new JSONNode(datos[clave]); } }

        public int Count { get { return datos.Count; } }

        public void Remove(int i) { ((IList)datos).RemoveAt(i); }

        public override string ToString() { return datos.ToString(); }

        public static implicit operator string(JSONNode n) { return n == null ? null : n.ToString(); }
    }
}
