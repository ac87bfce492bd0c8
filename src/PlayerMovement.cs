/*
 * Turns the player's body with horizontal mouse motion and pushes it with WASD through its
 * Rigidbody. Update collects mouse input while the cursor is locked (Escape unlocks it, a left
 * click locks it again), and FixedUpdate applies it.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	public float WalkingSpeed;
	public float RotationSpeed;

	public Rigidbody RigidBody;

	public Animator Animator;

	private bool locking;
	void Start () 
	{
		locking = true;
		rotationDelta = 0;
	}

	private float rotationDelta;

	void Update () 
	{
		Cursor.lockState = locking? CursorLockMode.Locked:CursorLockMode.None;
		Cursor.visible = !locking;

		if (locking)
		{
			rotationDelta += Input.GetAxis("Mouse X");
		}

		if (Input.GetKeyDown(KeyCode.Escape))
			this.locking = false;

		if (Input.GetMouseButtonDown(0))
			this.locking = true;
	}

	void FixedUpdate ()
	{
		RigidBody.AddTorque(rotationDelta * RotationSpeed * Vector3.up, ForceMode.VelocityChange);
		// Mouse movement from every frame since the last physics step is added up, applied once,
		// then cleared.
		rotationDelta = 0;
		var direction = Vector3.zero;
		if (Input.GetKey(KeyCode.W))
			direction += this.transform.forward;
		if (Input.GetKey(KeyCode.S))
			direction += -this.transform.forward;
		if (Input.GetKey(KeyCode.D))
			direction += this.transform.right;
		if (Input.GetKey(KeyCode.A))
			direction += -this.transform.right;

		Animator.SetBool("Walking", direction != Vector3.zero);

        // Normalizing keeps a diagonal push the same size as a straight one. W and S held together
        // cancel to zero.
        RigidBody.AddForce(direction.normalized * WalkingSpeed, ForceMode.VelocityChange);
	}



}
