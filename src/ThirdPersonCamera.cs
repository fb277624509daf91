/*
 * Makes this object trail a target across the ground plane at a fixed height. Awake can first
 * place the rig and set the world camera's orthographic size and rotation, depending on which mode
 * flag is set. Start then records the gap to the target, so that placement becomes the offset kept
 * from then on. LateUpdate closes part of the remaining gap every frame.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour
{
    public Transform target;
    
    private Vector3 vOffset;
    private Vector3 vTarget;

    public float fSmooth;
    float pos;

    public bool isLevel45, isMiniGame, isInside;

    public GameObject cWorldCamera;

    private void Awake()
    {
        // The three mode blocks are checked separately, so if several flags are set the last
        // matching block overwrites the position, size and rotation. With none set, the rig keeps
        // its scene position.
        if (isLevel45)
        {
            transform.position = new Vector3(target.position.x + 90.0f, 140.0f, target.position.z - 90.0f); 
            cWorldCamera.GetComponent<Camera>().orthographicSize = 85.0f;
            
            cWorldCamera.transform.rotation = Quaternion.Euler(45.0f, -45.0f, 0.0f);
        }
        
        if (isMiniGame)
        {
            transform.position = new Vector3(target.position.x, 140.0f, target.position.z - 125.0f);
            cWorldCamera.GetComponent<Camera>().orthographicSize = 70.0f;
            
            cWorldCamera.transform.rotation = Quaternion.Euler(45.0f, 0.0f, 0.0f);
        }

        if (isInside)
        {
            transform.position = new Vector3(target.position.x + 90.0f, 140.0f, target.position.z - 90.0f); 
            cWorldCamera.GetComponent<Camera>().orthographicSize = 50.0f;
            
            cWorldCamera.transform.rotation = Quaternion.Euler(45.0f, -45.0f, 0.0f);
        }
    }

    void Start()
    {
        // Start runs after Awake, so this offset includes whatever placement Awake chose, and it
        // is never recomputed.
        vOffset = transform.position - target.position;
    }
    
    void LateUpdate()
    {
        vTarget = target.position + vOffset;

        // The height comes from the rig itself, so only x and z follow the target.
        vTarget.y = transform.position.y;
       
        // Each frame moves by fraction fSmooth of the remaining gap. With 0.1, a 10-unit gap
        // shrinks to 9, then 8.1. A value of 1 snaps to the target and 0 never moves.
        transform.position += (vTarget - transform.position) * fSmooth; // posisi yg di mahu + (posisi target yang kita mahu - posisi transform) * kelajuan smoology
    }
}
