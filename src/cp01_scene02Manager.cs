/*
 * Drives this scene as a step machine in which iSceneSwitch moves from 0 to 7, one step each time
 * a step's condition is met in Update. It waits for the fade, shows the title and the opening
 * dialog, runs the tutorial, then turns on the controls, the health display and the obstacles. At
 * the last stage it watches for zero health, which loads the game over scene after a delay, or for
 * the end sequence flag from GameManager, which loads the cutscene.
 */
using UnityEngine;
using UnityEngine.UI;

public class cp01_scene02Manager : MonoBehaviour {

	//General
	[Header ("Do Once")]
	public int iDoOnce;

	//Timer
	[Header ("Timer")]
	public bool isTime;
	/// <summary>
	/// Counts up while isTime is set, and isTimesUp turns true once it passes one second. Both
	/// reset as soon as isTime is cleared.
	/// </summary>
	public float fWait;
	public bool isTimesUp;

	//Switch
	[Header ("Scene Switch")]
	public int iSceneSwitch;

	//GameObject
	[Header ("Controller Graphic")]
	public GameObject goJoystickBG;
	public GameObject goMobileJoystick;
	public GameObject goJumpButton;
	public GameObject goActionbutton;
	public GameObject hintButton;
	public GameObject pauseButton;

	//Dailog
	[Header ("Gui Graphic")]
	public GameObject goDailogBox;


	//Component
	[Header ("Game Component")]
	public FadeEffects sFadeEffects;
	public AlphaGUI sAlphaGUI;
	public Tutorial sTutorial;
	public LevelMover sLevelMover;
	public PlayerHealth sPlayerHealth;
	public dailogWithoutTrigger sDailogWithoutTrigger1;
	public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;
	public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger2;

	//Scene Graphic
	[Header ("Scene02")]
	public GameObject goTitleGUI;
	public GameObject goStageClear;
	public GameObject goTapAnywhere;

	//GeneralTutorial
	public GameObject goGeneralTutorial;

	//Dailog
	public GameObject goDailogWithoutTrigger1;

	//LoadLevel
	public GameObject goLoadGameOverLevel;
	public GameObject goLoadCutSceneLevel;


    //AUDIO
    [Header ("AUDIO")]
    public AudioClip levelMusic;
    public AudioClip ambienceSound;




	// Use this for initialization
	void Awake () {
        //AUDIO
        SoundManager.instance.PlayMusic(levelMusic);
        SoundManager.instance.PlayAmbience(ambienceSound);



        //GameObject
        pauseButton.SetActive (false);
		hintButton.SetActive (false);

		//FadeEffect
		StartCoroutine(sFadeEffects.FadeSprite(1));

		//JoyStick Controller
		goJoystickBG.GetComponent<Image> ().enabled = false;
		goMobileJoystick.GetComponent<Image> ().enabled = false;
		goJumpButton.GetComponent<Image> ().enabled = false;
		goActionbutton.GetComponent<Image> ().enabled = false;

		iDoOnce = 0;
	}
	
