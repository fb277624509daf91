/*
 * Runs this scene's script as a step machine on iSceneSwitch. Each frame, Update runs one case,
 * which waits on a flag from another component (fade alpha, a dialog's isInfoOut or isHideDailog,
 * a detector, a bubble's isDone) before moving on by one step. Awake starts a fade and hides the
 * touch controls, which come back once the opening dialog closes. A shared one-second timer holds
 * the camera on a detected character before that character's dialog opens. Later steps fade out,
 * move five characters and swap cameras, then play a last dialog and turn on the scene loader.
 */
using UnityEngine;

public class cp04_scene03Manager : MonoBehaviour
{
	[Header("Do Once")]
	public int 					iDoOnce;

	[Header("Timer")]
	public bool					isTime;
	public float				fWait;
	public bool 				isTimesUp;

	[Header("Scene Switch")]
	public int					iSceneSwitch;

	[Header("Controller Graphic")]
	public GameObject			goJoystickBG;
	public GameObject			goMobileJoystick;
	public GameObject			goJumpButton;
	public GameObject			goActionbutton;
	public GameObject 			goPauseMenuButton;

	[Header("Game Component")]
	public FadeEffects			sFadeEffects;
	public AlphaGUI				sAlphaGUI;
	public ThirdPersonCamera	sThirdPersonCamera;
	public ramboDetect			sRamboDetect01;
	public ramboDetect			sRamboDetect02;
	public ramboDetect			sRamboDetect03;
	public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;
	public dailogWithoutTrigger	sDailogWithoutTrigger01;
	public dailogWithoutTrigger	sDailogWithoutTrigger02;
	public dailogWithoutTrigger	sDailogWithoutTrigger03;
	public dailogWithoutTrigger	sDailogWithoutTrigger04;
	public dailogWithoutTrigger	sDailogWithoutTrigger05;
	public dailogTrigger 		sDailogWithTrigger01;
	public dailogTrigger		sDailogWithTrigger02;
	public dailogTrigger		sDailogWithTrigger03;
	public dailogTriggerBubble	sDailogTriggerbubble12;
	public TriggerCart 			triggerCart;

	[Header("Scene03_00")]
	public GameObject			goTitleGUI;
	public GameObject 			goLoadCutSceneManager;
	public GameObject			goWorldCamera;
	public GameObject			goStaticCamera;

	public GameObject 			goDetectTrigger01;
	public GameObject 			goDetectTrigger02;
	public GameObject			goDetectTrigger03;

	public GameObject 			goDailogWithoutTrigger02;
	public GameObject 			goDailogWithoutTrigger03;
	public GameObject 			goDailogWithoutTrigger04;
	public GameObject			goDailogWithoutTrigger05;

	public GameObject			goDailogBubble04;
	public GameObject			goDailogBubble05;
	public GameObject			goDailogBubble10;
	public GameObject			goDailogbubble12;

	public GameObject 			goDailogWithTrigger01;
	public GameObject 			goDailogWithTrigger02;
	public GameObject 			goDailogWithTrigger03;

	public GameObject 			goTriggerCart;
	public GameObject 			goTriggerWheel;
	public GameObject[]			goTriggerPaintDrop;

	public Transform[] 			tCharacterCamera;
	public Transform[]			tCharacter;
	public Transform[]			tCharacterNewPos;
	
	void Awake ()
	{
		// Step 1 waits for this fade sprite's alpha to read exactly 0 before fading in the title
		// GUI.
		StartCoroutine (sFadeEffects.FadeSprite (1));
		goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
		iDoOnce = 0;
	}

