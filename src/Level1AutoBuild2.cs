/*
 * Fills two rows with randomly chosen stack prefabs, once, when the scene starts. It walks from x
 * 87.53 toward -x in random steps of 4 to 5 units, using the spawner's rotation. Passes with i
 * from 1 to 8 use z 21.59; then x restarts and passes 8 to 15 use z 16.63.
 */
using UnityEngine;
using System;

public class Level1AutoBuild2 : MonoBehaviour {

	public Transform Staple1n;
	public Transform Staple2n;
	public Transform Staple3n;
	public Transform Staple4n;
	public Transform Staple5n;
	
	private int RandomNumber;
	private int pos;
	public int ObjectNumber=18;
	private float Abstand=3f;
	
	public int i = 1;
	private float StartXPos=87.53f;
	private float StartZPos=21.59f;
	private float StartZPos2=16.63f;
	private float StartYPos=1.2f;
	
	// Use this for initialization
	void Start () {
		
		// With ObjectNumber 18, i runs 1 to 17. Pass 8 spawns in both rows, giving 16 objects in
		// all; passes 16 and 17 fall in no band and spawn nothing.
		while(i < ObjectNumber){
		if(i<9){
				RandomNumber=UnityEngine.Random.Range(0,5);
				Abstand=UnityEngine.Random.Range(4f,5f);
				
				if(RandomNumber==0){
					// Subtracted before spawning, so the first stack lands at 87.53 - 4..5,
					// between 82.53 and 83.53.
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple1n,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
					
				}
				if(RandomNumber==1){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple2n,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
				if(RandomNumber==2){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple3n,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
				if(RandomNumber==3){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple4n,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
				if(RandomNumber==4){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple5n,new Vector3(StartXPos,StartYPos,StartZPos),transform.rotation);
				}
		}
		
		// Runs after the i < 9 block, so pass 8 finishes row one before x is reset for row two.
		if(i==8){
			StartXPos=87.53f;
			StartZPos2=16.63f;
		}
		if(i>=8 && i <=15){
				RandomNumber=UnityEngine.Random.Range(0,5);
				Abstand=UnityEngine.Random.Range(4f,5f);
				
				if(RandomNumber==0){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple1n,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
					
				}
				if(RandomNumber==1){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple2n,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==2){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple3n,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==3){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple4n,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
				if(RandomNumber==4){
					StartXPos=StartXPos-Abstand;
					Instantiate(Staple5n,new Vector3(StartXPos,StartYPos,StartZPos2),transform.rotation);
				}
			}
		
		
		i++;}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	
	
}
