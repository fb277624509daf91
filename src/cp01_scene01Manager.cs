/*
 * Runs the chapter's opening scene as a state machine on iSceneSwitch, checked every frame. The
 * steps are a fade in, the title, a first dialogue with a camera walkthrough, a controls tutorial,
 * then three puzzles, each ended by a fade out, a puzzle swap and a dialogue, and finally a win
 * pose and a stage-clear screen. Each case polls other components and advances by one when its
 * condition holds: fade sprite alpha, dialogue flags, the tutorial page or the static
 * questBoxTrigger.isPuzzleComplete. A one-second timer (isTime, fWait, isTimesUp) delays each
 * handover from dialogue to controls. The on-screen controls are hidden or shown by toggling their
 * Image components.
 */
using UnityEngine;
using UnityEngine.UI;

public class cp01_scene01Manager : MonoBehaviour {

	[Header("Animation")]
	public Animator aIpin;
	public Animator aUpin;

	[Header("Do Once")]
	public int iDoOnce;

	[Header("Timer")]
	public bool isTime;
	public float fWait;
	public bool isTimesUp;

	[Header("Scene Switch")]
	public int iSceneSwitch;

	[Header("Input Graphics")]
	public GameObject pauseButton;
	public GameObject hintButton;

	[Header("Controller Graphic")]
	public GameObject goJoystickBG;
	public GameObject goMobileJoystick;
	public GameObject goJumpButton;
	public GameObject goActionbutton;

	[Header("Gui Graphic")]
	public GameObject goDailogBox;

	[Header("Game Component")]
	public FadeEffects sFadeEffects;
	public AlphaGUI sAlphaGUI;
	public dailogWithoutTrigger sDailogWithoutTrigger1;
	public dailogWithoutTrigger sDailogWithoutTrigger2;
	public dailogWithoutTrigger sDailogWithoutTrigger3;
	public Tutorial sTutorial;
	public cameraObjective sCameraObjective;

	[Header("Scene01_00")]
	public GameObject goTitleGUI;
	public GameObject goDailog2;
	public GameObject goDailog3;
	public GameObject goCameraObjective;
	public GameObject goCameraWin;
	public GameObject goCameraMain;

	public GameObject goGeneralTutorial;

	public GameObject goPuzzle1;
	public GameObject goPuzzle2;
	public GameObject goPuzzle3;
	public GameObject goStageClear;
	public GameObject goTapAnywhere;

	public GameObject [] goLevelWall;

	public GameObject goGrid;

	public Transform tRestartPos;

	public Transform tUpin;
	public Transform tIpin;

	public Transform tUpinWinPos;
	public Transform tIpinWinPos;

	public Transform tCameraPos;

	[Header("AUDIO")]
	public AudioClip messySound;
	public AudioClip remboSound;
	public AudioClip winningJingle;
	public AudioClip levelMusic;


	/// <summary>
	/// Starts the music and the first fade, and hides the controls by disabling their Image
	/// components, which leaves their GameObjects and scripts active.
	/// </summary>
	void Awake () {

		SoundManager.instance.PlayMusic(levelMusic);

		hintButton.SetActive(false);
		pauseButton.SetActive(false);

		StartCoroutine(sFadeEffects.FadeSprite(1));

		goJoystickBG.GetComponent<Image>().enabled = false;
		goMobileJoystick.GetComponent<Image>().enabled = false;
		goJumpButton.GetComponent<Image>().enabled = false;
		goActionbutton.GetComponent<Image>().enabled = false;

		iDoOnce = 0;
	}

