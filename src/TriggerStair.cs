/*
 * Runs a short sequence at a staircase. When the player presses action inside the trigger,
 * iSceneSwitch moves from 0 to 1, and Update steps through a fade to black, snapping four
 * characters to preset poses, a fade back in and opening a dialogue box. Fade progress is read
 * from the alpha of FadeEffects' square sprite, and a FadeSprite coroutine is started each frame
 * until the target alpha is reached. Case 3 sets isFinishDailog once the dialogue reports
 * isInfoOut false, and cp02_scene04Manager polls that flag to load the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerStair : MonoBehaviour
{
    [Header("Controller Graphic")]
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;
    public GameObject goPauseMenuButton;

    [Header("Character position")]
    public Transform tBelalang;
    public Transform tSusanti;
    public Transform tMail;
    public Transform tFizi;

    [Header("Position")]
    public Transform tPosBelalang;
    public Transform tPosSusanti;
    public Transform tPosMail;
    public Transform tPosFizi;

    [Header("bool")]
    public bool isPos;
    public bool isFinishDailog;

    [Header("Switch")]
    public int iSceneSwitch;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public dailogWithoutTrigger sDailogWithoutTrigger04;

    [Header("Game Object")]
    public GameObject goDailogWithoutTrigger04;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;
    // Use this for initialization
    void Start()
    {
        isPos = false;
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
    }

    // Update is called once per frame
    void Update()
    {
        switch (iSceneSwitch)
        {
            case 1:
                // At full black the collider is disabled so the stair cannot start the sequence
                // again, and isPos starts pinning the characters to their poses.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1.0f)
                {
                    GetComponent<Collider>().enabled = false;
                    isPos = true;
                    iSceneSwitch++;
                }
                else
                {
                    goJoystickBG.GetComponent<Image>().enabled = false;
                    goMobileJoystick.GetComponent<Image>().enabled = false;
                    goJumpButton.GetComponent<Image>().enabled = false;
                    goActionbutton.GetComponent<Image>().enabled = false;
                    goPauseMenuButton.SetActive(false);
                    // Controls are hidden and a new fade coroutine is started on every frame until
                    // alpha reaches 1.
                    StartCoroutine(sFadeEffects.FadeSprite(2));
                }
                break;

            case 2:
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0.0f)
                {
                    sDailogWithoutTrigger04.isBoxOut = true;
                    iSceneSwitch++;
                }
                else
                {
                    // Clearing isPos releases the characters, which keep the poses they were given
                    // at full black.
                    isPos = false;
                    StartCoroutine(sFadeEffects.FadeSprite(1));
                }
                break;

            case 3:
                if(sDailogWithoutTrigger04.isInfoOut == false)
                {
                    isFinishDailog = true;
                    goDailogWithoutTrigger04.SetActive(false);
                }
                break;
        }


        // While set, the four characters are re-placed every frame, overriding any other movement
        // of their transforms.
        if (isPos == true)
        {
            tBelalang.position = tPosBelalang.position;
            tBelalang.rotation = tPosBelalang.rotation;

            tSusanti.position = tPosSusanti.position;
            tSusanti.rotation = tPosSusanti.rotation;

            tMail.position = tPosMail.position;
            tMail.rotation = tPosMail.rotation;

            tFizi.position = tPosFizi.position;
            tFizi.rotation = tPosFizi.rotation;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (sPlayerController.doAction && !isPressedOnce)
            {
                isPressedOnce = true;

                iSceneSwitch++;
                // triggerObjects.isClose is a static flag shared with other scripts; leaving the
                // trigger clears it for any collider, with no tag check.
                triggerObjects.isClose = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        triggerObjects.isClose = false;
    }
}
