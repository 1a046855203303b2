/*
 * Each physics step moves the character controller on the horizontal plane from the two input
 * axes, scaled by speed.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour
{
	private CharacterController cc;
	public float speed = 10f;

	void Awake()
	{
		cc = GetComponent<CharacterController>();
	}

	void FixedUpdate()
	{
		Vector3 moveDirection = Vector3.zero;
		moveDirection.x = Input.GetAxis("Horizontal") * speed;
		moveDirection.z = Input.GetAxis("Vertical") * speed;
		// SimpleMove takes a velocity in units per second and applies gravity itself, so y is left
		// at zero.
		cc.SimpleMove(moveDirection);
	}
}
