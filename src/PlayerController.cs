using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The player, on the object tagged Player beside its CharacterController. The stick moves it on
/// the ground, relative to the main camera's facing, at walkSpeed, or at runSpeed when pushed past
/// half way; it turns to face where it goes. It falls by gravity and jumps on Jump when grounded.
/// doAction is true while Action is held. Holding Action at a box's push-pull collider (a child of
/// the box, tagged "PushPullX" or "PushPullZ") parents the box to the player and keeps the player
/// on that axis until Action is let go; questBosParent then hands the box back.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    [Header("Movement")]
    public float walkSpeed;
    public float runSpeed;
    public float fTurnSpeed;

    [Header("Jump and Gravity")]
    public float gravity;
    public float fJumpSpeed;
    public float fVerticalSpeed;

    [Header("Action")]
    public bool doAction;
    public bool rotateOnly;

    [Header("Push Pull")]
    public bool pushPullX;
    public bool pushPullZ;

    CharacterController cCharacterController;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        cCharacterController = GetComponent<CharacterController>();
    }

    void Update()
    {
        doAction = CrossPlatformInputManager.GetButton("Action");

        // Letting go of Action lets go of the box.
        if (!doAction)
        {
            pushPullX = false;
            pushPullZ = false;
        }

        Vector3 vInput = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), 0, CrossPlatformInputManager.GetAxis("Vertical"));
        float fInput = Mathf.Clamp01(vInput.magnitude);

        // Stick up moves away from the camera.
        if (Camera.main != null)
        {
            vInput = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * vInput;
        }

        if (pushPullX)
        {
            vInput = new Vector3(vInput.x, 0, 0);
        }
        if (pushPullZ)
        {
            vInput = new Vector3(0, 0, vInput.z);
        }

        Vector3 vMove = Vector3.zero;
        if (vInput.magnitude > 0.01f)
        {
            // While holding a box the player keeps facing it, so the box does not swing around.
            if (!pushPullX && !pushPullZ)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vInput), fTurnSpeed * Time.deltaTime);
            }

            if (!rotateOnly)
            {
                vMove = vInput.normalized * (fInput > 0.5f ? runSpeed : walkSpeed);
            }
        }

        if (cCharacterController.isGrounded)
        {
            fVerticalSpeed = 0;

            if (CrossPlatformInputManager.GetButtonDown("Jump") && !pushPullX && !pushPullZ)
            {
                fVerticalSpeed = fJumpSpeed;
            }
        }
        fVerticalSpeed += gravity * Time.deltaTime;
        vMove.y = fVerticalSpeed;

        cCharacterController.Move(vMove * Time.deltaTime);
    }

    void OnTriggerStay(Collider other)
    {
        if (!enabled || !doAction || pushPullX || pushPullZ)
        {
            return;
        }

        if (other.tag == "PushPullX")
        {
            pushPullX = true;
            other.transform.parent.parent = transform;
        }
        else if (other.tag == "PushPullZ")
        {
            pushPullZ = true;
            other.transform.parent.parent = transform;
        }
    }
}
