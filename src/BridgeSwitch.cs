using UnityEngine;

/// <summary>
/// Where the lever goes: an action press inside the zone, once the lever is picked up, installs it
/// (the lever shows here) and sets the flag.
/// </summary>
public class BridgeSwitch : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;

    [Header("Component")]
    public LeverSwitch sLeverSwitch;

    [Header("Bool")]
    public bool isInsideTrigger;
    public bool isLeverInstall;

    [Header("Game Object")]
    public GameObject goLeverInstall;

    void Start()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if (isInsideTrigger && sPlayerController.doAction && sLeverSwitch.isLeverPick && !isLeverInstall)
        {
            isLeverInstall = true;
            goLeverInstall.SetActive(true);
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
