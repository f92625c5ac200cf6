/*
 * Loads a scene in the background while a loading panel shows its progress on a scrollbar and as a
 * percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking; 

public class ControlEcenas : MonoBehaviour {
    public GameObject PanelCarga;
    public Scrollbar LoadDeCarga;
    public Text LoadPorcentaje;
    public string nivel;


    /// <summary>
    /// The panel survives the scene change, so it stays visible until loading ends, and is then
    /// destroyed.
    /// </summary>
    public IEnumerator TounchInicial(){
        DontDestroyOnLoad(PanelCarga);
        yield return StartCoroutine("LoadLevelWhithProgress", nivel);
        Destroy(PanelCarga);    }
     //carga el nivel en la barra de progreso
    public void LoadNivel(string Nivel){
        PanelCarga.SetActive(true);
        nivel= Nivel;
        StartCoroutine("TounchInicial");
    }

    public void ReloadLevel(){
        PanelCarga.SetActive(true);
        // Reloading takes the same path using the current scene's name.
        nivel=SceneManager.GetActiveScene().name;
        StartCoroutine("TounchInicial");
    }


    public  IEnumerator LoadLevelWhithProgress (string levelToLoad ){
        AsyncOperation async = SceneManager.LoadSceneAsync(levelToLoad);
        while(!async.isDone )
        {
            LoadDeCarga.value=async.progress;
            // Floor keeps the text whole: progress 0.456 shows as 45%.
            LoadPorcentaje.text=Mathf.Floor(async.progress *100)+"%";
            yield return 0;
        }
    }
}
