/*
 * Drives the level map through Juego: each test loads SeleccionNiveles with a saved record, reads
 * UIDataPlayer's lock images, name and messages, and presses its buttons through Program.Ejecutar.
 * With two levels won, images 0 and 1 stay enabled with win sprites, image 2, the next level, is
 * disabled, and image 3 shows the padlock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Juego;

public class MapaTests
{
    [Fact]
    public void ElMapaMuestraLosNivelesGanadosYAbreSoloElSiguiente()
    {
        Cargar("SeleccionNiveles", ("Nivel", "35,40"), ("Nombre", "Ana"));
        var ui = C<UIDataPlayer>();
        Assert.Equal("Ana", ui.Nombre.text);
        Assert.Equal(new[] { "SpriteGano0", "SpriteGano1" }, new[] { ui.BloqueoImagenes[0].sprite.name, ui.BloqueoImagenes[1].sprite.name });
        Assert.Equal(new[] { true, true, false, true, true, true, true }, System.Array.ConvertAll(ui.BloqueoImagenes, i => i.enabled));
        Assert.Equal("Candado", ui.BloqueoImagenes[3].sprite.name);

        ui.Nombre = null;
        // A third level is saved and Start is run again by hand, and image 2 then takes its win
        // sprite.
        PlayerPrefs.SetString("Nivel", "35,40,50");
        ui.Start();
        Assert.Equal("SpriteGano2", ui.BloqueoImagenes[2].sprite.name);
    }

    [Fact]
    public void UnNuevoJugadorSoloTieneAbiertoElPrimerNivel()
    {
        Cargar("SeleccionNiveles");
        Assert.Equal(new[] { false, true, true, true, true, true, true }, System.Array.ConvertAll(C<UIDataPlayer>().BloqueoImagenes, i => i.enabled));
    }

    [Fact]
    public void ElegirUnNivelAbiertoLoCargaYLosDemasDanSuMensaje()
    {
        Cargar("SeleccionNiveles", ("Nivel", "35,40"));
        var ui = C<UIDataPlayer>();
        // Index 0 is won and 4 lies past the next open level, so each only sets a message; a click
        // at 0 0 closes the alert.
        Program.Ejecutar("button UIDataPlayer.LoadNivel 0");
        Assert.Equal("Ya has superado este nivel. ¡Intenta superar uno nuevo!", ui.TituloMensaje.text);
        Program.Ejecutar("click 0 0");
        Assert.False(ui.PanelMensajesAlerta.activeSelf);
        Program.Ejecutar("button UIDataPlayer.LoadNivel 4");
        Assert.Equal("No has superado todavia el nivel anterior. ¡Superalo para desbloquear este!", ui.TituloMensaje.text);

        // Index 2 is open: it loads Nivel0 with ActualNivelCursando 2, shown as NIVEL 3, and drops
        // the map and the loading panel.
        Program.Ejecutar("button UIDataPlayer.LoadNivel 2");
        Frames(10);
        Assert.Equal("Nivel0", SceneManager.GetActiveScene().name);
        Assert.Equal(2, C<PersonaDB>().GetActualNivelCursando());
        Assert.Null(GameObject.Find("Mapa"));
        Assert.Equal("NIVEL 3", C<IULevel>().TextNivel.text);
        Assert.Null(GameObject.Find("PanelCarga"));
    }

    [Fact]
    public void ConTodoGanadoYElExamenHechoElMapaFelicita()
    {
        // With seven levels won and an exam score every image is enabled, and choosing index 3
        // gives the congratulation.
        Cargar("SeleccionNiveles", ("Nivel", "1,1,1,1,1,1,1"), ("PuntosExamen", "4/5"));
        Assert.All(C<UIDataPlayer>().BloqueoImagenes, i => Assert.True(i.enabled));
        Program.Ejecutar("button UIDataPlayer.LoadNivel 3");
        Assert.StartsWith("¡Felicitaciones!", C<UIDataPlayer>().TituloMensaje.text);
    }

    [Theory]
    [InlineData(100, "SeleccionNiveles")]
    [InlineData(101, "Login")]
    public void LosBotonesDeEscenaCarganSuEscena(int boton, string escena)
    {
        Cargar("SeleccionNiveles");
        Program.Ejecutar("button UIDataPlayer.LoadNivel " + boton);
        Frames(10);
        Assert.Equal(escena, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LaPreguntaDeSalirSeCancelaOTerminaElJuego()
    {
        Cargar("SeleccionNiveles");
        var ui = C<UIDataPlayer>();
        Program.Ejecutar("button UIDataPlayer.AparecePregunta");
        Assert.True(ui.PanelPregunta.activeSelf);
        // Cancelling hides the question without ending the game; SalirJuego then sets Motor.Salir.
        Program.Ejecutar("button UIDataPlayer.CancelarPregunta");
        Assert.False(ui.PanelPregunta.activeSelf || Motor.Salir);
        Program.Ejecutar("button UIDataPlayer.SalirJuego");
        Assert.True(Motor.Salir);
    }
}
