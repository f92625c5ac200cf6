/*
 * Plays levels frame by frame and checks what the player sees and how customers behave: the start
 * from a saved record, customers walking to a counter, tiring and paying, clicks, answers, risk
 * alerts, the level's end, the news ticker, sound and the counter's stamp. Bot and PrimeroEnFila
 * read the first counter's customers through TiendaModulos, and PrimeroEnFila sets
 * CoreLevel.maxBots before any frame runs, so it limits how many more customers come. Frames given
 * a condition stop on the first frame where it holds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Juego;

public class NivelTests
{
    /// <summary>
    /// The i-th customer present at the first counter, which is also its place in the queue, as
    /// GetIdEnArreglo shows below.
    /// </summary>
    static BotIA Bot(int i) => C<TiendaModulos>().GetCajeros()[0].GetBotEnEcena()[i].GetComponent<BotIA>();

    /// <summary>Level 0 started; the first customer has reached the first place of the first counter.</summary>
    static BotIA PrimeroEnFila(int maxBots = 5)
    {
        Nivel(0);
        C<CoreLevel>().maxBots = maxBots;
        // Waits at most 100 frames for the first customer's alert sprite, which comes on once it
        // stands at its place.
        Frames(100, () => Bot(0).GetComponent<BotIA>().SpriteAlert.enabled);
        return Bot(0);
    }

    [Fact]
    public void AlEmpezarUnNivelSeVenLasCajasYLosTextosGuardados()
    {
        Cargar("Nivel0", ("ActualNivelCursando", 3), ("CountCajeros", "0,1;0"), ("Clientes", 1200), ("PuntajeRiesgo", 30));
        var core = C<CoreLevel>();
        var iu = C<IULevel>();
        // Until the three instruction pages are passed, CoreLevel stays disabled and the first
        // instruction text is in the scene; level index 3 shows as NIVEL 4.
        Assert.True(iu.PanelPrecarga != null && !core.enabled && GameObject.Find("IntrucionesTexto0") != null);
        Assert.Equal("NIVEL 4", iu.TextNivel.text);
        for (int i = 0; i < 3; i++) Program.Ejecutar("button UIDataPlayer.PanelInstruciones");
        Frames(1);
        Assert.True(core.enabled);
        Assert.Equal(new[] { true, true, false, true, false, false }, C<TiendaModulos>().GameObjectCajeros.Select(c => c.activeSelf));
        Assert.Null(GameObject.Find("Caja01/saludando sentado"));
        Assert.Equal("SpriteCajeros1", GameObject.Find("Caja01/CajaTexture").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, iu.EcenasMapas.Count);
        Assert.True(iu.FlechasCuerpo[1].activeSelf && !iu.FlechasCuerpo[0].activeSelf);
        Assert.Equal("ArrayLevelTitle3", core.LevelTitle.sprite.name);
        Assert.Equal("ArrayOfc13", core.Ofc1.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(C<TiendaControles>().PanelesCompra[3].activeSelf && !C<TiendaControles>().PanelesCompra[0].activeSelf);
        // Saved risk 30 shows on the slider and as "30%", and the 1200 saved customers come back
        // through GetClientes.
        Assert.Equal(30, iu.SliderPuntos.value);
        Assert.Equal("30%", iu.TextPuntos.text);
        Assert.Equal(1200, iu.GetClientes());
        Assert.Equal(6000, iu.SliderClientes.maxValue);
    }

    [Fact]
    public void LosClientesLleganConTipoPerfilYRopaYCaminanASuPuesto()
    {
        Nivel(0);
        var caja = C<TiendaModulos>().GetCajeros()[0];
        Assert.Single(caja.GetBotEnEcena());
        Frames(200, () => caja.GetBotEnEcena().Count == 3);
        Assert.Equal(3, caja.GetBotEnEcena().Count);
        var datos = C<PreguntasJson>().GetJsonPreguntas()[0][0];
        for (int i = 0; i < 3; i++)
        {
            var bot = Bot(i);
            Assert.Equal(i, bot.GetIdEnArreglo());
            Assert.Equal(i == 0, bot.GetTurno());
            // Each customer's type indexes the level's data: it lies within the trafico list, and
            // its name, résumé role and head material follow from it, so type 2 wears
            // CabezaTipo20.
            Assert.InRange(bot.GetIdCharacter(), 0, datos["trafico"].Count - 1);
            Assert.Equal(datos["NombreTipos"][bot.GetIdCharacter()] + "", bot.Getnombre());
            Assert.Equal(bot.GetIdCharacter(), bot.GetComponent<BotHojaDeVida>().getHV()["IdRol"]);
            Assert.Equal("CabezaTipo" + bot.GetIdCharacter() + "0", bot.GetComponent<BotSkin>().Cabeza.sharedMaterial.name);
            Assert.Equal(caja.GetFilas()[i].position.z, bot.destination.z);
        }
        Frames(40);
        Assert.Equal(0, Vector3.Distance(Bot(0).transform.position, caja.GetFilas()[0].position));

        C<CoreLevel>().maxBots = 3;
        Frames(100);
        Assert.True(caja.GetBotEnEcena().Count <= 3);
    }

    [Fact]
    public void UnClienteSinAtenderSeCansaPagaSuRiesgoYSeVa()
    {
        var bot = PrimeroEnFila();
        var iu = C<IULevel>();
        var siguiente = Bot(1);
        Assert.True(bot.GetComponent<BotIA>().SpriteAlert.enabled);
        Frames(100, () => bot.GetEstadoBotS());
        // The level started at zero, so its risk and money now equal what this one untended
        // customer paid.
        Assert.Equal(bot.Getriesgo(), iu.GetPuntos());
        Assert.Equal(bot.Getdinero(), iu.GetClientes());
        Assert.Equal(C<CoreLevel>().puntoSalida[0].position.x, bot.destination.x);
        Assert.True(siguiente.GetTurno());
        Assert.Equal(0, siguiente.GetIdEnArreglo());
        // The check with null turns true once the bot's GameObject is destroyed, since Object's ==
        // treats destroyed objects as null.
        Frames(100, () => bot == null);
        Assert.True(bot == null);
    }

    [Fact]
    public void AlHacerClicEnUnClienteSeVeSuHojaDeVidaYSePausa()
    {
        var bot = PrimeroEnFila();
        var core = C<CoreLevel>();
        // The camera looks straight down, so a click at (x, y) hits world (camera x + x, camera z
        // + y): 0 -2 reaches the first customer and 4 -2 misses it.
        Program.Ejecutar("click 4 -2");
        Assert.False(core.panelHojaDeVida.activeSelf);
        Program.Ejecutar("click 0 -2");
        Assert.True(core.panelHojaDeVida.activeSelf);
        Assert.Equal(0, Time.timeScale);
        var hv = bot.GetComponent<BotHojaDeVida>().getHV();
        Assert.Equal("FotoPerfilHV" + bot.GetIdCharacter(), core.FotoHV.sprite.name);
        Assert.Equal(bot.Getnombre(), core.NombreHV.text);
        Assert.Equal(hv["Nombre"], core.HojaDeVidaText[1].text);
        Assert.Equal(hv["UMovimientos"].ToString().Split(',')[0], core.HojaDeVidaUM[0].text);
        Assert.Equal(bot, core.botSeleccionado);
    }

    [Fact]
    public void LasRespuestasBajanElRiesgoCobranOPonenEnAlerta()
    {
        var bot = PrimeroEnFila();
        var iu = C<IULevel>();
        iu.SetPuntos(30);
        iu.SetClientes(2000);
        Program.Ejecutar("click 0 -2");
        var siguiente = Bot(1);
        // The right option lowers risk by the customer's acorrecta, say from 30 by 5 to 25, ends
        // that customer and sends the next one to place 0.
        Program.Ejecutar("button CoreLevel.ContestarBot " + bot.GetopscionCorrecta());
        Assert.Equal(30 - bot.Getacorrecta(), iu.GetPuntos());
        Assert.Equal(1, Time.timeScale);
        Assert.False(C<CoreLevel>().panelHojaDeVida.activeSelf);
        Assert.True(bot.Muerte && siguiente.GetTurno());
        Assert.Equal(C<TiendaModulos>().GetCajeros()[0].GetFilas()[0].position.z, siguiente.destination.z);

        Frames(100, () => siguiente.SpriteAlert.enabled);
        Program.Ejecutar("click 0 -2");
        // Picks a wrong option, 2 when 0 is right and 0 otherwise; it costs the customer's
        // aincorrecta in money.
        Program.Ejecutar("button CoreLevel.ContestarBot " + (siguiente.GetopscionCorrecta() == 0 ? 2 : 0));
        Assert.Equal(2000 - siguiente.Getaincorrecta(), iu.GetClientes());
    }

    [Fact]
    public void UnClienteEnAlertaSeQuedaYAlCansarsePagaSegunSuTipo()
    {
        var bot = PrimeroEnFila();
        var iu = C<IULevel>();
        iu.SetPuntos(30);
        Program.Ejecutar("click 0 -2");
        // Option 1 puts the customer on alert: it stays with its alert canvas on instead of
        // leaving.
        Program.Ejecutar("button CoreLevel.ContestarBot 1");
        Assert.True(bot.GetPuestoEnAlerta() && bot.CanvasEnAlerta.GetComponent<Canvas>().enabled);
        Assert.False(bot.Muerte);
        Frames(100, () => bot.GetEstadoBotS());
        // On tiring, an alerted customer settles by whether 1 was right: risk falls by acorrecta
        // if so, else rises by its riesgo, so riesgo 10 gives 40.
        int esperado = bot.GetopscionCorrecta() == 1 ? 30 - bot.Getacorrecta() : 30 + bot.Getriesgo();
        Assert.Equal(esperado, iu.GetPuntos());
        Assert.Equal(bot.Getdinero(), iu.GetClientes());
        Assert.False(bot.CanvasEnAlerta.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void ElRiesgoDisparaAlertasYElFinDelNivelDependeDelRiesgoYElDinero()
    {
        Nivel(1, ("Nivel", "35"), ("CountCajeros", "0"));
        var iu = C<IULevel>();
        // Setting risk 30 raises the news alert with animator state 1; it hides within 60 frames,
        // and setting 30 again gives state 2.
        iu.SetPuntos(30);
        Assert.True(iu.ImageNoticiasAlertas.activeSelf);
        Assert.Equal(1, iu.AnimatorAlertaRiesgo.GetInteger("Estado"));
        Frames(60);
        Assert.False(iu.ImageNoticiasAlertas.activeSelf);
        iu.SetPuntos(30);
        Assert.Equal(2, iu.AnimatorAlertaRiesgo.GetInteger("Estado"));

        // Risk 30 with 4000 customers ends this level as lost and pauses the game; risk 150 alone
        // also loses, while 59 with 5000 wins.
        iu.SetClientes(4000);
        Assert.True(iu.ArrarMsn.activeSelf);
        Assert.Contains("¡LO SENTIMOS!", iu.TituloFinalMensajesPartida.text);
        Assert.Equal(0, Time.timeScale);

        Nivel(1, ("Nivel", "35"));
        C<IULevel>().SetPuntos(150);
        Assert.Contains("¡LO SENTIMOS!", C<IULevel>().TituloFinalMensajesPartida.text);
        Assert.False(C<IULevel>().GameOResultadosR[0].activeSelf);

        Nivel(1, ("Nivel", "35"));
        C<IULevel>().SetPuntos(59);
        C<IULevel>().SetClientes(5000);
        Assert.Contains("¡FELICITACIONES!", C<IULevel>().TituloFinalMensajesPartida.text);
        Assert.True(C<IULevel>().TiempoNivel.activeSelf);
    }

    [Fact]
    public void LaNoticiaSeMuestraYCorre()
    {
        Nivel(2);
        var iu = C<IULevel>();
        Assert.True(iu.panelNoticias.activeSelf);
        var noticias = C<PreguntasJson>().GetJsonPreguntas()[2]["NOTICIA"];
        Assert.Equal(noticias[2] + "", iu.textNoticia.text);
        float x = iu.rectTransformNoticia.anchoredPosition.x;
        Frames(10);
        // The text moves 50 units left over 10 frames and keeps going until it reaches exactly 0.
        Assert.Equal(x - 50, iu.rectTransformNoticia.anchoredPosition.x, 2);
        Frames(100000, () => iu.rectTransformNoticia.anchoredPosition.x == 0);
        Assert.Equal(0, iu.rectTransformNoticia.anchoredPosition.x);
    }

    [Fact]
    public void ElSonidoSeGuardaYLosVolumenesSiguenAlDeslizador()
    {
        Nivel(0);
        var core = C<CoreLevel>();
        var musica = core.GetComponent<AudioSource>();
        // Music starts muted with an empty record; the button unmutes it and saves SonidoMusica,
        // which the next start reads back.
        Assert.True(musica.mute);
        Program.Ejecutar("button CoreLevel.ControlAudioMute");
        Assert.False(musica.mute);
        Assert.Equal("IUSpriteSonido1", core.IUButonSonido.sprite.name);
        Nivel(0, ("SonidoMusica", PlayerPrefs.GetInt("SonidoMusica")));
        Assert.False(C<CoreLevel>().GetComponent<AudioSource>().mute);

        core = C<CoreLevel>();
        Program.Ejecutar("button CoreLevel.AudioMuteEfectos");
        Assert.True(core.AudioFX.mute && core.AudioFX2.mute);
        Assert.Equal("IUSpriteEfectos0", core.IUButonEfectos.sprite.name);
        // The slider sets the music and the second effects source to 0.4 after one frame; with
        // effects unmuted again, PlaySound 0 prints its clip at that volume.
        Program.Ejecutar("slider CoreLevel.MusicVolume 0.4");
        Frames(1);
        Assert.Equal(0.4f, core.GetComponent<AudioSource>().volume);
        Assert.Equal(0.4f, core.AudioFX2.volume);
        Program.Ejecutar("button CoreLevel.AudioMuteEfectos");
        Assert.Contains("suena ClipsFX0 (volumen 0.4)", Salida("button CoreLevel.PlaySound 0"));
    }

    [Fact]
    public void ElGlosarioAbreSuDireccion()
    {
        Nivel(0);
        Assert.Contains("glosario.pdf", Salida("button CoreLevel.IrPDF"));
    }

    [Fact]
    public void LaCajaSellaMientrasUnClienteEstaEnSuPuesto()
    {
        // With a single customer, the counter's stamp runs while it stands at its place and stops
        // within 10 frames of the right answer.
        var bot = PrimeroEnFila(1);
        var sello = C<TiendaModulos>().GetCajeros()[0].myAnimator;
        Assert.True(sello.GetBool("estampilla"));
        Program.Ejecutar("click 0 -2");
        Program.Ejecutar("button CoreLevel.ContestarBot " + bot.GetopscionCorrecta());
        Frames(10);
        Assert.False(sello.GetBool("estampilla"));
    }
}
