/*
 * Turns a character's head toward the player while the player stands in this trigger, and eases it
 * back to its starting rotation once the player leaves.
 */
using UnityEngine;

public class CharacterLookAtPlayer : MonoBehaviour
{
    public Transform targetPlayer;
    public GameObject characterHead;

    public Quaternion originalRotationValue;
    public bool isPlayerAway;

	// Use this for initialization
	void Start () 
    {
        originalRotationValue = characterHead.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (isPlayerAway)
        {
            characterHead.transform.rotation = Quaternion.Slerp(characterHead.transform.rotation, originalRotationValue, Time.deltaTime * 3);    
        }    
	}
 
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isPlayerAway = false;

            Vector3 _direction = targetPlayer.position - characterHead.transform.position;
            // The vertical offset is replaced by a fixed -5, so the head always tilts down by the
            // same slope whatever the real height difference.
            _direction.y = -5;
            Quaternion _lookRotation = Quaternion.LookRotation(_direction);
            // The Slerp covers deltaTime*3 of the remaining angle per step, easing rather than
            // snapping; at 0.02 s that is 6%.
            characterHead.transform.rotation = Quaternion.Slerp(characterHead.transform.rotation, _lookRotation, Time.deltaTime * 3);    
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isPlayerAway = true;
        }
    }
}
