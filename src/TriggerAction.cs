/*
 * Shows and hides an info panel while the player stands in this trigger, and records one action
 * press. OnTriggerStay opens the panel once per stay. An action press while this object's tag
 * matches sTriggerName sets isFoundBird and, with isObjectInfo, closes the panel. OnTriggerExit
 * closes the panel and rearms the opening.
 */
using UnityEngine;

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
        // Needs an object tagged Player that has a PlayerController when this object wakes.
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

                if (isInsideTrigger && sPlayerController.doAction && !isPressedOnce)
                {
                    // isPressedOnce is never cleared here, so the press counts only once per load.
                    // isFoundBird stays set until another script clears it.
                    isPressedOnce = true;
                    isClose = true;

                    isFoundBird = true;
                }
            }
            

            // doOnce goes from 0 to 1 on the first frame of a stay, so infoOpen fires once per
            // stay unless a press has already set isClose.
            if (doOnce == 0 && !isClose)
            {
                aInfoGui.SetTrigger("infoOpen");
                ++doOnce;             
            }

            // Fires infoClose on every frame of the stay after the press, not just once.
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
            // Resetting isClose and doOnce lets the panel open again on the next entry, although
            // no further press can register.
            aInfoGui.SetTrigger("infoClose");
            isClose = false;
            doOnce = 0;
        }
    }

    
}
