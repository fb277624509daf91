/*
 * Each frame turns the camera toward the player, aiming at the camera's own height, then pins its
 * pitch at 30 degrees.
 */
using UnityEngine;

public class CameraTrack : MonoBehaviour
{
    public Transform targetPlayer;
    public Vector3 targetPosition;

    void Update()
    {
        targetPosition = new Vector3(targetPlayer.position.x, transform.position.y, targetPlayer.position.z);
        transform.LookAt(targetPosition); 
        transform.eulerAngles = new Vector3(30, transform.eulerAngles.y, transform.eulerAngles.z);
    }
}
