/*
 * Checks how the player's record is saved when a level or the final exam ends. Each test starts a
 * level through Juego with the record given as PlayerPrefs keys and sets the risk and customer
 * totals through IULevel. It then reads the record back through PersonaDB and the lines the local
 * server wrote to the Envios file. AlExamen brings a player with six levels won to the exam, and
 * Responder answers all five questions with a chosen number right.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Juego;

public class GuardarTests
{
    [Fact]
    public void UnNivelGanadoSeGuardaAunTrasUnaAlertaYSeSubeAlServidor()
    {
        ConServidor();
        // Level index 1 with "35" already saved; the win below adds to it, so the record reads
        // "35,5".
        Nivel(1, ("Nivel", "35"), ("CountCajeros", "0"), ("CountModulos", "2"));
        var iu = C<IULevel>();
        var persona = C<PersonaDB>();
        Frames(50);
        iu.SetPuntos(30);
        iu.SetClientes(4000);
        Assert.Equal("35,5", persona.GetNivel());
        Assert.Equal(new object[] { "0", 4000, 30, "2" }, new object[] { persona.GetCountCajeros(), persona.GetClientes(), persona.GetPuntajeRiesgo(), persona.GetCountModulos() });
        // The saving panel shows right after the win and is gone one frame later, when the
        // server's log already holds the upload.
        Assert.True(iu.PanelGuardando.activeSelf);
        Frames(1);
        Assert.False(iu.PanelGuardando.activeSelf);
        Assert.Contains("POST / id=0 nivel=35,5 cajeros=0 clientes=4000 riesgo=30 modulos=2", File.ReadAllText(Envios));

        // After the end button the map loads; with two levels saved its third lock image is
        // disabled, as for the next open level in MapaTests.
        Program.Ejecutar("button IULevel.ButtonTerminatNivel");
        Frames(10);
        Assert.Equal("SeleccionNiveles", SceneManager.GetActiveScene().name);
        Assert.False(C<UIDataPlayer>().BloqueoImagenes[2].enabled);
    }

    [Fact]
    public void UnTiempoPeorNoReemplazaAlMejorYUnNivelPerdidoSeRecarga()
    {
        Nivel(0, ("Nivel", "3"));
        var iu = C<IULevel>();
        Frames(50);
        iu.SetClientes(3000);
        Assert.Equal("3", C<PersonaDB>().GetNivel());
        Assert.False(iu.PanelGuardando.activeSelf);

        // A fresh level 0 with no record: risk 100 loses it, and the end button reloads the same
        // scene, so a new IULevel replaces the old one.
        Nivel(0);
        C<IULevel>().SetPuntos(100);
        Program.Ejecutar("button IULevel.ButtonTerminatNivel");
        Frames(10);
        Assert.NotEqual(iu, C<IULevel>());
        Assert.Equal("Nivel0", SceneManager.GetActiveScene().name);
    }

    static IULevel AlExamen()
    {
        ConServidor();
        // Six levels won, counters "0;0" and 500 customers; a failed exam must bring the record
        // back to these values.
        Nivel(6, ("Nivel", "1,1,1,1,1,1"), ("CountCajeros", "0;0"), ("Clientes", 500));
        var iu = C<IULevel>();
        iu.SetClientes(9000);
        Assert.Equal("IR A EXAMEN", iu.textoBotonExamenLevel7.text);
        Assert.Equal("1,1,1,1,1,1", C<PersonaDB>().GetNivel());
        Program.Ejecutar("button IULevel.ButtonTerminatNivel");
        Assert.True(iu.PanelInicioExamen.activeSelf && !iu.Noticias.activeSelf);
        Program.Ejecutar("button IULevel.FinLoadExamen");
        Program.Ejecutar("button CoreLevel.LoadPreguntasExamen");
        return iu;
    }

    static void Responder(int aciertos)
    {
        var core = C<CoreLevel>();
        var examen = C<PreguntasJson>().GetJsonExamen();
        for (int p = 0; p < 5; p++)
        {
            // Questions are found by their text, so their order doesn't matter: answers 1 to 4
            // appear in some order, and answer 1 is the right one, shown at
            // ExamenText[NumCorrecta].
            var pregunta = Enumerable.Range(0, examen.Count).Select(i => examen[i]).First(q => q["Pregunta"] + "" == core.ExamenText[0].text);
            Assert.Equal(Enumerable.Range(1, 4).Select(i => pregunta[i] + "").OrderBy(r => r), core.ExamenText.Skip(1).Select(t => t.text).OrderBy(r => r));
            Assert.Equal(pregunta[1] + "", core.ExamenText[core.NumCorrecta].text);
            // A wrong answer takes the next slot round, which is never the right one: NumCorrecta
            // 4 gives 4 % 4 + 1 = 1, and 2 gives 3.
            Program.Ejecutar("button CoreLevel.RespuestaExamen " + (p < aciertos ? core.NumCorrecta : core.NumCorrecta % 4 + 1));
        }
        Frames(1);
    }

    [Fact]
    public void AprobarElExamenGuardaElUltimoNivel()
    {
        var iu = AlExamen();
        var core = C<CoreLevel>();
        Responder(4);
        Assert.True(core.PanelResultado.activeSelf && !core.PanelExamen.activeSelf);
        Assert.Equal("4 de 5", core.TextResultado.text);
        Assert.Equal("4/5", C<PersonaDB>().GetPuntosExamen());
        Assert.Equal(7, C<PersonaDB>().GetNivel().Split(',').Length);
        Assert.Contains("id=0 resultado=4/5", File.ReadAllText(Envios));
        Program.Ejecutar("button CoreLevel.IrGracias");
        Assert.True(core.PanelGracias.activeSelf && !core.ButtonCambiarNivel.activeSelf && core.ImageWin.activeSelf);
    }

    [Fact]
    public void ReprobarElExamenDevuelveElEstadoDeAntesDelNivel()
    {
        AlExamen();
        var core = C<CoreLevel>();
        Responder(2);
        Assert.Equal("2/5", C<PersonaDB>().GetPuntosExamen());
        Assert.Equal("1,1,1,1,1,1", C<PersonaDB>().GetNivel());
        Assert.Equal(500, C<PersonaDB>().GetClientes());
        Assert.Contains("nivel=1,1,1,1,1,1 cajeros=0;0 clientes=500", File.ReadAllText(Envios));
        Program.Ejecutar("button CoreLevel.IrGracias");
        Assert.Equal("¡Fallaste!", core.TituloFinal.text);
        Assert.True(core.ButtonCambiarNivel.activeSelf && !core.ImageWin.activeSelf);
    }
}
