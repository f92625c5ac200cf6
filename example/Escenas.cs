// The engine's part: builds in code what Unity's scene files would hold (objects, components, the
// values set in the inspector, blank placeholder sprites, clips and materials named after their field).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Motor.CargarEscena after the previous scene's objects are dropped and
/// before Awake is sent, so every reference set here is in place when components wake. The builders
/// follow one order: create objects and wire by hand the references that must point at particular
/// objects, then Rellenar to fill what is still unset with blanks, then Dentro and Ocultar, which
/// use the fields Rellenar filled.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Login gets an empty builder, so loading it only clears the objects that are not kept across
    /// scenes.
    /// </summary>
    public static void Registrar()
    {
        Motor.Escenas["SeleccionNiveles"] = SeleccionNiveles;
        Motor.Escenas["Nivel0"] = Nivel0;
        Motor.Escenas["Login"] = () => { };
    }

    /// <summary>
    /// Fills the component's unset public references with blank objects named after their field, children of
    /// its object; empty arrays get as many as largos says (7 by default, 1 for materials, 0 leaves them empty).
    /// </summary>
    static T Rellenar<T>(T c, params (string, int)[] largos) where T : Component
    {
        // T is the compile-time type of the argument, and GetFields lists its public fields, so
        // private fields are never touched.
        foreach (var f in typeof(T).GetFields())
        {
            Type tipo = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Fields whose type or element type comes from another assembly than GameObject's,
            // such as string, int or float, are skipped.
            if (tipo.Assembly != typeof(GameObject).Assembly) continue;
            if (!f.FieldType.IsArray)
            {
                // A reference already set by hand before the call is kept; a null one gets a new
                // blank named after the field.
                if (f.GetValue(c) == null) f.SetValue(c, Blanco(tipo, f.Name, c.transform));
                continue;
            }
            // Array fields are expected to hold an array, possibly empty; one that has elements is
            // left as it is.
            var arr = (Array)f.GetValue(c);
            if (arr.Length != 0) continue;
            // The first pair naming this field gives the length; with none, a Material array gets
            // 1 and any other 7. For Rellenar(core, ("ExamenText", 5)), ExamenText gets 5 blanks
            // named ExamenText0 to ExamenText4, and a pair with 0 leaves the array empty.
            int n = largos.Where(l => l.Item1 == f.Name).Select(l => l.Item2).DefaultIfEmpty(tipo == typeof(Material) ? 1 : 7).First();
            arr = Array.CreateInstance(tipo, n);
            for (int i = 0; i < n; i++) arr.SetValue(Blanco(tipo, f.Name + i, c.transform), i);
            f.SetValue(c, arr);
        }
        return c;
    }

    static object Blanco(Type tipo, string nombre, Transform padre)
    {
        // Assets such as Sprite, AudioClip or Material are built with a public parameterless
        // constructor and have no place in the hierarchy, so padre is not used for them.
        if (!typeof(Component).IsAssignableFrom(tipo) && tipo != typeof(GameObject))
        {
            var o = (UnityEngine.Object)Activator.CreateInstance(tipo);
            o.name = nombre;
            return o;
        }
        // GameObject and Transform need no added component, since every GameObject has its
        // Transform; any other component type is added when the object is created.
        var go = new GameObject(nombre, tipo == typeof(GameObject) || tipo == typeof(Transform) ? new Type[0] : new[] { tipo });
        go.transform.SetParent(padre, false);
        // The type is only known at run time, hence GetComponent through reflection; for Transform
        // this gives the new object's own transform.
        return tipo == typeof(GameObject) ? go : typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(tipo).Invoke(go, null);
    }

    static GameObject Objeto(string nombre, Vector3 posicion, Transform padre = null, params Type[] tipos)
    {
        var go = new GameObject(nombre, tipos);
        // Parenting comes before the position, so the position given is the final world position
        // whatever the parent's is; a null padre leaves the object at the root.
        go.transform.SetParent(padre, false);
        go.transform.position = posicion;
        return go;
    }

    static void Dentro(GameObject panel, params object[] cosas)
    {
        // Arrays among the arguments are flattened, so a whole array field such as HojaDeVidaText
        // can be passed as one argument; an element that is neither a GameObject nor a Component
        // fails the cast.
        foreach (var c in cosas.SelectMany(c => c is Array a ? a.Cast<object>() : new[] { c }))
            ((c as GameObject)?.transform ?? ((Component)c).transform).SetParent(panel.transform, false);
    }

    static void Ocultar(params GameObject[] objetos)
    {
        // Hiding a panel also hides everything Dentro moved into it, so the panel's contents need
        // no call of their own.
        foreach (var o in objetos) o.SetActive(false);
    }

    /// <summary>
    /// PersonaDB.getInstance returns this record once its Awake has run; the rest of the player's
    /// data comes from PlayerPrefs.
    /// </summary>
    static PersonaDB Persona()
    {
        var p = new GameObject("PersonaDB", typeof(PersonaDB)).GetComponent<PersonaDB>();
        p.NumQuestions = 5;
        p.NumAnswers = 3;
        return p;
    }

    static ControlEcenas PanelCarga()
    {
        var panel = new GameObject("PanelCarga", typeof(ControlEcenas));
        var ce = panel.GetComponent<ControlEcenas>();
        // Set before Rellenar, so Rellenar keeps this reference and fills only the rest.
        ce.PanelCarga = panel;
        Rellenar(ce);
        // Hidden before the scene wakes, so Motor's Despertar skips it and its ControlEcenas gets
        // no Awake with the rest of the scene.
        panel.SetActive(false);
        return ce;
    }

    static void SeleccionNiveles()
    {
        // The pair with 0 keeps IntrucionesTexto empty in this scene, where Nivel0 asks for 3.
        var ui = Rellenar(new GameObject("Mapa", typeof(UIDataPlayer)).GetComponent<UIDataPlayer>(), ("IntrucionesTexto", 0));
        ui.precintencia = Persona();
        ui.controlEcenas = PanelCarga();
        // Every lock image shows a sprite named Candado in place of its blank one.
        foreach (var im in ui.BloqueoImagenes) im.sprite = new Sprite { name = "Candado" };
        Dentro(ui.PanelMensajesAlerta, ui.TituloMensaje);
        Ocultar(ui.PanelMensajesAlerta, ui.PanelPregunta, ui.PanerInstrucciones, ui.PanelCargando);
    }

    /// <summary>
    /// Seven titles, one per level, in step with the seven-entry tables set in Nivel0.
    /// </summary>
    static readonly string[] Titulos = { "Conoce a tu cliente", "Actividad economica", "Documentacion", "Monitoreo transaccional",
        "Senales de alerta", "Operaciones inusuales", "Operaciones sospechosas" };

    static void Nivel0()
    {
        var persona = Persona();
        var camara = Objeto("Camara", Vector3.zero, null, typeof(Camera));
        camara.tag = "MainCamera";
        // All level components share one object, so a GetComponent call between them, such as
        // Login's for IULevel, finds its partner.
        var nivel = new GameObject("Nivel", typeof(AudioSource), typeof(CoreLevel), typeof(IULevel), typeof(TiendaModulos),
            typeof(TiendaControles), typeof(PreguntasJson), typeof(Login), typeof(AdminSkin), typeof(UIDataPlayer));
        nivel.GetComponent<AudioSource>().clip = new AudioClip { name = "Musica" };
        var core = nivel.GetComponent<CoreLevel>();
        var iu = nivel.GetComponent<IULevel>();
        var tienda = nivel.GetComponent<TiendaModulos>();
        var ui = nivel.GetComponent<UIDataPlayer>();
        // The SERVIDOR environment variable overrides the upload address; without it, the local
        // default uses the port Servidor listens on when started with no arguments.
        nivel.GetComponent<Login>().urlServidor = Environment.GetEnvironmentVariable("SERVIDOR") ?? "http://127.0.0.1:5080/";
        // Though disabled, CoreLevel still gets Awake with the scene, but no Start or Update until
        // something enables it.
        core.enabled = false;
        core.precintencia = iu.personaDB = ui.precintencia = persona;
        iu.controlEcena = ui.controlEcenas = PanelCarga();
        ui.coreLevel = core;
        tienda.mens = ui;
        iu.MainCamera = camara.transform;

        // Two offices of three counters, with their camera anchors and exits.
        var cajas = new List<GameObject>();
        // Counter k of office m stands at x = 20m + 4k: for m = 1, k = 2 that is x = 28, with its
        // five queue points at z = -2, -4, -6, -8 and -10 and its entry at z = -14, while that
        // office's exit is at x = 20m - 6 = 14.
        for (int m = 0; m < 2; m++)
        {
            core.puntoSalida.Add(Objeto("Salida" + m, new Vector3(20 * m - 6, 0, -14)).transform);
            for (int k = 0; k < 3; k++)
            {
                var caja = Objeto("Caja" + m + k, new Vector3(20 * m + 4 * k, 0, 0), null, typeof(CajasFilas), typeof(Animator), typeof(Collider));
                var filas = caja.GetComponent<CajasFilas>();
                filas.idMapa = m;
                filas.Filas = Enumerable.Range(0, 5).Select(j => Objeto("Fila" + j, new Vector3(20 * m + 4 * k, 0, -2 * (j + 1)), caja.transform).transform).ToArray();
                filas.pointSpanw = Objeto("Entrada", new Vector3(20 * m + 4 * k, 0, -14), caja.transform).transform;
                filas.RangoTimeSpanw = new Vector2(4, 8);
                filas.myAnimator = caja.GetComponent<Animator>();
                Objeto("CajaTexture", caja.transform.position, caja.transform, typeof(SpriteRenderer));
                Objeto("saludando sentado", caja.transform.position, caja.transform);
                var gatillo = caja.GetComponent<Collider>();
                // As a trigger, the counter's components receive trigger messages for other
                // colliders, such as the one each bot carries.
                gatillo.isTrigger = true;
                gatillo.size = new Vector3(1, 1, 5);
                // Counters start inactive, so they neither wake nor take part in triggers until
                // activated; CajeroCompra lists their CajasFilas in building order, office 0's
                // three first.
                caja.SetActive(false);
                cajas.Add(caja);
                tienda.CajeroCompra.Add(filas);
            }
        }
        // Same order as CajeroCompra: Caja00, Caja01, Caja02, Caja10, Caja11, Caja12.
        tienda.GameObjectCajeros = cajas.ToArray();
        tienda.cajerosEnEscena = new int[2];
        tienda.PreciosCompraCajeros = new[] { 1000, 1500, 2000, 2500, 5000 };
        tienda.HumoCajero = new GameObject("Humo");
        Motor.Prefab(tienda.HumoCajero);
        // Camera anchors for the two offices, 10 units up, at x = 0 and x = 20, the same x as each
        // office's first counter.
        iu.EcenasMapasAll = Enumerable.Range(0, 2).Select(m => Objeto("Oficina" + m, new Vector3(20 * m, 10, 0)).transform).ToArray();

        core.PrefagBoy = Bot();
        core.Ofc1 = Objeto("Ofc1", Vector3.zero, null, typeof(SpriteRenderer));
        core.Ofc2 = Objeto("Ofc2", new Vector3(20, 0, 0), null, typeof(SpriteRenderer));
        iu.PrefPuntosText = new GameObject("PrefPuntosText", typeof(Text));
        iu.PrefClientesText = new GameObject("PrefClientesText", typeof(Text));
        Motor.Prefab(iu.PrefPuntosText);
        Motor.Prefab(iu.PrefClientesText);
        // Built with a RectTransform so that rectTransformNoticia can be taken from it on the next
        // line.
        iu.textNoticia = new GameObject("textNoticia", typeof(Text), typeof(RectTransform)).GetComponent<Text>();
        iu.rectTransformNoticia = iu.textNoticia.GetComponent<RectTransform>();

        // The values set in the inspector, per level where they are per level.
        iu.ConfiguracionNivel = Enumerable.Range(0, 7).Select(n => new Vector3(0, 3000 + 1000 * n, 60)).ToArray();
        // Levels 0 to 2 get 1, levels 3 to 6 get 2.
        iu.ConfiguracionCedes = new[] { 1, 1, 1, 2, 2, 2, 2 };
        iu.RiesgosAlertas = new[] { 25, 50, 75 };
        iu.NivelIniciales = Enumerable.Range(1, 7).Select(n => "NIVEL " + n).ToArray();
        iu.TitulosIniciales = Titulos;
        // Rellenar comes after all the hand-set references, so they are kept; the pairs fix exact
        // lengths, such as 21 HojaDeVidaText blanks.
        Rellenar(core, ("HojaDeVidaText", 21), ("HojaDeVidaUM", 4), ("HojaDeVidaHM", 4), ("ExamenText", 5));
        Rellenar(iu, ("BloqueoCompraModulo", 5));
        Rellenar(tienda, ("SpriteCajeros", 4));
        Rellenar(nivel.GetComponent<TiendaControles>());
        Rellenar(nivel.GetComponent<AdminSkin>());
        Rellenar(ui, ("IntrucionesTexto", 3), ("BloqueoImagenes", 0), ("SpriteGano", 0));
        // Set after Rellenar, which creates these sliders; both volumes start at 1.
        iu.SliderPuntos.maxValue = 100;
        core.MusicVolume.value = core.SoundVolume.value = 1;

        // Where each thing shows: inside its panel.
        Dentro(core.panelHojaDeVida, core.FotoHV, core.NombreHV, core.HojaDeVidaText, core.HojaDeVidaUM, core.HojaDeVidaHM);
        // PanelExamen is nested in ArrarMsn and filled on its own below, so hiding ArrarMsn also
        // hides the exam texts.
        Dentro(iu.ArrarMsn, iu.TituloFinalMensajesPartida, iu.MensajesFinalPartida, iu.TiempoNivel, iu.GameOResultadosR,
            iu.ImageResultados, iu.SliderResultadosR, iu.TextResultadosR, core.PanelExamen);
        Dentro(iu.TiempoNivel, iu.TextTiempo);
        Dentro(core.PanelExamen, core.ExamenText, core.RightAnswerText);
        Dentro(core.PanelResultado, core.TextResultado);
        Dentro(core.PanelGracias, core.TituloFinal, core.MensajeFinal, core.ButtonCambiarNivel, core.ButtonCreditos, core.ImageWin);
        Dentro(iu.panelNoticias, iu.textNoticia);
        Dentro(ui.PanerInstrucciones, ui.IntrucionesTexto, iu.TextInicial, iu.TextTitulos, iu.TextTips, iu.TextNivel, iu.icono, iu.ImagenNivelActual);
        Dentro(ui.PanelMensajesAlerta, ui.TituloMensaje, tienda.ImageMsgAlert);
        // The elements moved into these panels are hidden along with them without being listed.
        Ocultar(core.panelHojaDeVida, core.PanelResultado, core.PanelGracias, core.ButtonCambiarNivel, core.Wt, core.Lt, core.At,
            iu.PanelAlarmaTime, iu.panelNoticias, iu.ArrarMsn, iu.ImageNoticiasAlertas, iu.PanelGuardando, iu.PanelInicioExamen,
            tienda.panelVentaModulo, ui.PanelPregunta, ui.PanelMensajesAlerta, ui.PanelCargando);
        // A call of its own because IntrucionesTexto is a GameObject array, which becomes the
        // params array itself and cannot be mixed with single objects; it hides the 3 blanks made
        // above.
        Ocultar(ui.IntrucionesTexto);
    }

    /// <summary>The customer prefab: agent, animator, sprite and 3D model, alert sprite and canvas, profile, skin and collider.</summary>
    static GameObject Bot()
    {
        // Marked as a prefab right after creation; every part below is built as its child.
        var bot = new GameObject("Bot", typeof(BotIA), typeof(NavMeshAgent), typeof(Animator), typeof(BotHojaDeVida), typeof(BotSkin)) { layer = 8 };
        Motor.Prefab(bot);
        var ia = bot.GetComponent<BotIA>();
        // The bot's own parts are wired before Rellenar, so these references are kept.
        ia.agent = bot.GetComponent<NavMeshAgent>();
        ia.botAnimator = bot.GetComponent<Animator>();
        ia.spriteRender = Objeto("Sprite", Vector3.zero, bot.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        ia.Sprite = ia.spriteRender.transform;
        ia.TranformBot3D = Objeto("Modelo3D", Vector3.zero, bot.transform).transform;
        ia.SpriteAlert = Objeto("Alerta", Vector3.zero, bot.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // The alert sprite and the alert canvas start disabled as components, while their objects
        // stay active.
        ia.SpriteAlert.enabled = false;
        ia.CanvasEnAlerta = Objeto("CanvasEnAlerta", Vector3.zero, bot.transform, typeof(Canvas), typeof(Animator));
        ia.CanvasEnAlerta.GetComponent<Canvas>().enabled = false;
        Rellenar(ia, ("SpritesCharacterF", 5), ("SpritesCharacterE", 5), ("FotoPerfilHV", 5));
        var skin = Rellenar(bot.GetComponent<BotSkin>());
        // The eight skin parts, blanks from Rellenar, are moved under Modelo3D.
        Dentro(ia.TranformBot3D.gameObject, skin.Cabeza, skin.Tronco, skin.MangaDere, skin.MangaIz, skin.PantalonDere, skin.PantalonIz, skin.ZapatoDere, skin.ZapatoIz);
        // A plain collider one unit above the bot's origin, tagged Bot, which the counters'
        // trigger colliders can detect.
        var colision = Objeto("Colision", new Vector3(0, 1, 0), bot.transform, typeof(Collider));
        colision.tag = "Bot";
        colision.GetComponent<Collider>().size = new Vector3(1, 2, 1);
        return bot;
    }
}
