using UnityEngine;

/// <summary>
/// Lee los datos del juego de Resources: los niveles, los clientes y el examen.
/// </summary>
public class PreguntasJson : MonoBehaviour
{
    public SimpleJSON.JSONNode GetJsonPreguntas()
    {
        return Leer("Preguntas");
    }
    public SimpleJSON.JSONNode GetJsonPersonajes()
    {
        return Leer("Personajes");
    }
    public SimpleJSON.JSONNode GetJsonExamen()
    {
        return Leer("Examen");
    }
    private SimpleJSON.JSONNode Leer(string archivo)
    {
        return SimpleJSON.JSON.Parse(Resources.Load<TextAsset>(archivo).text);
    }
}
