using UnityEngine;

/// <summary>
/// Where the lever goes: an action press inside the zone, once the lever is picked up, installs it
/// (the lever shows here) and sets the flag.
/// </summary>
public class BridgeSwitch : PlayerActionZone
{
    [Header("Lever")]
    public LeverSwitch sLeverSwitch;
    public bool isLeverInstall;
    public GameObject goLeverInstall;

    void Update()
    {
        if (isActionInside && sLeverSwitch.isLeverPick && !isLeverInstall)
        {
            isLeverInstall = true;
            goLeverInstall.SetActive(true);
        }
    }
}
