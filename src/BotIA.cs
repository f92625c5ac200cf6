/*
 * Drives one customer: a NavMeshAgent walks it to its destination while a flat sprite follows it
 * and the 3D model turns with its heading. On arrival it stops walking and greets. If it holds the
 * turn, it raises an alert and counts down its wait. When the wait runs out, it reports itself to
 * CoreLevel as unanswered and marks itself dead, and it is destroyed the next time it stands at
 * its destination. SetCajaFilas, SetCore, SetTiempoAtender and StartBot must supply their values
 * before Start and Update read them.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking; 

public class BotIA : MonoBehaviour{

    #region componentes de esta calse bot
    public NavMeshAgent agent;
    public Animator botAnimator;
    public Vector3 destination;
    public Transform Sprite,TranformBot3D;
    public SpriteRenderer spriteRender;
    private Vector3 lastPosition;
    Vector3 DeltaPosition;
    public bool Turno;
    CoreLevel Core;
    public SpriteRenderer SpriteAlert;
    public bool Muerte;
    private float TiempoAtender;
    /// <summary>
    /// All three arrays are indexed by IdCharacter, so each needs an entry for every id passed to
    /// StartBot.
    /// </summary>
    public Sprite[] SpritesCharacterF,SpritesCharacterE,FotoPerfilHV;
    private int IdCharacter,IdEnArreglo;
    public bool EstadoBotS,PuestoEnAlerta;
    public GameObject CanvasEnAlerta;
    private int dinero,riesgo;
    private string nombre;
    private int opscionCorrecta,acorrecta,aincorrecta;
    /// <summary>
    /// altura is the sprite's z offset from the agent. AuxTimepoAtender starts at 1, so the wait is
    /// TiempoAtender minus one second: with TiempoAtender at 5, the bot gives up after about 4
    /// seconds. With a value of 1 or less, it gives up on the first frame.
    /// </summary>
    private float altura=0.35f,AuxTimepoAtender=1;
    public CajasFilas cajaFilas;
    # endregion
    public void Start (){
        // Needs cajaFilas to be assigned already, through SetCajaFilas or the inspector.
        print(cajaFilas.idMapa);
    }

    #region comoponentes de la cola
    public void SetCajaFilas(CajasFilas _caja){
        cajaFilas=_caja;
    }
    public CajasFilas GetCajaFilas(){
        return cajaFilas;
    }
    #endregion
    #region compnentes aqui se encapsula todo los metodos
	public void StartBot(int idcharacter){
        IdCharacter=idcharacter;
	}
    //aqui se calcula la posision sobre el plano 3D y se visualiza la foto en esa posicion
    public void Update(){
        Motion3D();
        // Arrival means being within 0.2 units of the stored destination.
        if(Vector3.Distance(destination,transform.position) <.2f){         
            botAnimator.SetBool("caminar",false);  
            botAnimator.SetBool("saludar", true);
            if(Turno && !Muerte){
                // The sound plays only on the frame the alert first turns on, because this check
                // runs before the alert is enabled.
                if(SpriteAlert.enabled==false)Core.PlaySound(0);
                SpriteAlert.enabled=true;
                spriteRender.flipX=false;
                spriteRender.sprite=SpritesCharacterE[IdCharacter];

                if(AuxTimepoAtender<TiempoAtender){
                    AuxTimepoAtender+=Time.deltaTime;
                }else{
                    // NoContestarBot runs before TerminarDeAtender. Muerte is set last, so this
                    // branch runs only once.
                    EstadoBotS=true;
                    Core.NoContestarBot(this);
                    Core.TerminarDeAtender(this,cajaFilas.idMapa);
                    Muerte=true;
                }
                    

            }else if(Muerte){
                // A dead bot is removed only on a frame when it is within 0.2 of its destination,
                // so it first walks to any destination set meanwhile through SetDestino.
                Destroy(this.gameObject);
            }
        }else{
            botAnimator.SetBool("saludar",false);
            botAnimator.SetBool("caminar",true);
        }
    }


    public void Motion3D(){
        // The model turns only about y, copying the agent's heading. The sprite lies flat at 90
        // degrees about x and sits altura away from the agent on z.
        TranformBot3D.localRotation=Quaternion.Euler(0,gameObject.transform.eulerAngles.y,0);
        Sprite.rotation=Quaternion.Euler(90f,0,0);
        Vector3 pointRotation=transform.position;
        pointRotation.z += altura;
        Sprite.transform.position=pointRotation;    
    }

    public void SpriteMotion(){
        Sprite.rotation=Quaternion.Euler(90f,0,0);
        Vector3 pointRotation=transform.position;
        pointRotation.z += altura;
        Sprite.transform.position=pointRotation; 

		// lastPosition starts at the origin, so the first call treats the whole position as
		// movement. The sprite flips and changes only when x moves; movement along z alone changes
		// nothing.
		DeltaPosition=gameObject.transform.position - lastPosition;
		lastPosition=transform.position;

		if(DeltaPosition.x > 0){
			spriteRender.flipX=false;
			DestaCHaracterz();
		}
		else if(DeltaPosition.x < 0){
			spriteRender.flipX=true;
			DestaCHaracterz();
		}    
    }

    public void DestaCHaracterz(){
        // Moving toward +z shows the E sprite and moving toward -z shows the F sprite; with no z
        // movement the current sprite stays.
        if(DeltaPosition.z>0){
		spriteRender.sprite=SpritesCharacterE[IdCharacter];
		}
		else if(DeltaPosition.z<0){
			spriteRender.sprite=SpritesCharacterF[IdCharacter];
		}
	}
    /// <summary>
    /// Hides the alert sprite and canvas and stops the alert animation, which
    /// SetPuestoEnAlerta(false) does not do.
    /// </summary>
    public void Salir(){
		SpriteAlert.enabled=false;
		CanvasEnAlerta.GetComponent<Canvas>().enabled=false;
		CanvasEnAlerta.GetComponent<Animator>().SetBool("alerta",false);
    }
    #endregion
    #region los getter y seters de esta clase
    public void SetDestino(Vector3 _destino){
        destination =_destino;
        // Keeps its own copy so that Update tests arrival against the same point the agent walks
        // to.
        agent.destination=destination;
    }
    public void SetTurno(bool _Turno){
        Turno=_Turno;
    }
    public bool GetTurno(){
        return Turno;
    }
    public void SetCore(CoreLevel _Core){
        Core=_Core;
    }
    public void SetTiempoAtender(float _TiempoAtender){
        TiempoAtender=_TiempoAtender;
    }
    public Sprite GetFotoPerfilHV(){
        return FotoPerfilHV[IdCharacter];
    }


    //metodos getter y setter de hv
    public void Setdinero (int _dinero)
    {
        dinero = _dinero;
    }
    public int Getdinero ()
    {
        return dinero;
    }
    public void Setriesgo (int _riesgo)
    {
        riesgo = _riesgo;
    }
    public int Getriesgo ()
    {
        return riesgo;
    }
    public void Setnombre (string _nombre)
    {
        nombre = _nombre;
    }
    public string Getnombre ()
    {
        return nombre;
    }
    public void SetopscionCorrecta (int _opscionCorrecta)
    {
        opscionCorrecta = _opscionCorrecta;
    }
    public int GetopscionCorrecta ()
    {
        return opscionCorrecta;
    }

    public void SetIdEnArreglo(int pos){
        IdEnArreglo=pos;
    }
    public int GetIdEnArreglo(){
        return IdEnArreglo;
    }
    public bool GetEstadoBotS(){
        return EstadoBotS;
    }
    public void SetEstadoBotS(bool _estado){
        EstadoBotS=_estado;
    }
    public int Getacorrecta()
    {
        return acorrecta;
    }

    public void Setacorrecta(int _acorrecta)
    {
        acorrecta = _acorrecta;
    }

    public int Getaincorrecta()
    {
        return aincorrecta;
    }

    public void Setaincorrecta(int _aincorrecta)
    {
        aincorrecta = _aincorrecta;
    }

    public int GetIdCharacter()
    {
        return IdCharacter;
    }


    public void SetMuerte(bool _muerte){
        Muerte=_muerte;
    }
    public void SetPuestoEnAlerta(bool _PuestoEnAlerta){
        // Only true shows the canvas; false just clears the flag.
        if(_PuestoEnAlerta){
            CanvasEnAlerta.GetComponent<Canvas>().enabled=true;
            CanvasEnAlerta.GetComponent<Animator>().SetBool("alerta",true);
        }
		PuestoEnAlerta=_PuestoEnAlerta;
    }
    public bool GetPuestoEnAlerta(){
        return PuestoEnAlerta;
    }


    #endregion
}
