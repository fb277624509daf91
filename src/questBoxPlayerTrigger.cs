/*
 * Shows and hides an action prompt by distance: on each frame the player counts as inside when
 * within fDistanceMin of tObject. doOnce pairs the animator triggers, so infoOpen fires once on
 * approach while the player is not acting. infoClose fires once when the player acts nearby or
 * leaves without acting.
 */
using UnityEngine;

public class questBoxPlayerTrigger : MonoBehaviour {
    [Header("Push Pull Component")]
    public PlayerController sPlayerController;

    [Header("Do Once")]
    public int doOnce;

    [Header("Is In Trigger")]
    public bool isInTrigger;

    [Header("Distance")]
    public Transform tPlayer;
    public Transform tObject;

    [Header("Distance Float")]
    public float fDistance;
    public float fDistanceMin;

    [Header("Action Gui")]
    public Animator aInfoGUI;
    
    void Start ()
    {
        sPlayerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

        doOnce = 0;
	}

    void Update()
    {
        fDistance = Vector3.Distance(tObject.position, tPlayer.position);
        if (fDistance <= fDistanceMin)
        {
            isInTrigger = true;
        }
        else
        {
            isInTrigger = false;
        }
        if (isInTrigger)
        {
            if (!sPlayerController.doAction && doOnce == 0)
            {
                aInfoGUI.SetTrigger("infoOpen");
                doOnce++;
            }
            else if (sPlayerController.doAction && doOnce > 0)
            {
                aInfoGUI.SetTrigger("infoClose");
                doOnce = 0;
            }
        }
        else if (!sPlayerController.doAction && doOnce>0)
        {
            aInfoGUI.SetTrigger("infoClose");
            doOnce = 0;
        }
    }
}
