/*
 * Hides the four control images on every stay step while a player is inside and marks
 * isInsideTrigger. An exit by any collider clears only the flag and leaves the images hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class triggerCollider : MonoBehaviour
{
    [Header("Game Object Tag")]
    public string sTriggerName;
    
    [Header("bool")]
    public bool isInsideTrigger;

    [Header("Turn Of Controller")]
    public GameObject[] goController;
    
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            goController[0].GetComponent<Image>().enabled = false; // joystabg
            goController[1].GetComponent<Image>().enabled = false; // mobilejoystick
            goController[2].GetComponent<Image>().enabled = false; // jump button 
            goController[3].GetComponent<Image>().enabled = false; // action button
            
            isInsideTrigger = true;
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        isInsideTrigger = false;
    }
}
