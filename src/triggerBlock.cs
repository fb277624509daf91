/*
 * Starts a dailogWithoutTrigger conversation the first time a player stays in a zone with a
 * matching tag. iDoOnce and isInfoOut stop repeats until an exit resets them, and the exit also
 * hides the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class triggerBlock : MonoBehaviour
{
    [Header("Do Once")] public int iDoOnce;
    
    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public GameObject goDailogBox;
    public bool isInfoOut;
    public bool isInsideTrigger;
    
    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            if (isInsideTrigger)
            {
                if (gameObject.tag == sTriggerName && !isInfoOut) // trigger nama seseuai dengan tag game object ini
                {
                    // The box is activated before isBoxOut is set, so its Update can run on the
                    // next frame.
                    if (iDoOnce == 0)
                    {
                        goDailogBox.SetActive(true);
                        goDailogBox.GetComponent<dailogWithoutTrigger>().isBoxOut = true;

                        isInfoOut = true;

                        iDoOnce++;
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // No tag check is made here, so any collider leaving the zone resets it and hides the
        // dialogue box.
        iDoOnce = 0;
        
        goDailogBox.GetComponent<dailogWithoutTrigger>().isInfoOut = true;

        isInfoOut = false;
        isInsideTrigger = false;

        goDailogBox.SetActive(false);
    }
}
