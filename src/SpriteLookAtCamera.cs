using UnityEngine;

public class SpriteLookAtCamera : MonoBehaviour 
{
    public Transform cameraTransform;

    void Update()
    {
        // Faces along the direction from this sprite to the camera.
        transform.rotation = Quaternion.LookRotation(cameraTransform.position - transform.position);
    }
}
