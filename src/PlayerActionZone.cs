using UnityEngine;

/// <summary>
/// A zone the player acts in, as the bridge level's firecracker, lever and lever socket are:
/// isInsideTrigger while the player is inside it, and isActionInside while Action is held there.
/// </summary>
public class PlayerActionZone : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;

    [Header("Bool")]
    public bool isInsideTrigger;

    protected bool isActionInside
    {
        get { return isInsideTrigger && sPlayerController.doAction; }
    }

    protected void Start()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;
        }
    }

    protected void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = false;
        }
    }
}
