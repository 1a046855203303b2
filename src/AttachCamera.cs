/*
 * Each physics step places this object at the target's position plus a fixed world-space offset
 * and turns it to face the target.
 */
using UnityEngine;

public class AttachCamera : MonoBehaviour
{
	private Transform myTransform;
	public Transform target;
	public Vector3 offset = new Vector3(0, 5f, -5f);
				
	// Use this for initialization
	void Start ()
	{
		myTransform = this.transform;
	}
	
	void FixedUpdate ()
	{
		if(target != null)
		{
			myTransform.position = target.position + offset;
			myTransform.LookAt(target.position, Vector3.up);
		}
	}
}
