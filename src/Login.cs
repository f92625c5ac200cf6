/*
 * Posts the player's progress or exam result to urlServidor as a form, reading the player through
 * PersonaDB.getInstance, so a PersonaDB must have woken first. Enviar runs as a coroutine, prints
 * the answer or the error, and after a progress upload calls FinLoad on the IULevel of this
 * object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sube al servidor del juego el avance del jugador y el resultado del examen.
/// </summary>
public class Login : MonoBehaviour
{
    public string urlServidor;

    public void UploadSc(string nivel, string cajeros)
    {
        PersonaDB persona = PersonaDB.getInstance();
        WWWForm form = new WWWForm();
        form.AddField("id", persona.GetIdPersona());
        form.AddField("nivel", nivel);
        form.AddField("cajeros", cajeros);
        form.AddField("clientes", persona.GetClientes());
        form.AddField("riesgo", persona.GetPuntajeRiesgo());
        form.AddField("modulos", persona.GetCountModulos());
        StartCoroutine(Enviar(form, true));
    }

    public void UploadResultadoExamen(string resultado)
    {
        // Saved locally first, so it stays even when the request fails.
        PersonaDB.getInstance().SetPuntosExamen(resultado);
        WWWForm form = new WWWForm();
        form.AddField("id", PersonaDB.getInstance().GetIdPersona());
        form.AddField("resultado", resultado);
        StartCoroutine(Enviar(form, false));
    }

    IEnumerator Enviar(WWWForm form, bool finLoad)
    {
        UnityWebRequest www = UnityWebRequest.Post(urlServidor, form);
        yield return www.SendWebRequest();
        print(www.error != null ? "Error: " + www.error : "Servidor: " + www.downloadHandler.text);
        if (finLoad)
            GetComponent<IULevel>().FinLoad();
    }
}
