using UnityEngine;

/// <summary>
/// An action press inside the zone picks the lever up: it disappears and the flag is set.
/// </summary>
public class LeverSwitch : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;

    [Header("Bool")]
    public bool isInsideTrigger;
    public bool isLeverPick;

    [Header("Game Object")]
    public GameObject goLever;

    void Start()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if (isInsideTrigger && sPlayerController.doAction && !isLeverPick)
        {
            isLeverPick = true;
            goLever.SetActive(false);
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
