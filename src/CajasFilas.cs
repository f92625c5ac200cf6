/*
 * Represents one counter: it holds its queue positions, the customers currently in the scene, its
 * spawn point, the random range for the next spawn interval and the id of its map. Other code
 * reads and writes these through the accessors, and the trigger handlers switch a stamp animation
 * on while customers stand inside its trigger.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using LitJson;
using UnityEngine.Networking; 

public class CajasFilas : MonoBehaviour
{
    public Transform[] Filas;
    public List<GameObject> BotEnEcena;
    public Vector2 RangoTimeSpanw;
    public float CountSpanw;
    public int timeSpaw;
    public Transform pointSpanw;
    //mapa al que pertence esta caja
    public int idMapa;
    public Animator myAnimator;
    #region todo lo que es los getter y lo setters
    void Start(){
        // Discards any value of timeSpaw set in the inspector.
        timeSpaw=0;
    }

    public void SetFilas(Transform[] _Filas){
        Filas=_Filas;
    }
    public Transform[] GetFilas(){
        return Filas;
    }

    public void SetBotEnEcena(List<GameObject> _BotEnEcena){
        BotEnEcena=_BotEnEcena;
    }

    public List<GameObject> GetBotEnEcena(){
        return BotEnEcena;
    }

    public Transform GetPointSpanw(){
        return pointSpanw;
    }
    public float GetCountSpanw(){
        return CountSpanw;
    }
    public void SetCountSpanw(float _CountSpanw){
        CountSpanw=_CountSpanw;
    }
    public void SetTimeSpaw(int _timeSpaw){
        timeSpaw=_timeSpaw;
    }

    public int GetTimeSpaw(){
        return timeSpaw;
    }
    public void NewTimeSpaw(){ 
        // Float Random.Range includes both ends and the cast truncates, so a range of (3, 6) gives
        // 3, 4 or 5, and gives 6 only for an exact 6.0.
        timeSpaw=(int)UnityEngine.Random.Range(RangoTimeSpanw.x,RangoTimeSpanw.y);
    }
    public void SetIdMapa (int _idMapa){
            idMapa=_idMapa;
    }
    public int GetIdMapa (){
            return idMapa;
    }

    public void OnTriggerStay(Collider other) {
	    if(other.tag=="Bot"){
		    if(myAnimator!=null)myAnimator.SetBool("estampilla",true);
	    }
    }
    /// <summary>
    /// Any Bot leaving clears the flag even if another is still inside; the remaining bot's next
    /// OnTriggerStay sets it again.
    /// </summary>
    public void OnTriggerExit(Collider other) {
	    if(other.tag=="Bot"){
		    if(myAnimator!=null)myAnimator.SetBool("estampilla",false);
	    }
    }

    #endregion
}
