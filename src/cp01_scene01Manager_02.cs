/*
 * Runs a scripted opening sequence as a step machine in Update: each value of iSceneSwitch waits
 * for one condition, such as a fade ending, a dialog closing or a timer passing, then starts the
 * next effect and advances. It works with other components only through their public flags. It
 * sets isBoxOut on the dialogs, isObjectiveComplete and isCameraToChest on the chest trigger, and
 * the float flags on kerisFly, and it reads their state back. A shared timer (isTime, fWait,
 * isTimesUp) is updated before the switch on each frame, and the player's controls stay hidden
 * until step 7.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cp01_scene01Manager_02 : MonoBehaviour {
    [Header("Do Once")]
    public int iDoOnce;

    /// <summary>
    /// A step sets isTime to start counting. Clearing it resets fWait and isTimesUp on the next
    /// frame, so each timed step starts from zero.
    /// </summary>
    [Header("Timer")]
    public bool isTime;
    public float fWait;
    public bool isTimesUp;
    /// <summary>
    /// Extra seconds added to the one-second base threshold. Step 3 raises it to 2 for a
    /// three-second wait and sets it back to 0 afterwards.
    /// </summary>
    public int iAddOnTime;

    [Header("Scene Switch")]
    public int iSceneSwitch;

    [Header("Graphics")]
    public GameObject settingsMenu;
    public GameObject statusMenu;
    public GameObject creditsMenu;
    public GameObject pauseButton; 
    public GameObject hintButton;
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;

    [Header("Camera")]
    public GameObject goCameraMain;
    public GameObject goCameraChest;

    [Header("Gui Graphic")]
    public GameObject goDailogBox;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public questChestTrigger sQuestChestTrigger;
    public GameObject goDailogWithoutTrigger1;
    public GameObject goDailogWithoutTrigger2;
    public GameObject goDailogWithoutTrigger3;
    public GameObject goDailogWithoutTrigger4;
    public dailogWithoutTrigger sDailogWithoutTrigger1;
    public dailogWithoutTrigger sDailogWithoutTrigger2;
    public dailogWithoutTrigger sDailogWithoutTrigger3;
    public dailogWithoutTrigger sDailogWithoutTrigger4;
    public kerisFly sKerisFly;

    [Header("AUDIO")]
    public AudioClip kerisSound;
    public AudioClip roomShakeSound;
    public AudioClip levelMusic;

    /// <summary>
    /// Starts the level with the chest camera off, the fade running through FadeSprite(1) and every
    /// control image and button hidden.
    /// </summary>
    void Awake()
    {
        SoundManager.instance.PlayMusic(levelMusic);
        goCameraChest.SetActive(false);
        StartCoroutine(sFadeEffects.FadeSprite(1));
        pauseButton.SetActive(false);
        hintButton.SetActive(false);
        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;

        iDoOnce = 0;
    }

    void Update()
    {
        if (isTime)
        {
            fWait += Time.deltaTime;
            // With iAddOnTime at 0 the flag rises on the first frame past one second, and at 2 on
            // the first frame past three seconds. This block runs before the switch, so a step
            // that sets isTime begins counting on the following frame.
            if (fWait > 1+iAddOnTime)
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
                // Waits until the fade sprite's alpha is exactly 0.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    goDailogBox.SetActive(true);
                    if (iDoOnce == 0)
                    {
                        sDailogWithoutTrigger1.isBoxOut = true;
                        iDoOnce++;
                    }
                    iSceneSwitch++;
                }
                break;
            case 2:
                // Controls are hidden again on every frame of this step and the later cutscene
                // steps, which overrides anything that turns them on in between.
                pauseButton.SetActive(false);
                hintButton.SetActive(false);
                goJoystickBG.GetComponent<Image>().enabled = false;
                goMobileJoystick.GetComponent<Image>().enabled = false;
                goJumpButton.GetComponent<Image>().enabled = false;
                goActionbutton.GetComponent<Image>().enabled = false;
                // After the first dialog closes, a one-second pause passes before it is hidden and
                // the chest objective is marked complete, which starts the chest's rattling in
                // questChestTrigger.
                if (!sDailogWithoutTrigger1.isBoxOutNow)
                {
                    isTime = true;
                    if (isTimesUp)
                    {
                        goDailogWithoutTrigger1.SetActive(false);
                        sQuestChestTrigger.isObjectiveComplete = true;
                        // Clearing isTime lets the timer block reset fWait and isTimesUp on the
                        // next frame, before step 3 reads them.
                        isTime = false;
                        iSceneSwitch++;
                    }
                }
                break;
            case 3:
                if (!sDailogWithoutTrigger2.isBoxOutNow)
                {
                    iAddOnTime = 2;
                    isTime = true;
                    // StopMusic is called on every frame of the wait, not once.
                    SoundManager.instance.StopMusic(levelMusic);
                    if (isTimesUp)
                    {
                        goDailogWithoutTrigger2.SetActive(true);
                        sDailogWithoutTrigger2.isBoxOut = true;
                        iAddOnTime = 0;
                        isTime = false;
                        iSceneSwitch++;
                    }
                }
                break;
            case 4:
                pauseButton.SetActive(false);
                hintButton.SetActive(false);
                goJoystickBG.GetComponent<Image>().enabled = false;
                goMobileJoystick.GetComponent<Image>().enabled = false;
                goJumpButton.GetComponent<Image>().enabled = false;
                goActionbutton.GetComponent<Image>().enabled = false;
                // Once the second dialog's info is no longer out, one second passes before the
                // switch to the chest camera.
                if (!sDailogWithoutTrigger2.isInfoOut)
                {
                    isTime = true;
                    if (isTimesUp)
                    {
                        goCameraMain.SetActive(false);
                        goCameraChest.SetActive(true);
                        isTime = false;
                        iSceneSwitch++;
                    }
                }
                break;
            case 5:
                pauseButton.SetActive(false);
                hintButton.SetActive(false);
                goJoystickBG.GetComponent<Image>().enabled = false;
                goMobileJoystick.GetComponent<Image>().enabled = false;
                goJumpButton.GetComponent<Image>().enabled = false;
                goActionbutton.GetComponent<Image>().enabled = false;
                // The previous step cleared isTime, so this timer starts from zero. This step
                // never clears it, so isTime stays true after it.
                isTime = true;
                if (isTimesUp)
                {
                    goDailogWithoutTrigger2.SetActive(false);
                    goDailogWithoutTrigger3.SetActive(true);
                    // Dialog 3 replaces dialog 2 as soon as the second passes, but the step
                    // advances only once sDailogWithoutTrigger1 reports its box is no longer out.
                    if (!sDailogWithoutTrigger1.isBoxOutNow)
                    {
                        sDailogWithoutTrigger3.isBoxOut = true;
                        iSceneSwitch++;
                    }
                }
                break;
            case 6:
                pauseButton.SetActive(false);
                hintButton.SetActive(false);
                goJoystickBG.GetComponent<Image>().enabled = false;
                goMobileJoystick.GetComponent<Image>().enabled = false;
                goJumpButton.GetComponent<Image>().enabled = false;
                goActionbutton.GetComponent<Image>().enabled = false;
                if (!sDailogWithoutTrigger3.isInfoOut)
                {
                    goCameraMain.SetActive(true);
                    goCameraChest.SetActive(false);
                    // Returns to the main camera and asks questChestTrigger to move the characters
                    // to their new positions on its next Update.
                    sQuestChestTrigger.isCameraToChest = true;
                    iSceneSwitch++;
                }
                break;
            case 7: //let the player take back control
                // Controls come back only while no status, settings or credits menu is in the
                // hierarchy. While the chest is open, the block below hides them again in the same
                // frame, so they stay hidden.
                if (!statusMenu.activeInHierarchy && !settingsMenu.activeInHierarchy && !creditsMenu.activeInHierarchy)
                {
                    pauseButton.SetActive(true);
                    hintButton.SetActive(true);
                    goJoystickBG.GetComponent<Image>().enabled = true;
                    goMobileJoystick.GetComponent<Image>().enabled = true;
                    goJumpButton.GetComponent<Image>().enabled = true;
                    goActionbutton.GetComponent<Image>().enabled = true;
                }
                if (sQuestChestTrigger.isOpen)
                {
                    SoundManager.instance.PlayJingle(kerisSound);
                    pauseButton.SetActive(false);
                    hintButton.SetActive(false);
                    goJoystickBG.GetComponent<Image>().enabled = false;
                    goMobileJoystick.GetComponent<Image>().enabled = false;
                    goJumpButton.GetComponent<Image>().enabled = false;
                    goActionbutton.GetComponent<Image>().enabled = false;
                }
                // questChestTrigger sets this flag about five seconds after the chest opens. Here
                // it starts the rumble ambience and the keris float.
                if (sQuestChestTrigger.isTimeOpenSpecialItemClose)
                {
                    SoundManager.instance.PlayAmbience(roomShakeSound);
                    sKerisFly.isKerisFloat = true;
                    iSceneSwitch++;
                }
                break;
            case 8: //show a message here
                // kerisFly clears isKerisFloat once the keris is within 0.5 units of its first
                // waypoint, so the fourth dialog appears only after the float ends.
                if (!sKerisFly.isKerisFloat)
                {
                    goDailogWithoutTrigger4.SetActive(true);
                    sDailogWithoutTrigger4.isBoxOut = true;
                    iSceneSwitch++;
                    pauseButton.SetActive(false);
                    hintButton.SetActive(false);
                    goJoystickBG.GetComponent<Image>().enabled = false;
                    goMobileJoystick.GetComponent<Image>().enabled = false;
                    goJumpButton.GetComponent<Image>().enabled = false;
                    goActionbutton.GetComponent<Image>().enabled = false;
                }
                break;
            case 9: //let the cut scene run
                pauseButton.SetActive(false);
                hintButton.SetActive(false);
                goJoystickBG.GetComponent<Image>().enabled = false;
                goMobileJoystick.GetComponent<Image>().enabled = false;
                goJumpButton.GetComponent<Image>().enabled = false;
                goActionbutton.GetComponent<Image>().enabled = false;
                if (!sDailogWithoutTrigger4.isInfoOut)
                {
                    // When the fourth dialog's info closes, the keris moves on to its second
                    // waypoint, which opens the portal in kerisFly.
                    sKerisFly.isKerisFloatDone = true;
                    goDailogWithoutTrigger4.SetActive(false);
                    iSceneSwitch++;
                }
                break;
        }
    }
}
