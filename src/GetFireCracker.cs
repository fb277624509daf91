using UnityEngine;

/// <summary>
/// An action press inside the zone picks the firecracker up: it disappears and the flag is set.
/// </summary>
public class GetFireCracker : PlayerActionZone
{
    [Header("Fire Cracker")]
    public bool isPickUpFireBall;
    public GameObject goFireCracker;

    void Update()
    {
        if (isActionInside && !isPickUpFireBall)
        {
            isPickUpFireBall = true;
            goFireCracker.SetActive(false);
        }
    }
}
