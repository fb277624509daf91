/*
 * Runs the scene's scripted flow as a stage machine on iSceneSwitch, stepped from Update. Awake
 * starts music and ambience, fades in and hides the controls. The stages then wait for the fade
 * and title, play the opening dialog, handle the two trigger encounters, and end with a delayed
 * black fade and end text. A shared timer is updated at the top of each Update, so a stage sees
 * the effect of the isTime value it set on the previous frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class cp01_scene03Manager : MonoBehaviour {

    [Header("Do Once")]
    public int iDoOnce;

    [Header("Timer")]
    public bool isTime;
    public float fWait;
    /// <summary>
    /// Seconds the timer must pass: case 3 sets 1 for the Batu encounter and 3 for the Jenin one.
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
    public GameObject pauseButton;
    public GameObject hintButton;
    public GameObject toBeContinuedText;
    public GameObject tapAnyWhereText;

    [Header("Gui Graphic")]
    public GameObject goDailogBox;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public FadeEffects fadeBlackSquare;
    public AlphaGUI sAlphaGUI;
    public Trigger_BatuBelah sTriggerBatuBelah;
    public Trigger_MatJenin sTriggerMatJenin;
    public ThirdPersonCamera sThirdPersonCamera;

    public dailogWithoutTrigger sDailogWithoutTrigger01;
    public dailogWithoutTrigger sDailogWithoutTrigger02;
    public dailogTrigger sDailogWithoutTrigger03;

    public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;

    [Header("Scene02_00")]
    public GameObject goTitleGUI;
    public GameObject goTriggerJenin;
    public GameObject goDailogWithoutTrigger02;
    public GameObject goDailogWithoutTrigger03;
    public Transform[] tCharacterCamera;
    public GameObject goLoadCutSceneLevel;
    
    [Header("AUDIO")]
    public AudioClip levelMusic;
    public AudioClip levelAmbience;

    private void Awake()
    {
        SoundManager.instance.PlayMusic(levelMusic);
        SoundManager.instance.PlayAmbience(levelAmbience);

        StartCoroutine(sFadeEffects.FadeSprite(1));
        hintButton.SetActive(false);
        pauseButton.SetActive(false);


        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;
        iDoOnce = 0;

        
    }


    // Update is called once per frame
    void Update()
    {
        // fWait must exceed fWaitTime strictly. With fWaitTime 1 and frames of 0.02 s, isTimesUp
        // turns true around the 51st frame (1.02 > 1). Clearing isTime resets both fWait and
        // isTimesUp on the next Update.
        if (isTime)
        {
            fWait += Time.deltaTime;
            if (fWait > fWaitTime)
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
                // Waits until the fade-in square is fully transparent, then starts the GUI alpha
                // sequence. Case 2 then waits for iAlpha to become 2 with cColor1 transparent.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    sAlphaGUI.iAlpha = 1;
                    iSceneSwitch++;
                }
                break;

            case 2:
                goDailogBox.SetActive(true);
                if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
                {
                    goTitleGUI.SetActive(false);

                    if (iDoOnce == 0)
                    {
                        sDailogWithoutTrigger01.isBoxOut = true;
                        ++iDoOnce;
                    }   
                }

                // Checked every frame of this stage. Once the first dialog reports isInfoOut
                // false, the stage advances and the hint button appears.
                if(sDailogWithoutTrigger01.isInfoOut == false)
                {
                    iDoOnce = 0;
                    iSceneSwitch++;
                    hintButton.SetActive(true);                   
                }
                    
                break;

            case 3:
                if (sTriggerBatuBelah.isNearBatuBelah)
                {
                    // Runs every frame while isNearBatuBelah holds: the camera turns to
                    // tCharacterCamera[1], and the one-second timer runs before the second dialog
                    // opens.
                    sThirdPersonCamera.target = tCharacterCamera[1];
                    fWaitTime = 1;
                    isTime = true;
                    hintButton.SetActive(false);
                    pauseButton.SetActive(false);

                    if (isTimesUp)
                    {
                        goDailogWithoutTrigger02.SetActive(true);
                        if (iDoOnce == 0)
                        {
                            sDailogWithoutTrigger02.isBoxOut = true;
                            ++iDoOnce;
                            hintButton.SetActive(false);
                            pauseButton.SetActive(false);
                            
                        }
                        // Clearing isNearBatuBelah and isTime ends the encounter, so the else
                        // branch takes over on the next frame.
                        if (sDailogWithoutTrigger02.isInfoOut == false)
                        {
                            sTriggerBatuBelah.isNearBatuBelah = false;
                            iDoOnce = 0;
                            isTime = false;
                            hintButton.SetActive(true);
                            pauseButton.SetActive(true);
                        }
                    }
                    
                    
                }
                else
                {
                    // While the player is away from Batu, isInfoOut is forced true each frame, so
                    // the end-of-dialog check cannot pass until that dialog has run and turned it
                    // false.
                    sDailogWithoutTrigger02.isInfoOut = true;
                    sThirdPersonCamera.target = tCharacterCamera[0];
                }
                

                // Checked after the Batu branch, so in a frame where both flags hold, the Jenin
                // camera target wins. Both branches share the one timer.
                if(sTriggerMatJenin.isNearMatJenin)
                {
                    sThirdPersonCamera.target = tCharacterCamera[2];
                    fWaitTime = 3;
                    isTime = true;
                    hintButton.SetActive(false);
                    pauseButton.SetActive(false);

                    if (isTimesUp)
                    {
                        // After three seconds the encounter ends: the Jenin trigger object is
                        // hidden, and the four controller images switched off by the triggers are
                        // enabled again.
                        sTriggerMatJenin.isNearMatJenin = false;
                        goTriggerJenin.SetActive(false);
                        
                        hintButton.SetActive(true);
                        pauseButton.SetActive(true);
                        goJoystickBG.GetComponent<Image>().enabled = true;
                        goMobileJoystick.GetComponent<Image>().enabled = true;
                        goJumpButton.GetComponent<Image>().enabled = true;
                        goActionbutton.GetComponent<Image>().enabled = true;
                        sThirdPersonCamera.target = tCharacterCamera[0];
                        isTime = false;
                    }
                        
                }

                
                if (sDailogWithoutTrigger03.isFinishDailog)
                {
                    iSceneSwitch++;
                    hintButton.SetActive(false);
                    pauseButton.SetActive(false);
                }
                break;
                                

            case 4:
                goDailogWithoutTrigger02.SetActive(false);
                goDailogWithoutTrigger03.SetActive(false);
                // iSceneSwitch moves to 5 in the same frame, so this coroutine starts only once.
                StartCoroutine(WaitBeforeLoadScene(3));
                iSceneSwitch++;
                break;
        }
    }
    public IEnumerator WaitBeforeLoadScene(float time)
    {
        
        // A realtime wait, so it is not slowed or stopped by Time.timeScale.
        yield return new WaitForSecondsRealtime(time);
        StartCoroutine(fadeBlackSquare.FadeSprite(2));
        toBeContinuedText.SetActive(true);
        tapAnyWhereText.SetActive(true);
        // Starts unloading assets no longer referenced once the end text is shown.
        Resources.UnloadUnusedAssets();

    }
}