	void Update ()
	{
		if(isTime)
		{
			fWait += Time.deltaTime;
			// isTimesUp turns true on the first frame fWait passes 1.0 s, which takes about 61
			// frames at 60 fps.
			if(fWait > 1.0f)
			{
				isTimesUp = true;
			}
		}
		else
		{
			fWait = 0.0f;
			isTimesUp = false;
		}

		switch(iSceneSwitch)
		{
		case 0 :
			// Step 0 lasts a single frame.
			sThirdPersonCamera.cWorldCamera.GetComponent<Camera>().orthographicSize = 120.0f;
			iSceneSwitch ++;
			break;

		case 1 :
			if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0.0f)
			{
				sAlphaGUI.iAlpha = 1;
				iSceneSwitch ++;
			}
			break;

		case 2 :
			// Waits until AlphaGUI is in its stage 2 and cColor1 has reached zero alpha before
			// hiding the title.
			if(sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0.0f)
			{
				goTitleGUI.SetActive(false);

				if(iDoOnce == 0)
				{
					sDailogWithoutTrigger01.isBoxOut = true;
					iDoOnce ++;
				}

				// Checked in the same frame that isBoxOut is set, so the step only moves on once
				// the dialog reports isInfoOut false.
				if(!sDailogWithoutTrigger01.isInfoOut)
				{
					iDoOnce = 0;
					iSceneSwitch ++;
				}
			}
			break;

		case 3 :
			goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goPauseMenuButton.SetActive(true);
			iSceneSwitch ++;
			break;

		case 4 :
			// Steps 4, 7 and 9 share one pattern: on detection, hide the trigger, aim the camera
			// at tCharacterCamera[n] and keep isTime on; once the second has passed, open the
			// dialog and clear isTime so the timer is zero for the next use.
			if(sRamboDetect01.isRamboDetected)
			{
				goDetectTrigger01.SetActive(false);
				sThirdPersonCamera.target = tCharacterCamera[1];
				isTime = true;
				if(isTimesUp)
				{
					goDailogWithoutTrigger02.SetActive(true);
					sDailogWithoutTrigger02.isBoxOut = true;
					isTime = false;
					iSceneSwitch ++;
				}
			}
			break;

		case 5 :
			if(!sDailogWithoutTrigger02.isInfoOut)
			{
				goDailogWithoutTrigger02.SetActive(false);
				// Index 0 is the camera target that steps 5, 8 and 10 return to after each
				// character dialog.
				sThirdPersonCamera.target = tCharacterCamera[0];
				iSceneSwitch ++;
			}
			break;

		case 6 :
			// Steps 6 and 11 move on when the triggered dialog's isHideDailog reads false.
			if(!sDailogWithTrigger02.isHideDailog)
			{
				goDailogBubble05.SetActive(true);
				goDailogWithTrigger02.SetActive(false);
				iSceneSwitch ++;
			}
			break;

		case 7 :
			if(sRamboDetect02.isRamboDetected)
			{
				goDetectTrigger02.SetActive(false);
				sThirdPersonCamera.target = tCharacterCamera[2];
				isTime = true;
				if(isTimesUp)
				{
					goDailogWithoutTrigger03.SetActive(true);
					sDailogWithoutTrigger03.isBoxOut = true;
					isTime = false;
					iSceneSwitch ++;
				}
			}
			break;

		case 8 :
			if(!sDailogWithoutTrigger03.isInfoOut)
			{
				goDailogWithoutTrigger03.SetActive(false);
				sThirdPersonCamera.target = tCharacterCamera[0];
				iSceneSwitch ++;
			}
			break;

		case 9 :
			if(sRamboDetect03.isRamboDetected)
			{
				// Runs on every frame of the wait, turning off each paint drop object.
				for(int I = 0; I < goTriggerPaintDrop.Length; I++)
				{
					goTriggerPaintDrop[I].SetActive(false);
				}

				goDetectTrigger03.SetActive(false);
				sThirdPersonCamera.target = tCharacterCamera[3];
				isTime = true;
				if(isTimesUp)
				{
					goDailogWithoutTrigger04.SetActive(true);
					sDailogWithoutTrigger04.isBoxOut = true;
					isTime = false;
					iSceneSwitch ++;
				}
			}
			break;

		case 10 :
			if(!sDailogWithoutTrigger04.isInfoOut)
			{
				goDailogWithoutTrigger04.SetActive(false);
				sThirdPersonCamera.target = tCharacterCamera[0];
				iSceneSwitch ++;
			}
			break;

		case 11 :
			if(!sDailogWithTrigger03.isHideDailog)
			{
				goTriggerWheel.SetActive(true);
				goDailogBubble10.SetActive(true);
				goDailogWithTrigger03.SetActive(false);
				iSceneSwitch ++;
			}
			break;

		case 12 :
			// Moves on when the bubble's isDone reads false, then starts the fade that step 13
			// waits on.
			if(!sDailogTriggerbubble12.isDone)
			{				
				StartCoroutine (sFadeEffects.FadeSprite (2));
				iSceneSwitch ++;
			}
			break;

		case 13 :
			// Controls stay hidden on every frame until the fade sprite's alpha reads exactly 1.0.
			if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1.0f)
			{
				iSceneSwitch ++;
			}
			else
			{
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
				goPauseMenuButton.SetActive (false);
			}
			break;

		case 14 :
			// While alpha is not 0, FadeSprite(1) is started again on each frame of this step.
			if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0.0f)
			{
				iSceneSwitch ++;
			}
			else
			{
				StartCoroutine (sFadeEffects.FadeSprite (1));
			}

			// The camera swap and the moves below run on every frame of this step, including the
			// frame on which alpha reads 0.
			goWorldCamera.SetActive(false);
			goStaticCamera.SetActive(true);

			//replace character position
			tCharacter[0].position = tCharacterNewPos[0].position;
			tCharacter[1].position = tCharacterNewPos[1].position;
			tCharacter[2].position = tCharacterNewPos[2].position;
			tCharacter[3].position = tCharacterNewPos[3].position;
			tCharacter[4].position = tCharacterNewPos[4].position;
			//replace character rotation
			tCharacter[0].rotation = tCharacterNewPos[0].rotation;
			tCharacter[1].rotation = tCharacterNewPos[1].rotation;
			tCharacter[2].rotation = tCharacterNewPos[2].rotation;
			tCharacter[3].rotation = tCharacterNewPos[3].rotation;
			tCharacter[4].rotation = tCharacterNewPos[4].rotation;
			break;

		case 15 :
			// Step 15 lasts one frame, showing the last dialog.
			goDailogWithoutTrigger05.SetActive(true);
			sDailogWithoutTrigger05.isBoxOut = true;
			iSceneSwitch ++;
			break;

		case 16 :
			if(!sDailogWithoutTrigger05.isInfoOut)
			{
				// Step 16 never advances, so once the dialog closes these three lines run on every
				// later frame.
				goLoadCutSceneManager.SetActive(true);
				sLoadLevelWithoutTrigger.isSceneLoader = true;
				goDailogWithoutTrigger05.SetActive(false);
			}
			break;
		}
	}
}
