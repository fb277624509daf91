using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Hides the four on-screen control images when the player enters a zone with the matching tag,
/// then after one second inside sets isNearBatuBelah for the scene manager to read.
/// </summary>
public class Trigger_BatuBelah : MonoBehaviour {

    [Header("Do Once")]
    private int iDoOnce;


    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInsideTrigger;
    public bool isLookAtBatu;


    [Header("Batu Detected")]
    public float fWait;
    public bool isNearBatuBelah;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void Start()
    {
        fWait = 0;
        isInsideTrigger = false;
        isLookAtBatu = false;
        isNearBatuBelah = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts time only while looking, so isNearBatuBelah turns true one second after entry;
        // leaving the zone before then resets the count.
        if (isLookAtBatu)
        {
            fWait += Time.deltaTime;

            if (fWait >= 1)
            {
                isNearBatuBelah = true;
                // Clearing the flag stops the count, so isNearBatuBelah is raised once per stay
                // and stays true until the exit or the scene manager clears it.
                isLookAtBatu = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            // isInsideTrigger was just set, so only the tag check decides here; the zone's own tag
            // must equal sTriggerName or nothing is hidden.
            if (isInsideTrigger && gameObject.tag == sTriggerName)
            {
                //turn off button controller characters
                goController[0].GetComponent<Image>().enabled = false;
                // goController needs at least four entries or this throws on entry.
                goController[1].GetComponent<Image>().enabled = false;
                goController[2].GetComponent<Image>().enabled = false;
                goController[3].GetComponent<Image>().enabled = false;
                isLookAtBatu = true;
            }



        }
    }

    /// <summary>
    /// The player leaving resets every flag and the timer.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            fWait = 0;
            isInsideTrigger = false;
            isLookAtBatu = false;
            isNearBatuBelah = false;
        }
    }
}

/// <summary>
/// Opens an info panel the first time the player enters, then after one second closes it and raises
/// isNearMatJenin for the scene manager.
/// </summary>
public class Trigger_MatJenin : MonoBehaviour
{

    [Header("Do Once")]
    private int iDoOnce;

    [Header("Animation")]
    public Animator aInfoOut;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public GameObject[] goInfoCharacter;
    public bool isInsideTrigger;
    public bool isInfoOut;
    public bool isLookAtJenin;


    [Header("Jenin Detected")]
    public float fWait;
    public bool isNearMatJenin;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void Start()
    {
        fWait = 0;
        isInsideTrigger = false;
        isLookAtJenin = false;
        isNearMatJenin = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isLookAtJenin)
        {
            fWait += Time.deltaTime;

            if (fWait >= 1)
            {
                // Fires one second after the first entry; the panel object at index 2 is hidden
                // together with the close animation.
                aInfoOut.SetTrigger("infoClose");
                goInfoCharacter[2].SetActive(false);
                isNearMatJenin = true;
                isLookAtJenin = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            if (isInsideTrigger && gameObject.tag == sTriggerName && !isInfoOut)
            {
                // iDoOnce is never reset, so the open animation plays only on the first entry per
                // scene load.
                if (iDoOnce == 0)
                {
                    aInfoOut.SetTrigger("infoOpen");
                    ++iDoOnce;
                }
                
                // Runs on every entry even after the first, so index 2 is shown again without the
                // open animation on re-entry, and the one-second count goes on from where it was.
                goInfoCharacter[2].SetActive(true);
                isLookAtJenin = true;

                goController[0].GetComponent<Image>().enabled = false;
                goController[1].GetComponent<Image>().enabled = false;
                goController[2].GetComponent<Image>().enabled = false;
                goController[3].GetComponent<Image>().enabled = false;
            }

        }
    }

    /// <summary>
    /// The player leaving pauses the count; fWait is not reset here, so it goes on at the next
    /// entry.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = false;
            isLookAtJenin = false;
            isNearMatJenin = false;
        }
    }
}

/// <summary>
/// Plays a rustle sound once per player entry into a zone whose tag equals sTriggerName.
/// </summary>
public class Trigger_Semak : MonoBehaviour
{
    [Header("Do Once")]
    private int iDoOnce;


    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Audio Semak")]
    public AudioClip aSemak;


