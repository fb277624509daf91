/*
 * Runs a scene intro as a state machine on iSceneSwitch. It hides the on-screen controls, waits
 * for the screen fade to clear and lets the GUI alpha sequence run. It then shows the tutorial,
 * and one second after its last page is reached it hides the tutorial and turns the controls back
 * on. A one-second timer counts only while isTime is true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Scene03Manager : MonoBehaviour
{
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
    
    [Header("Gui Graphic")]
    public GameObject goDailogBox;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;
    public Tutorial sTutorial;

    [Header("Scene03")]
    public GameObject goGeneralTutorial;

    void Start()
    {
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

            if (fWait > 1)
            {
                isTimesUp = true;
            }
        }

        // Clearing isTime restarts the count from zero the next time it is set.
        if (isTime == false)
        {
            fWait = 0f;

            isTimesUp = false;
        }

        //+++++++++++++++++++++++++++++++++++++++++++++++
        switch (iSceneSwitch)
        {
            case 0:
            iSceneSwitch += 1;



            break;

            case 1:
            if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
            {

                // Hands over to AlphaGUI; state 2 waits for it to report 2 with its first colour
                // fully transparent.
                sAlphaGUI.iAlpha = 1;

                iSceneSwitch += 1;
            }

            break;

            case 2:

            if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
            {
                sTutorial.isTutorialOut = true;

                iSceneSwitch += 1;
            }
            break;

            case 3:
            // Waits one second after the last page is reached before hiding the tutorial.
            if (sTutorial.iPage == sTutorial.iPageAmount)
            {
                isTime = true;

                if (isTimesUp == true)
                {
                    goGeneralTutorial.SetActive(false);

                    iSceneSwitch += 1;
                }
            }
            break;

            // Final state: the control images are re-enabled every frame and iSceneSwitch stays at
            // 4.
            case 4:
            goJoystickBG.GetComponent<Image>().enabled = true;
            goMobileJoystick.GetComponent<Image>().enabled = true;
            goJumpButton.GetComponent<Image>().enabled = true;
            goActionbutton.GetComponent<Image>().enabled = true;

            break;

        }
    }
}
