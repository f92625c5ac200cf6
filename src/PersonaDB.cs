/*
 * Keeps the player's record: getters and setters read and write PlayerPrefs keys, each getter with
 * its own default for an unset key (0, an empty name, "0" or "0/0"), while NumQuestions and
 * NumAnswers are plain fields set on the component. getInstance returns the PersonaDB whose Awake
 * ran last, or null before any has, so a new scene's PersonaDB replaces the previous one. Cajeros
 * and modulos counts are stored as strings, clientes and riesgo as ints.
 */
using UnityEngine;

/// <summary>
/// El registro del jugador, guardado en PlayerPrefs para que dure entre escenas y partidas.
/// </summary>
public class PersonaDB : MonoBehaviour
{
    private static PersonaDB instancia;
    public int NumQuestions;
    public int NumAnswers;

    void Awake()
    {
        instancia = this;
    }

    public static PersonaDB getInstance()
    {
        return instancia;
    }

    public int GetIdPersona()
    {
        return PlayerPrefs.GetInt("IdPersona", 0);
    }
    public string GetNombre()
    {
        return PlayerPrefs.GetString("Nombre", "");
    }
    public string GetNivel()
    {
        return PlayerPrefs.GetString("Nivel", "0");
    }
    public void SetNivel(string a)
    {
        PlayerPrefs.SetString("Nivel", a);
    }
    public string GetCountCajeros()
    {
        return PlayerPrefs.GetString("CountCajeros", "0");
    }
    public void SetCountCajeros(string a)
    {
        PlayerPrefs.SetString("CountCajeros", a);
    }
    public int GetClientes()
    {
        return PlayerPrefs.GetInt("Clientes", 0);
    }
    public void SetClientes(int a)
    {
        PlayerPrefs.SetInt("Clientes", a);
    }
    public int GetPuntajeRiesgo()
    {
        return PlayerPrefs.GetInt("PuntajeRiesgo", 0);
    }
    public void SetPuntajeRiesgo(int a)
    {
        PlayerPrefs.SetInt("PuntajeRiesgo", a);
    }
    public string GetCountModulos()
    {
        return PlayerPrefs.GetString("CountModulos", "0");
    }
    public void SetCountModulos(string a)
    {
        PlayerPrefs.SetString("CountModulos", a);
    }
    public int GetActualNivelCursando()
    {
        return PlayerPrefs.GetInt("ActualNivelCursando", 0);
    }
    public void SetActualNivelCursando(int a)
    {
        PlayerPrefs.SetInt("ActualNivelCursando", a);
    }
    public string GetPuntosExamen()
    {
        // Stays "0/0" until Login stores an exam result, in whatever form it was given.
        return PlayerPrefs.GetString("PuntosExamen", "0/0");
    }
    public void SetPuntosExamen(string a)
    {
        PlayerPrefs.SetString("PuntosExamen", a);
    }
    public int GetNumQuestions()
    {
        return NumQuestions;
    }
    public int GetNumAnswers()
    {
        return NumAnswers;
    }
}
