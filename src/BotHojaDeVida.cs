/*
 * Stores one Hashtable per character; getHV returns the same reference that setHV stored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking; 

public class BotHojaDeVida : MonoBehaviour{
	public Hashtable HV;
    public void setHV(Hashtable a){
        HV = a;
    }
    public Hashtable getHV(){
        return HV;
    }
}
