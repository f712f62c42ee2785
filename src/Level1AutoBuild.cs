/*
 * Spawns randomly chosen pallet prefabs in rows, once, when the scene starts. Each loop pass picks
 * one of five prefabs and places it 4 to 5 units further along +x than the previous one, using the
 * spawner's rotation. After the passes where i is 8, 15 and 22, x restarts at -21.5 on a new z
 * row. Update does nothing.
 */
using UnityEngine;
using System;

public class Level1AutoBuild : MonoBehaviour {

	public Transform Palette1;
	public Transform Palette2;
	public Transform Palette3;
	public Transform Palette4;
	public Transform Palette5;
	
	/// <summary>
	/// Random.Range(0,5) on ints returns 0 to 4, so each pass in a band spawns exactly one prefab.
	/// </summary>
	private int RandomNumber;
	private int pos;
	/// <summary>
	/// The loop runs i from its start value up to ObjectNumber - 1.
	/// </summary>
	public int ObjectNumber=18;
	private float Abstand=3f;
	
	/// <summary>
	/// Public, so a value set in the inspector changes the starting pass; at ObjectNumber or above,
	/// nothing spawns.
	/// </summary>
	public int i = 1;
	/// <summary>
	/// Advanced before each spawn, so the first object lands at -21.5 + 4..5, i.e. between -17.5
	/// and -16.5.
	/// </summary>
	private float StartXPos=-21.5f;
	private float StartZPos=-19.95f;
	private float StartZPos2=-14.95f;
	private float StartYPos=0.9f;
	
	// Use this for initialization
	void Start () {
		
		// With defaults, i runs 1 to 17. The bands overlap at 8 and 15, so those passes spawn
		// twice: 8 objects at z -19.95, 8 at -14.95 and 3 (i 15 to 17) at -4.95, 19 in all. The
		// 0.95 row appears only when ObjectNumber exceeds 22.
		while(i < ObjectNumber){
		if(i<9){
				RandomNumber=UnityEngine.Random.Range(0,5);
				Abstand=UnityEngine.Random.Range(4f,5f);
				
				if(RandomNumber==0){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette1,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
					
				}
				if(RandomNumber==1){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette2,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
				if(RandomNumber==2){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette3,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
				if(RandomNumber==3){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette4,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
				if(RandomNumber==4){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette5,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
		}
		
		// Comes after the i < 9 block, so pass 8 first finishes row one and then starts row two
		// from x -21.5.
		if(i==8){
			StartXPos=-21.5f;
			StartZPos2=-14.95f;
		}
		if(i>=8 && i <=15){
				RandomNumber=UnityEngine.Random.Range(0,5);
				Abstand=UnityEngine.Random.Range(4f,5f);
				
				if(RandomNumber==0){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette1,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
					
				}
				if(RandomNumber==1){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette2,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==2){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette3,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==3){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette4,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==4){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette5,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
			}
		if(i==15){
			StartXPos=-21.5f;
			StartZPos2=-4.95f;
		}
		if(i>=15 && i <=22){
				RandomNumber=UnityEngine.Random.Range(0,5);
				Abstand=UnityEngine.Random.Range(4f,5f);
				
				if(RandomNumber==0){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette1,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
					
				}
				if(RandomNumber==1){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette2,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==2){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette3,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==3){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette4,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==4){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette5,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
			}
		if(i==22){
			StartXPos=-21.5f;
			StartZPos2=0.95f;
		}
		// No upper bound: every pass from 22 to ObjectNumber - 1 extends the z 0.95 row.
		if(i>=22){
				RandomNumber=UnityEngine.Random.Range(0,5);
				Abstand=UnityEngine.Random.Range(4f,5f);
				
				if(RandomNumber==0){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette1,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
					
				}
				if(RandomNumber==1){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette2,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==2){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette3,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==3){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette4,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==4){
					StartXPos=StartXPos+Abstand;
					Instantiate(Palette5,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
			}
		
		i++;}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	
	
}
