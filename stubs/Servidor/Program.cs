// Stands in for the game's server: prints and records each form POST, answers "ok".
using System;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Serves requests one at a time, forever; without arguments, Main uses port 5080 and envios.txt.
/// </summary>
public static class Servidor
{
    public static void Main(string[] args)
    {
        Escuchar(args.Length > 0 ? int.Parse(args[0]) : 5080, args.Length > 1 ? args[1] : "envios.txt");
    }

    public static void Escuchar(int puerto, string archivo)
    {
        HttpListener oyente = new HttpListener();
        oyente.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
        oyente.Start();
        while (true)
        {
            HttpListenerContext c = oyente.GetContext();
            string linea = c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath;
            foreach (string campo in new StreamReader(c.Request.InputStream).ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries))
                linea += " " + WebUtility.UrlDecode(campo);
            Console.WriteLine(linea);
            File.AppendAllText(archivo, linea + "\n");
            byte[] ok = Encoding.UTF8.GetBytes("ok");
            c.Response.OutputStream.Write(ok, 0, ok.Length);
            c.Response.Close();
        }
    }
}
