/*
 * Drives the outdoor scene as a state machine on iSceneSwitch. After the fade and title GUI a
 * first dialogue plays, and the player then looks for a hiding character. A dialogue runs when
 * that character is found, the hide-and-seek character's run is waited for, and finally the way to
 * the next scene is opened. Each state polls flags on other components every frame and advances
 * iSceneSwitch when they match. A one-second timer, active while isTime is true, spaces out camera
 * switches and dialogues, while iDoOnce and doOnce keep one-off actions from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class scene02Manager : MonoBehaviour
{
    public GameObject pauseButton;
    public GameObject hintButton;

    [Header("Do Once")]
    public int iDoOnce;
    /// <summary>
    /// Guards state 5 only and is never reset here, unlike iDoOnce, which states 2 and 3 set back
    /// to 0 when they finish.
    /// </summary>
    public int doOnce;
    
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
    
    [Header("Gui Graphic")]
    public GameObject goDailogBox;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;
    public dailogWithoutTrigger sDailogWithoutTrigger;
    public dailogWithoutTrigger sDailogWithoutTrigger01;
    public ramboDetect sRamboDetect;
    public ThirdPersonCamera sThirdPersonCamera;
    public ramboHideSeek sRamboHideAndSeek;

    [Header("Scene02_00")]
    public GameObject goTitleGUI;
    public GameObject goDailog1;

    [Header("Scene02_01")]
    public Transform[] tCharacterCamera;
    public GameObject goDailogWithoutTrigger01;
    public GameObject goScene02Trigger;
    public GameObject goScene02SphereTrigger;
    public GameObject goTriggerDailogBubble00;
    public GameObject goTriggerDailogBubble01;
    public GameObject goTriggerDailogBubble02;
    public GameObject goInfoGUI;
    public GameObject goBlockTrigger;
    public GameObject goNextScene;

    [Header("Music")]
    public AudioClip outsideMusic;

    [Header("SCRIPTED EVENTS")]
    public static bool isChickenDialogueFinished = false;



    void Awake()
    {
        SoundManager.instance.PlayMusic(outsideMusic);
        pauseButton.SetActive(false);
        hintButton.SetActive(false);
        Chapter0CutsceneChecklist.isCutScene01Played = true;
        StartCoroutine(sFadeEffects.FadeSprite(1));

        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;

        iDoOnce = 0;
    }

    void Update ()
    {
        //+++++++++++++++++++++++++++++++++++++++++++++++
        //Timer 
        if (isTime == true)
        {
            fWait += Time.deltaTime;

            if (fWait > 1)
            {
                isTimesUp = true;
            }
        }

        if (isTime == false)
        {
            fWait = 0f;

            isTimesUp = false;
        }

        //+++++++++++++++++++++++++++++++++++++++++++++++
        switch (iSceneSwitch)
        {
            //Intro GUI
            case 0:
            // Advances to 1 first; the check below overrides this with 3 when the first dialogue
            // has already been seen.
            iSceneSwitch += 1;

            if (isChickenDialogueFinished == true)
            {
                iSceneSwitch = 3;
                goJoystickBG.GetComponent<Image>().enabled = true;
                goMobileJoystick.GetComponent<Image>().enabled = true;
                goJumpButton.GetComponent<Image>().enabled = true;
                goActionbutton.GetComponent<Image>().enabled = true;
            }

            break;

            case 1:
            if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
            {
                sAlphaGUI.iAlpha = 1;

                iSceneSwitch += 1;
            }

            break;

            case 2:
            goDailogBox.SetActive(true);

            // iAlpha is set to 1 in state 1 and reaches 2 only through AlphaGUI; when it is 2 and
            // cColor1 is transparent, the title is done.
            if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
            {
                goTitleGUI.SetActive(false);

                if (iDoOnce == 0)
                {
                    sDailogWithoutTrigger.isBoxOut = true;

                    iDoOnce += 1;

                    isChickenDialogueFinished = true;
                }
            }

            if (sDailogWithoutTrigger.isInfoOut == false)
            {
                iDoOnce = 0;

               iSceneSwitch += 1;
            }

            break;

            case 3:
            goDailog1.SetActive(false);
            hintButton.SetActive(true);

            if (sRamboDetect.isRamboDetected == true)
            {
                goScene02SphereTrigger.SetActive(false);
                // Switches the view to the found character while the one-second timer runs before
                // the dialogue.
                sThirdPersonCamera.target = tCharacterCamera[1];

                isTime = true;

                if (isTimesUp == true)
                {
                    goDailogWithoutTrigger01.SetActive(true);

                    if (iDoOnce == 0)
                    {
                        sDailogWithoutTrigger01.isBoxOut = true;

                        iDoOnce += 1;
                    }


                    if (sDailogWithoutTrigger01.isInfoOut == false)
                    {
                        goTriggerDailogBubble00.SetActive(false);
                        goTriggerDailogBubble01.SetActive(true);
                        goInfoGUI.SetActive(true);
                        goScene02Trigger.SetActive(true);
                        // Resetting iDoOnce and isTime leaves both clean for later states;
                        // clearing isTime also zeroes fWait on the next frame.
                        iDoOnce = 0;
                        isTime = false;
                        iSceneSwitch += 1;
                        HintManager.instance.targetNumber += 1;
                    }
                }

            }
            break;

            case 4:
            // Runs every frame in state 4, so the camera target stays on the player until the run
            // ends.
            goDailogWithoutTrigger01.SetActive(false);
            //Player Component
            sThirdPersonCamera.target = tCharacterCamera[0];

            // The hide-and-seek character is done only when its waypoint index has passed the
            // final index and it has run to that waypoint and stopped.
            if (sRamboHideAndSeek.iWaypointSwitch > sRamboHideAndSeek.iWaypointSwitchFinal && sRamboHideAndSeek.isRun == false &&
                Vector3.Distance(sRamboHideAndSeek.tNpcRembo.position, sRamboHideAndSeek.tWaypoint[sRamboHideAndSeek.iWaypointSwitch].position) < 2)
            {
                goTriggerDailogBubble01.SetActive(false);
                goTriggerDailogBubble02.SetActive(true);

                iSceneSwitch += 1;
            }

            break;

            case 5:
            goBlockTrigger.SetActive(false);
            goNextScene.SetActive(true);

            if (doOnce < 1)
            {
                doOnce += 1;

                // Needs doOnce because state 5 runs every frame; without it the coroutine and the
                // hint increment would repeat.
                StartCoroutine(WaitBeforeDisableObject());

                HintManager.instance.targetNumber += 1;
            }
            break;
        }
    }

    /// <summary>
    /// Uses real time, so the 3 seconds pass even if Time.timeScale is 0. It then disables the
    /// object of the second camera target, the one used while the character was found.
    /// </summary>
    public IEnumerator WaitBeforeDisableObject()
    {
        yield return new WaitForSecondsRealtime(3.0f);
        tCharacterCamera[1].gameObject.SetActive(false);
    }
}
