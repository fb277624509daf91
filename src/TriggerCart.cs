/*
 * Runs a two-step quest from inside quest triggers. First, pressing action at an "objectQuestBox"
 * trigger shows the item box, plays a jingle and starts a timed sequence of about 4 seconds. That
 * sequence hides the controls, enables the cart trigger and marks the wheel as found. Once the
 * wheel is found, pressing action at an "objectQuestBox2" trigger starts a sequence of about 2
 * seconds. It swaps the broken cart for the fixed one, then restores the controls and changes the
 * dialog bubbles. Update drives both sequences from flags that the trigger callback sets.
 */
using UnityEngine;

//..............................MAIN PROGRAM.......................................

public class TriggerCart : MonoBehaviour {



	//................................VARIABLE..........................................

	[Header("Controller Graphic")]
	public GameObject goJoystickBG;
	public GameObject goMobileJoystick;
	public GameObject goJumpButton;
	public GameObject goActionbutton;
	public GameObject goPauseMenuButton;

	[Header("Timer")]
	private float fTime;

	[Header("Audio")]
	public AudioClip specialItemJingle;

	[Header("Player Controller Component")]
	public PlayerController sPlayerController;
	public bool isPressedOnce;

	[Header("Bool")]
	public bool isWheelFoundCurrent;

	/// <summary>
	/// Static, so every TriggerCart sees the same value: one instance finding the wheel enables the
	/// cart step on another. Each instance's Start sets it back to false.
	/// </summary>
	static private bool isWheelFound;

	public bool isWheelTrigger;

	public bool isCartFix;

	[Header("Gameobject")]
	public GameObject goDailogBubble05;
	public GameObject goDailogBubble10;
	public GameObject goDailogBubble11;
	public GameObject goDailogBubble12;

	public GameObject goItemBox;
	public GameObject goInfo;

	[Header("Gameobject Wheel")]
	public GameObject goWheelTrigger;
	public GameObject goWheelObject;

	[Header("Gameobject Cart")]
	public GameObject goSpritePoof;

	public GameObject goCartTrigger;
	public GameObject goCartBroken;
	public GameObject goCartFix;



	//..................................START...........................................

	void Start () {
		isWheelFound = false;
		isWheelTrigger = false;

		sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		isPressedOnce = false;
	}



	//..................................UPDATE..........................................

	void Update () {
		if (sPlayerController.doAction == false) {
			isPressedOnce = false;
		}

		// Runs each frame while the wheel sequence is active. The on-screen controls are hidden
		// every frame until the timer passes 4 seconds.
		if (isWheelTrigger == true) {
			fTime += Time.deltaTime;
			
			goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
			goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false ;
			goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
			goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
			goPauseMenuButton.SetActive(false);

			goCartTrigger.SetActive(true);

			goDailogBubble10.SetActive(false);

			isWheelFound = true;

			// Sets a static field on triggerObjects each frame of this sequence.
			triggerObjects.isClose = false;

			// For example, at 60 frames per second fTime passes 4 after about 241 frames. The
			// branch then restores the controls and ends the sequence by clearing isWheelTrigger.
			if(fTime > 4){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goPauseMenuButton.SetActive(true);

				goItemBox.SetActive(false);
				goWheelObject.SetActive(false);

				fTime = 0;

				isWheelTrigger = false;
				goWheelTrigger.SetActive(false);
			}
		}

		// Cart sequence: the fixed cart and the poof sprite appear at once, and the controls come
		// back after fTime passes 2.
		if (isCartFix == true) {
			fTime += Time.deltaTime;
			
			goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
			goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false ;
			goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
			goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
			goPauseMenuButton.SetActive(false);

			goInfo.SetActive(false);
			goSpritePoof.SetActive(true);

			goCartBroken.SetActive(false);
			goCartFix.SetActive(true);

			if(fTime > 2){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goPauseMenuButton.SetActive(true);

				triggerObjects.isClose = false;

				goDailogBubble05.SetActive(false);
				goDailogBubble11.SetActive(true);
				goDailogBubble12.SetActive(true);

				goCartTrigger.SetActive(false);
			}
		}

		// Copies the shared static into a per-instance field.
		isWheelFoundCurrent = isWheelFound;
	}



	//................................FUNSTION..........................................
	
	public void OnTriggerStay(Collider other){
		if (other.tag == "Player") {
			// Before the wheel is found, only an objectQuestBox trigger reacts. After that, only
			// objectQuestBox2 reacts, so the cart can't be fixed first.
			if(isWheelFound == false){
				// isPressedOnce makes one press start the sequence only once; Update clears it
				// when the action input is released.
				if (gameObject.tag == "objectQuestBox" && sPlayerController.doAction == true && isPressedOnce == false) {
					isPressedOnce = true;
					isWheelTrigger = true;

					goItemBox.SetActive(true);

					SoundManager.instance.PlayJingle(specialItemJingle);
				}
			} else if (gameObject.tag == "objectQuestBox2" && sPlayerController.doAction == true && isPressedOnce == false) {
				isPressedOnce = true;
				
				isCartFix = true;
			}
		}
	}
}
