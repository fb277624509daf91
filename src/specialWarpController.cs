/*
 * Moves the player in the screen plane from the horizontal and vertical input axes. On each
 * physics step it reads input and, unless GameManager has stopped movement, clamps the position
 * inside the borders, tilts the child model, pushes the rigidbody, and caps or damps its speed.
 * While movement is stopped, velocity and spin are set to zero on each step.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class specialWarpController : MonoBehaviour {

	//Player control setting
	[Header ("Rigidbody")]
	public float acceleration;
	public float deceleration;
	public float topSpeed;
	Rigidbody rigidbody;

	//Rotation
	[Header ("Rotation")]
	public Transform model;
	public float maxRotation;
	public float turningRate;
	float angle;

	//Input
	[Header ("Input")]
	public Vector2 inputDir;
	Vector2 input;

	[Header ("Game Over Vars")]
	public bool flyOff = false;

	Transform player;

	//Top--Bottom--Sides Border Limits
	[Header ("Borders")]
	public float topBorder;
	public float bottomBorder;
	public float sideBorders;

	// Use this for initialization
	void Start () {
		rigidbody = GetComponent<Rigidbody>();
		player = GetComponent<Transform>();
		// The first child must be the visual model, and this line replaces any model set in the
		// Inspector.
		model = this.transform.GetChild(0).GetComponent<Transform>();
	}

	void FixedUpdate()
	{
		input = new Vector2(CrossPlatformInputManager.GetAxisRaw("Horizontal"), CrossPlatformInputManager.GetAxisRaw("Vertical")); // read input
		// Only the sign of each axis is used below, so diagonal input pushes on both axes at full
		// acceleration.
		inputDir = input.normalized;


		if (!GameManager.instance.stopMoving) {
			Movements ();
		} else {
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}

	void Movements()
	{
		//Check Limit
		borderLimits();

		//Rotations
		turningAngles();

		//Projectile Control
		if (inputDir.x < 0)
		{
			rigidbody.AddForce(Vector3.left * acceleration * Time.deltaTime, ForceMode.VelocityChange);
		}
		else
			if (inputDir.x > 0)
		{
			rigidbody.AddForce(Vector3.right * acceleration * Time.deltaTime, ForceMode.VelocityChange);
		}

		if (inputDir.y > 0)
		{
			rigidbody.AddForce(Vector3.up * acceleration * Time.deltaTime, ForceMode.VelocityChange);
		}
		else
			if (inputDir.y < 0)
		{
			rigidbody.AddForce(Vector3.down * acceleration * Time.deltaTime, ForceMode.VelocityChange);
		}


		// Speed is capped after the forces are added. With topSpeed 10, a velocity of length 12 is
		// scaled to length 10 in the same direction.
		if (rigidbody.velocity.magnitude > topSpeed)
		{
			rigidbody.velocity = rigidbody.velocity.normalized * topSpeed;
		}

		if (inputDir == Vector2.zero)
		{
			if (rigidbody.velocity.magnitude > 0)
			{
				// With no input, the velocity is multiplied by deceleration on each step. A value
				// of 0.9 takes speed 1 to 0.9 and then 0.81, and the speed snaps to zero once it
				// is below 0.1.
				rigidbody.velocity = rigidbody.velocity * deceleration;
				rigidbody.angularVelocity = rigidbody.angularVelocity * deceleration;
				if (rigidbody.velocity.magnitude < 0.1f)
				{
					rigidbody.velocity = Vector3.zero;
					rigidbody.angularVelocity = Vector3.zero;
				}
			}
		}
	}


	void borderLimits()
	{

		//Top Border Limits
		if (transform.position.y >= topBorder)
		{
			// Position is clamped before the forces are added, so the body can cross a border
			// during one step and is put back on the next.
			transform.position = new Vector3(transform.position.x, topBorder, transform.position.z);
		}

		//Bottom Border Limits
		if (transform.position.y <= bottomBorder)
		{
			transform.position = new Vector3(transform.position.x, bottomBorder, transform.position.z);
		}


		//Right Border Limits
		if (transform.position.x >= sideBorders)
		{
			transform.position = new Vector3(sideBorders, transform.position.y, transform.position.z);
		}

		//Left Border Limits
		if (transform.position.x <= -sideBorders)
		{
			transform.position = new Vector3(-sideBorders, transform.position.y, transform.position.z);
		}
	}

	void turningAngles()
	{
		if (inputDir.x != 0) {
			// Input to the right tilts the model toward negative angles, up to maxRotation either
			// way.
			angle += -input.x * turningRate;
			angle = Mathf.Clamp(angle, -maxRotation, maxRotation);
		}
		else if(angle < 0){
			// With no input the angle moves back to zero by half the turning rate per step and stops
			// at zero.
			angle = Mathf.Min(angle + 0.5f * turningRate, 0f);
		}
		else if (angle > 0) {
			angle = Mathf.Max(angle - 0.5f * turningRate, 0f);
		}
		model.rotation = Quaternion.Euler (0f, 0f, angle);
	}
}
