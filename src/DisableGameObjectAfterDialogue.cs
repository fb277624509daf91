/*
 * Deactivates the dialogue parent object when the player leaves this trigger.
 */
using UnityEngine;

public class DisableGameObjectAfterDialogue : MonoBehaviour 
{
    public GameObject dialogueParentObject;
  
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            dialogueParentObject.SetActive(false);
        }    
    }
}
