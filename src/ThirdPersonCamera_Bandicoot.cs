using UnityEngine;

/// <summary>
/// Follow camera with fixed Euler angles that tracks the target's x and z at a constant x offset,
/// keeping its own height.
/// </summary>
public class ThirdPersonCamera_Bandicoot : MonoBehaviour
{
    public Transform target;
    
    private Vector3 vTarget;

    public float fOffset;
    public float fRotateX, fRotateY;
    public float fSmooth;

    public GameObject cWorldCamera;

    void LateUpdate()
    {
        // Keeps the camera's own roll angle.
        transform.rotation = Quaternion.Euler(fRotateX, fRotateY, transform.eulerAngles.z); // rotate camera, cant rotate because z = 0, player ikut rotation z
      
        vTarget = new Vector3(target.position.x + fOffset, target.position.y, target.position.z); // target position x offset,supaya ia boleh gerak laju mengikut player
        vTarget.y = transform.position.y; // camera tak gerak, camera y still atas player
        
        // Moves a fraction fSmooth of the remaining gap each frame.
        transform.position += (vTarget - transform.position) * fSmooth; // posisi yg di mahu + (posisi target yang kita mahu - posisi transform) * kelajuan smoology
    }
}
