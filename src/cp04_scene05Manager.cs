/*
 * Polls each frame, advancing iSceneSwitch when the component it waits on reports a state. It
 * waits on FadeEffects' sprite alpha, AlphaGUI's iAlpha, Tutorial's page count, dialogue 01's
 * isInfoOut, EnemyNew's iHeart, and TapAnywhereInGame's flag. A one-second timer at the top of
 * Update (isTime, fWait, isTimesUp) adds the short pauses. Setting EnemyNew.isStart is what lets
 * the boss begin its attack cycle.
 */
using UnityEngine;

/// <summary>
/// Runs the chapter 4 scene 5 intro: fade, title, tutorial pages, dialogue, then the controls and
/// hearts are shown and the boss fight starts. On the win, stage clear and tap-anywhere show, then
/// the next scene loads.
/// </summary>
public class cp04_scene05Manager : MonoBehaviour {

	[Header("Do Once")]
	public int iDoOnce;

	[Header("Timer")]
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
	public Tutorial sTutorial;
	public PlayerHealth sPlayerHealth;
	public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;
	public dailogWithoutTrigger sDailogWithoutTrigger01;
	public TapAnywhereInGame sTapAnythere;
	public EnemyNew sEnemyNew;

	[Header("Scene02_00")]
	public GameObject goTitleGUI;
	public GameObject goLoadCutSceneManager;
	public GameObject goTapAnywhere;
	public GameObject goStageClear;
	public GameObject goGeneralTutorial;
	public GameObject goWinCamera;
	public GameObject goDailogWithoutTrigger01;
	public GameObject goHeart;
	public GameObject goHeartEnemy;
	void Start () {
		StartCoroutine(sFadeEffects.FadeSprite(1));

		goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
		goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;

		goHeart.SetActive(false);
		goHeartEnemy.SetActive(false);

		iDoOnce = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (isTime)
		{
			fWait += Time.deltaTime;
			// The wait is fixed at one second. Clearing isTime resets fWait and isTimesUp on the
			// next frame, so each use starts from zero.
			if (fWait > 1)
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

			if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
			{
				sAlphaGUI.iAlpha = 1;
				iSceneSwitch++;
			}

			break;

		case 2:

			if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
			{
				goTitleGUI.SetActive(false);
				sTutorial.isTutorialOut = true;
				iSceneSwitch++;
			}

			break;

		case 3:

			// After the last tutorial page is reached, the tutorial stays up for one more second
			// before it is hidden.
			if (sTutorial.iPage == sTutorial.iPageAmount)
			{
				isTime = true;
				if (isTimesUp)
				{
					goGeneralTutorial.SetActive(false);
					isTime = false;
					iSceneSwitch++;
				}
			}

			break;

		case 4:

			// Step 3 cleared isTime. The next frame resets the timer before this sets it again, so
			// the dialogue opens after another full second.
			isTime = true;
			if (isTimesUp)
			{
				// iDoOnce opens the dialogue only once; the step then waits for it to close and
				// rearms iDoOnce for later use.
				if (iDoOnce == 0)
				{
					sDailogWithoutTrigger01.isBoxOut = true;
					iDoOnce++;
				}

				if (sDailogWithoutTrigger01.isInfoOut == false)
				{
					iDoOnce = 0;
					iSceneSwitch++;
				}
			}

			break;

		case 5:

			goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
			goPauseMenuButton.SetActive (true);
			goHeart.SetActive (true);
			goHeartEnemy.SetActive (true);
			// EnemyNew's Update does nothing until this is set.
			sEnemyNew.isStart = true;
			iSceneSwitch++;

			break;

		case 6:

			// The boss has lost its last heart.
			if (sEnemyNew.iHeart == 0)
			{
				goWinCamera.SetActive(true);
				goStageClear.SetActive(true);
				goTapAnywhere.SetActive(true);
				iSceneSwitch++;
			}

			break;

		case 7:

			// Stays in this step once tapped and requests the scene load again every frame.
			if (sTapAnythere.isLoadBackInGame == true)
			{
				goLoadCutSceneManager.SetActive(true);
				sLoadLevelWithoutTrigger.isSceneLoader = true;
			}

			break;
		}
	}
}
