using UnityEngine;

/// <summary>
/// An action press inside the zone picks the lever up: it disappears and the flag is set.
/// </summary>
public class LeverSwitch : PlayerActionZone
{
    [Header("Lever")]
    public bool isLeverPick;
    public GameObject goLever;

    void Update()
    {
        if (isActionInside && !isLeverPick)
        {
            isLeverPick = true;
            goLever.SetActive(false);
        }
    }
}
