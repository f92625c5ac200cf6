using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as example/ joins it: its scene builders, frames, clicks and buttons, with a PlayerPrefs file of the test's own.</summary>
public static class Juego
{
    public static string Servidor, Envios;

    /// <summary>Loads a scene with the player's record given as PlayerPrefs keys and values, and runs its first frame.</summary>
    public static void Cargar(string escena, params (string, object)[] prefs)
    {
        string ruta = Path.GetTempFileName();
        File.WriteAllText(ruta, System.Text.Json.JsonSerializer.Serialize(prefs.ToDictionary(p => p.Item1, p => p.Item2)));
        Environment.SetEnvironmentVariable("PLAYERPREFS", ruta);
        Motor.Reiniciar();
        UnityEngine.Random.InitState(7);
        Escenas.Registrar();
        Motor.CargarEscena(escena);
        Motor.Frame();
    }

    /// <summary>Starts a level: the instruction pages, then CoreLevel's first frame.</summary>
    public static void Nivel(int nivel, params (string, object)[] prefs)
    {
        Cargar("Nivel0", prefs.Append(("ActualNivelCursando", nivel)).ToArray());
        for (int i = 0; i < 3; i++) Program.Ejecutar("button UIDataPlayer.PanelInstruciones");
        Motor.Frame();
    }

    public static T C<T>() where T : Component => (T)Motor.Componente(typeof(T).Name);

    public static void Frames(int n, Func<bool> hasta = null)
    {
        for (int i = 0; i < n && !(hasta?.Invoke() ?? false); i++) Motor.Frame();
    }

    /// <summary>Runs a command and gives what it printed.</summary>
    public static string Salida(string comando)
    {
        var salida = new StringWriter();
        var antes = Console.Out;
        Console.SetOut(salida);
        Program.Ejecutar(comando);
        Console.SetOut(antes);
        return salida.ToString();
    }

    /// <summary>The server stand-in, on a free port of this machine, once for all tests.</summary>
    public static void ConServidor()
    {
        if (Servidor == null)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Envios = Path.GetTempFileName();
            new Thread(() => global::Servidor.Escuchar(puerto, Envios)) { IsBackground = true }.Start();
            Servidor = "http://127.0.0.1:" + puerto + "/";
            Thread.Sleep(200);
        }
        Environment.SetEnvironmentVariable("SERVIDOR", Servidor);
    }
}
