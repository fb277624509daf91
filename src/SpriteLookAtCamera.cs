using UnityEngine;

public class SpriteLookAtCamera : MonoBehaviour 
{
    public Transform cameraTransform;

    void Update()
    {
        // Looks along the camera's world position as a direction from the origin, not from this
        // sprite to the camera.
        transform.rotation = Quaternion.LookRotation(cameraTransform.position);
    }
}
