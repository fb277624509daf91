/*
 * Drives the scene as a step machine on iSceneSwitch, from 0 to 11. Each Update runs only the
 * current case, which waits on flags or fade alpha owned by other components and then moves to the
 * next step. The order is: fade in, title, intro dialog, free play, portal teleport, poster
 * minigame, win camera, stage clear, tap to return, and finally the second set of dialogs and the
 * cut-scene loader. The one-second timer at the top of Update is computed before the switch, so
 * the cases read this frame's isTimesUp.
 */
using UnityEngine;
using UnityEngine.UI;

//..............................MAIN PROGRAM.......................................

public class cp04_scene02Manager : MonoBehaviour {



	//................................VARIABLE..........................................

	[Header("Do Once")]
	public int iDoOnce;
	
	[Header("Timer")]
	public bool isTime;
	/// <summary>
	/// Time in seconds since isTime was last turned on; it is reset to 0 whenever isTime is false.
	/// </summary>
	public float fWait;
	public bool isTimesUp;
	
	[Header("Scene Switch")]
	public int iSceneSwitch;

	[Header("Controller Graphic")]
	public GameObject goJoystickBG;
	public GameObject goMobileJoystick;
	public GameObject goJumpButton;
	public GameObject goActionbutton;
	public GameObject goPauseMenuButton;
	
	[Header("Game Component")]
	public Manager_Poster sManagePoster;
	public FadeEffects sFadeEffects;
	public AlphaGUI sAlphaGUI;
	public ThirdPersonCamera sThirdPersonCamera;
	public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;
	public dailogWithoutTrigger sDailogWithoutTrigger01;
	public dailogTrigger sDailogWithTrigger05;
	public dailogTrigger sDailogWithTrigger05_2;
	public TeleportLevel sTeleportLevel;
	public TapAnywhereInGame sTapAnythere;

	[Header("Scene02_00")]
	public GameObject goTitleGUI;
	public GameObject goLoadCutSceneManager;
	public GameObject goLoadPortal;
	public GameObject goTapAnywhere;
	public GameObject goStageClear;
	public GameObject goWorldCamera;
	public GameObject goStaticCamera;
	public GameObject goWinCamera;
	public GameObject goDailogWithTrigger01;
	public GameObject goDailogWithTrigger01_2;
	public GameObject goDailogWithTrigger02;
	public GameObject goDailogWithTrigger02_2;
	public GameObject goDailogWithTrigger03;
	public GameObject goDailogWithTrigger03_2;
	public GameObject goDailogWithTrigger04;
	public GameObject goDailogWithTrigger04_2;
	public GameObject goDailogWithTrigger05;
	public GameObject goDailogWithTrigger05_2;
	public Transform tPositionIpin;
	public Transform tPositionIpin2;
	public Transform tCharacterIpin;



	//..................................AWAKE...........................................

	void Awake () {
		// The scene starts fading in at once, with controls hidden until step 3.
		StartCoroutine(sFadeEffects.FadeSprite(1));

		goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false ;
		goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;

		iDoOnce = 0;
	}



	//..................................UPDATE...........................................

