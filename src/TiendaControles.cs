using UnityEngine;

/// <summary>
/// La tienda de controles de riesgo: guarda los modulos comprados y muestra el panel de compra del nivel.
/// </summary>
public class TiendaControles : MonoBehaviour
{
    public string modulos;
    public GameObject[] PanelesCompra;

    public void CargarPanelCompra(int nivel)
    {
        modulos = PersonaDB.getInstance().GetCountModulos();
        for (int i = 0; i < PanelesCompra.Length; i++)
        {
            PanelesCompra[i].SetActive(i == nivel);
        }
    }
}
