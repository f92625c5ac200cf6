/*
 * Drives the player UI. It shows the saved name, marks level-select buttons as won, open or locked
 * from the saved level string, and steps through instruction pages before enabling CoreLevel. It
 * also handles the quit prompt and scene changes through ControlEcenas. Mensajes shows an alert
 * panel that Update closes on the next left click, and TiendaModulos uses it for its purchase
 * warnings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDataPlayer : MonoBehaviour
{
    public Text Nombre;
    public PersonaDB precintencia;
    public Image[] BloqueoImagenes;
    public GameObject[] IntrucionesTexto;
    public ControlEcenas controlEcenas;
    /// <summary>
    /// Index of the next instruction page to show. It increases on every call to PanelInstruciones.
    /// </summary>
    int count=0;
    public Sprite[] SpriteGano;
    public GameObject PanerInstrucciones,PanelPregunta;
    public CoreLevel coreLevel;
    public GameObject PanelCargando,PanelMensajesAlerta;
    public Text TituloMensaje;
    public string[] textSplit;
    public void Start()
    {
        if (Nombre != null)
        {
            Nombre.text = precintencia.GetNombre();
        }
        RefreshUINivel();
        PanelInstruciones();
    }

    public void Update()
    {

        if(PanelMensajesAlerta.activeInHierarchy == true)
        {
            // Any left click closes the alert, wherever it lands.
            if (Input.GetMouseButtonDown(0))
            {
                PanelMensajesAlerta.SetActive(false);
            }
        }
        
    }
    public void PanelInstruciones()
    {
        // Each call shows page count, and earlier pages are left as they are. Once count passes
        // the last page, the panel hides and CoreLevel is enabled so the level can start. With no
        // pages, nothing happens.
        if(IntrucionesTexto.Length != 0)
        {
            if (count < IntrucionesTexto.Length)
            {
                IntrucionesTexto[count].SetActive(true);
            }
            else
            {
                PanerInstrucciones.SetActive(false);
                coreLevel.enabled = true;
                
            }
        count++;
        }

    }

    public void RefreshUINivel()
    {
        // An enabled lock image means the level cannot be started, either because it is locked or
        // because it is already won. Image 0 is always cleared, so the first level stays playable.
        textSplit = precintencia.GetNivel().Split(',');
        if (BloqueoImagenes.Length != 0)
        {
            BloqueoImagenes[0].enabled = false;
            for (int i=0;BloqueoImagenes.Length > i; i++)
            {
                if(i < textSplit.Length)
                {
                    // When the last saved entry is not "0", every level up to i shows its win
                    // sprite and level i+1 opens. For example, "1,1" marks levels 0 and 1 as won
                    // and opens level 2.
                    if (i == (textSplit.Length - 1) && textSplit[i] != "0")
                    {
                        if (i+1 < BloqueoImagenes.Length)
                        {
                            for (int j = 0; j<=i; j++)
                            {
                                BloqueoImagenes[j].color = new Color(1, 1, 1);
                                BloqueoImagenes[j].sprite = SpriteGano[j];
                                BloqueoImagenes[j].enabled = true;
                            }
                            BloqueoImagenes[i+1].enabled = false;
                        }
                    }
                    else
                    {
                        // A seven-entry save combined with a recorded exam score marks every level
                        // up to i as won.
                        if (textSplit.Length == 7)
                        {
                            if (precintencia.GetPuntosExamen() != "0/0" && precintencia.GetPuntosExamen() != string.Empty)
                            {
                                for (int j = 0; j <= i; j++)
                                {
                                    BloqueoImagenes[j].color = new Color(1, 1, 1);
                                    BloqueoImagenes[j].sprite = SpriteGano[j];
                                    BloqueoImagenes[j].enabled = true;
                                }
                            }
                        }
                    }
                }    
            }
        }
    }

    public void AparecePregunta()
    {
        PanelPregunta.SetActive(true);
    }

    public void SalirJuego()
    {
        PanelPregunta.SetActive(false);

        Application.Quit();
    }
    public void CancelarPregunta()
    {
        PanelPregunta.SetActive(false);
    }

    public void LoadNivel(int a)
    {
        
        // The codes 100 and 101 load the level-select and login scenes. Any other value is treated
        // as a level index.
        if(a == 100)
        {
            controlEcenas.LoadNivel("SeleccionNiveles");
        }
        else
        {
            if (a==101)
            {
                controlEcenas.LoadNivel("Login");
            }
            else
            {
                // The level can be entered only while its lock image is disabled. In that case the
                // chosen level is saved and the shared "Nivel0" scene loads.
                if (!BloqueoImagenes[a].enabled)
                {
                    precintencia.SetActualNivelCursando(a);
                    controlEcenas.LoadNivel("Nivel0");
                }
                else
                {
                    string[] arr = precintencia.GetNivel().Split(',');
                    // The message depends on the saved entry count. Seven entries means the whole
                    // game is finished. Otherwise, an index below the count means that level is
                    // already passed.
                    if (arr.Length == 7)
                    {
                        Mensajes("¡Felicitaciones! ya has superado todos los niveles del juego, espera pronto nuevos retos");
                    }
                    else
                    {
                        if (arr.Length > a)
                        {
                            Mensajes("Ya has superado este nivel. ¡Intenta superar uno nuevo!");
                        }
                        else
                        {
                            Mensajes("No has superado todavia el nivel anterior. ¡Superalo para desbloquear este!");
                        }
                    }
                }
            }
            

        }

        
    }
    
    public void Mensajes(string msj)
    {
        PanelMensajesAlerta.SetActive(true);
        TituloMensaje.text = msj;
    }
    
}