    void Start()
    {
        iDoOnce = 0;
    }
    // Update is called once per frame
    void Update()
    {
        AudioManager();
    }
    void AudioManager()
    {
        // Entry raises the counter to 1 and the sound plays on the next frame; 2 blocks repeats
        // until exit sets it back to 0.
        if (iDoOnce == 1)
        {
            SoundManager.instance.RandomiseSound(aSemak);
            ++iDoOnce;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && gameObject.tag == sTriggerName)
        {
            // A second entry without an exit would make this 3 or more and the sound would not
            // play again until exit.
            ++iDoOnce;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        iDoOnce = 0;
    }
}

/// <summary>
/// Steps chapter 1 scene 3 through fade-in, title, intro dialog, the two trigger zones and the
/// closing fade, one state per iSceneSwitch value.
/// </summary>
public class cp01_scene03Manager : MonoBehaviour {

    [Header("Do Once")]
    public int iDoOnce;

    [Header("Timer")]
    public bool isTime;
    public float fWait;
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

        // Starts the fade-in here; case 1 waits for its sprite alpha to reach 0 before the title
        // shows.
        StartCoroutine(sFadeEffects.FadeSprite(1));
        hintButton.SetActive(false);
        pauseButton.SetActive(false);


        // Controls stay hidden through the intro and come back only after the MatJenin view ends.
        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;
        iDoOnce = 0;

        
    }


    // Update is called once per frame
    void Update()
    {
        // isTimesUp turns true once isTime has been on for longer than fWaitTime; switching isTime
        // off resets both.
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
                // Exact compare with 0, so the fade must finish exactly at zero alpha for the
                // scene to continue.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    // Setting 1 starts the title fade; the next case waits for AlphaGUI to report
                    // 2 with a clear colour.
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

                // Checked every frame, so if the dialog reports isInfoOut false before the title
                // finishes, the scene moves on without waiting.
                if(sDailogWithoutTrigger01.isInfoOut == false)
                {
                    iDoOnce = 0;
                    iSceneSwitch++;
                    hintButton.SetActive(true);                   
                }
                    
                break;

            case 3:
                // The camera moves to the stone for one second, then the second dialog plays;
                // closing it clears the near flag and returns control.
                if (sTriggerBatuBelah.isNearBatuBelah)
                {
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
                    // Keeps the second dialog marked open while away, so the close check above
                    // only passes after that dialog actually ends.
                    sDailogWithoutTrigger02.isInfoOut = true;
                    sThirdPersonCamera.target = tCharacterCamera[0];
                }
                

                if(sTriggerMatJenin.isNearMatJenin)
                {
                    // Both zone blocks may run in one frame; this later camera target wins and
                    // fWaitTime becomes 3.
                    sThirdPersonCamera.target = tCharacterCamera[2];
                    fWaitTime = 3;
                    isTime = true;
                    hintButton.SetActive(false);
                    pauseButton.SetActive(false);

                    // After three seconds the Jenin zone is turned off for good and all controls
                    // come back.
                    if (isTimesUp)
                    {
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

                
                // The third dialog finishing is the only way out of this state; the hint and pause
                // buttons are hidden for the ending.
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
                // iSceneSwitch moves on in the same frame, so the wait coroutine is started only
                // once.
                StartCoroutine(WaitBeforeLoadScene(3));
                iSceneSwitch++;
                break;
        }
    }
    public IEnumerator WaitBeforeLoadScene(float time)
    {
        
        // Real time is used so a paused or slowed time scale does not hold back the ending screen.
        yield return new WaitForSecondsRealtime(time);
        StartCoroutine(fadeBlackSquare.FadeSprite(2));
        toBeContinuedText.SetActive(true);
        tapAnyWhereText.SetActive(true);
        Resources.UnloadUnusedAssets();

    }
}

/// <summary>
/// Moves a bird forward along waypoints while steering toward the current one; iFlyCase picks the
/// leg and its stop point.
/// </summary>
public class BirdWaypoint : MonoBehaviour {


    [Header("Do Once")]
    public int iDoOnce;


    [Header("Fly Case")]
    public int iFlyCase;



    [Header("Wait Time")]
    public float fWait;

    [Header("Game Object Trigger")]
    public GameObject goBirdTrigger01;

    [Header("Animation")]

    [Header("Character")]
    public Transform tCharacter;
    public Transform tMail;
    public Transform tMailHolder;

    [Header("Movement")]
    public float fSpeedCurrent;
    float fSpeed;

    public float fRotateSpeed;

    [Header("Rotate")]
    Vector3 vRelativePositionCharacter;
    Quaternion qRotationCharacter;

