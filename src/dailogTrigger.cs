/*
 * Runs a zone-triggered conversation with a portrait camera. A fresh action press inside the zone
 * sets isBoxOut. The next Update opens the box and hides the controls, then renders the current
 * line once: typed text, speaker name, face-camera mask and pose, and a character animation
 * trigger. Each click on a "DailogButton" collider under the GUI camera advances six parallel
 * indices together. After the last line, every index resets and the script either restores the
 * controls or deactivates itself. The static triggerObjects.isClose is set while talking and
 * cleared on a normal finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class dailogTrigger : MonoBehaviour
{
    [Header("GUI Component")]
    public Camera cCamGUI;
    private RaycastHit rHit;
    private Ray rRay;

    /// <summary>
    /// doOnce is 0 while the current line still needs rendering. It becomes 1 after the render and
    /// goes back to 0 on each advancing click.
    /// </summary>
    private int doOnce, orthosize;

    public GameObject dialogueBlackSquare;
    public GameObject pauseButton;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;

    /// <summary>
    /// Latches an action press so the conversation starts once. Only a finish without isNextMission
    /// clears it.
    /// </summary>
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aDailogBox;
    public int iCharacter;
    public Animator[] aCharacter;
    public int iAnimClip;
    public string[] sAnimTrigger;

    [Header("Game Object Tag")] 
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInfoOut;
    public bool isBoxOut;
    public bool isBoxOutNow, isInsideTrigger;
    
    [Header("Text Info")]
    public int iInfoText;
    public string[] sInfoText;
    public string[] sInfoTextBM;
    public string[] sInfoTextEng;
    public tk2dTextMesh tk2dInfoText;

    [Header("Text Name")]
    public int iNameText;
    public string[] sNameText;
    public tk2dTextMesh tk2dNameText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    /// <summary>
    /// Counts the clicks taken in the current conversation. It is compared with iDailogAmount to
    /// detect the end.
    /// </summary>
    int iDailog;
    
    [Header("Camera Face")]
    public int iFaceMask;
    public LayerMask[] lmFaceMask;
    public Camera cFaceCamera;
    
    [Header("Camera Face Pos")]
    public int iFaceCamera;
    public Transform[] tFaceCamera;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    [Header("Dailog Cutscene")]
    public bool isDailogInfo;
    public bool isHideDailog;
    
    [Header("Dailog End Or Give Back Controller")]
    public bool isNextMission;
    public bool isFinishDailog;

    [Header("Audio")] public AudioClip dialogueSound;

    private void Awake()
    {
        // The count follows the BM text array, so the English text, name, mask, character, trigger
        // and face-pose arrays need at least as many entries.
        iDailogAmount = sInfoTextBM.Length;
        // Needs an object tagged "Player" that carries a PlayerController when this object wakes.
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        isPressedOnce = false;

        // isHideDailog starts true unless isInfoOut is already set, and a finished conversation
        // sets it to false.
        if (!isInfoOut)
        {
            isHideDailog = true;
        }
    }

    void Update()
    {
        // A one-shot flag: it is cleared right away, so the open trigger and control hiding run
        // once per start.
        if (isBoxOut)
        {
            aDailogBox.SetTrigger("DailogBoxOpen");
            isBoxOutNow = true;
            isBoxOut = false;

            if (!isDailogInfo)
            {
                // Info dialogues skip the black backdrop.
                dialogueBlackSquare.SetActive(true);
            }

            pauseButton.SetActive(false);
            
            // goController needs at least four entries, each with an Image.
            goController[0].GetComponent<Image>().enabled = false; // joystabg
            goController[1].GetComponent<Image>().enabled = false; // mobilejoystick
            goController[2].GetComponent<Image>().enabled = false; // jump button 
            goController[3].GetComponent<Image>().enabled = false; // action button
        }

        if (isBoxOutNow && doOnce < 1)
        {
            // Stops any earlier typing coroutine, so two coroutines never append to the same text.
            StopAllCoroutines();
            
            // Only "BM" and "English" start typing. Any other value types no new line.
            if (SplashScreenManager.setLanguage == "BM")
            {
                StartCoroutine(TypeSentence(sInfoTextBM[iInfoText]));
            }

            if (SplashScreenManager.setLanguage == "English")
            {
                StartCoroutine(TypeSentence(sInfoTextEng[iInfoText]));
            }

            tk2dNameText.text = sNameText[iNameText];

            cFaceCamera.cullingMask = lmFaceMask[iFaceMask];

            aCharacter[iCharacter].SetTrigger(sAnimTrigger[iAnimClip]);

            cFaceCamera.gameObject.transform.position = tFaceCamera[iFaceCamera].position;
            cFaceCamera.gameObject.transform.rotation = tFaceCamera[iFaceCamera].rotation;

            // Only an exact single-layer mask for "renderKakRos", "renderOpah" or "renderJenin"
            // gets size 20. Any other mask, including one that combines layers, gets 14.
            if (cFaceCamera.cullingMask == 1<<LayerMask.NameToLayer("renderKakRos") ||
                cFaceCamera.cullingMask == 1<<LayerMask.NameToLayer("renderOpah") ||
                cFaceCamera.cullingMask == 1<<LayerMask.NameToLayer("renderJenin"))
            {
                cFaceCamera.orthographicSize = 20.0f;
            }
            
            else
            {
                cFaceCamera.orthographicSize = 14.0f;
            }

            doOnce++;
        }

        // The ray is rebuilt every frame from the mouse through the GUI camera. The raycast below
        // reaches 100 units.
        rRay = cCamGUI.ScreenPointToRay(Input.mousePosition);
        if(Input.GetMouseButtonDown(0) && isBoxOutNow && iDailog != iDailogAmount)
        {
            if (Physics.Raycast(rRay, out rHit, 100))
            {
                if (rHit.collider.gameObject.tag == "DailogButton") 
                {
                    // Resetting doOnce makes the next Update render the line the indices now point
                    // to.
                    doOnce = 0;
                    SoundManager.instance.PlaySound(dialogueSound);

                    cFaceCamera.gameObject.SetActive(true);

                    if (iDailog != iDailogAmount)
                    {
                        iInfoText++;
                        iNameText++;
                        iFaceMask++;
                        iCharacter++;
                        iAnimClip++;
                        iFaceCamera++;
                    }

                    iDailog++;
                    if (iDailog == iDailogAmount)
                    {
                        dialogueBlackSquare.SetActive(false);
                        
                        isInfoOut = false;
                        isHideDailog = false;
                        cFaceCamera.gameObject.SetActive(true);
                        
                        isBoxOutNow = false;
                        iInfoText = 0;
                        iNameText = 0;
                        iFaceMask = 0;
                        iCharacter = 0;
                        iAnimClip = 0;
                        iFaceCamera = 0;

                        iDailog = 0;
                        
                        tk2dInfoText.text = string.Empty;
                        tk2dNameText.text = string.Empty;
                        
                        aDailogBox.SetTrigger("DailogBoxClose");

                        // A normal finish gives back the pause button and controls, and clears the
                        // latch and the shared isClose. A next-mission finish deactivates the
                        // object and sets isFinishDailog instead.
                        if (!isNextMission) // if it is not next mission
                        {
                            pauseButton.SetActive(true);
                            triggerObjects.isClose = false;
                            isPressedOnce = false;
                            
                            goController[0].GetComponent<Image>().enabled = true; // joystabg
                            goController[1].GetComponent<Image>().enabled = true; // mobilejoystick
                            goController[2].GetComponent<Image>().enabled = true; // jump button 
                            goController[3].GetComponent<Image>().enabled = true; // action button
                        }

                        else
                        {
                            this.gameObject.SetActive(false);
                            isFinishDailog = true;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Responds only when this object's tag equals sTriggerName. A start needs a fresh press, no
    /// open dialogue, and iDailog short of the end.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (gameObject.tag == sTriggerName) // trigger nama seseuai dengan tag game object ini
            {
                isInsideTrigger = true;

                if (isInsideTrigger)
                {
                    if (sPlayerController.doAction && !isPressedOnce)
                    {
                        isPressedOnce = true;

                        if (iDailog != iDailogAmount && !isInfoOut)
                        {
                            isInfoOut = true;
                            isBoxOut = true;
                            triggerObjects.isClose = true;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// The player leaving resets every index, as a normal finish does; other colliders leave the
    /// dialogue as it is.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            iInfoText = 0;
            iCharacter = 0;
            iAnimClip = 0;
            iNameText = 0;
            iFaceMask = 0;
            iFaceCamera = 0;
            iDailog = 0;

            isInsideTrigger = false;

            // isBoxOutNow, isInfoOut and doOnce are left as they are.
            tk2dInfoText.text = string.Empty;
            tk2dNameText.text = string.Empty;
        }
    }
    
    /// <summary>
    /// Appends one character per wait of 0.01 seconds, resuming no more than once a frame, so a
    /// 50-character line takes at least 0.5 seconds.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        tk2dInfoText.text = string.Empty;
        
        foreach (char letter in sentence.ToCharArray())
        {
            tk2dInfoText.text += letter;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
