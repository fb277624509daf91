/*
 * Raises isOut once the player, standing in a trigger whose tag equals sTriggerName, presses the
 * action input. The scene manager polls isOut to start its teleport sequence. Nothing here clears
 * isOut, so it stays raised.
 */
using UnityEngine;

//..............................MAIN PROGRAM.......................................

public class TeleportLevel : MonoBehaviour {



	//................................VARIABLE..........................................

	[Header("Player Controller Component")]
	public PlayerController sPlayerController;
	public bool isPressedOnce;

	[Header("Game Object Tag")]
	public string sTriggerName;

	[Header("Gameobject")]
	public GameObject goGuiInfo;

	[Header("Game Object Button and Info")]
	public bool isInsideTrigger;
	public bool isOut;



	//..................................START...........................................

	void Start () {
		sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

		isPressedOnce = false;
		isInsideTrigger = false;
		isOut = false;
	}



	//..................................UPDATE..........................................

	void Update () {
		// The press latch is cleared only after the action input is released, so holding the input
		// counts as one press.
		if (sPlayerController.doAction == false) {
			isPressedOnce = false;
		}
	}



	//................................FUNSTION..........................................

	void OnTriggerStay(Collider other){
		// goGuiInfo stays hidden while the player is inside. It is shown again on exit from any
		// player-tagged collider, whatever this object's tag.
		if (other.tag == "Player" && gameObject.tag == sTriggerName) {
			isInsideTrigger = true;

			if (isInsideTrigger == true) {
				goGuiInfo.SetActive(false);

				if(sPlayerController.doAction == true && isPressedOnce == false){
					isOut = true;
					isPressedOnce = true;
				}
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			isInsideTrigger = false;
			goGuiInfo.SetActive(true);
		}
	}
}
