/*
 * On each frame, ties the player's gravity to push-pull. While the PlayerController pushes or
 * pulls on either axis, gravity is 0; otherwise this object is reparented under tParentGO and
 * gravity is -300.
 */
using UnityEngine;

public class questBosParent : MonoBehaviour
{
    [Header("Push Pull Component")]
    public PlayerController sPlayerController;

    [Header("Parent Transform")]
    public Transform tParentGO;

    void Start()
    {
        sPlayerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if (!sPlayerController.pushPullZ && !sPlayerController.pushPullX)
        {
            gameObject.transform.parent = tParentGO;
            sPlayerController.gravity = -300;
        }
        else
        {
            sPlayerController.gravity = 0;
        }
    }
}
