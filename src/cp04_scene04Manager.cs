/*
 * Runs chapter 4 scene 4 as a step machine in iSceneSwitch. It fades in and fades out the title,
 * releases the NPC runners, and opens dialogue 01 once the last runner is gone. Next come the old
 * man's talk and OldManTalk's steps; the manager waits for OldManTalk to reach 8, then enables the
 * controls and world camera. When all three bubble dialogues report, dialogue 03 opens five
 * seconds later, and once it closes the next scene is allowed to load. A shared timer at the top
 * of Update counts fWait against iWaitTime while isTime is set.
 */
using UnityEngine;

public class cp04_scene04Manager : MonoBehaviour {

	[Header("Do Once")]
	public int iDoOnce;

	[Header("Timer")]
	int iWaitTime;
	public bool isTime;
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
	public FadeEffects sFadeEffects;
	public AlphaGUI sAlphaGUI;
	public ThirdPersonCamera sThirdPersonCamera;
	public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;
	public dailogWithoutTrigger sDailogWithoutTrigger01;
	public dailogWithoutTrigger sDailogWithoutTrigger03;
	public dailogTriggerBubble[] sDailogTriggerBubble;
	public OldManTalk sOldManTalk;

	[Header("Scene03_00")]
	public GameObject goTitleGUI;
	public GameObject goLoadCutSceneManager;
	public GameObject goWorldCamera;
	public GameObject goStaticCamera;
	public GameObject[] goNpcRun;
	public GameObject goNpcOldManTalk;
	public GameObject goDailogWithoutTrigger01;
	public GameObject goDailogWithoutTrigger02;
	public GameObject goDailogWithoutTrigger03;
	public GameObject goTriggerLoadNextScene;

	public bool isJarjitDone;
	public bool isMeiDone;
	public bool isJeninDone;

	void Awake () {
		StartCoroutine(sFadeEffects.FadeSprite(1));

		goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;

		isJarjitDone = false;
		isMeiDone = false;
		isJeninDone = false;

		iDoOnce = 0;
	}

	// Update is called once per frame
	void Update () {
	
		if (isTime)
		{
			fWait += Time.deltaTime;
			// isTimesUp becomes true once fWait exceeds iWaitTime. Clearing isTime resets both
			// fWait and isTimesUp on the next frame.
			if (fWait > iWaitTime)
			{
				isTimesUp = true;
			}
		}

		else
		{
			fWait = 0;
			isTimesUp = false;
		}

		switch (iSceneSwitch)
		{

		case 0:

			iSceneSwitch++;

			break;

		case 1:

			// Exact comparison: it waits until the fade sprite is fully transparent.
			if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
			{
				// Setting iAlpha to 1 hands the title fade to AlphaGUI; step 2 waits for it to
				// report 2 with cColor1 fully transparent.
				sAlphaGUI.iAlpha = 1;
				iSceneSwitch++;
			}

			break;

		case 2:

			if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
			{
				goTitleGUI.SetActive(false);

				for (int i = 0; i < goNpcRun.Length; i++)
				{
					goNpcRun[i].SetActive(true);
				}

				iSceneSwitch++;
			}

			break;

		case 3:

			// goNpcRun needs at least eight entries; the step waits for the eighth runner to
			// deactivate itself.
			if (goNpcRun[7].activeSelf == false)
			{
				sDailogWithoutTrigger01.isBoxOut = true;
				iSceneSwitch++;
			}

			break;

		case 4:

			if (sDailogWithoutTrigger01.isInfoOut == false)
			{
				goNpcOldManTalk.SetActive(true);
				goDailogWithoutTrigger02.SetActive(true);
				iSceneSwitch++;
			}

			break;

		case 5:

			if (sOldManTalk.iScene == 8)
			{
				goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
				goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;

				goNpcOldManTalk.SetActive(false);
				iSceneSwitch++;
			}

			break;

		case 6:

			goWorldCamera.SetActive(true);
			goStaticCamera.SetActive(false);
			// Widens the world camera's orthographic view to 120 for free play.
			sThirdPersonCamera.cWorldCamera.GetComponent<Camera>().orthographicSize = 120;

			if (sDailogTriggerBubble[0].isDone == false)
			{
				// These flags only latch to true and are never cleared here, so each bubble only
				// needs to report isDone false once.
				isJarjitDone = true;
			}

			if (sDailogTriggerBubble[1].isDone == false)
			{
				isMeiDone = true;
			}

			if (sDailogTriggerBubble[2].isDone == false)
			{
				isJeninDone = true;
			}

			if (isJarjitDone == true && isMeiDone == true && isJeninDone == true)
			{
				isTime = true;
				// With a 5-second wait, dialogue 03 opens about five seconds after all three flags
				// are set; clearing isTime then resets the timer.
				iWaitTime = 5;
				if (isTimesUp)
				{
					goDailogWithoutTrigger03.SetActive(true);
					sDailogWithoutTrigger03.isBoxOut = true;
					isTime = false;
					iSceneSwitch++;
				}
			}

			break;

		case 7:

			// Once dialogue 03 has closed, runs every frame and stays in this case.
			if (sDailogWithoutTrigger03.isInfoOut == false)
			{
				goTriggerLoadNextScene.SetActive(true);
				sLoadLevelWithoutTrigger.isSceneLoader = true;
			}

			break;

		}
	}
}
