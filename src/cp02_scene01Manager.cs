/*
 * Runs the scene's scripted flow as a stage machine on iSceneSwitch, stepped from Update. After
 * the fade-in and GUI fade it enables the controls and plays dialogs that start the MailWalking
 * walks and BirdWaypoint flights. It then waits for TriggerAction.isFoundBird, starts a sneak, and
 * finally sets sLoadLevelWithoutTrigger's loader flag once the character is near. Stages write
 * waypoint and fly settings before starting each coroutine. A one-second timer shared by the
 * stages is updated before the switch each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class cp02_scene01Manager : MonoBehaviour {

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

    [Header("Gui Graphic")]
    public GameObject goDailogBox;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;

    public dailogWithoutTrigger sDailogWithoutTrigger01;
    public dailogTrigger sDailogWithoutTrigger02;
    public dailogTrigger SDailogWithoutTrigger03;
    public MailWalking sMailWalking;
    public BirdWaypoint sBirdWaypoint;
    public TriggerAction sTriggerAction;
    public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;

    [Header("Scene02_00")]
    public GameObject goDailogWithoutTrigger01;
    public GameObject goDailogWithoutTrigger02;
    public GameObject goDailogWithoutTrigger03;
    public GameObject goDailogBubble01;
    public GameObject goInfoTrigger;

    public GameObject goLoadCutSceneManager;

    private void Awake()
    {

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
        // A fixed threshold: isTimesUp turns true once fWait passes 1 second, and both reset on
        // the next frame that isTime is false.
        if (isTime)
        {
            fWait += Time.deltaTime;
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
            // Stage 0 only spends one frame before the wait for the fade.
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
                // The controls stay hidden from Awake until the GUI alpha sequence reaches iAlpha
                // 2 with cColor1 fully transparent.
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
                goDailogBox.SetActive(true);
                // Repeats every frame while the dialog is on text 2; iDoOnce starts the walk once.
                if (sDailogWithoutTrigger01.iInfoText == 2)
                {
                    sDailogWithoutTrigger01.dialogueBlackSquare.SetActive(false);
                    if (iDoOnce == 0)
                    {
                        StartCoroutine(sMailWalking.StartWalk());
                        ++iDoOnce;
                    }
                }

                // This runs every frame of the stage. iDoOnce is cleared here so case 4 can start
                // its own one-time flight.
                if (sDailogWithoutTrigger01.isInfoOut == false)
                {
                    iDoOnce = 0;
                    goDailogWithoutTrigger01.SetActive(false);
                    iSceneSwitch++;                 
                }
                break;

            case 4:
                goDailogWithoutTrigger02.SetActive(true);
                if (sDailogWithoutTrigger02.iInfoText == 3)
                {
                    goInfoTrigger.SetActive(false);
                    sDailogWithoutTrigger02.dialogueBlackSquare.SetActive(false);
                    // Set before the walk that starts when this dialog hides.
                    sMailWalking.iWaypointSwitch = 1;

                    if (iDoOnce == 0)
                    {
                        StartCoroutine(sBirdWaypoint.StartFly());
                        ++iDoOnce;
                    }
                }

                // Waits for the dialog's isHideDailog to be false, then starts a second walk and
                // moves on in the same frame.
                if (sDailogWithoutTrigger02.isHideDailog == false)
                {
                    StartCoroutine(sMailWalking.StartWalk());
                    iDoOnce = 0;
                    goDailogWithoutTrigger02.SetActive(false);
                    iSceneSwitch++;
                }
                break;

            case 5:
                goDailogBubble01.SetActive(true);
                
                // isFoundBird comes from TriggerAction, set when the player presses action inside
                // its trigger. The waypoint and fly settings are written before both coroutines
                // start in the same frame.
                if(sTriggerAction.isFoundBird)
                {
                    sMailWalking.iWaypointSwitch = 2;
                    sBirdWaypoint.iFlyCase = 1;

                    StartCoroutine(sMailWalking.StartWalk());
                    StartCoroutine(sBirdWaypoint.StartFly());
                    
                    iSceneSwitch++;
                }
                break;

            case 6:
                // Cleared on every frame of this stage, so the found flag does not carry over.
                sTriggerAction.isFoundBird = false;
                goDailogWithoutTrigger03.SetActive(true);

                if (SDailogWithoutTrigger03.isFinishDailog)
                {
                    sMailWalking.iWaypointSwitch = 3;
                    iSceneSwitch++;
                }
                break;
                

            case 7:
                goDailogWithoutTrigger03.SetActive(false);

                // Stage 7 lasts one frame, so StartSneek starts once.
                StartCoroutine(sMailWalking.StartSneek());

                iSceneSwitch++;
                break;

            case 8:
                goLoadCutSceneManager.SetActive(true);

                // isTime is never cleared in this stage, so once fDistanceCharacter drops under 2
                // the timer keeps counting. After just over 1 second isSceneLoader is set, and it
                // is set again on every later frame.
                if (sMailWalking.fDistanceCharacter < 2f)
                {
                    isTime = true;

                    if (isTimesUp)
                    {
                        sLoadLevelWithoutTrigger.isSceneLoader = true;
                    }
                    
                }
                break;
        }
    }
}
