/*
 * Moves the player between two marked spots and swaps cameras when the player enters a trigger. A
 * "LoadNext" trigger places the player at tPosIn and shows the static camera; a "LoadPrevious"
 * trigger places the player at tPosOut and shows the world camera. Two static flags, shared by
 * every instance, hold back the opposite kind of trigger until the player walks out of one.
 */
using UnityEngine;

//..............................MAIN PROGRAM.......................................

public class MoveInOut : MonoBehaviour {



	//................................VARIABLE..........................................

	public GameObject goCameraWorld;
	public GameObject goCameraStatic;

	public Transform tPosIn;
	public Transform tPosOut;
	public Transform tPlayer;

	public bool isInCurrent;
	public bool isOutCurrent;

	/// <summary>
	/// Shared by all instances: isIn is set on a LoadNext entry and blocks LoadPrevious, while
	/// isOut is set on a LoadPrevious entry and blocks LoadNext.
	/// </summary>
	public static bool isIn;
	public static bool isOut;



	//..................................START...........................................

	public void Start () {
		// Each instance's Start resets these shared flags.
		isIn = false;
		isOut = false;

		goCameraWorld.SetActive(false);
			goCameraWorld.transform.position = new Vector3(-4.550781f, 51.41667f, -498.531f);
	}
	
	
	
	//..................................UPDATE...........................................
	
	void Update () {
		isInCurrent = isIn;
		isOutCurrent = isOut;
	}



	//................................FUNSTION..........................................

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {

			// Because isIn is raised here, a LoadPrevious trigger at tPosIn cannot send the player
			// straight back.
			if(  gameObject.tag == "LoadNext" && isOut == false){
				goCameraWorld.SetActive(false);
				goCameraStatic.SetActive(true);
					goCameraWorld.transform.position = new Vector3(-4.550781f, 51.41667f, -498.531f);

				isIn = true;

				tPlayer.position = tPosIn.position;
				tPlayer.rotation = tPosIn.rotation;
			}

			if(gameObject.tag == "LoadPrevious" && isIn == false){
				goCameraWorld.SetActive(true);
				goCameraStatic.SetActive(false);

				isOut = true;
				
				tPlayer.position = tPosOut.position;
				tPlayer.rotation = tPosOut.rotation;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			// Each block lasts until the player leaves a trigger of the blocked kind: leaving
			// LoadNext clears isOut, and leaving LoadPrevious clears isIn.
			if(gameObject.tag == "LoadNext"){
				isOut = false;
			}

			if(gameObject.tag == "LoadPrevious"){
				isIn = false;
			}
		}
	}
}