    [Header("Distance to Waypoint Node")]
    public float fDistanceCharacter;

    [Header("Waypoint Node Upin")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Bool")]
    public bool isStart;
    public bool isRunWithMail;


    void Start()
    {
        isRunWithMail = false;
        isStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // Moves forward along the bird's own facing; reaching the waypoint depends on the
            // Slerp turning fast enough.
            fSpeed = fSpeedCurrent * Time.deltaTime;
            tCharacter.Translate(Vector3.forward * fSpeed);

            // The array is checked but tCurrentWaypoint is not; StartFly must run before isStart
            // turns true.
            if (tWaypoint != null)
            {
                fDistanceCharacter = Vector3.Distance(tCharacter.position, tCurrentWaypoint.position);

                vRelativePositionCharacter = tCurrentWaypoint.position - tCharacter.position;
                qRotationCharacter = Quaternion.LookRotation(vRelativePositionCharacter);

                tCharacter.rotation = Quaternion.Slerp(tCharacter.rotation, qRotationCharacter, fRotateSpeed * Time.deltaTime);

            }

            switch (iFlyCase)
            {
                case 0:

                    // Leg 0 runs through waypoint 3 with a 3-unit reach and then switches the bird
                    // trigger on; tWaypoint needs index 3.
                    if (fDistanceCharacter <= 3f)
                    {
                        if (iWaypointSwitch != 3)
                        {
                            iWaypointSwitch++;

                        }
                        else
                        {
                            isStart = false;
                            goBirdTrigger01.SetActive(true);
                        }

                        // On the last node the index stays the same, so this reassigns the current
                        // waypoint and the bird stops there.
                        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
                    }

                    break;

                case 1:

                    // Leg 1 uses a wider 9-unit reach, runs to index 5, then hides the trigger;
                    // tWaypoint needs at least six entries.
                    if (fDistanceCharacter <= 9f)
                    {
                        if (iWaypointSwitch != 5)
                        {
                            iWaypointSwitch++;

                        }
                        else
                        {
                            isStart = false;
                            goBirdTrigger01.SetActive(false);
                        }

                        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
                    }

                    break;


            }



            
        }
    }

    /// <summary>
    /// iWaypointSwitch and iFlyCase must be set before calling this; movement begins after fWait
    /// seconds of scaled time.
    /// </summary>
    public IEnumerator StartFly()
    {

        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        yield return new WaitForSeconds(fWait);
        isStart = true;


    }

}

/// <summary>
/// Walks a character straight to one waypoint and plays a push or fall animation on arrival within
/// 2 units.
/// </summary>
public class MailWalking : MonoBehaviour {


    [Header("Do Once")]
    public int iDoOnce;


    [Header("Wait Time")]
    public float fWait;

    [Header("Animation")]
    public Animator aCharacter;

    [Header("Character")]
    public Transform tCharacter;

    public GameObject goParticle;
    public SmokeParticle sSmokeParticle;

    public ParticleSystem pSmokeWalk;

    [Header("Movement")]
    public float fSpeedCurrent;
    float fSpeed;

    public float fRotateSpeed;

    [Header("Rotate")]
    Vector3 vRelativePositionCharacter;
    Quaternion qRotationCharacter;

    [Header("Distance to Waypoint Node")]
    public float fDistanceCharacter;

