/*
 * This component has empty Start and Update methods, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking; 

public class Bot : MonoBehaviour{
	public void Start(){
	}
	public void Update(){
	}
}