	void Update () {
		
		// The timer runs before the switch, so a case that sets isTime true only sees time build
		// up from the next frame; at 60 fps isTimesUp turns on after about 61 frames.
		if(isTime == true)
		{
			fWait += Time.deltaTime;

			if(fWait > 1)
			{
				isTimesUp = true;
				
			}
		}

		else if(isTime == false)
		{
			fWait = 0;
			isTimesUp = false;
		}

		switch(iSceneSwitch)
		{
			case 0: //START
				// Step 0 only moves to step 1, so the fade checks begin on the next frame.
				iSceneSwitch = 1;
				break;

			case 1: //FADE SCENE IN
				// The comparison is exact, so the fade sprite's alpha must land on exactly 0 for
				// the scene to move on.
				if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
				{
					sAlphaGUI.iAlpha = 1;
					iSceneSwitch = 2;
				}
    			break; 

			case 2: //TITLE
				goDailogBox.SetActive(true);

				// The title counts as gone once AlphaGUI reports stage 2 and its first colour is
				// fully transparent.
				if(sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
				{
					goTitleGUI.SetActive(false);

					if(iDoOnce == 0)
					{
						sDailogWithoutTrigger1.isBoxOut = true;
						iDoOnce = iDoOnce + 1;
					}
				}

				// An iInfoText above 0 means the first dialogue has advanced at least one entry;
				// the objective camera walkthrough starts then.
				if(sDailogWithoutTrigger1.iInfoText > 0)
				{
					goCameraObjective.SetActive(true);
					sDailogWithoutTrigger1.dialogueBlackSquare.SetActive(false);
					iSceneSwitch = 3;
				}
    			break;

			case 3: //POPUP DIALOGUES

				// The first dialogue stays disabled until cameraObjective reaches step 2 or later,
				// its final view.
				if(sCameraObjective.iSceneSwitch >= 2)
				{
					sDailogWithoutTrigger1.enabled = true;
					pauseButton.SetActive(false);
					
				}

				else
				{
					sDailogWithoutTrigger1.enabled = false;
					pauseButton.SetActive(false);
					
				}

				if(sDailogWithoutTrigger1.iInfoText > 1)
				{
					sDailogWithoutTrigger1.dialogueBlackSquare.SetActive(true);
					pauseButton.SetActive(false);
				}

				//START GAME ASSIST TEST
				if(sDailogWithoutTrigger1.isInfoOut == false)
				{
					// After the first dialogue closes, the general tutorial is shown and the timer
					// starts; one second later the controls stay hidden, the tutorial opens and
					// the scene moves to step 4.
					iDoOnce = 0;
					goGeneralTutorial.SetActive(true);
					isTime = true;
					pauseButton.SetActive(false);
					
					if(isTimesUp == true)
					{
						hintButton.SetActive(false);
						pauseButton.SetActive(false);

						goJoystickBG.GetComponent<Image>().enabled = false;
						goMobileJoystick.GetComponent<Image>().enabled = false;
						goJumpButton.GetComponent<Image>().enabled = false;
						goActionbutton.GetComponent<Image>().enabled = false;

						sTutorial.isTutorialOut = true;

						isTime = false;
							
						iSceneSwitch = iSceneSwitch + 1;
						break;
					
					}

				}
    			break;

			case 4: //GENERAL BUTTONS

				// The tutorial counts as finished when its page index equals its page count; one
				// second later the controls return and the tutorial panel is hidden.
				if(sTutorial.iPage == sTutorial.iPageAmount)
				{
					isTime = true;
					if(isTimesUp == true)
					{

						hintButton.SetActive(true);
						pauseButton.SetActive(true);

						goJoystickBG.GetComponent<Image>().enabled = true;
						goMobileJoystick.GetComponent<Image>().enabled = true;
						goJumpButton.GetComponent<Image>().enabled = true;
						goActionbutton.GetComponent<Image>().enabled = true;

						goGeneralTutorial.SetActive(false);

						isTime = false;
						
						iSceneSwitch = iSceneSwitch + 1;
					}


				}
				break;

			case 5: //CHECK PUZZLE AND FADE
				// isPuzzleComplete is read through the type, so it is shared state. While it is
				// true, the controls are hidden and FadeSprite(2) is started on each frame until
				// the fade alpha reads exactly 1.
				if(questBoxTrigger.isPuzzleComplete == true)
				{
					hintButton.SetActive(false);
					pauseButton.SetActive(false);

					goJoystickBG.GetComponent<Image>().enabled = false;
					goMobileJoystick.GetComponent<Image>().enabled = false;
					goJumpButton.GetComponent<Image>().enabled = false;
					goActionbutton.GetComponent<Image>().enabled = false;

		
					if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
					{
						SoundManager.instance.PlaySound(messySound);
						SoundManager.instance.PlayJingle(remboSound);

						// Behind the full fade, the first puzzle is swapped for the second and
						// Upin is returned to tRestartPos.
						goPuzzle1.SetActive(false);
						goPuzzle2.SetActive(true);

						tUpin.position = tRestartPos.position;

						iSceneSwitch = iSceneSwitch + 1;

					}

					else
					{
						StartCoroutine(sFadeEffects.FadeSprite(2));
					}
				}
				break;

			case 6: //FADE IN AND DIALOGUE 1
				// Starts FadeSprite(1) each frame until alpha reads 0, then opens the second
				// dialogue once and moves on without waiting for it to close.
				if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
				{
					goDailog2.SetActive(true);

					if(iDoOnce == 0)
					{
						sDailogWithoutTrigger2.isBoxOut = true;
						iDoOnce = iDoOnce + 1;
					}
					iSceneSwitch = iSceneSwitch + 1;
				}

				else
				{
					StartCoroutine(sFadeEffects.FadeSprite(1));
				}
				break;

			case 7: // POPUP DIALOGUES
				// Same handover as step 3 but without the tutorial: one second after the second
				// dialogue closes, the controls come back.
				if(sDailogWithoutTrigger2.isInfoOut == false)
				{
					iDoOnce = 0;
					isTime = true;
					
					if(isTimesUp == true)
					{
						hintButton.SetActive(true);
						pauseButton.SetActive(true);

						goJoystickBG.GetComponent<Image>().enabled = true;
						goMobileJoystick.GetComponent<Image>().enabled = true;
						goJumpButton.GetComponent<Image>().enabled = true;
						goActionbutton.GetComponent<Image>().enabled = true;

						isTime = false;
							
						iSceneSwitch = iSceneSwitch + 1;
						break;
					

					}

				}
				break;

			case 8: //CHECK PUZZLE AND FADE
				// Same as step 5 for the second puzzle; the third puzzle is loaded behind the
				// fade.
				if(questBoxTrigger.isPuzzleComplete == true)
				{
					hintButton.SetActive(false);
					pauseButton.SetActive(false);

					goJoystickBG.GetComponent<Image>().enabled = false;
					goMobileJoystick.GetComponent<Image>().enabled = false;
					goJumpButton.GetComponent<Image>().enabled = false;
					goActionbutton.GetComponent<Image>().enabled = false;

		
					if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
					{
						SoundManager.instance.PlaySound(messySound);
						SoundManager.instance.PlayJingle(remboSound);

						goPuzzle2.SetActive(false);
						goPuzzle3.SetActive(true);

						tUpin.position = tRestartPos.position;

						iSceneSwitch = iSceneSwitch + 1;

					}

					else
					{
						StartCoroutine(sFadeEffects.FadeSprite(2));
					}
				}
				break;

			case 9: //FADE IN AND DIALOGUE 2
				// Mirrors step 6 with the third dialogue.
				if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
				{
					goDailog3.SetActive(true);

					if(iDoOnce == 0)
					{
						sDailogWithoutTrigger3.isBoxOut = true;
						iDoOnce = iDoOnce + 1;

					}

					iSceneSwitch = iSceneSwitch + 1;

				}
				else
				{
					StartCoroutine(sFadeEffects.FadeSprite(1));
				}
				break;

			case 10: //POPUP DIALOGUES
				if(sDailogWithoutTrigger3.isInfoOut == false)
				{
					iDoOnce = 0;
					isTime = true;
					
					if(isTimesUp == true)
					{
						hintButton.SetActive(true);
						pauseButton.SetActive(true);

						goJoystickBG.GetComponent<Image>().enabled = true;
						goMobileJoystick.GetComponent<Image>().enabled = true;
						goJumpButton.GetComponent<Image>().enabled = true;
						goActionbutton.GetComponent<Image>().enabled = true;

						isTime = false;
							
						iSceneSwitch = iSceneSwitch + 1;
						break;
					
					}

				}
				break;

			case 11: //CHECK PUZZLE AND FADE
				if(questBoxTrigger.isPuzzleComplete == true)
				{
					hintButton.SetActive(false);
					pauseButton.SetActive(false);

					goJoystickBG.GetComponent<Image>().enabled = false;
					goMobileJoystick.GetComponent<Image>().enabled = false;
					goJumpButton.GetComponent<Image>().enabled = false;
					goActionbutton.GetComponent<Image>().enabled = false;

					SoundManager.instance.PlayJingle(winningJingle);
		
					if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
					{

						goPuzzle3.SetActive(false);

						// Behind the fade, both characters are placed at their win marks, the main
						// camera is swapped for the win camera and both animators receive the
						// WinPose trigger.
						tUpin.position = tUpinWinPos.position;
						tUpin.rotation = tUpinWinPos.rotation;

						tIpin.position = tIpinWinPos.position;
						tIpin.rotation = tIpinWinPos.rotation;

						goCameraWin.transform.position = tCameraPos.position;
						goCameraWin.transform.rotation = tCameraPos.rotation;

						goCameraMain.SetActive(false);
						goCameraWin.SetActive(true);

						aIpin.SetTrigger("WinPose");
						aUpin.SetTrigger("WinPose");

						iSceneSwitch = iSceneSwitch + 1;

					}

					else
					{
						StartCoroutine(sFadeEffects.FadeSprite(2));
					}
				}
				break;

			case 12:
				// Once faded back in, the level walls are shown, the grid is hidden and the
				// stage-clear prompts appear; step 13 has no case, so afterwards Update only runs
				// the timer.
				if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
				{
					for (int i = 0; i < goLevelWall.Length; ++i) 
					{
						goLevelWall[i].SetActive(true);
					}
		
					goGrid.SetActive(false);

					goStageClear.SetActive(true);
					goTapAnywhere.SetActive(true);

					iSceneSwitch = iSceneSwitch + 1;

				}
				else
				{
					StartCoroutine(sFadeEffects.FadeSprite(1));
				}
				break;
		}

	}

}
