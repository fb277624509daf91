/*
 * Runs a scene as a state machine on iSceneSwitch. It waits for the fade to clear and shows the
 * controls, then, when the friend is detected, points the camera at it for three seconds. A
 * dialogue plays a second after the camera returns to the player. Next a quest trigger opens, and
 * once that dialogue has opened and closed, LoadLevelWithoutTrigger is asked to load the next
 * level after a further second. The timer counts while isTime is true and fires once fWait passes
 * fWaitTime, which each state sets for itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class scene02_03Manager : MonoBehaviour
{
    
    public GameObject pauseButton;
    public GameObject hintButton;

    [Header("Do Once")]
    public int iDoOnce;
    public int doOnce;
    

    [Header("Timer")]
    public bool isTime;
    public float fWait;
    /// <summary>
    /// States 2 and 3 set this to 3 and 1 seconds; state 5 keeps the 1 second left by state 3.
    /// </summary>
    public float fWaitTime;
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
    public GameObject goInfoGUI;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public dailogWithoutTrigger sDailogWithoutTrigger;
    public ramboDetect sRamboDetect;
    public ThirdPersonCamera sThirdPersonCamera;
    public dailogTrigger sDailogTrigger;
    public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;

    [Header("Scene02_03")]
    public Transform[] tCharacterCamera;
    public GameObject gTriggerFriend;
    public GameObject goDailogWithoutTrigger;

    [Header("Scene02_04")]
    public GameObject goQuestTrigger;
    public GameObject goLoadQuestLevel;

    [Header("Music")]
    public AudioClip outsideMusic;

    void Awake()
    {
        SoundManager.instance.PlayMusic(outsideMusic);
        StartCoroutine(sFadeEffects.FadeSprite(1));

        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;

        iDoOnce = 0;
    }

    void Update()
    {

        //+++++++++++++++++++++++++++++++++++++++++++++++
        //Timer 
        if (isTime == true)
        {
            fWait += Time.deltaTime;

            if (fWait > fWaitTime)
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
                iSceneSwitch += 1;
                
                break;

            case 1:

                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    //Player Component
                    goJoystickBG.GetComponent<Image>().enabled = true;
                    goMobileJoystick.GetComponent<Image>().enabled = true;
                    goJumpButton.GetComponent<Image>().enabled = true;
                    goActionbutton.GetComponent<Image>().enabled = true;

                    iSceneSwitch += 1;
                }


                
            break;

            case 2:
                // Reassigned every frame in state 2, so the three-second wait applies whatever the
                // inspector value is.
                fWaitTime = 3.0f;
                if (sRamboDetect.isRamboDetected == true)
                {
                    hintButton.SetActive(false);
                    pauseButton.SetActive(false);
                    gTriggerFriend.SetActive(false);
                    sThirdPersonCamera.target = tCharacterCamera[1];

                    isTime = true;

                    if (isTimesUp == true)
                    {
                        // Stopping the timer here makes the next frame zero fWait before state 3
                        // starts it again, so state 3 waits its full second from zero.
                        isTime = false;

                        iSceneSwitch += 1;
                    }

                }
                break;

            case 3:
                fWaitTime = 1.0f;
                //Player Component
                sThirdPersonCamera.target = tCharacterCamera[0];

                isTime = true;

                if (isTimesUp == true)
                {
                    goDailogWithoutTrigger.SetActive(true);

                    // The box is opened only on the first frame after the timer fires; later
                    // frames just poll isInfoOut.
                    if (iDoOnce == 0)
                    {
                        sDailogWithoutTrigger.isBoxOut = true;

                        iDoOnce += 1;
                    }

                    if (sDailogWithoutTrigger.isInfoOut == false)
                    {

                        goInfoGUI.SetActive(true);

                        iDoOnce = 0;

                        isTime = false;

                        iSceneSwitch += 1;
                    }
                }

                break;

            case 4:
                // doOnce is never reset, so the buttons are shown only on the first frame of state
                // 4, while the other objects are set every frame.
                if (doOnce < 1)
                {
                    doOnce += 1;

                    hintButton.SetActive(true);
                    pauseButton.SetActive(true);
                }

                goQuestTrigger.SetActive(true);

                goDailogWithoutTrigger.SetActive(false);
                
                // Advances once sDailogTrigger reports isInfoOut; state 5 then waits for
                // isBoxOutNow to go false.
                if (sDailogTrigger.isInfoOut == true)
                {
                    iSceneSwitch += 1;
                }

                break;

            case 5:

                goLoadQuestLevel.SetActive(true);

                if (sDailogTrigger.isBoxOutNow == false)
                {
                    isTime = true;

                    // State 3 left isTime false, so this second counts from when the box is gone.
                    if (isTimesUp == true)
                    {
                        sLoadLevelWithoutTrigger.isSceneLoader = true;

                        iSceneSwitch += 1;
                    }
                }

                break;  

            // Final state: hides the quest trigger and the buttons each frame and holds the timer
            // off.
            case 6:
                
                goQuestTrigger.SetActive(false);

                pauseButton.SetActive(false);
                hintButton.SetActive(false);

                isTime = false;

                break;  

        }
    }
}
