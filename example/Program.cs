// The start: registers the scenes, loads "SeleccionNiveles" and plays it from the commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main runs one frame after loading so that the first Start and Update calls have happened before
/// the first screen report; from then on, each input line goes through Ejecutar and is followed by
/// a report of what changed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Escenas.Registrar();
        Motor.CargarEscena("SeleccionNiveles");
        Motor.Frame();
        Mostrar();
        string linea;
        // Motor.Salir is checked before reading, so a command that sets it ends the loop at once.
        while (!Motor.Salir && (linea = Console.ReadLine()) != null && linea.Trim() != "quit")
        {
            Ejecutar(linea);
            Mostrar();
        }
    }

    static void Mostrar()
    {
        foreach (var l in Motor.Pantalla()) Console.WriteLine("  " + l);
    }

    /// <summary>One command: frames N, click X Y, button Clase.Metodo [argumento], slider Clase.campo valor.</summary>
    public static void Ejecutar(string linea)
    {
        string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return;
        switch (p[0])
        {
            case "frames":
                Motor.Frames(int.Parse(p[1]));
                break;
            case "click":
                Motor.Click(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
                // A frame is run right away because Input reads the click only at the start of a
                // frame.
                Motor.Frame();
                break;
            case "button":
                string[] cm = p[1].Split('.');
                Component c = Motor.Componente(cm[0]);
                // Matched by name and by the number of words after it. For example, button
                // TiendaControles.CargarPanelCompra 2 finds the one-parameter method and converts
                // 2 to its int parameter with invariant culture.
                MethodInfo m = c?.GetType().GetMethods().FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == p.Length - 2);
                if (m == null) { Console.WriteLine("no hay " + p[1]); break; }
                object[] args = m.GetParameters().Select(a => Convert.ChangeType(p[2], a.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
                break;
            case "slider":
                string[] cf = p[1].Split('.');
                Component o = Motor.Componente(cf[0]);
                // Only a public field holding a Slider is accepted; the value goes through its
                // setter, which clamps it to the slider's range.
                if (o?.GetType().GetField(cf[1])?.GetValue(o) is UnityEngine.UI.Slider s) s.value = float.Parse(p[2], CultureInfo.InvariantCulture);
                else Console.WriteLine("no hay " + p[1]);
                break;
            default:
                Console.WriteLine("comandos: frames N, click X Y, button Clase.Metodo [argumento], slider Clase.campo valor, quit");
                break;
        }
    }
}
