/*
 * Applies chosen materials to a character's body-part renderers through sharedMaterial, so the
 * material objects are assigned directly rather than copied per renderer. Trousers and shoes take
 * one material for both sides, and sleeves take a pair with right at index 0 and left at index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking; 

public class BotSkin : MonoBehaviour {
    public Renderer Cabeza,Tronco,MangaDere,PantalonDere,ZapatoDere,PantalonIz,MangaIz,ZapatoIz;
    public void GetCabeza(Material a){
        Cabeza.sharedMaterial=a;
    }
    public void GetTronco(Material a){
        Tronco.sharedMaterial=a;
    }
    public void GetManga(Material[]manga){
        MangaDere.sharedMaterial=manga[0];
        MangaIz.sharedMaterial=manga[1];
    }
    public void GetPantalon(Material pantalon){
        PantalonDere.sharedMaterial=pantalon;
        PantalonIz.sharedMaterial=pantalon;
    }
    public void GetZapatos(Material zapatos){
        ZapatoDere.sharedMaterial=zapatos;
        ZapatoIz.sharedMaterial=zapatos;
    }
}