	void Update () {


		//...................................TIMER...........................................
		
		if (isTime == true) {
			fWait += Time.deltaTime;
			
			if(fWait > 1){
				isTimesUp = true;
			}
		} else {
			fWait = 0;
			isTimesUp = false;
		}



		//...............................CASE...............................
		switch (iSceneSwitch) {
		// Step 0 only advances, so the first real check happens on the next frame.
		case 0:
			iSceneSwitch ++;
			break;
		case 1:
			// Exact comparison: this step waits until the fade sprite's alpha is exactly 0.
			if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0){
				sAlphaGUI.iAlpha = 1;
				iSceneSwitch ++;
			}
			break;
		case 2:
			// Waits for the title GUI, started with iAlpha = 1, to reach iAlpha 2 with a
			// transparent color.
			if(sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0){
				goTitleGUI.SetActive(false);
				
				// The iDoOnce guard opens the intro dialog box only once while this step repeats.
				// It is reset to 0 before advancing so later steps can reuse it.
				if(iDoOnce == 0){
					sDailogWithoutTrigger01.isBoxOut = true;
					iDoOnce ++;
				}
				
				if(sDailogWithoutTrigger01.isInfoOut == false){
					iDoOnce = 0;
					iSceneSwitch ++;
				}
			}
			break;
		case 3:
			goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true ;
			goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goPauseMenuButton.SetActive(true);
			iSceneSwitch ++;
			break;
		case 4:
			// The portal is shown while dialog 05's hide flag is false; nothing in this step hides
			// it again.
			if(sDailogWithTrigger05.isHideDailog == false){
				goLoadPortal.SetActive(true);
			}

			// After the teleport is triggered, FadeSprite(2) is started again on every frame until
			// the alpha reads exactly 1. Only then are the cameras swapped and the portal hidden.
			if(sTeleportLevel.isOut == true){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goPauseMenuButton.SetActive(false);

				if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1){
					goWorldCamera.SetActive(true);
					goStaticCamera.SetActive(false);
					goLoadPortal.SetActive(false);
					iSceneSwitch ++;
				} else {
					StartCoroutine(sFadeEffects.FadeSprite(2));
				}
			}
			break;
		case 5:
			if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0){
				sManagePoster.isPosterMiniGame = true;
				iSceneSwitch ++;
			} else {
				// While the screen fades back in, the world camera's orthographic size is set to
				// 120 and the character is placed at tPositionIpin. Once the alpha reaches 0, the
				// poster minigame starts.
				sThirdPersonCamera.cWorldCamera.GetComponent<Camera>().orthographicSize = 120;
				tCharacterIpin.position = tPositionIpin.position;
				tCharacterIpin.rotation = tPositionIpin.rotation;

				StartCoroutine(sFadeEffects.FadeSprite(1));
			}



			break;
		case 6:
			// The minigame counts as finished only when the tutorial is done, the minigame is on
			// and iPosterCase is 4. Until then, controls are hidden whenever the tutorial is on
			// screen.
			if(sManagePoster.isTutorialDone == true && sManagePoster.isPosterMiniGame == true && sManagePoster.iPosterCase == 4){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goPauseMenuButton.SetActive(true);
				
				isTime = false;
				iSceneSwitch ++;
			}else if(sManagePoster.sTutorial.isTutorialOut == true){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goPauseMenuButton.SetActive(false);
			}
			break;
		case 7:
			if(sManagePoster.isPosterDone == true){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goPauseMenuButton.SetActive(false);
				
				// Starts the one-second timer. After it runs out, the screen fades out until the
				// alpha is exactly 1.
				isTime = true;
				
				if(isTimesUp == true){
					if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1){
						isTimesUp = false;
						iSceneSwitch ++;
					} else {
						StartCoroutine(sFadeEffects.FadeSprite(2));
					}
				}
			}
			break;
		case 8:
			// The win camera replaces the world camera, and the character is placed at
			// tPositionIpin2. A fade-in starts when the timer reports time is up.
			goWorldCamera.SetActive(false);
			goWinCamera.SetActive(true);

			tCharacterIpin.position = tPositionIpin2.position;
			tCharacterIpin.rotation = tPositionIpin2.rotation;

			isTime = true;
			
			if(isTimesUp == true){
				StartCoroutine(sFadeEffects.FadeSprite(1));
				iSceneSwitch ++;
			}
			break;
		case 9:
			// The stage-clear screen appears while fading in; the timer is switched off once the
			// alpha reaches 0.
			sManagePoster.goPosterGui.SetActive(false);
			goStageClear.SetActive(true);
			goTapAnywhere.SetActive(true);
			

			if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0){
				isTime = false;
				iSceneSwitch ++;
			} 
			break;
		case 10:
			// The stage-clear screen and the win camera are dropped once sTapAnythere reports fade
			// step 1. The player gets control back when it reports isLoadBackInGame.
			if(sTapAnythere.iFadeSwitch == 1){
				goStageClear.SetActive(false);
				goStaticCamera.SetActive(true);
				goWinCamera.SetActive(false);
			}
			
			if(sTapAnythere.isLoadBackInGame == true){
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true ;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goPauseMenuButton.SetActive(true);
				goTapAnywhere.SetActive(false);
				iSceneSwitch ++;
			}
			break;
		case 11:
			// The last step has no advance, so it runs every frame from here on. It keeps the _2
			// dialog triggers active and the first set inactive, and starts the cut-scene loader
			// once dialog 05_2 finishes.
			goDailogWithTrigger01_2.SetActive(true);
			goDailogWithTrigger02_2.SetActive(true);
			goDailogWithTrigger03_2.SetActive(true);
			goDailogWithTrigger04_2.SetActive(true);
			goDailogWithTrigger05_2.SetActive(true);

			goDailogWithTrigger01.SetActive(false);
			goDailogWithTrigger02.SetActive(false);
			goDailogWithTrigger03.SetActive(false);
			goDailogWithTrigger04.SetActive(false);
			goDailogWithTrigger05.SetActive(false);

			if(sDailogWithTrigger05_2.isFinishDailog == true){
				goLoadCutSceneManager.SetActive(true);
				sLoadLevelWithoutTrigger.isSceneLoader = true;
			}
			break;
		}
	}
}
