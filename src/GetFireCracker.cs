/*
 * Entering and leaving the trigger with a Player-tagged collider keeps isInsideTrigger current,
 * and Update checks it each frame against the controller's held Action, so walking in with Action
 * already held also picks the firecracker up.
 */
using UnityEngine;

/// <summary>
/// An action press inside the zone picks the firecracker up: it disappears and the flag is set.
/// </summary>
public class GetFireCracker : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;

    [Header("Bool")]
    public bool isInsideTrigger;
    public bool isPickUpFireBall;

    [Header("Game Object")]
    public GameObject goFireCracker;

    void Start()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        // doAction stays true on every frame Action is held, so only the isPickUpFireBall check
        // keeps the pickup from repeating.
        if (isInsideTrigger && sPlayerController.doAction && !isPickUpFireBall)
        {
            isPickUpFireBall = true;
            goFireCracker.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = false;
        }
    }
}
