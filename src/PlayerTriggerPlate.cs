/*
 * Drives a pressure-plate bridge each frame from one flag. While the player stands on the trigger,
 * the plate sinks, the view switches to the bridge camera, BoxBridgeManager is disabled and the
 * bridge eases toward its end point. Otherwise all of that reverts and the bridge eases back to
 * its start. The trigger callbacks only set the flag and Update does all the work. The bridge
 * height, rounded to one decimal place, is compared with the target heights to choose between the
 * idle and shake animation triggers.
 */
using UnityEngine;

public class PlayerTriggerPlate : MonoBehaviour
{
    [Header("Do Once")]
    public int iDoOnce;

    [Header("Plate")]
    public Transform tPlate;

    [Header("Bridge Bool")]
    public bool isTriggerPlatePlayer;

    [Header("Camera")]
    public GameObject goMainCamera;
    public GameObject goBridgeCamera;

    [Header("Component")]
    public BoxBridgeManager sBoxBridgeManager;

    [Header("Bridge")]
    public Transform tBridge;
    public Transform tBridgePositionStart;
    public Transform tBridgePositionEnd;
    public GameObject goBridgeRipple;

    [Header("Bridge Y")]
    private Vector3 vVelocity;
    public Vector3 vBridgeY;

    [Header("Bridge Speed")]
    public float fBridgeSpeed;

    [Header("Animation")]
    public Animator aBridgeShake;

    // Use this for initialization
    void Start ()
    {
		isTriggerPlatePlayer = false;
        goBridgeCamera.SetActive(false);
    }
	
	// Update is called once per frame
    void Update()
    {
        // Example: a bridge at y 2.46 becomes Mathf.Round(24.6) / 10 = 2.5, so it counts as
        // arrived once this rounded value equals the target height exactly.
        vBridgeY = new Vector3(0.0f, Mathf.Round(tBridge.position.y * 10.0f) / 10.0f, 0.0f);

        if (isTriggerPlatePlayer)
        {
            tPlate.localPosition = new Vector3(tPlate.localPosition.x, -3.0f, tPlate.localPosition.z);
            //Change Camera
            goMainCamera.SetActive(false);
            goBridgeCamera.SetActive(true);
            //Stop Box Script
            sBoxBridgeManager.enabled = false;

            //Check Position
            if (vBridgeY.y == tBridgePositionEnd.position.y)
            {
                aBridgeShake.SetTrigger("BridgeIdle");
                goBridgeRipple.SetActive(true);
            }
            else
            {
                tBridge.position = Vector3.SmoothDamp(tBridge.position, tBridgePositionEnd.position, ref vVelocity, fBridgeSpeed);
                aBridgeShake.SetTrigger("BridgeShake");
            }
        }
        else
        {
            tPlate.localPosition = new Vector3(tPlate.localPosition.x, 0.0f, tPlate.localPosition.z);
            //Change Camera
            goMainCamera.SetActive(true);
            goBridgeCamera.SetActive(false);
            //Run Box Script
            sBoxBridgeManager.enabled = true;

            if (vBridgeY.y == tBridgePositionStart.position.y)
            {
                aBridgeShake.SetTrigger("BridgeIdle");
                goBridgeRipple.SetActive(false);
            }
            else
            {
                //Bridge Go Out
                tBridge.position = Vector3.SmoothDamp(tBridge.position, tBridgePositionStart.position, ref vVelocity, fBridgeSpeed);
                aBridgeShake.SetTrigger("BridgeShake");
            }
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggerPlatePlayer = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving clears the flag, while OnTriggerStay sets it only for the Player
        // tag.
        isTriggerPlatePlayer = false;
        iDoOnce = 1;
    }
}
