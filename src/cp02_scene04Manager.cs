/*
 * Sequences this scene as a state machine on iSceneSwitch, advancing one step when a condition
 * polled from another component holds. The steps run through the fade-in, the intro GUI, waiting
 * on BoxFallFloat, the bridge puzzle and its dialogues, the firecracker and spider-web steps, the
 * lever, and finally the staircase that starts the next scene load. A shared timer (isTime, fWait,
 * fWaitTime, isTimesUp) supplies delays, and iDoOnce guards one-shot actions within a step. The
 * manager also moves the respawn marker through SpawnPoint and switches the third-person camera
 * between character transforms.
 */
using UnityEngine;
using UnityEngine.UI;

public class cp02_scene04Manager : MonoBehaviour
{
    [Header("Do Once")]
    public int iDoOnce;

    [Header("Timer")]
    public bool isTime;
    public float fWait;
    /// <summary>
    /// Delay in seconds for the shared timer; every step that uses it sets 1.0.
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
    public GameObject goPauseMenuButton;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;
    public ThirdPersonCamera sThirdPersonCamera;
    public BoxBridgeManager sBoxBridgeManager;
    public PlayerTriggerPlate sPlayerTriggerPlate;
    public BoxFallFloat sBoxFallFloat;
    public SpawnPoint sSpawnPoint;
    public SpiderWeb sSpiderWeb;
    public LeverSwitch sLeverSwitch;
    public BridgeSwitch sBridgeSwitch;
    public TriggerStair sTriggerStair;

    public dailogTrigger sDailogTrigger;
    public dailogWithoutTrigger sDailogWithoutTrigger01;
    public dailogWithoutTrigger sDailogWithoutTrigger02;
    public dailogWithoutTrigger sDailogWithoutTrigger03;
    public dailogTriggerBubble sDailogTriggerBubble00_1;
    public dailogTriggerBubble sDailogTriggerBubble03_1;
    public dailogTriggerBubble sDailogTriggerBubble03_2;
    public dailogTriggerBubble sDailogTriggerBubble03_3;
    public triggerCollider sTriggerCollider01;
    public triggerCollider sTriggerCollider02;
    public triggerCollider sTriggerCollider03;
    public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;

    [Header("Scene02_03")]
    //dailog
    public GameObject goInfoOut;
    /// <summary>
    /// Activated after the delay tied to bubble 03_1; goTriggerBox2 is activated after the delay
    /// tied to 03_3.
    /// </summary>
    public GameObject[] goTriggerBox;
    public GameObject[] goTriggerBox2;

    public GameObject goDailogWithoutTrigger01;
    public GameObject goDailogWithoutTrigger02;
    public GameObject goDailogWithoutTrigger03;

    public GameObject goDailogWithTrigger;
    public GameObject goDailogWithTrigger02;

    public GameObject goDailogBubble00;
    public GameObject goDailogBubble00_1;
    public GameObject goDailogBubble03;
    public GameObject goDailogBubble03_1;
    public GameObject goDailogBubble03_2;
    public GameObject goDailogBubble03_3;
    public GameObject goDailogBubble04;
    public GameObject goDailogBubble05;
    public GameObject goDailogBubble06;
    public GameObject goDailogBubble07;
    public GameObject goDailogBubble08;
    public GameObject goDailogBubble08_1;
    public GameObject goDailogBubble09;

    public GameObject goTriggerFireCracker;
    public GameObject goTriggerSpiderWeb;
    public GameObject goTriggerLever;
    public GameObject goTriggerStair;
    
    /// <summary>
    /// Camera targets: index 0 outside the dialogue triggers, 1 for the first trigger and 2 for the
    /// third, so at least three entries are needed.
    /// </summary>
    public Transform[] tCharacterCamera;

    public GameObject goLoadCutSceneManager;

    // Use this for initialization
    void Start()
    {
        // The fade from black starts here; step 1 waits for its alpha to reach 0, and the
        // on-screen controls stay hidden until step 2.
        StartCoroutine(sFadeEffects.FadeSprite(1));
        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;

        iDoOnce = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTime)
        {
            fWait += Time.deltaTime;
            // isTimesUp latches true once fWait passes fWaitTime and clears only after a step sets
            // isTime false, which zeroes fWait on the next frame.
            if (fWait > fWaitTime)
            {
                isTimesUp = true;
            }
        }
        else
        {
            fWait = 0.0f;
            isTimesUp = false;
        }

