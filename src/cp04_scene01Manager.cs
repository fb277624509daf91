/*
 * Sequences a scene through iSceneSwitch, one case per stage, with a shared timer updated at the
 * start of each Update. Awake starts a fade and hides the controller images. The stages then set
 * up the camera, wait for the fade and the title, and play an opening dialogue. Next they start
 * the PlayerMoveToPos walk and restore the controls when it reaches its snap state. After that
 * they track poster bubbles and four triggered dialogues. Once all four dialogues have been seen,
 * a closing dialogue opens and the cutscene loader is started.
 */
using UnityEngine;
using UnityEngine.UI;

public class cp04_scene01Manager : MonoBehaviour {
	[Header("Do Once")]
	public int iDoOnce;

	[Header("Timer")]
	public bool  isTime;
	public float fWait;
	/// <summary>
	/// Threshold for the shared timer. Each case that starts the timer sets its own value first.
	/// </summary>
	public float fWaitTime;
	public bool  isTimesUp;

	[Header("Scene Switch")]
	public  int  iSceneSwitch;

	[Header("Controller Graphic")]
	public  GameObject goJoystickBG;
	public  GameObject goMobileJoystick;
	public  GameObject goJumpButton;
	public  GameObject goActionbutton;
	public  GameObject goPauseMenuButton;

	[Header("Gui Graphic")]
	public  GameObject goDailogBox;

	[Header("Game Component")]
	public  FadeEffects                 sFadeEffects;
	public  AlphaGUI 					sAlphaGUI;
	public  ThirdPersonCamera			sThirdPersonCamera;
	public  LoadLevelWithoutTrigger		sLoadLevelWithoutTrigger;
	public  dailogWithoutTrigger        sDailogWithoutTrigger01;
	public  dailogWithoutTrigger        sDailogWithoutTrigger02;
	public  dailogTriggerBubble			sDailogTriggerbubble12;
	public  dailogTriggerBubble			sDailogTriggerbubble14;
	public  dailogTriggerBubble			sDailogTriggerbubble15;
	public  dailogTrigger               sDailogWithTrigger01;
	public  dailogTrigger               sDailogWithTrigger02;
	public  dailogTrigger               sDailogWithTrigger03;
	public  dailogTrigger               sDailogWithTrigger04;
	public  PlayerMoveToPos				sPlayerToMovePos;

	[Header("Scene02_00")]
	public  GameObject					goTitleGUI;
	public  GameObject					goLoadCutSceneManager;
	public  GameObject 					goPlayerMoveToPos;
	public  GameObject					goDailogWithouTrigger01;
	public  GameObject					goDailogWithouTrigger02;
	public  GameObject					goDailogTriggerBubble12;
	public  GameObject					goDailogTriggerBubble14;
	public  GameObject					goDailogTriggerBubble15;
	public  GameObject                  goPoster02;
	public  GameObject                  goPoster06;
	public  GameObject                  goPoster10;
	public 	bool                        isDailog01Talk;
	public  bool                        isDailog02Talk;
	public  bool                        isDailog03Talk;
	public  bool                        isDailog04Talk;

	void Awake()
	{
		// Starts the fade that case 1 waits on. The controller images stay hidden until case 3
		// turns them back on.
		StartCoroutine(sFadeEffects.FadeSprite(1));

		goJoystickBG.GetComponent<Image>().enabled = false;
		goMobileJoystick.GetComponent<Image>().enabled = false;
		goJumpButton.GetComponent<Image>().enabled = false;
		goActionbutton.GetComponent<Image>().enabled = false;

		iDoOnce = 0;
	}

