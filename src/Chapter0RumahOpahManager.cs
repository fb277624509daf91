using UnityEngine;

/// <summary>
/// The house scene's objects that the room clean-up (triggerCleanUpRoom) swaps and turns on.
/// </summary>
public class Chapter0RumahOpahManager : MonoBehaviour
{
    public static Chapter0RumahOpahManager instance;

    [Header("Room")]
    public GameObject messyRoom;
    public GameObject cleanedRoom;

    [Header("Trigger")]
    public GameObject triggerSpecialItem;
    public GameObject triggerKakRosDialogue02;

    void Awake()
    {
        instance = this;
    }
}