        switch (iSceneSwitch)
        {
            case 0:
                // Step 0 runs for a single frame.
                sThirdPersonCamera.cWorldCamera.GetComponent<Camera>().orthographicSize = 100.0f;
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
                // Step 1 sets iAlpha to 1; this step waits until AlphaGUI reports 2 with its
                // colour fully transparent.
                if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
                {
                    goJoystickBG.GetComponent<Image>().enabled = true;
                    goMobileJoystick.GetComponent<Image>().enabled = true;
                    goJumpButton.GetComponent<Image>().enabled = true;
                    goActionbutton.GetComponent<Image>().enabled = true;
                    goPauseMenuButton.SetActive(true);
                    iSceneSwitch++;
                }
                break;

            case 3:
                // Marker 0 is reasserted every frame of this step until BoxFallFloat reaches
                // switch value 3, which moves the respawn to marker 1.
                sSpawnPoint.iSpawnPoint = 0;
                if(sBoxFallFloat.iBoxFallSwitch == 3)
                {
                    sSpawnPoint.iSpawnPoint = 1;
                    iSceneSwitch++;
                }
                break;

            case 4:
                // Inside the first trigger the camera turns to character 1, and after one second
                // the dialogue box is raised once; when it reports isInfoOut false, respawn moves
                // to marker 2, the trigger flag is cleared and bubble 03_1 is shown.
                if (sTriggerCollider01.isInsideTrigger)
                {
                    sThirdPersonCamera.target = tCharacterCamera[1];

                    fWaitTime = 1.0f;
                    isTime = true;
                    if (isTimesUp)
                    {
                        if (iDoOnce == 0)
                        {
                            sDailogWithoutTrigger01.isBoxOut = true;
                            iDoOnce++;
                        }
                        if (!sDailogWithoutTrigger01.isInfoOut)
                        {
                            sSpawnPoint.iSpawnPoint = 2;
                            sTriggerCollider01.isInsideTrigger = false;
                            goDailogWithoutTrigger01.SetActive(false);
                            goDailogBubble03_1.SetActive(true);
                            iDoOnce = 0;
                            isTime = false;
                        }
                    }
                }
                else
                {
                    // Both bubble blocks use the one timer; when both are pending, the second sees
                    // isTimesUp still true in the same frame, so both finish together.
                    if (!sDailogTriggerBubble03_1.isDone)
                    {
                        //Set Delay
                        fWaitTime = 1.0f;
                        isTime = true;
                        if (isTimesUp)
                        {
                            for (int i = 0; i < goTriggerBox.Length; i++)
                            {
                                goTriggerBox[i].SetActive(true);
                            }
                            sDailogTriggerBubble03_1.isInsideTrigger = false;
                            sDailogTriggerBubble03_1.isDone = true;
                            isTime = false;
                        }
                        if (sDailogTriggerBubble03_1.iInfoText == 0)
                        {
                            goDailogBubble03_1.SetActive(false);
                        }
                    }
                    if (!sDailogTriggerBubble03_3.isDone)
                    {
                        //Set Delay
                        fWaitTime = 1.0f;
                        isTime = true;
                        if (isTimesUp)
                        {
                            for (int i = 0; i < goTriggerBox2.Length; i++)
                            {
                                goTriggerBox2[i].SetActive(true);
                            }
                            sDailogTriggerBubble03_3.isInsideTrigger = false;
                            sDailogTriggerBubble03_3.isDone = true;
                            isTime = false;
                        }
                        if (sDailogTriggerBubble03_3.iInfoText == 0)
                        {
                            goDailogBubble03_3.SetActive(false);
                        }
                    }

                    // Outside the first trigger the camera goes back to character 0 every frame.
                    sThirdPersonCamera.target = tCharacterCamera[0];
                }

                // The plate's iDoOnce is 1 after the player leaves the plate, and the end of the
                // second dialogue pushes it to 2, which closes this block and selects the bubbles
                // below; each later exit from the plate sets it back to 1.
                if (sPlayerTriggerPlate.iDoOnce == 1)
                {
                    if (sTriggerCollider02.isInsideTrigger)
                    {
                        goInfoOut.SetActive(false);
                        if (iDoOnce == 0)
                        {
                            sDailogWithoutTrigger02.isBoxOut = true;
                            iDoOnce++;
                        }
                        if (!sDailogWithoutTrigger02.isInfoOut)
                        {
                            goDailogWithoutTrigger02.SetActive(false);
                            goDailogBubble03_2.SetActive(false);
                            goDailogBubble03_3.SetActive(true);
                            iDoOnce = 0;
                            sPlayerTriggerPlate.iDoOnce++;
                        }
                    }
                    else
                    {
                        goDailogWithoutTrigger02.SetActive(true);
                        goInfoOut.SetActive(true);
                        // Outside the second trigger, the dialogue object is re-enabled and the
                        // hint bubble for the current puzzle number is hidden.
                        if (sBoxBridgeManager.iPuzzleNumber == 0)
                        {
                            goDailogBubble03.SetActive(false);
                        }
                        else
                        {
                            goDailogBubble05.SetActive(false);
                        }
                    }
                }

                // Puzzle number 0 selects bubble 04, and any other number selects bubble 06.
                if (sPlayerTriggerPlate.iDoOnce > 1)
                {
                    if (sBoxBridgeManager.iPuzzleNumber == 0)
                    {
                        goDailogBubble04.SetActive(true);
                        goDailogBubble06.SetActive(false);
                    }
                    else
                    {
                        goDailogBubble04.SetActive(false);
                        goDailogBubble06.SetActive(true);
                    }
                }

                // While the plate's counter is still 0, moving to puzzle 1 swaps bubble 03 for 05.
                if (sPlayerTriggerPlate.iDoOnce == 0 && sBoxBridgeManager.iPuzzleNumber == 1)
                {
                    goDailogBubble03.SetActive(false);
                    goDailogBubble05.SetActive(true);
                }

                // Finishing the bridge ends step 4 whatever the dialogue state above.
                if (sBoxBridgeManager.isBridgeDone)
                {
                    goDailogBubble05.SetActive(false);
                    goDailogBubble06.SetActive(false);
                    goDailogBubble07.SetActive(true);
                    iSceneSwitch++;
                }
                break;

            case 5:
                // Step 5 disables BoxBridgeManager on every frame it runs.
                sBoxBridgeManager.enabled = false;
                if (sTriggerCollider03.isInsideTrigger)
                {
                    sThirdPersonCamera.target = tCharacterCamera[2];
                    fWaitTime = 1.0f;
                    isTime = true;
                    if (isTimesUp)
                    {
                        if (iDoOnce == 0)
                        {
                            sDailogWithoutTrigger03.isBoxOut = true;
                            iDoOnce++;
                        }
                        if (!sDailogWithoutTrigger03.isInfoOut)
                        {
                            // When the third dialogue ends, the firecracker trigger appears,
                            // respawn moves to marker 3 and the next set of bubbles is swapped in,
                            // all in the same frame that the step advances.
                            goTriggerFireCracker.SetActive(true);
                            goDailogWithTrigger.SetActive(false);
                            sSpawnPoint.iSpawnPoint = 3;
                            goDailogBubble00.SetActive(false);
                            goDailogBubble00_1.SetActive(true);
                            goDailogBubble08.SetActive(true);
                            goDailogBubble09.SetActive(true);
                            sTriggerCollider03.isInsideTrigger = false;
                            goDailogWithoutTrigger03.SetActive(false);
                            iDoOnce = 0;
                            isTime = false;
                            iSceneSwitch++;
                        }
                    }
                }
                break;

            case 6:
                sThirdPersonCamera.target = tCharacterCamera[0];
                if (!sDailogTriggerBubble00_1.isDone)
                {
                    goDailogWithTrigger02.SetActive(true);
                }
                
                if (sDailogTrigger.isFinishDailog)
                {
                    if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1.0f)
                    {
                        sSpiderWeb.isShoot = true;
                        iSceneSwitch++;
                    }
                    else
                    {
                        // FadeSprite(2) is requested until alpha reaches 1 and FadeSprite(1) until
                        // it reaches 0, the same pairing TriggerStair uses.
                        StartCoroutine(sFadeEffects.FadeSprite(2));
                    }
                    
                }
                break;

