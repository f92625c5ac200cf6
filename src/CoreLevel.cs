/*
 * Runs one level of a queue game in Unity: each cashier spawns customer bots on a timer, and a
 * click or tap on a bot pauses the game and shows that bot's profile sheet. The player's choice on
 * that sheet adds or subtracts points and clients through IULevel, and the bot then leaves its
 * queue. Bot role, stats and profile come from JSON tables chosen by the current level. At the end
 * of a level, a randomly ordered exam is asked. Failing it restores the progress saved when the
 * level started; passing it saves through IULevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoreLevel : MonoBehaviour
{
    public GameObject PrefagBoy;
    public TiendaModulos tiendaModulos;
    public GameObject panelHojaDeVida;
    /// <summary>
    /// Exit points, indexed by a cashier's map id in TerminarDeAtender.
    /// </summary>
    public List<Transform> puntoSalida;
    /// <summary>
    /// While true, PlayRay will not open a profile sheet.
    /// </summary>
    public bool SWBoton = false;
    public Image FotoHV;
    public Text NombreHV;
    public Text[] HojaDeVidaText;
    public Text[] HojaDeVidaUM;
    public Text[] HojaDeVidaHM;
    /// <summary>
    /// The bot whose profile sheet was opened last; ContestarBot acts on it.
    /// </summary>
    public BotIA botSeleccionado;
    private SimpleJSON.JSONNode preguntaJson;
    private SimpleJSON.JSONNode personajesJson;

    private SimpleJSON.JSONNode examenJson;

    public float auxCount;
    public Text TextDePrueba;

    /// <summary>
    /// Queue length limit per cashier, since SpamPlayer checks it against each cashier's own bot
    /// list.
    /// </summary>
    public  int maxBots = 5;
    public  int TimePawn = 10; 
    

    public Image IUButonSonido;
    public Image IUButonEfectos;
    public Image VolumeImage;

    public Sprite[] SpriteVolumeImage;
    public Sprite[] IUSpriteSonido;
    public Sprite[] IUSpriteEfectos;

    public AudioSource AudioFX;
    public AudioSource AudioFX2;
    public AudioClip[] ClipsFX;

    public PersonaDB precintencia;

    private int PuntosDelExamen = 0;//Se usa para calcular los puntos ganados del examen en un array los puntos obtenidos que tuvo
    private int NumActuales = 0;//Numero realizadas en el examen. Sumado a #Correcta
    public int NumCorrecta;//Numero de alternativa correcta(Plegable y IncremetnalValue)
    [Header("PANEL EXAMEN")]
    public Text[] ExamenText;
    public GameObject PanelExamen;
    public GameObject PanelResultado;
    public GameObject PanelGracias;
    public Text TextResultado;

    public Slider MusicVolume;
    public Slider SoundVolume;
    //Guardado del nivel....
    private string NivelAnterior;
    public Text TituloFinal;
    public Text MensajeFinal;
    public GameObject ButtonCambiarNivel;
    public GameObject ButtonCreditos;
    public GameObject ImageWin;
    /// <summary>
    /// These fields and NivelAnterior hold progress as it was when the level loaded, so a failed
    /// exam can write it back.
    /// </summary>
    private string CajerosNivelAnterior;
    private string ModulosNivelAnterior;
    private int ClientesNivelAnterior;
    private int RiesgoNivelAnterior;

    public Text RightAnswerText;

    [Header("NIVEL 3")]
    public GameObject Wt;
    public GameObject Lt;
    public GameObject At;

    [Header("Oficinas Level Change")]
    public GameObject Ofc1;
    public GameObject Ofc2;

    public Image LevelTitle;

    public Sprite[] ArrayOfc1;
    public Sprite[] ArrayOfc2;

    public Sprite[] ArrayLevelTitle;

    /// <summary>
    /// Clears any pause left from an earlier scene, because Update only reads input when timeScale
    /// is exactly 1.
    /// </summary>
    void Start()
    {
        realPause(false);

        // Persona id 1 turns on the three extra level objects.
        if(precintencia.GetIdPersona()==1)
        {
            Wt.SetActive(true);
            Lt.SetActive(true);
            At.SetActive(true);
        }

        // The snapshot must be read before anything in the level changes the stored progress, or a
        // failed exam would restore the changed values.
        NivelAnterior = precintencia.GetNivel();
        CajerosNivelAnterior = precintencia.GetCountCajeros();
        ClientesNivelAnterior = precintencia.GetClientes();
        RiesgoNivelAnterior = precintencia.GetPuntajeRiesgo();
        ModulosNivelAnterior = precintencia.GetCountModulos();

        gameObject.GetComponent<TiendaControles>().CargarPanelCompra(precintencia.GetActualNivelCursando());

        GetComponent<IULevel>().ComprobarNumCedes(); //CUANDO SE CARGA LA ESCENA DEL LEVEL SE LLAMA EL METODO PARA COMPROBAR LAS CEDES CONTENIDAS PARA LA COMPRA DE CAJEROS 

        // Office and title sprites are indexed by the current level number, so each array needs
        // one entry per level.
        Ofc1.GetComponent<SpriteRenderer>().sprite = ArrayOfc1[precintencia.GetActualNivelCursando()];
        Ofc2.GetComponent<SpriteRenderer>().sprite = ArrayOfc2[precintencia.GetActualNivelCursando()];

        LevelTitle.sprite = ArrayLevelTitle[precintencia.GetActualNivelCursando()];

        // The cashier list is loaded here, and tiendaModulos is set right after, before the first
        // Update reads it.
        GetComponent<TiendaModulos>().LoadCajeros(precintencia.GetCountCajeros(), true);

        this.tiendaModulos = GetComponent<TiendaModulos>();
        this.preguntaJson = GetComponent<PreguntasJson>().GetJsonPreguntas();
        this.personajesJson = GetComponent<PreguntasJson>().GetJsonPersonajes();
        this.examenJson = GetComponent<PreguntasJson>().GetJsonExamen();
        // The news shown at start is entry 2 of the questions JSON, under "NOTICIA", indexed by
        // level.
        GetComponent<IULevel>().LounchNoticia(preguntaJson[2]["NOTICIA"][precintencia.GetActualNivelCursando()]);
        //*****************Musica********************

        if (PlayerPrefs.GetInt("SonidoMusica") == 0)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
            IUButonSonido.sprite = IUSpriteSonido[0];
        }
        else if (PlayerPrefs.GetInt("SonidoMusica") == 1)
        {
            gameObject.GetComponent<AudioSource>().mute = false;
            IUButonSonido.sprite = IUSpriteSonido[1];

        }
    }
    /// <summary>
    /// Each cashier keeps its own timer. Time.deltaTime is scaled, so timers stop while
    /// realPause(true) holds timeScale at 0.
    /// </summary>
    public void Update()//SPAN BOTS E INICIALIZAR PLAY RAY 
    {
        if (Time.timeScale == 1)//Pausa
        {//Controlador 
            RayChastPlayer();
        }

        for (int a = 0; a < tiendaModulos.GetCajeros().Count; a++)
        {
            // When a timer reaches its limit, it is reset to 0, a new limit is drawn and one bot
            // is spawned. SpamPlayer may still spawn nothing if the queue is full.
            if (tiendaModulos.GetCajeros()[a].GetCountSpanw() >= tiendaModulos.GetCajeros()[a].GetTimeSpaw())
            {
                tiendaModulos.GetCajeros()[a].SetCountSpanw(0);
                tiendaModulos.GetCajeros()[a].NewTimeSpaw();
                SpamPlayer(tiendaModulos.GetCajeros()[a]);
            }
            else
            {
                float t = tiendaModulos.GetCajeros()[a].GetCountSpanw() + Time.deltaTime;
                tiendaModulos.GetCajeros()[a].SetCountSpanw(t);
            }
        }
    }

    /// <summary>
    /// Runs on every GUI event. The effects slider is forced to match the music slider, so both
    /// effect sources always follow the music volume.
    /// </summary>
    private void OnGUI()
    {

        GetComponent<AudioSource>().volume = MusicVolume.value;
        SoundVolume.value = MusicVolume.value;
        AudioFX.volume = SoundVolume.value;
        AudioFX2.volume = SoundVolume.value;

    }

    /// <summary>
    /// Adds a bot to the end of this cashier's queue. Its index is the current count, so with 2
    /// bots queued the new one goes to queue slot 2 and is named BOT2.
    /// </summary>
    public void SpamPlayer(CajasFilas cajaFilas)//PANTALLA, MODSOTRAR CUANTOS ON EN UN  LV
    {
        List<GameObject> botEscena = cajaFilas.GetBotEnEcena();
        if (botEscena.Count < maxBots)
        {
            GameObject botBoy = Instantiate(PrefagBoy, cajaFilas.GetPointSpanw().position, Quaternion.identity);
            botBoy.GetComponent<BotIA>().SetDestino(cajaFilas.GetFilas()[botEscena.Count].position);
            // The int overload of Random.Range excludes the max, so the service time is 5 to 9.
            botBoy.GetComponent<BotIA>().SetTiempoAtender(Random.Range(5, 10));
            VariablesBot(botBoy.GetComponent<BotIA>(),botBoy.GetComponent<BotHojaDeVida>());
         
            botBoy.GetComponent<BotIA>().SetIdEnArreglo(botEscena.Count);
            botBoy.GetComponent<BotIA>().SetCajaFilas(cajaFilas);
            // Only a bot that arrives at an empty queue gets the turn right away.
            if (botEscena.Count == 0) { botBoy.GetComponent<BotIA>().SetTurno(true); }
            botBoy.GetComponent<BotIA>().SetCore(this);
            int id =botBoy.GetComponent<BotIA>().GetIdCharacter();
            BotSkin botSkin = botBoy.GetComponent<BotSkin>();
            // The skin is chosen from the character id that BotIA holds after VariablesBot has
            // run.
            gameObject.GetComponent<AdminSkin>().ConfigSkin(id, botSkin);

     
            botBoy.name = "BOT" + botEscena.Count;
            botEscena.Add(botBoy);
        }
    }

    /// <summary>
    /// Mobile reads the first touch on every frame it is held; other platforms read only the frame
    /// that Fire1 is pressed.
    /// </summary>
    private void RayChastPlayer()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                PlayRay(ray);
            }
        }
        else
        {
            if (Input.GetButtonDown("Fire1"))
            {

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                PlayRay(ray);
            }
        }
    }
    private void PlayRay(Ray ray)
    {
        RaycastHit hit;
        // The collider that is hit is a child, so layer and components are read from its parent.
        // The sheet opens only for a bot whose state flag is false.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            try
            {
                if (hit.transform.parent.gameObject.layer == 8 && hit.transform.parent.gameObject.GetComponent<BotIA>().GetEstadoBotS() == false && SWBoton == false)
                {
                    panelHojaDeVida.SetActive(true);
                    realPause(true);
                    LoadHV(hit.transform.parent.gameObject.GetComponent<BotIA>(), hit.transform.parent.gameObject.GetComponent<BotHojaDeVida>());
                }
            }
            catch (System.ArgumentException e)
            {
                // The error text is appended to the debug text box, not thrown.
                TextAlerta("ERROR: "+e);

            }
        }
    }
    /// <summary>
    /// Sends the bot to the exit for map and marks it to die, then closes the sheet if it was the
    /// bot on display.
    /// </summary>
    public void TerminarDeAtender(BotIA bot,int map)
    {


        bot.SetDestino(puntoSalida[map].position);
        bot.Salir();
        bot.SetMuerte(true);
        if (botSeleccionado != null)
        {
            if (botSeleccionado.GetIdEnArreglo() == bot.GetIdEnArreglo())
            {
                panelHojaDeVida.SetActive(false);
                SWBoton = false;
                botSeleccionado.SetEstadoBotS(true);
            }
        }
        // Removing by the bot's stored index depends on SetIdEnArreglo matching list order. The
        // loop after it moves every remaining bot up one slot, renumbers it and gives the turn to
        // whoever is now at index 0.
        bot.GetCajaFilas().GetBotEnEcena().RemoveAt(bot.GetIdEnArreglo());
        for (int a = 0; a < bot.GetCajaFilas().GetBotEnEcena().Count; a++)
        {
            bot.GetCajaFilas().GetBotEnEcena()[a].GetComponent<BotIA>().SetDestino(bot.GetCajaFilas().GetFilas()[a].position);
            bot.GetCajaFilas().GetBotEnEcena()[a].GetComponent<BotIA>().SetIdEnArreglo(a);
            if (a == 0) { bot.GetCajaFilas().GetBotEnEcena()[a].GetComponent<BotIA>().SetTurno(true); }

        }
    }
    public void LoadHV(BotIA bot,BotHojaDeVida bothojaVida)
    {
         this.botSeleccionado = bot;
         FotoHV.sprite = bot.GetFotoPerfilHV();
         NombreHV.text = bot.Getnombre();
         LoadDataHV(bothojaVida.getHV());
    }
    /// <summary>
    /// Picks a role by weighted draw. id is an int from 0 to 99, and the "trafico" weights are
    /// added up until the sum reaches id. For example, with weights [50,30,20] and id 65: 50 is
    /// less than 65, then 80 is at least 65, so the role is 1. If the weights never reach id, the
    /// role stays 0.
    /// </summary>
    private void VariablesBot(BotIA bot,BotHojaDeVida botHV)
    {
        float id = Random.Range(0, 100);
        float valorDeProvalilidad = 0;
        int idrol = 0;
        for (int a = 0, b = preguntaJson[0][precintencia.GetActualNivelCursando()]["trafico"].Count; a < b; a++)
        {//Valor random &&Concadena factor 
            valorDeProvalilidad += int.Parse(preguntaJson[0][precintencia.GetActualNivelCursando()]["trafico"][a]);
            if (id <= valorDeProvalilidad)
            {
                idrol = a;
                // Setting a to the count ends the loop after the first match.
                a = preguntaJson[0][precintencia.GetActualNivelCursando()]["trafico"].Count;
            }
        }
        bot.StartBot(idrol);
        // Risk, money, name, correct action and both adjustments are read from the same level
        // table at the chosen role index.
        bot.Setriesgo(int.Parse(preguntaJson[0][precintencia.GetActualNivelCursando()]["Riesgo"][idrol]));
        bot.Setdinero(int.Parse(preguntaJson[0][precintencia.GetActualNivelCursando()]["Dinero"][idrol]));
        bot.Setnombre(preguntaJson[0][precintencia.GetActualNivelCursando()]["NombreTipos"][idrol] + "");
        bot.SetopscionCorrecta(int.Parse(preguntaJson[0][precintencia.GetActualNivelCursando()]["Accion"][idrol]));
        bot.Setacorrecta(int.Parse(preguntaJson[0][precintencia.GetActualNivelCursando()]["Acorrecta"][idrol]));
        bot.Setaincorrecta(int.Parse(preguntaJson[0][precintencia.GetActualNivelCursando()]["Aincorrecta"][idrol]));
        List<int> aux = new List<int>();
        // Collects every character of this level whose IdRol matches, then picks one of them at
        // random for the profile.
        for (int i = 0; i < personajesJson[precintencia.GetActualNivelCursando()].Count; i++)
        {
            if (int.Parse(personajesJson[precintencia.GetActualNivelCursando()][i]["IdRol"]) == idrol)
            {
                aux.Add(i);
            }
        }
        int persona = aux[Random.Range(0, (aux.Count))];
        // Keys built here are the ones LoadDataHV reads back.
        Hashtable hash = new Hashtable {
            { "IdRol", int.Parse(personajesJson[precintencia.GetActualNivelCursando()][persona]["IdRol"]) },
            { "Nombre",personajesJson[precintencia.GetActualNivelCursando()][persona]["NombreCompleto"]+""},
            { "Documento",personajesJson[precintencia.GetActualNivelCursando()][persona]["Documento"]+""},
            { "Observaciones",personajesJson[precintencia.GetActualNivelCursando()][persona]["Observaciones"]+""},
            { "UltimaActualizacion", personajesJson[precintencia.GetActualNivelCursando()][persona]["UltimaActualizacionDeDatos"]+""},
            { "Telefono",personajesJson[precintencia.GetActualNivelCursando()][persona]["Telefono"]+""},
            { "Direccion", personajesJson[precintencia.GetActualNivelCursando()][persona]["Direccion"]+""},
            { "Nacionalidad", personajesJson[precintencia.GetActualNivelCursando()][persona]["Nacionalidad"]+""},
            { "LugarResidencia",personajesJson[precintencia.GetActualNivelCursando()][persona]["LugarDeResidencia"]+""},
            { "CruceListas",personajesJson[precintencia.GetActualNivelCursando()][persona]["CruceEnListasInhibitorias"]+""},
            { "PEP",personajesJson[precintencia.GetActualNivelCursando()][persona]["PEP"]+""},
            { "Ocupacion",personajesJson[precintencia.GetActualNivelCursando()][persona]["Ocupacion"]+""},
            { "TipoContribuyente", personajesJson[precintencia.GetActualNivelCursando()][persona]["TipoContribuyente"]+""},
            { "ActividadEconomica",personajesJson[precintencia.GetActualNivelCursando()][persona]["ActividadEconomica"]+""},
            { "Independiente",personajesJson[precintencia.GetActualNivelCursando()][persona]["Independiente"]+""},
            { "Empleado",personajesJson[precintencia.GetActualNivelCursando()][persona]["Empleado"]+""},
            { "Empresa",personajesJson[precintencia.GetActualNivelCursando()][persona]["NombreEmpresa"]+""},
            { "IngresosM",personajesJson[precintencia.GetActualNivelCursando()][persona]["IngresosMensuales"]+""},
            { "EgresosM",personajesJson[precintencia.GetActualNivelCursando()][persona]["EgresosMensuales"]+""},
            { "Activos",personajesJson[precintencia.GetActualNivelCursando()][persona]["Activos"]+""},
            { "Pasivos",personajesJson[precintencia.GetActualNivelCursando()][persona]["Pasivos"]+""},
            { "UMovimientos",personajesJson[precintencia.GetActualNivelCursando()][persona]["UltimosMovimientos"]+""},
            { "HMovimientos",personajesJson[precintencia.GetActualNivelCursando()][persona]["HistorialDeMovimientos"]+""}};

        botHV.setHV(hash);

    }
    /// <summary>
    /// Option 1 does not finish the bot; it only flags it as on alert. Any other option is scored
    /// against the bot's correct option, and then the bot leaves through its cashier's exit.
    /// </summary>
    public void ContestarBot(int a)
    {
            realPause(false);

        panelHojaDeVida.SetActive(false);


        if (a != 1)//el bot paga
        {

            if (a == botSeleccionado.GetopscionCorrecta())
            {
                // A right answer passes the negated Acorrecta value to SetPuntos. A wrong one
                // passes the negated Aincorrecta value to SetClientes.
                GetComponent<IULevel>().SetPuntos(-botSeleccionado.Getacorrecta());
   
            }
            else
            {
                GetComponent<IULevel>().SetClientes(-botSeleccionado.Getaincorrecta());
   
            }
            TerminarDeAtender(botSeleccionado,botSeleccionado.cajaFilas.idMapa);
        }
        else //el bot no paga, queda en alerta
        {
            botSeleccionado.SetPuestoEnAlerta(true);
        }
    }
    /// <summary>
    /// Scores a bot that got no answer. A flagged bot whose correct option was 1 takes off
    /// Acorrecta; any other bot adds its risk. Both cases add its money to clients.
    /// </summary>
    public void NoContestarBot(BotIA a)
    {
        if (a.GetPuestoEnAlerta() == true)
        {
            Debug.Log(a.GetopscionCorrecta());
            if (a.GetopscionCorrecta() == 1)//pague el bot
            {
                GetComponent<IULevel>().SetPuntos(-a.Getacorrecta());
            }
            else
            {
                GetComponent<IULevel>().SetPuntos(a.Getriesgo());
            }
             GetComponent<IULevel>().SetClientes(a.Getdinero());

        }
        else
        {
            GetComponent<IULevel>().SetPuntos(a.Getriesgo());
            GetComponent<IULevel>().SetClientes(a.Getdinero());

        }

    }
    /// <summary>
    /// Unlike ContestarBot, a right answer here also adds the bot's money to clients, and the bot
    /// is not sent away.
    /// </summary>
    public void ComprobarRespuestas(int respuesta, BotIA bot)
    {
        if (respuesta == bot.GetopscionCorrecta())
        {
            GetComponent<IULevel>().SetPuntos(-bot.Getacorrecta());
            GetComponent<IULevel>().SetClientes(bot.Getdinero());
        }
        else
        {
            GetComponent<IULevel>().SetClientes(-bot.Getaincorrecta());
        }
    }
    public void realPause(bool a)
    {
        // Pausing sets timeScale to 0, which freezes spawn timers and stops input in Update.
        Time.timeScale = a ? 0 : 1;
    }

    /// <summary>
    /// Text slots 0 and 4 are never written here; address and phone share slot 5.
    /// </summary>
    public void LoadDataHV(Hashtable HV)
    {
        HojaDeVidaText[1].text = HV["Nombre"].ToString();
        HojaDeVidaText[2].text = HV["Documento"].ToString();
        HojaDeVidaText[3].text = HV["UltimaActualizacion"].ToString();
        HojaDeVidaText[5].text = HV["Direccion"] + " - " + HV["Telefono"].ToString();
        HojaDeVidaText[6].text = HV["Nacionalidad"].ToString();
        HojaDeVidaText[7].text = HV["LugarResidencia"].ToString();
        HojaDeVidaText[8].text = HV["CruceListas"].ToString();
        HojaDeVidaText[9].text = HV["PEP"].ToString();
        HojaDeVidaText[10].text = HV["Ocupacion"].ToString();
        HojaDeVidaText[11].text = HV["TipoContribuyente"].ToString();
        HojaDeVidaText[12].text = HV["ActividadEconomica"].ToString();
        HojaDeVidaText[13].text = HV["Independiente"].ToString();
        HojaDeVidaText[14].text = HV["Empleado"].ToString();
        HojaDeVidaText[15].text = HV["Empresa"].ToString();
        HojaDeVidaText[16].text = HV["IngresosM"].ToString();
        HojaDeVidaText[17].text = HV["EgresosM"].ToString();
        HojaDeVidaText[18].text = HV["Activos"].ToString();
        HojaDeVidaText[19].text = HV["Pasivos"].ToString();
        HojaDeVidaText[20].text = HV["Observaciones"].ToString();
        // Movement slots are cleared first so entries from the previously shown bot do not stay
        // when the new list is shorter.
        ClearMovi();
        // Movements are stored as one comma-separated string, one part per text slot.
        string[] UM = HV["UMovimientos"].ToString().Split(","[0]);
        for (int a = 0; a < UM.Length; a++)
        {
            HojaDeVidaUM[a].text = UM[a];
        }
        string[] HM = HV["HMovimientos"].ToString().Split(","[0]);
        for (int a = 0; a < HM.Length; a++)
        {
            HojaDeVidaHM[a].text = HM[a];
        }

    }
    private void ClearMovi()
    {
        for (int a = 0; a < HojaDeVidaUM.Length; a++)
        {
            HojaDeVidaUM[a].text = "";
        }
        for (int a = 0; a < HojaDeVidaHM.Length; a++)
        {
            HojaDeVidaHM[a].text = "";
        }

    }

    /// <summary>
    /// Asks one question per call until GetNumQuestions questions have been asked, then shows the
    /// result. NumCorrecta must be set here before RespuestaExamen scores the answer.
    /// </summary>
    public void LoadPreguntasExamen()
    {
        if (NumActuales < precintencia.GetNumQuestions())
        {//Pregunta realizadas -1(var)  < numero de preguntas
            List<int> Randoms = new List<int>();
            // Answer keys 1 to 4 are drawn without repeat into slots 1 to 4, and the answer at key
            // 1 counts as correct. For example, if slot 1 draws index 2 (key 3), the list becomes
            // [1,2,4]; if slot 2 then draws index 0 (key 1), NumCorrecta is 2.
            for (int a = 0; a < 4; a++) { Randoms.Add(a + 1); }//Desordenamos las respuestas
            int valor = UnityEngine.Random.Range(0, examenJson.Count);//Se saca preguntas desordenadas
            ExamenText[0].text = examenJson[valor]["Pregunta"] + "";//PREGUNTAS
            for (int a = 1; a <= 4; a++)//RESPUESTAS
            {
                int AuxRandom = UnityEngine.Random.Range(0, Randoms.Count);//Se Eligen las opciones random
                if (Randoms[AuxRandom] == 1) { NumCorrecta = a; }//Random==1=>=CorrectAnswer
                RightAnswerText.text = "a=" + NumCorrecta;//CORRECT ANSWER TEXT DEBUG

                ExamenText[a].text = examenJson[valor][Randoms[AuxRandom]] + "";//EN AuxRandom SE ESTA TOMANDO LAS RESPUESTAS DESORDENADAS.
                Randoms.RemoveAt(AuxRandom);//Esto para limpiar las opciones
            }
            // Removing the asked question stops it from being drawn again within this exam.
            examenJson.Remove(valor);//Limpiar objetos json en array..(examenJson=array)
            NumActuales++;
        }
        else//Esto es cuando terminó de preguntar
        {

            PanelExamen.SetActive(false);
            PanelResultado.SetActive(true);
            TextResultado.text = PuntosDelExamen + " de " + precintencia.GetNumQuestions();//Mostrar mensaje de resultados. 
            GuardarResultados(PuntosDelExamen + "/" + precintencia.GetNumQuestions());//Guardar también en la DB, solo 1 vez

            // GetNumAnswers is the pass mark. Below it, the snapshot from Start is written back
            // and uploaded, so the level is replayed from its starting state.
            if (PuntosDelExamen < precintencia.GetNumAnswers())//Si los puntos ganados del examen son menores a las preguntas... se pierde
            {
                //Preguntas Erradas
                precintencia.SetNivel(NivelAnterior);
                precintencia.SetCountCajeros(CajerosNivelAnterior);
                precintencia.SetClientes(ClientesNivelAnterior);
                precintencia.SetPuntajeRiesgo(RiesgoNivelAnterior);
                precintencia.SetCountModulos(ModulosNivelAnterior);
                //Finalizar actividad para: Reiniciar core level despues de un perdida.
                GetComponent<Login>().UploadSc(NivelAnterior, CajerosNivelAnterior);

            }
            else//Si los puntos ganados en el examen son mayores a los puntos para nivel
            {
                GetComponent<IULevel>().Guardar();
            }
        }
    }
    /// <summary>
    /// Scores the answer to the question on screen, then loads the next question or the result.
    /// </summary>
    public void RespuestaExamen(int a)
    {
        if (a == NumCorrecta)
        {
            PuntosDelExamen++;
        }
        LoadPreguntasExamen();
    }
    public void GuardarResultados(string R)//Guardar resultados del realizado por un usuario. En su perfil<DB=Tabla respuestas examen>
    {
        GetComponent<Login>().UploadResultadoExamen(R);
    }

    /// <summary>
    /// Both players share ClipsFX, so two effects can play at once without cutting each other off.
    /// </summary>
    public void PlaySound(int a)
    {
        AudioFX.clip = ClipsFX[a];
        AudioFX.Play();
    }
    public void PlaySound2(int a)
    {
        AudioFX2.clip = ClipsFX[a];
        AudioFX2.Play();
    }
    public void SetSWBoton(bool a)
    {
        SWBoton = a;
    }

    public void TextAlerta(string newText)
    {
        TextDePrueba.text = TextDePrueba.text +":::"+newText;

    }
    //---------------Configuraciones --------------------------+
    public void ControlAudioMute()
    {

        if (!gameObject.GetComponent<AudioSource>().mute)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        
            IUButonSonido.sprite = IUSpriteSonido[0];
            PlayerPrefs.SetInt("SonidoMusica", 0);
        }
        else if (gameObject.GetComponent<AudioSource>().mute)
        {
            gameObject.GetComponent<AudioSource>().mute = false;
            IUButonSonido.sprite = IUSpriteSonido[1];
            PlayerPrefs.SetInt("SonidoMusica", 1);
        }

        Debug.Log(GetComponent<AudioSource>().mute);

    }

    public void AudioMuteEfectos()
    {
        // Each effects source is toggled on its own, so if only one was muted they stay out of
        // step. The icon follows AudioFX.
        AudioFX.mute = (AudioFX.mute) ? false : true;
        AudioFX2.mute = (AudioFX2.mute) ? false : true;
        IUButonEfectos.sprite = (AudioFX.mute) ? IUSpriteEfectos[0] : IUSpriteEfectos[1];
    }

    public void MuteDeLaMusica()
    {
      gameObject.GetComponent<AudioSource>().mute = true;
    }

    //---------------------------------------------------------+

    //--------------GRACIAS -------------
    public void IrGracias()
    {
        PanelResultado.SetActive(false);
        if (PuntosDelExamen < precintencia.GetNumAnswers())
        {
            TituloFinal.text = "¡Fallaste!";
            MensajeFinal.text = "No superaste el interrogatorio, pero siempre puedes volver a intentarlo, ¿Por qué no ahora?";
            ButtonCambiarNivel.SetActive(true);
            ButtonCreditos.SetActive(false);
            ImageWin.SetActive(false);
        }
        PanelGracias.SetActive(true);
    }

    //--------------GRACIAS FIN -------------

    public void IrPDF()
    {
        // Opens the glossary document with the platform's URL handler.
        Application.OpenURL("http://www.glossary-host.example/docs/glosario.pdf");
    }




}
