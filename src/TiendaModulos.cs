/*
 * Runs the shop for cashier modules and extra offices across several maps, working with IULevel,
 * CoreLevel and UIDataPlayer on the same or linked objects. Update recomputes a cashier cap every
 * frame from the current level and map, then locks or unlocks the four purchase buttons. Saved
 * state is a string where ';' separates maps and ',' separates cashier sprite indices. LoadCajeros
 * rebuilds the scene from that string, the purchase methods spend clients and extend it, and
 * LoadInCajasPer writes it back. IdSelect holds the target map and must be set before
 * ComprarCajeroNew runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class TiendaModulos : MonoBehaviour
{
    public List<CajasFilas> Cajeros;
    public List<CajasFilas> CajeroCompra;
    public int[] PreciosCompraCajeros;
    public GameObject[] GameObjectCajeros;
    public GameObject panelVentaModulo;
    public GameObject HumoCajero;
    public int IdSelect;
    public string[] EstadoCajas;
    public Sprite[] SpriteCajeros;
    public int[] cajerosEnEscena;
    public UIDataPlayer mens;
    private int LimiteCajeros;
    public UnityEngine.UI.Image ImageMsgAlert;
    public Sprite[] SpriteAlert;

    public void Update()
    {
        // Levels 3 to 5 give map 0 a cap of 3 and other maps a smaller one. For example, level 5
        // on map 1 gives 2. A level outside 0 to 6 leaves the previous frame's cap unchanged.
        switch (gameObject.GetComponent<IULevel>().personaDB.GetActualNivelCursando())
        {
            case 0:
                LimiteCajeros = 1;
                break;
            case 1:
                LimiteCajeros = 2;
                break;
            case 2:
                LimiteCajeros = 3;
                break;
            case 3:
                if(gameObject.GetComponent<IULevel>().GetMapaActual() == 0)
                {
                    LimiteCajeros = 3;
                }
                else
                {
                    LimiteCajeros = 1;
                }
                break;
            case 4:
                if (gameObject.GetComponent<IULevel>().GetMapaActual() == 0)
                {
                    LimiteCajeros = 3;
                }
                else
                {
                    LimiteCajeros = 1;
                }
                break;
            case 5:
                if (gameObject.GetComponent<IULevel>().GetMapaActual() == 0)
                {
                    LimiteCajeros = 3;
                }
                else
                {
                    LimiteCajeros = 2;
                }
                break;
            case 6:
                LimiteCajeros = 3;
                break;
        }
        // All four purchase locks follow the current map's count. For example, with a cap of 2 and
        // cajerosEnEscena[map] equal to 2, every lock is enabled.
        if (cajerosEnEscena[gameObject.GetComponent<IULevel>().GetMapaActual()] < LimiteCajeros)
        {
            for (int i = 0; i <4; i++)
            {
                gameObject.GetComponent<IULevel>().BloqueoCompraModulo[i].enabled =false;
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                gameObject.GetComponent<IULevel>().BloqueoCompraModulo[i].enabled = true;
            }
        }
    }


    //recibe un estring con los cajeros que tiene ese mapa y los setea en el mapa correspondiente
    public void LoadCajeros(string a,bool t)
    {
        // Example: "0,1;2" splits into map 0 with sprites 0 and 1, and map 1 with sprite 2.
        string[] cajeros = a.Split(';');
        //iteramos entre los distintos mapas

        for (int i =0;i< cajeros.Length;i++)
        {
          
            IdSelect = i;
            string[] cajerosMapa = cajeros[i].Split(',');//Obtenemos un array con los cajeros del mapa
            for (int j = 0; j < cajerosMapa.Length; j++)
            {
                // When t is false, only the last map's cashiers are spawned, and the earlier maps
                // only get their counts refreshed. ComprarOficina relies on this so it can add a
                // new office without re-spawning the existing ones.
                if(t)
                {
                   ComprarCajeroNew(int.Parse(cajerosMapa[j]));
                   Debug.Log("Ctermina uno");
                }
                else
                {
                    if (i == (cajeros.Length - 1))
                    {
                        ComprarCajeroNew(int.Parse(cajerosMapa[j]));
                    }
                }
            }
            // EstadoCajas shares the split array, so later appends in ComprarCajero edit this same
            // per-map list.
            EstadoCajas = cajeros;
            // The count is the number of comma-separated entries. For example, "0,1" gives 2.
            cajerosEnEscena[i] = cajerosMapa.Length;
        }
    }
    public List<CajasFilas> GetCajeros()
    {
        return Cajeros;
    }

   /// <summary>
   /// Activates the first inactive cashier object whose map id equals IdSelect. If every slot on
   /// that map is already active, it does nothing. GameObjectCajeros and CajeroCompra are read by
   /// the same index, so they must stay aligned.
   /// </summary>
   private void ComprarCajeroNew(int a)
    {
       for(int i=0;i< GameObjectCajeros.Length;i++)
        {
            int aux = GameObjectCajeros[i].GetComponent<CajasFilas>().GetIdMapa();
            if (aux == IdSelect)
            {
                 if(GameObjectCajeros[i].activeSelf == false)
                {
                    Cajeros.Add(CajeroCompra[i]);

                    GameObjectCajeros[i].SetActive(true);
                    // The argument selects the desk sprite. Any value other than 0 also removes
                    // the "saludando sentado" child.
                    GameObject.Find(GameObjectCajeros[i].name + "/CajaTexture").GetComponent<SpriteRenderer>().sprite = SpriteCajeros[a];
                    if (a !=0)
                    {
                        Destroy(GameObject.Find(GameObjectCajeros[i].name + "/saludando sentado"));
                    }
                    // The smoke effect is destroyed after 2 seconds.
                    GameObject aux2=Instantiate(HumoCajero,GameObjectCajeros[i].transform.position, Quaternion.identity);
                    Destroy(aux2, 2f);
                    // The sound plays for every slot except the first one in the array.
                    if(i != 0)
                    {
                        gameObject.GetComponent<CoreLevel>().PlaySound2(6);
                    }
                    return;
                }
            }
        }
      
    }


    public int GetPreciosCompraCajeros(int a)
    {
        return PreciosCompraCajeros[a];
    }
    //metodo para comprar un cajero en el mapa
    public void ComprarCajero(int a)
    {
        // LimiteCajeros comes from the last Update, so this check uses the cap for the current
        // level and map.
        if (cajerosEnEscena[gameObject.GetComponent<IULevel>().GetMapaActual()] < LimiteCajeros)
        {
            if (gameObject.GetComponent<IULevel>().GetClientes() >=GetPreciosCompraCajeros(a))
            {
                gameObject.GetComponent<IULevel>().RestarClientes(GetPreciosCompraCajeros(a));
                // Sets the target map to the one on screen before spawning, so ComprarCajeroNew
                // picks a slot from that map.
                IdSelect = gameObject.GetComponent<IULevel>().GetMapaActual();
                ComprarCajeroNew(a);
                // Example: EstadoCajas[0] of "0" after buying sprite 2 becomes "0,2", and the
                // count goes from 1 to 2.
                EstadoCajas[IdSelect] = EstadoCajas[IdSelect] + ","+a;
                cajerosEnEscena[IdSelect]++;
                panelVentaModulo.SetActive(false);
                gameObject.GetComponent<CoreLevel>().realPause(false);
            }
            else
            {
                ImageMsgAlert.sprite = SpriteAlert[1];
                mens.Mensajes("No tienes suficiente dinero. Intenta conseguir mas y vuelvelo a intentar");
            }
        }
        else
        {
            ImageMsgAlert.sprite = SpriteAlert[0];
            mens.Mensajes("No puedes mejorar mas tus servicios. Ya has alcanzado el limite de mejoras en esta oficina para tu nivel");
        }

    }

    public void ComprarOficina(int a)
    {
        // Here a indexes both a purchase lock and a price, so each office option has its own lock
        // and cost.
        if (!gameObject.GetComponent<IULevel>().BloqueoCompraModulo[a].enabled)
        {
            if (gameObject.GetComponent<IULevel>().GetClientes() >= GetPreciosCompraCajeros(a))
            {
                gameObject.GetComponent<IULevel>().RestarClientes(GetPreciosCompraCajeros(a));
                //guarda los cajeros y la cantidad que había de ellos en cada mapa sin el que se acaba de crear
                string[] arrCajeros = gameObject.GetComponent<IULevel>().personaDB.GetCountCajeros().Split(';');
                string regresar = string.Empty;
                for (int i = 0; i < arrCajeros.Length; i++)
                {
                    regresar += arrCajeros[i] + ";";
                }
                // Appends a new map holding one cashier of sprite 0. For example, a saved "0,1"
                // becomes "0,1;0".
                regresar += "0";

                //actualiza el UI para dejar disponible un nuevo lugar
                gameObject.GetComponent<IULevel>().BloqueoCompraModulo[a].enabled = true;

                // arrCajeros.Length equals the number of maps that already exist, so this adds the
                // next scene in EcenasMapasAll order.
                gameObject.GetComponent<IULevel>().EcenasMapas.Add(gameObject.GetComponent<IULevel>().EcenasMapasAll[arrCajeros.Length]);
                gameObject.GetComponent<IULevel>().LoadCambioDeEcena();
                // Passing false spawns only the new last map's cashier, while the counts for every
                // map are reloaded from the saved string.
                LoadCajeros(regresar, false);

                //refresh del modulo
                panelVentaModulo.SetActive(false);
                gameObject.GetComponent<CoreLevel>().realPause(false);
            }
            else
            {
                ImageMsgAlert.sprite = SpriteAlert[1];
                mens.Mensajes("No tienes suficiente dinero. Intenta conseguir mas y vuelvelo a intentar");
            }
        }
        else
        {
            ImageMsgAlert.sprite = SpriteAlert[0];
            mens.Mensajes("No puedes adquirir este servicio. Ya has alcanzado el limite de oficinas para tu nivel");
        }

    }

    public void LoadInCajasPer()
    {
        string regresar = string.Empty;
        // Joins the maps with ';' and leaves no trailing separator. For example, ["0,1","0"]
        // becomes "0,1;0", which matches the format LoadCajeros parses.
        for (int i = 0; i < EstadoCajas.Length - 1; i++)
        {
            regresar += EstadoCajas[i] + ";";
        }
        regresar += EstadoCajas[EstadoCajas.Length - 1];
        //enviar string regresar a persistenciaDB a la funcion persitencia cajeros
        gameObject.GetComponent<IULevel>().PersistenciaCajeros(regresar);
    }

}
