/*
 * Runs the in-level interface: it tracks a risk percentage and a client total, shows both on
 * sliders and texts, and decides win or loss when either reaches its cap. Start loads the level's
 * intro texts and the saved totals from CoreLevel. After that, Update advances the elapsed-time
 * clock, the scrolling news ticker and the risk-alert timeout every frame. SetPuntos and
 * SetClientes are the entry points for changes: they refresh the UI, fire threshold alerts and may
 * call ComprabarPuntos, which ends the level through Finface. On a win, Guardar merges the elapsed
 * seconds into the per-level times kept by PersonaDB and starts an upload, while ComprobarNumCedes
 * and ChangeMap control which office maps the camera can visit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Its methods fetch CoreLevel, TiendaModulos, TiendaControles, Login and an AudioSource with
/// GetComponent, so those components must sit on the same GameObject.
/// </summary>
public class IULevel : MonoBehaviour {

	/// <summary>
	/// Risk percentage, kept between 0 and SliderPuntos.maxValue by SetPuntos and shown with a "%"
	/// suffix.
	/// </summary>
	private int Puntos;
	/// <summary>
	/// Client total, capped above at SliderClientes.maxValue by SetClientes but not clamped below
	/// by RestarClientes.
	/// </summary>
	private int Clientes;


	public Slider SliderPuntos;
	public Slider SliderClientes;

	public Text TextPuntos;
	public Text TextClientes;

	public Image[] FlechasSlider;
	public Sprite[] FlechasImagenes;
	/// <summary>
	/// Index 0 is the arrow toward the previous map and index 1 the arrow toward the next one,
	/// matching the direction ChangeMap moves MapaActual.
	/// </summary>
	public GameObject[] FlechasCuerpo;

	/// <summary>
	/// Elapsed level time in seconds; despite the countdown naming it only grows, and Guardar
	/// stores its integer part.
	/// </summary>
	public float ContAtrasAlertas;
	public Text TextCuentaAtras;

	public GameObject PanelAlarmaTime;
	public Text TextAlertas;

	/// <summary>
	/// Shared by every currency string in this class, so the negative pattern set in Start applies
	/// to all client labels.
	/// </summary>
	NumberFormatInfo nfi = new CultureInfo("es-CO", true).NumberFormat;

	/// <summary>
	/// Starts as whatever the inspector holds; ComprobarNumCedes appends entries from
	/// EcenasMapasAll in order.
	/// </summary>
	public List<Transform> EcenasMapas;
	public Transform[] EcenasMapasAll;

	public Transform MainCamera;
	public int MapaActual;

	public RectTransform rectTransformNoticia;
	public bool SwNoticias;
	public GameObject panelNoticias;
	/// <summary>
	/// Distance the ticker text scrolls left before it jumps back to 0, set from the message length
	/// in LounchNoticia.
	/// </summary>
	private float countuLargo;
	public Text textNoticia;

	public int MaxRiesgo;

	public GameObject ArrarMsn;
	public Image ImageMenu;
	public Text TituloFinalMensajesPartida;
	public Text MensajesFinalPartida;

	public Transform PivotePuntos;
	public GameObject PrefPuntosText;

	public Transform PivoteClientes;
	public GameObject PrefClientesText;

	public GameObject ImageNoticiasAlertas;

	/// <summary>
	/// Risk thresholds walked in array order by AlertarRiesgo; IDRiesgos points at the next one not
	/// yet passed.
	/// </summary>
	public int[] RiesgosAlertas;
	/// <summary>
	/// Lower edge of the current risk band: dropping below it moves the alert index back one step.
	/// </summary>
	public int MarcaAnterior;
	private int MarcaActual;
	private int IDRiesgos;
	private float CountAlertRiesgo;
	/// <summary>
	/// Starts true, so the alert image is also hidden about five seconds after the level opens.
	/// </summary>
	private bool SWAlerta = true;
	public Animator AnimatorAlertaRiesgo;

	/// estados del juego
	private bool SwDespues = false;

	public ControlEcenas controlEcena;
	public PersonaDB personaDB;


	public GameObject PanelGuardando;

	/// <summary>
	/// When false, Start swaps in the Demo sprite and Guardar only rewrites the level-time string,
	/// without appending, uploading or saving totals.
	/// </summary>
	public bool guardarPorNivel = true;

	//nivel
	public Vector3[] ConfiguracionNivel;

	//cedes
	public int[] ConfiguracionCedes;

	//demo
	public Sprite Demo;
	public SpriteRenderer Mapa2;

	//TiempoNivel
	public GameObject TiempoNivel;
	public Text TextTiempo;



	//ResultadosRiesgo
	public GameObject[] GameOResultadosR;
	public GameObject[] ImageResultados;
	public Slider[] SliderResultadosR;
	public Text[] TextResultadosR;

	public GameObject[] NoticieExpand;

	//Iniciales
	public Sprite[] LevelImageIniciales;
	public Image icono;
	public string[] NivelIniciales;
	public string[] TitulosIniciales;
	public string[] MensajesIniciales;
	public string[] TipsIniciales;

	public Text TextInicial;
	public Text TextTitulos;
	public Text TextTips;

	public Text TextNivel;

	public GameObject PanelInicioExamen;

	//sonidos
	public Image IUButonSonidos;
	public Sprite[] IUSpriteSonidos;

	public GameObject Noticias;

	public Text textoBotonExamenLevel7;

	public GameObject PanelPrecarga;


	public Image[] BloqueoCompraModulo;

	public Sprite[] ImagenesNiveles;
	public Image ImagenNivelActual;

		public GameObject[] NoticieExpand2;

	// Use this for initialization
	public void Start () {
		// Changes the shared format object before any currency text is produced, so every C0
		// string below uses negative pattern 1.
		nfi.CurrencyNegativePattern = 1;

		Noticias.SetActive(false);
		PanelPrecarga.SetActive(false);
		// The current level number indexes this array and the ones below, so each needs an entry
		// per level; the switch covers levels 0 to 6 and leaves the texts unchanged otherwise.
		icono.sprite = LevelImageIniciales[personaDB.GetActualNivelCursando()];

		// Only the entry matching the current level is shown in each of the two arrays, so
		// NoticieExpand2 must be at least as long as NoticieExpand.
		for (int i = 0; i < NoticieExpand.Length; i++){
			if (i == personaDB.GetActualNivelCursando()){
				NoticieExpand[i].SetActive(true);
				NoticieExpand2[i].SetActive(true);
			}else{
				NoticieExpand[i].SetActive(false);
					NoticieExpand2[i].SetActive(false);
			}
		}


		switch (personaDB.GetActualNivelCursando()){
			case 0:
				TextInicial.text = "Sabemos que eres una persona bastante observadora y eficiente a la hora de identificar cualquier situación de riesgo de Lavado de Activos y Financiación del Terrorismo. \nEn este nivel debes estar atento(a) y verificar los datos básicos de los clientes, para que el proceso de vinculación sea exitoso. \nY además, <color=#00FFFFFF>debes revisar el resultado de cruce de listas restrictivas o de PEPs (Personas Expuestas Políticamente o Públicamente).</color>";	
				TextTips.text = "Recuerda controlar el Riesgo con la herramienta <color=#FFFFFFFF>\"Cruce en listas y Formato de vinculación 1\".</color> \nSi es la primera vez que juegas, no olvides ver el tutorial del juego (Cómo Jugar).";
			break;

			case 1:
				TextInicial.text = "Parece que aprendes rápido y que controlas el <color=#00FFFFFF>\"Nivel de riesgo\"</color> muy bien, es tiempo de conocer más a fondo a los clientes, saber sus actividades económicas, ocupaciones, y así identificar y controlar cualquier riesgo de LA/FT.";	
				TextTips.text = "Recuerda mantenerte al día con las <color=#FFFFFFFF>ÚLTIMAS NOTICIAS</color>, en ellas encontrarás algunas pistas que te ayudarán en tu camino al éxito. \nLas herramientas <color=#FFFFFFFF>“Formato de vinculación 1 y 2”</color> son muy importantes en este nivel.";
			break;

			case 2:
				TextInicial.text = "<color=#00FFFFFF>¡Vas muy bien!</color> En este nuevo nivel le prestaremos una especial atención a la documentación y debido diligenciamiento de esta. \n<color=#00FFFFFF>Una herramienta de manejo de bases de datos sería un control muy útil para que puedas cumplir con tu objetivo.</color> \nSigue adelante pero no descuides lo aprendido en los niveles anteriores.";
				TextTips.text = "Recuerda controlar el Riesgo con las herramientas <color=#FFFFFFFF>\"Formato de vinculación 1 y 2, y Bases de datos\".</color> \nTe recomendamos <color=#FFFFFFFF>\"Mejorar tus servicios\"</color> para lograr más rapidez y eficacia. \nAdemás, recuerda lo aprendido hasta el momento y evita tener relación con aquellos clientes que se niegan a brindarte información.";

			break;

			case 3:
				TextInicial.text = "<color=#00FFFFFF>¡FELICITACIONES!</color>, a partir de ahora puedes administrar dos oficinas. \nCompra una nueva, en las mejoras de tus servicios, después haz clic en la flecha verde para intercambiar entre ellas. \nYa conoces el historial de tus clientes y es el momento de monitorear sus movimientos financieros, para saber lo que pasa realmente dentro de tu compañía, <color=#00FFFFFF>es de suma importancia conocer el detalle diario o semanal de estos registros.</color>";	
				TextTips.text = "Recuerda controlar el riesgo con la herramienta <color=#FFFFFFFF>\"Monitoreo transaccional 1\".</color> \nAdemás, evita tener relación con aquellos clientes que se niegan a brindarte información.";
			break;

			case 4:
				TextInicial.text = "Controlar el riesgo de LA/FT en tu compañía depende mucho de cómo interpretes estas señales, trata de monitorear las transacciones y revisar las cosas sospechosas que puedan estar sucediendo, <color=#00FFFFFF>recuerda apoyarte en las últimas noticias y con todos los controles que tienes a disposición.</color>";
				TextTips.text = "Recuerda controlar el Riesgo con la herramienta <color=#FFFFFFFF>\"Monitoreo transaccional 1 y 2\".</color> \nAdemás, evita tener relación con aquellos clientes que se niegan a brindarte información.";
			break;

			case 5:
				TextInicial.text = "Estas son operaciones que no puedes dejar pasar por alto, debes actuar de inmediato según la situación, <color=#00FFFFFF>las puedes reconocer porque son acciones que presentan inconsistencias con el perfil económico del cliente y su comportamiento financiero.</color>";	
				TextTips.text = "Recuerda usar todas las herramientas disponibles para controlar el riesgo. \nAdemás, <color=#FFFFFFFF>evita tener relación con aquellos clientes que se niegan a brindarte información.</color>";
			break;

			case 6:
				TextInicial.text = "Hay que ser más drástico y por eso es vital <color=#00FFFFFF>reconocer las operaciones sospechosas, estas son acciones que previamente se identificaron como inusuales y ocasionan sospechas directas con el lavado de activos, fraude, financiación del terrorismo y/o acciones ilícitas entre otras.</color> \nNo puedes titubear al momento de tomar las acciones necesarias.";	
				TextTips.text = "Recuerda usar todas las herramientas disponibles para controlar el riesgo, leyendo detalladamente la información que suministra cada cliente. \nAdemás, <color=#FFFFFFFF>evita tener relación con aquellos clientes que se niegan a brindarte información.</color>";
			break;
		}

		TextNivel.text = NivelIniciales[personaDB.GetActualNivelCursando()];
		TextTitulos.text = TitulosIniciales[personaDB.GetActualNivelCursando()];

		ImagenNivelActual.sprite = ImagenesNiveles[personaDB.GetActualNivelCursando()];



		//Riesgo, cliente and sliders
		MarcaActual = RiesgosAlertas[IDRiesgos];
		ReloadIUPuntos();
		ReloadIUClientes();

		MaxRiesgo = (int)ConfiguracionNivel[personaDB.GetActualNivelCursando()].z;
		SliderClientes.maxValue = ConfiguracionNivel[personaDB.GetActualNivelCursando()].y;
		// Saved totals replace the starting values, and the UI refresh is repeated so sliders show
		// them against the level's caps.
		Clientes = gameObject.GetComponent<CoreLevel>().precintencia.GetClientes();
		Puntos = gameObject.GetComponent<CoreLevel>().precintencia.GetPuntajeRiesgo();

		ReloadIUClientes();
		ReloadIUPuntos();

		if (!guardarPorNivel)
			Mapa2.sprite = Demo;

		// PlayerPrefs.GetInt returns 0 for a missing key, so a player with no stored setting
		// starts muted; values other than 0 or 1 leave the audio as it is.
		if (PlayerPrefs.GetInt("SonidoMusica") == 0){
			GetComponent<AudioSource>().mute = true;
			IUButonSonidos.sprite = IUSpriteSonidos[0];
		}else if (PlayerPrefs.GetInt("SonidoMusica") == 1){
			GetComponent<AudioSource>().mute = false;
			IUButonSonidos.sprite = IUSpriteSonidos[1];
		}
	}


	/// <summary>
	/// Noticias
	/// </summary>
	/// <param name="mensaje">Mensaje.</param>
	public void LounchNoticia(string mensaje){

		// Integer arithmetic runs before the float store, so a 100-character message gives 828200
		// / 852 = 972.
		countuLargo = (mensaje.Length*8282)/852;
		SwNoticias = true;
		textNoticia.text = mensaje;
		
	}

	private void PassNoticie(){
			// Moves the text left at 50 units per second while it is within range and a message is
			// active; once past -countuLargo it returns to 0, so the ticker loops for as long as
			// SwNoticias stays true.
			if (rectTransformNoticia.anchoredPosition.x >= -countuLargo && SwNoticias){
				panelNoticias.SetActive(true);
				float v = rectTransformNoticia.anchoredPosition.x-Time.deltaTime*50;
				rectTransformNoticia.anchoredPosition = new Vector2(v,rectTransformNoticia.anchoredPosition.y);				
			}else if (rectTransformNoticia.anchoredPosition.x <= -countuLargo){				
				rectTransformNoticia.anchoredPosition = new Vector2(0,rectTransformNoticia.anchoredPosition.y);
			}
	}

	private void AlertaRiesgoAni(){
		if (SWAlerta){
			// Keeps the alert image visible for five seconds of frame time after
			// EjecutarAlertaDeRIesgo sets SWAlerta, then hides it and resets the timer for the
			// next alert.
			if (CountAlertRiesgo < 5){
				CountAlertRiesgo+=Time.deltaTime;				
			}else{
				ImageNoticiasAlertas.SetActive(false);
				SWAlerta = false;
				CountAlertRiesgo = 0;
			}
		}
	}

	//comporobar la terminacion o continuacion del juego
	// Update is called once per frame
	public void Update () {
		// The clock only advances while CoreLevel is active and enabled, so pausing that component
		// freezes the elapsed time.
		if (gameObject.GetComponent<CoreLevel>().isActiveAndEnabled){
			CuentaAtrasAlarma();		
		}		
		PassNoticie();
		AlertaRiesgoAni();		
	}

	//Termino del juego
	public void ComprabarPuntos(){
		// Three outcomes: risk at its cap loses, clients at their cap with risk at or above
		// MaxRiesgo loses, anything else wins. With a cap of 100 and MaxRiesgo 60, full clients
		// and 45% risk win, while 70% loses.
		if (Puntos >= SliderPuntos.maxValue){
			TituloFinalMensajesPartida.text = "<color=#0E0044FF>¡LO SENTIMOS!</color>";
			MensajesFinalPartida.text = "<color=#000000FF>Tu nivel de riesgo es intolerable, y las consecuencias son fatales</color>";
			Finface(false);
		}else if (Clientes >= SliderClientes.maxValue && Puntos >= MaxRiesgo) {
			TituloFinalMensajesPartida.text = "<color=#0E0044FF>¡LO SENTIMOS!</color>";
			MensajesFinalPartida.text = "<color=#000000FF>Tu nivel de riesgo es intolerable, y las consecuencias son fatales</color>";
			Finface(false);
		}else{
			TituloFinalMensajesPartida.text = "<color=#FFEC00FF>¡FELICITACIONES!</color>";
			MensajesFinalPartida.text = "<color=#FFFFFFFF>Lograste superar el nivel controlando correctamente el riesgo</color>";
			Finface(true);
		}		
	}

	/// <summary>
	/// a is true on a win. Index 0 of the result arrays holds the win view and index 1 the loss
	/// view, so each branch hides the other's entries and copies the risk slider and text into its
	/// own.
	/// </summary>
	private void Finface(bool a){
		TiempoNivel.SetActive(a);

		SwDespues = a;
		ArrarMsn.SetActive(true);
		// Pauses play and music before any sound or save, so the clock and other per-frame effects
		// stop at the moment the level ends.
		gameObject.GetComponent<CoreLevel>().realPause(true);
		gameObject.GetComponent<CoreLevel>().MuteDeLaMusica();

		if (a){
			TextTiempo.text = TextCuentaAtras.text;
			GameOResultadosR[1].SetActive(false);
			ImageResultados[1].SetActive(false);
			SliderResultadosR[0].value = SliderPuntos.value;
			TextResultadosR[0].text = TextPuntos.text;

			gameObject.GetComponent<CoreLevel>().PlaySound2(5);

			// Level 6 leads to the exam and skips Guardar, so its time is never merged into the
			// saved level string here.
			if (personaDB.GetActualNivelCursando() == 6){
				textoBotonExamenLevel7.text = "IR A EXAMEN";
			}else{
				textoBotonExamenLevel7.text = "IR AL SIGUIENTE NIVEL";
				Guardar();
			}
			
			
		}else{
			GameOResultadosR[0].SetActive(false);
			ImageResultados[0].SetActive(false);
			SliderResultadosR[1].value = SliderPuntos.value;
			TextResultadosR[1].text = TextPuntos.text;

			gameObject.GetComponent<CoreLevel>().PlaySound2(4);
		}
	}

	public void ButtonTerminatNivel(){
		// A won level moves on to the exam or to level selection; a lost one reloads the same
		// level.
		if (SwDespues){
			if (personaDB.GetActualNivelCursando() == 6){
				Noticias.SetActive(false);
				PanelInicioExamen.SetActive(true);
			}else{
				controlEcena.LoadNivel("SeleccionNiveles");
			}
		}else{
			controlEcena.ReloadLevel();			
		}
	}

	/// <summary>
	/// Puntos
	/// </summary>
	/// <returns>The puntos.</returns>
	public int GetPuntos(){
		return Puntos;
	}
	/// <summary>
	/// The new total is clamped into [0, max]. With max 100, 95 plus 10 becomes 100 and ends the
	/// level at once, while 3 minus 5 becomes 0 with no end check.
	/// </summary>
	public void SetPuntos(int puntos){
		if(Puntos+puntos >= 0){
			if (Puntos+puntos < SliderPuntos.maxValue){
				Puntos+=puntos;
			}else{
				Puntos=(int)SliderPuntos.maxValue;
				ReloadIUPuntos();
				ComprabarPuntos();
			}
		}else{
			Puntos = 0;
		}
		// Runs after any clamping, so the alert bands see the final value; a zero change refreshes
		// the UI but spawns no floating label.
		AlertarRiesgo();
		ReloadIUPuntos();		
		if (puntos != 0)
			IntancieAniPuntos(puntos);
	}

	public void ReloadIUPuntos(){
		SliderPuntos.value = Puntos;

		TextPuntos.text = Puntos+"%";
	}

	public void IntancieAniPuntos(int punto){		
		// The label is parented with worldPositionStays false, so its position follows the pivot's
		// local space, and it is destroyed after one second.
		GameObject a = Instantiate(PrefPuntosText, new Vector2(PivotePuntos.position.x,PivotePuntos.position.y),Quaternion.Euler(Vector3.zero));
		a.transform.SetParent(PivotePuntos.transform,false);
		string b = "";
		// Only non-negative values get a "+"; negative ones already carry their sign, so a value
		// of 0 would show "+0%".
		if (punto >=0)
			b="+";
		a.GetComponent<Text>().text = b+punto+"%";
		Destroy(a,1);
	}

	public void AlertarRiesgo(){
		print(Puntos+"     "+MarcaActual);
		print(IDRiesgos+"  "+RiesgosAlertas.Length);
		// Moves up past every threshold the risk exceeds. With thresholds {20,40,60}, index 0 and
		// risk 45, the index goes to 1 and then 2, MarcaAnterior becomes 20 and MarcaActual 60; at
		// 70 the index reaches 3, equal to the length, so MarcaActual becomes 120 and no further
		// upward alert fires.
		if (Puntos > MarcaActual && IDRiesgos < RiesgosAlertas.Length){
			IDRiesgos++;
    		for (int i = IDRiesgos; i < RiesgosAlertas.Length; i++){
    			// Tests the element at IDRiesgos rather than i; once one threshold is not passed,
    			// every later iteration repeats that same failing test.
    			if (Puntos > RiesgosAlertas[IDRiesgos]){
    				IDRiesgos++;
    			}
    		}
			MarcaAnterior = MarcaActual;

			EjecutarAlertaDeRIesgo();
			Debug.Log("[[[[[[[[[[[[[[[[[[ REVISAR ERROR "+IDRiesgos+"  "+RiesgosAlertas.Length);
			if (IDRiesgos == RiesgosAlertas.Length){
				MarcaActual=120;
			}else{
				MarcaActual = RiesgosAlertas[IDRiesgos];
			}
		}else if(Puntos < MarcaAnterior){
			IDRiesgos--;
			if (IDRiesgos != 0){
				MarcaAnterior = RiesgosAlertas[IDRiesgos-1];
			}else{
				MarcaAnterior = 0;
			}
			MarcaActual = RiesgosAlertas[IDRiesgos];
		}
	}

	private void EjecutarAlertaDeRIesgo(){
		gameObject.GetComponent<CoreLevel>().PlaySound2(3);

		ImageNoticiasAlertas.SetActive(true);
		SWAlerta = true;
		// The animator state equals the new threshold index, so it needs a state for every value
		// from 1 to RiesgosAlertas.Length.
		AnimatorAlertaRiesgo.SetInteger("Estado",IDRiesgos);
	}

	public int GetClientes(){
		return Clientes;
	}

	public void SetClientes(int clientes){
		// Reaching the cap clamps Clients to it and runs the end check, which can only win or lose
		// from here since ComprabarPuntos always finishes the level.
		if(Clientes+clientes < SliderClientes.maxValue	){
			Clientes+=clientes;
		}else{
			Clientes=(int)SliderClientes.maxValue;
			ComprabarPuntos();
		}
		ReloadIUClientes();
		if (clientes != 0)
			IntancieAniClientes(clientes);
	}

	public void RestarClientes(int clientes){
		Clientes-=clientes;
		ReloadIUClientes();
	}

	public void ReloadIUClientes(){
		SliderClientes.value = Clientes;

		// "C0" formats as currency with no decimals using the shared es-CO number format.
		TextClientes.text = Clientes.ToString("C0", nfi);
	}

	public void IntancieAniClientes(int punto){		
		GameObject a = Instantiate(PrefClientesText, new Vector2(PivoteClientes.position.x,PivoteClientes.position.y),Quaternion.Euler(Vector3.zero));
		a.transform.SetParent(PivoteClientes.transform,false);
		string b = "";
		if (punto >=0)
			b="+";
		a.GetComponent<Text>().text = b+punto.ToString("C0", nfi);
		Destroy(a,1);
	}
	
	public void IndicadoresMapa(bool a)
	{
	}

	//Cuenta atras del tiempo
	private void CuentaAtrasAlarma(){
		// Shows whole minutes and zero-padded seconds: 125.7 seconds gives Floor(2.09) = 2 and 125
		// % 60 = 5, so "2:05".
		TextCuentaAtras.text = string.Format("{0:0}:{1:00}",Mathf.Floor(ContAtrasAlertas/60),(Mathf.Floor(ContAtrasAlertas)%60));
		ContAtrasAlertas+=Time.deltaTime;
	}
	
	public void LoadCambioDeEcena()
	{
		Noticias.SetActive(true);
		// Hides the back arrow on the first map, the forward arrow on the last, both when there is
		// only one map, and otherwise shows both, then moves the camera to the selected map.
		if (EcenasMapas.Count !=1){
			if (MapaActual+1 == EcenasMapas.Count){	
				FlechasCuerpo[1].SetActive(false);
				FlechasCuerpo[0].SetActive(true);
			}else if (MapaActual == 0){
				FlechasCuerpo[0].SetActive(false);
				FlechasCuerpo[1].SetActive(true);
			}else{
				FlechasCuerpo[1].SetActive(true);
				FlechasCuerpo[0].SetActive(true);
			}
		
		}else{
			FlechasCuerpo[0].SetActive(false);
			FlechasCuerpo[1].SetActive(false);
		}
		MainCamera.position = EcenasMapas[MapaActual].position;
	}
	
	public void ChangeMap(bool a)
	{		
		if (a){
			// Steps are bounded to the list, so a click past either end does nothing and the view
			// is not refreshed.
			if(MapaActual+1 < EcenasMapas.Count){
				MapaActual+=1;
				LoadCambioDeEcena();				
			}
		}else{
			if(MapaActual > 0){
				MapaActual-=1;
				LoadCambioDeEcena();				
			}
		}
	}

	public void Guardar(){
		// The saved level string holds one comma-separated entry per level with the elapsed
		// seconds, where 0 means not yet recorded.
		string[] x = personaDB.GetNivel().Split(","[0]);
		int ArraApend = (int)ContAtrasAlertas;
		string LevelResult="";
		if (personaDB.GetActualNivelCursando() <= x.Length-1){
			// Keeps the lower time. With "90,0" on level 1 and 120 seconds, the 0 is replaced,
			// giving "90,120"; on level 0 with 100 seconds, 90 stays, so the saving panel is
			// hidden and nothing is written.
			if ((ArraApend < int.Parse(x[personaDB.GetActualNivelCursando()])) || int.Parse(x[personaDB.GetActualNivelCursando()]) == 0){
				x[personaDB.GetActualNivelCursando()] = ArraApend+"";
			}else{
				FinLoad();
				return;
			}
		}else{
			// A level index past the end of the list makes the time a new entry, appended after
			// the existing ones only when guardarPorNivel is set.
			LevelResult = ArraApend+"";
		}

		string ArraJoin="";
		for (int i = 0;
			i < x.Length; i++) {
			ArraJoin+=x[i];
			if (i < x.Length-1 )
				ArraJoin+=",";
		}
		if (guardarPorNivel && LevelResult.Length!=0)
			ArraJoin+=","+LevelResult;
			print("guardamos el puntaje en dbNivel:: "+ArraJoin);
			personaDB.SetNivel(ArraJoin);
			if (guardarPorNivel){
			// The saving panel stays visible until FinLoad is called.
			PanelGuardando.SetActive(true);
			// The totals and module count are written before the upload, which receives the joined
			// time string and the office list.
			gameObject.GetComponent<TiendaModulos>().LoadInCajasPer();
			personaDB.SetClientes(Clientes);
			personaDB.SetPuntajeRiesgo(Puntos);
			personaDB.SetCountModulos(gameObject.GetComponent<TiendaControles>().modulos);
			print(PersonaDB.getInstance().GetActualNivelCursando());

			gameObject.GetComponent<Login>().UploadSc(ArraJoin,personaDB.GetCountCajeros());
			print("intentamos guardar");
		}

	
	}
	public void FinLoad(){
		PanelGuardando.SetActive(false);
	}

	public void FinLoadExamen(){
		PanelInicioExamen.SetActive(false);
	}

	public int GetMapaActual(){
		return MapaActual;
	}

	public void ComprobarNumCedes(){
		// The office list is semicolon-separated with one entry per owned office; fewer entries
		// than this level's ConfiguracionCedes value disables lock image 4.
		string[] x = personaDB.GetCountCajeros().Split(";"[0]);
		int j=personaDB.GetActualNivelCursando();
		if (x.Length < ConfiguracionCedes[j]){
			BloqueoCompraModulo[4].enabled = false;
		}		
			x = personaDB.GetCountCajeros().Split(";"[0]);
			print(x.Length);
			// Adds one map per office in EcenasMapasAll order, so owning two offices unlocks the
			// first two maps; each call appends again without clearing the list.
			for (int i = 0; i < x.Length; i++)
				EcenasMapas.Add(EcenasMapasAll[i]);
		LoadCambioDeEcena();
	}

	/////camaras
	public void PersistenciaCajeros(string a){
		personaDB.SetCountCajeros(a);
	}



}
