/*
 * Dresses a customer character: for an outfit set from 0 to 4 it picks a random material for each
 * body part from that set's arrays and hands them to a BotSkin, which puts them on the renderers.
 * Each part is drawn on its own, so head, torso, trousers and shoes can come from different slots
 * of the same set, while the two sleeves share one index. The arrays start empty and are filled in
 * the inspector, so every set in use needs at least one material per part.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking; 


public class AdminSkin : MonoBehaviour
{
	
	/// <summary>
	/// There are five material pools per body part, one for each outfit set, selected by the number
	/// passed to ConfigSkin. For a number outside 0 to 4, every picker but Mangas copies the first
	/// Tipo0 entry, so those Tipo0 pools must not be empty.
	/// </summary>
	public Material[]
		CabezaTipo0=new Material[0], CabezaTipo1=new Material[0], 
		CabezaTipo2=new Material[0], CabezaTipo3=new Material[0], 
		CabezaTipo4=new Material[0],
		TroncoTipo0=new Material[0], TroncoTipo1=new Material[0],
		TroncoTipo2=new Material[0], TroncoTipo3=new Material[0],
		TroncoTipo4=new Material[0],
		
		MangaDereTipo0=new Material[0], MangaDereTipo1=new Material[0],
		MangaDereTipo2=new Material[0], MangaDereTipo3=new Material[0],
		MangaDereTipo4=new Material[0],
		MangaIzTipo0=new Material[0], MangaIzTipo1=new Material[0],
		MangaIzTipo2=new Material[0], MangaIzTipo3=new Material[0],
		MangaIzTipo4=new Material[0],

		PantalonTipo0=new Material[0], PantalonTipo1=new Material[0],
		PantalonTipo2=new Material[0], PantalonTipo3=new Material[0],
		PantalonTipo4=new Material[0],

		ZapatoTipo0=new Material[0], ZapatoTipo1=new Material[0],
		ZapatoTipo2=new Material[0], ZapatoTipo3=new Material[0],
		ZapatoTipo4=new Material[0];
       
    #region compnentes aqui se encapsula todo los metodos           
	/// <summary>
	/// a picks the outfit set for every part. Each call draws fresh random values, so calling it
	/// again on the same bot dresses it in a new combination.
	/// </summary>
	public void ConfigSkin(int a, BotSkin bots){
		
		bots.GetCabeza(Cabeza (a));
		bots.GetTronco (Tronco (a));
		bots.GetManga (Mangas (a));
		bots.GetPantalon (GetPantalon (a));
		bots.GetZapatos (GetZapatos (a));
		
	}	
    #endregion         



    private Material Cabeza(int idbot) {
		// The set-0 copy is made and returned only when idbot is outside 0 to 4; every case
		// returns a shared pool entry. Integer Random.Range excludes its top, so a pool
		// of 3 gives index 0, 1 or 2. An empty pool gives index 0 and fails.
		Material Group;
        switch (idbot) {
                case 0:
                    Group =CabezaTipo0[UnityEngine.Random.Range(0,CabezaTipo0.Length)];
                    break;
                case 1:
                    Group=CabezaTipo1[UnityEngine.Random.Range(0,CabezaTipo1.Length)];
                    break;
                case 2:
                    Group=CabezaTipo2[UnityEngine.Random.Range(0,CabezaTipo2.Length)];
                    break;
                case 3:
                    Group=CabezaTipo3[UnityEngine.Random.Range(0,CabezaTipo3.Length)];
                    break;
                case 4:
                    Group=CabezaTipo4[UnityEngine.Random.Range(0,CabezaTipo4.Length)];
                    break;			
                default:
                    Group=new Material(CabezaTipo0[0]);
                    break;
        }
			

		return Group; 

	}

	private Material Tronco(int idbot) {
		// Uses the same scheme as Cabeza: a set-0 copy for an unknown idbot, and otherwise one
		// random entry of that set's torso pool.
		Material Group;

		switch (idbot) {
                case 0:
                    Group=TroncoTipo0[UnityEngine.Random.Range(0,TroncoTipo0.Length)];
                    break;
                case 1:
                    Group=TroncoTipo1[UnityEngine.Random.Range(0,TroncoTipo1.Length)];
                    break;
                case 2:
                    Group=TroncoTipo2[UnityEngine.Random.Range(0,TroncoTipo2.Length)];
                    break;
                case 3:
                    Group=TroncoTipo3[UnityEngine.Random.Range(0,TroncoTipo3.Length)];
                    break;
                case 4:
                    Group=TroncoTipo4[UnityEngine.Random.Range(0,TroncoTipo4.Length)];
                    break;			
                default:
                    Group=new Material(TroncoTipo0[0]);
                    break;
        }
			


		return Group; 
	}

	private Material[] Mangas(int idbot) {

		// An idbot outside 0 to 4 leaves this as an empty array rather than a fallback pair.
		Material[] Group=new Material[0];
        
		switch (idbot) {
                case 0:
                    // The index drawn from the right-sleeve pool is reused for the left, so slot a
                    // of both pools forms a pair. With 4 right sleeves, the left pool also needs
                    // slots 0 to 3. Element 0 is the right sleeve and element 1 the left, the
                    // order BotSkin.GetManga reads.
                    int a=UnityEngine.Random.Range(0,MangaDereTipo0.Length);
                    Group=new Material[2]{MangaDereTipo0[a],MangaIzTipo0[a]};
                    break;
                case 1:
                    int b=UnityEngine.Random.Range(0,MangaDereTipo1.Length);
                    Group=new Material[2]{MangaDereTipo1[b],MangaIzTipo1[b]};
                    break;
                case 2:
                    int c=UnityEngine.Random.Range(0,MangaDereTipo2.Length);
                    Group=new Material[2]{MangaDereTipo2[c],MangaIzTipo2[c]};
                    break;
                case 3:
                    int d=UnityEngine.Random.Range(0,MangaDereTipo3.Length);
                    Group=new Material[2]{MangaDereTipo3[d],MangaIzTipo3[d]};
                    break;
                case 4:
                    int e=UnityEngine.Random.Range(0,MangaDereTipo4.Length);
                    Group=new Material[2]{MangaDereTipo4[e],MangaIzTipo4[e]};
                    break;			
        }
			

		return Group; 
	}



	private Material GetPantalon(int idbot) {
		// BotSkin applies this one material to both legs.
		Material Group;

		switch (idbot) {
                case 0:
                    Group=PantalonTipo0[UnityEngine.Random.Range(0,PantalonTipo0.Length)];
                    break;
                case 1:
                    Group=PantalonTipo1[UnityEngine.Random.Range(0,PantalonTipo1.Length)];
                    break;
                case 2:
                    Group=PantalonTipo2[UnityEngine.Random.Range(0,PantalonTipo2.Length)];
                    break;
                case 3:
                    Group=PantalonTipo3[UnityEngine.Random.Range(0,PantalonTipo3.Length)];
                    break;
                case 4:
                    Group=PantalonTipo4[UnityEngine.Random.Range(0,PantalonTipo4.Length)];
                    break;			
                default:
                    Group=new Material(PantalonTipo0[0]);
                    break;
        }
			

		return Group; 
	}

	private Material GetZapatos(int idbot) {
		// BotSkin applies this one material to both feet.
		Material Group;
		switch (idbot) {
                case 0:
                    Group=ZapatoTipo0[UnityEngine.Random.Range(0,ZapatoTipo0.Length)];
                    break;
                case 1:
                    Group=ZapatoTipo1[UnityEngine.Random.Range(0,ZapatoTipo1.Length)];
                    break;
                case 2:
                    Group=ZapatoTipo2[UnityEngine.Random.Range(0,ZapatoTipo2.Length)];
                    break;
                case 3:
                    Group=ZapatoTipo3[UnityEngine.Random.Range(0,ZapatoTipo3.Length)];
                    break;
                case 4:
                    Group=ZapatoTipo4[UnityEngine.Random.Range(0,ZapatoTipo4.Length)];
                    break;			
                default:
                    Group=new Material(ZapatoTipo0[0]);
                    break;
        }
			

		return Group; 
	}



} 