	void Update()
	{
		if (isTime) {
			fWait += Time.deltaTime;
			
			if(fWait > fWaitTime)
			{
				isTimesUp = true;
			}
		} else {
			fWait = 0;
			isTimesUp = false;
		}

		switch (iSceneSwitch) 
		{
			//Setup Scene
			case 0 :
				// This runs once, since the case advances immediately.
				sThirdPersonCamera.cWorldCamera.GetComponent<Camera>().orthographicSize = 120;
				iSceneSwitch++;
			break;

			case 1 :
				// Advances only when the fade sprite's alpha is exactly zero.
				if(sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
				{
					sAlphaGUI.iAlpha = 1;
					iSceneSwitch++;
				}
			break;

			case 2:
				goDailogBox.SetActive(true);
				// The title is hidden once the alpha GUI reports state 2 with a fully transparent
				// colour. iDoOnce keeps the opening dialogue from being triggered again on every
				// frame.
				if(sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
				{
					goTitleGUI.SetActive(false);

					if(iDoOnce == 0)
					{
						sDailogWithoutTrigger01.isBoxOut = true;
						iDoOnce ++;
					}
				}


				// This check runs on every frame of this case, even before the dialogue is opened,
				// so advancing depends only on isInfoOut being false.
				if(!sDailogWithoutTrigger01.isInfoOut)
				{
					iDoOnce = 0;
					iSceneSwitch++;
				}
			break;

			case 3:
				fWaitTime = 1.0f;
				// The timer starts from zero because it was off. After one second the walker is
				// activated, and isCanWalk is set again on every later frame of this case.
				isTime = true;

				if(isTimesUp)
				{
					goPlayerMoveToPos.SetActive(true);
					sPlayerToMovePos.isCanWalk = true;
				}

				if(sPlayerToMovePos.iCanWalkSwitch == 2)
				{
					goJoystickBG.GetComponent<Image>().enabled = true;
					goMobileJoystick.GetComponent<Image>().enabled = true;
					goJumpButton.GetComponent<Image>().enabled = true;
					goActionbutton.GetComponent<Image>().enabled = true;
					goPauseMenuButton.SetActive(true);

					// Stopping the timer resets fWait on the next frame, so case 4 later counts
					// its own wait from zero.
					isTime = false;
					iSceneSwitch++;
				}
			break;

			case 4:
				// While a bubble's dialogue is unfinished, its poster is shown and the bubble is
				// moved to the world origin. Once finished, and while the poster is active, the
				// bubble object is hidden.
				if(!sDailogTriggerbubble12.isDone)
				{
					goPoster06.SetActive(true);

					goDailogTriggerBubble12.transform.position = new Vector3 (0,0,0);
				}else if(goPoster06.activeInHierarchy){
					goDailogTriggerBubble12.SetActive(false);
				}


				if(!sDailogTriggerbubble14.isDone)
				{
					goPoster10.SetActive(true);

					goDailogTriggerBubble14.transform.position = new Vector3 (0,0,0);
				}else if(goPoster10.activeInHierarchy){
					goDailogTriggerBubble14.SetActive(false);
				}

				if(!sDailogTriggerbubble15.isDone)
				{
					goPoster02.SetActive(true);

					goDailogTriggerBubble15.transform.position = new Vector3 (0,0,0);
				}else if(goPoster02.activeInHierarchy){
					goDailogTriggerBubble15.SetActive(false);
				}


				// Each talk flag latches true on the first frame its dialogue is not hidden. None
				// of the flags is cleared in this class.
				if(!sDailogWithTrigger01.isHideDailog)
				{
					isDailog01Talk = true;
				}

				if(!sDailogWithTrigger02.isHideDailog)
				{
					isDailog02Talk = true;
				}

				if(!sDailogWithTrigger03.isHideDailog)
				{
					isDailog03Talk = true;
				}

				if(!sDailogWithTrigger04.isHideDailog)
				{
					isDailog04Talk = true;
				}

				if(isDailog01Talk && isDailog02Talk && isDailog03Talk && isDailog04Talk )
				{
					// With all four flags latched, the scene waits 5 seconds before advancing.
					fWaitTime = 5.0f;
					isTime = true;

					if(isTimesUp)
					{
						iSceneSwitch++;
						isTime = false;
					}
				}

				break;

			case 5:
				// The flags are still set, so this opens the closing dialogue on the first frame
				// and moves on.
				if(isDailog01Talk && isDailog02Talk && isDailog03Talk && isDailog04Talk)
				{
					sDailogWithoutTrigger02.isBoxOut = true;

					iSceneSwitch++;
				}
			break;

			case 6:
				// Once the closing dialogue has closed, the cutscene object is set active and the
				// loader started, every frame from then on.
				if(!sDailogWithoutTrigger02.isInfoOut)
				{
					goLoadCutSceneManager.SetActive(true);
					sLoadLevelWithoutTrigger.isSceneLoader = true;
				}
			break;

			case 7:
			break;

			case 8:
			break;
		}
	}
}
