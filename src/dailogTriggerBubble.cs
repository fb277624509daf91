/*
 * Shows a speech bubble for a zone with a matching tag. While the player stays inside, the current
 * line and the state of three control images are reapplied every physics step. Each fresh action
 * press steps one line, and the press after the last line closes the bubble. Half a second later a
 * coroutine resets the indices and sets isDone. Update releases the press latch whenever action is
 * not held, and optionally turns the NPC toward the player while the bubble is open. The static
 * triggerObjects.isClose is set while open and cleared on close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class dailogTriggerBubble : MonoBehaviour
{
    [Header("Do Once")]
    public int iDoOnce;
    
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;

    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aDailogBubble;

    [Header("Game Object Tag")] 
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInfoOut;
    public bool isInsideTrigger;
    public bool isDone;
    public bool isNPC;
    
    [Header("Text Info")]
    public int iInfoText;
    public string[] sInfoText;
    public tk2dTextMesh tk2dInfoText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    int iDailog;
    
    [Header("Turn Of Controller")]
    public GameObject[] goController;

    [Header("NPC Rotate")]
    private Transform tPlayer;
    public Transform tNpc;
    private Vector3 vRelativePosition;
    private Quaternion qRotation;
    private Quaternion qNpcRotation;
    float fAxisY;
    public float fRotateSpeed;
    bool isNpcLook;
        
    void Start()
    {
        // The line count follows sInfoText, and an object tagged "Player" with a PlayerController
        // is needed at Start.
        iDailogAmount = sInfoText.Length;
        tPlayer = GameObject.FindGameObjectWithTag("Player").transform;
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        isPressedOnce = false;
        isDone = true;
    }

    void Update()
    {
        // Releasing action frees the latch, so each separate press advances exactly one step.
        if (!sPlayerController.doAction) // if player doAction || jump || etc, inidikator dailog TRUE
        {
            isPressedOnce = false;
        }

        if (isNPC)
        {
            RotateToward();
        }

        else if (tNpc == null)
        {
            tNpc = null;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (gameObject.tag == sTriggerName) // trigger nama seseuai dengan tag game object ini
            {
                isInsideTrigger = true;

                if (isInsideTrigger)
                {
                    tk2dInfoText.text = sInfoText[iInfoText];

                    // The three controls are shown while the bubble is closed and hidden while it
                    // is open. This is reapplied every step.
                    if (!isInfoOut)
                    {
                        goController[0].GetComponent<Image>().enabled = true; // joystick background
                        goController[1].GetComponent<Image>().enabled = true; // joystick
                        goController[2].GetComponent<Image>().enabled = true; // jump button
                    }

                    else
                    {
                        goController[0].GetComponent<Image>().enabled = false; // joystick background
                        goController[1].GetComponent<Image>().enabled = false; // joystick
                        goController[2].GetComponent<Image>().enabled = false; // jump button
                    }
                    
                    if (sPlayerController.doAction && !isPressedOnce)
                    {
                        isPressedOnce = true;

                        if (iDailog != iDailogAmount && !isInfoOut)
                        {
                            isNpcLook = true;
                            isInfoOut = true;
                            triggerObjects.isClose = true;
                            aDailogBubble.SetTrigger("DailogBubbleOpen");
                        }

                        if (iDailog != 1 && iInfoText == 0)
                        {
                            iInfoText = -1;
                        }
                        
                        if (iDailog != iDailogAmount)
                        {
                            iInfoText++;
                        }

                        if (iDailog == iDailogAmount)
                        {
                            isNpcLook = false;
                            isInfoOut = false;
                            isDone = false;
                            triggerObjects.isClose = false;
                            aDailogBubble.SetTrigger("DailogBubbleClose");
                            StartCoroutine(WaitTimeReset());
                        }

                        else
                        {
                            iDailog++;
                        }
                    }
                }
            }
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Walking out closes an open bubble as the last press would, and gives the controls back.
            if (isInfoOut)
            {
                isNpcLook = false;
                triggerObjects.isClose = false;
                aDailogBubble.SetTrigger("DailogBubbleClose");
                goController[0].GetComponent<Image>().enabled = true; // joystick background
                goController[1].GetComponent<Image>().enabled = true; // joystick
                goController[2].GetComponent<Image>().enabled = true; // jump button
            }

            // Indices reset on every player exit, whether or not the bubble was open.
            iInfoText = 0;
            iDailog = 0;

            isInfoOut = false;
            isInsideTrigger = false;

            tk2dInfoText.text = string.Empty;
        }
    }
    
    /// <summary>
    /// Needs tPlayer and tNpc. While talking, the NPC turns toward the player in yaw only.
    /// Otherwise its local rotation eases back to identity.
    /// </summary>
    void RotateToward()
    {
        if(isNpcLook)
        {
            //rotate NPC to look at player
            vRelativePosition = tPlayer.position - tNpc.position;

            vRelativePosition.y = 0; //set to 0 so its doesnt look to the ground

            qRotation = Quaternion.LookRotation(vRelativePosition);

            // The blend fraction is fRotateSpeed times the frame time. With speed 5 at 60 frames
            // per second, each frame covers about 8% of the remaining angle.
            tNpc.rotation = Quaternion.Slerp(tNpc.rotation, qRotation, fRotateSpeed * Time.deltaTime);
            
            iDoOnce = 0;
        }

        else
        {
            //rotate NPC to default pos
            qNpcRotation = Quaternion.Euler(0, 0, 0);
            
            tNpc.localRotation = Quaternion.Slerp(tNpc.localRotation, qNpcRotation, fRotateSpeed * Time.deltaTime);
        }
    }
        
    /// <summary>
    /// Runs 0.5 seconds after the close press and resets the indices and text even if the player
    /// has walked away.
    /// </summary>
    IEnumerator WaitTimeReset()
    {
        yield return new WaitForSeconds(0.5f);

        iInfoText = 0;
        
        iDailog = 0;

        tk2dInfoText.text = string.Empty;

        isDone = true;
    }
}