	// Update is called once per frame
	void Update () {

		//Timer
		if (isTime) {
			fWait += Time.deltaTime;
			// The test is strictly greater than 1. Each step that uses the timer clears isTime
			// when it is done, so the next use counts again from zero.
			if (fWait > 1f) {
				isTimesUp = true;
			}
		} else {
			fWait = 0f;
			isTimesUp = false;
		}

		//Switch
		switch (iSceneSwitch) {
		case 0:
			iSceneSwitch += 1;
			break;

		case 1:
			// Waits until the fade sprite is fully transparent, tested with exact equality to zero
			// alpha.
			if (sFadeEffects.squareSprite.GetComponent<tk2dSprite> ().color.a == 0f) {
				//Title GUI
				sAlphaGUI.iAlpha = 1;
				iSceneSwitch += 1;
			}


			break;

		case 2:
			//Dailog
			goDailogBox.SetActive (true);

			//Turn off Short Title
			if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0f) {
				// The title is hidden once AlphaGUI is at stage 2 with zero alpha, and iDoOnce
				// lets this step open the dialog box only once.
				goTitleGUI.SetActive (false);
				if (iDoOnce == 0) {
					sDailogWithoutTrigger1.isBoxOut = true;
					iDoOnce += 1;
				}
				//Switch
				iSceneSwitch += 1;
			}
			break;

		case 3:
			// The controls are hidden on every frame of this step. It then waits for the dialog
			// info to close before it shows the general tutorial and, a second later, the tutorial
			// pages.
			pauseButton.SetActive (false);
			hintButton.SetActive (false);

			goJoystickBG.GetComponent<Image> ().enabled = false;
			goMobileJoystick.GetComponent<Image> ().enabled = false;
			goJumpButton.GetComponent<Image> ().enabled = false;
			goActionbutton.GetComponent<Image> ().enabled = false;

			//Dailog
			if (!sDailogWithoutTrigger1.isInfoOut) {
				iDoOnce = 0;

				goGeneralTutorial.SetActive (true);
				goDailogWithoutTrigger1.SetActive (false);
				isTime = true;

				//Timer
				if (isTimesUp) {
					pauseButton.SetActive (false);
					hintButton.SetActive (false);

							//JoyStick Controller
							goJoystickBG.GetComponent<Image> ().enabled = false;
							goMobileJoystick.GetComponent<Image> ().enabled = false;
							goJumpButton.GetComponent<Image> ().enabled = false;
							goActionbutton.GetComponent<Image> ().enabled = false;
					
					//Tutorial Gui
					sTutorial.isTutorialOut = true;

					isTime = false;
					iSceneSwitch += 1;
				}
			}
		
			break;

		case 4:
			//Dailog
			if (sTutorial.iPage == sTutorial.iPageAmount) {
				// Reached once the tutorial is on its last page. A second later the controls and
				// the health display come on, and play begins.
				isTime = true;

				//Timer
				if (isTimesUp) {
					pauseButton.SetActive (true);
					hintButton.SetActive (true);

					//JoyStick Controller
					goJoystickBG.GetComponent<Image> ().enabled = true;
					goMobileJoystick.GetComponent<Image> ().enabled = true;
					goJumpButton.GetComponent<Image> ().enabled = true;
					goActionbutton.GetComponent<Image> ().enabled = true;

					sPlayerHealth.isShow = true;
					goGeneralTutorial.SetActive (false);
					isTime = false;
					iSceneSwitch += 1;
				}
			}

			break;

		case 5:
			//Obstacle appear
			sLevelMover.isObstacle = true;
			// Obstacles start moving only from here, because LevelMover starts with isObstacle
			// off.
			iSceneSwitch += 1;
			break;

		case 6:
			//Heart Zero
			if(sPlayerHealth.isHeartZero)
			{
				GameManager.instance.stopMoving = true;
				pauseButton.SetActive (false);
				hintButton.SetActive (false);

				//JoyStick Controller
				goJoystickBG.GetComponent<Image> ().enabled = false;
				goMobileJoystick.GetComponent<Image> ().enabled = false;
				goJumpButton.GetComponent<Image> ().enabled = false;
				goActionbutton.GetComponent<Image> ().enabled = false;
				sPlayerHealth.isShow = false;
			}

			// The block above stops movement on zero health in this same frame. After a second,
			// the shared level counter is set to 0 and the game over loader starts.
			if (sPlayerHealth.isHeartZero && GameManager.instance.stopMoving) {
				isTime = true;

				if (isTimesUp) {
					isTime = false;
					Warp_CollisionScript.iLevelChange = 0;
					goLoadGameOverLevel.SetActive (true);
					sLoadLevelWithoutTrigger.isSceneLoader = true;
				}
			}



			//NPC last
			if(GameManager.instance.startEndSequence)
			{
				pauseButton.SetActive (false);
				hintButton.SetActive (false);

				//JoyStick Controller
				goJoystickBG.GetComponent<Image> ().enabled = false;
				goMobileJoystick.GetComponent<Image> ().enabled = false;
				goJumpButton.GetComponent<Image> ().enabled = false;
				goActionbutton.GetComponent<Image> ().enabled = false;
				sPlayerHealth.isShow = false;
				// Reaching the last NPC moves on to step 7, which sets the cutscene loader again
				// on every frame.
				iSceneSwitch += 1;
			}
				break;

		case 7:
			goLoadCutSceneLevel.SetActive (true);
			sLoadLevelWithoutTrigger2.isSceneLoader = true;
			break;
		}
	}
}