            case 7:
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    goJoystickBG.GetComponent<Image>().enabled = true;
                    goMobileJoystick.GetComponent<Image>().enabled = true;
                    goJumpButton.GetComponent<Image>().enabled = true;
                    goActionbutton.GetComponent<Image>().enabled = true;

                    // isFire starts the web fade in SpiderWeb; triggerObjects.isClose is cleared
                    // here as well as on stair trigger exit.
                    sSpiderWeb.isFire = true;
                    goDailogWithTrigger02.SetActive(false);
                    triggerObjects.isClose = false;
                    iSceneSwitch++;
                }
                else
                {
                    StartCoroutine(sFadeEffects.FadeSprite(1));
                }
                break;

            case 8:
                // isFire is true from the first frame of step 8 until SpiderWeb finishes its fade,
                // so the web trigger's collider is switched off at once and stays off.
                if (sSpiderWeb.isFire)
                {
                    goTriggerSpiderWeb.GetComponent<Collider>().enabled = false;
                }

                // Advances once the lever is picked up while the bridge switch reports no lever
                // installed.
                if (sBridgeSwitch.isLeverInstall == false && sLeverSwitch.isLeverPick)
                {
                    goDailogBubble08.SetActive(false);
                    goDailogBubble08_1.SetActive(true);
                    goTriggerLever.SetActive(true);

                    goDailogBubble09.SetActive(false);
                    iSceneSwitch++;
                }
                break;

            case 9:
                // Step 9 never advances; on every frame after TriggerStair finishes its dialogue
                // it re-activates the cut-scene loader and sets isSceneLoader again.
                if(sTriggerStair.isFinishDailog)
                {
                    goLoadCutSceneManager.SetActive(true);
                    sLoadLevelWithoutTrigger.isSceneLoader = true;
                    goTriggerStair.SetActive(false);
                }
                break;
        }
    }
}