    [Header("Waypoint Node Upin")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Bool")]
    public bool isStart;
    public bool isStartSneek;


    void Start()
    {
        goParticle.SetActive(false);
       
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            fSpeed = fSpeedCurrent * Time.deltaTime;
            tCharacter.Translate(Vector3.forward * fSpeed); 
            

            if (tWaypoint != null)
            {
                fDistanceCharacter = Vector3.Distance(tCharacter.position, tCurrentWaypoint.position);

                vRelativePositionCharacter = tCurrentWaypoint.position - tCharacter.position;
                qRotationCharacter = Quaternion.LookRotation(vRelativePositionCharacter);

                tCharacter.rotation = Quaternion.Slerp(tCharacter.rotation, qRotationCharacter, fRotateSpeed * Time.deltaTime);

            }


            // fDistanceCharacter keeps its last value after stopping, so the scene manager can
            // read it as the arrival signal.
            if (fDistanceCharacter < 2f)
            {
                isStart = false;
                // StartSneek sets isStartSneek and nothing clears it, so every later arrival plays
                // the fall animation.
                if(!isStartSneek)
                {
                    aCharacter.SetTrigger("pushing");
                }
                else
                {
                    aCharacter.SetTrigger("FallDown");
                }
                goParticle.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// The caller picks the target by setting iWaypointSwitch first; the waypoint is read before
    /// the wait.
    /// </summary>
    public IEnumerator StartWalk()
    {
        aCharacter.SetBool("pushing", false);
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        sSmokeParticle.enabled = false;

        yield return new WaitForSeconds(fWait);
        isStart = true;
        aCharacter.SetFloat("speedPercent", 1);

        var emision = pSmokeWalk.emission;
        // Walking uses ten smoke particles per second; StartSneek uses two with half the animation
        // speed.
        emision.rateOverTime = 10;

        goParticle.SetActive(true);
    }

    public IEnumerator StartSneek()
    {
        isStartSneek = true;
        // This replaces the walking speed for the rest of the scene.
        fSpeedCurrent = 20;
        aCharacter.SetBool("pushing", false);
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        sSmokeParticle.enabled = false;

        yield return new WaitForSeconds(fWait);
        isStart = true;
        aCharacter.SetFloat("speedPercent", 0.5f);

        var emision = pSmokeWalk.emission;
        emision.rateOverTime = 2;

        goParticle.SetActive(true);
    }

}

/// <summary>
/// Opens an info panel while the player stays inside, and on the first action press inside a zone
/// tagged sTriggerName raises isFoundBird.
/// </summary>
public class TriggerAction : MonoBehaviour {


    [Header("Do Once")]
    public int doOnce;
    
    [Header("InfoGUI animator")]
    public Animator aInfoGui;

    [Header("Info GUi")]
    public bool isObjectInfo;
    public bool isClose;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInsideTrigger;

    public bool isFoundBird;

    void Awake()
    {
        sPlayerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
        isClose = false;
        doOnce = 0;
    }
    private void Update()
    {

    }


    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (gameObject.tag == sTriggerName)
            {
                isInsideTrigger = true;

                // isPressedOnce is never reset, so isFoundBird can be raised only once per scene
                // load.
                if (isInsideTrigger && sPlayerController.doAction && !isPressedOnce)
                {
                    isPressedOnce = true;
                    isClose = true;

                    isFoundBird = true;
                }
            }
            

            // This runs whether or not the tag matches, so any zone with this script opens its
            // panel.
            if (doOnce == 0 && !isClose)
            {
                aInfoGui.SetTrigger("infoOpen");
                ++doOnce;             
            }

            // Fires every physics step while closed and inside; only when isObjectInfo is set.
            if (isObjectInfo && doOnce == 1 && isClose)
            {
                aInfoGui.SetTrigger("infoClose");

            }
                        
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            aInfoGui.SetTrigger("infoClose");
            isClose = false;
            doOnce = 0;
        }
    }

    
}

/// <summary>
/// Steps chapter 2 scene 1: fade-in, title, dialogs that start the walker and bird, the bird
/// search, the sneak, then loading the cutscene.
/// </summary>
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
        if (isTime)
        {
            fWait += Time.deltaTime;
            // Fixed one-second wait, used only by the final state.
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
                    // Set before StartWalk runs below so the walk heads to waypoint 1.
                    sMailWalking.iWaypointSwitch = 1;

                    if (iDoOnce == 0)
                    {
                        StartCoroutine(sBirdWaypoint.StartFly());
                        ++iDoOnce;
                    }
                }

                // Leaves this state as soon as the dialog is hidden; if already hidden on first
                // entry, the walk starts before the dialog text shows.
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
                
                if(sTriggerAction.isFoundBird)
                {
                    // Set before StartWalk and StartFly so both read the new waypoint and the
                    // second flight leg.
                    sMailWalking.iWaypointSwitch = 2;
                    sBirdWaypoint.iFlyCase = 1;

                    StartCoroutine(sMailWalking.StartWalk());
                    StartCoroutine(sBirdWaypoint.StartFly());
                    
                    iSceneSwitch++;
                }
                break;

            case 6:
                // Cleared every frame so a later state does not see the found flag.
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

                StartCoroutine(sMailWalking.StartSneek());

                iSceneSwitch++;
                break;

            case 8:
                goLoadCutSceneManager.SetActive(true);

                // Uses the walker's last distance; after the sneak arrival this holds below 2 and
                // the load waits one more second.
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
