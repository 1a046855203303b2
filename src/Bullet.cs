/*
 * Destroys the bullet when it hits a collider named bulletdestroyer in any letter case, and plays
 * a stone sound when it hits GroundPlane.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{


	private void OnCollisionEnter (Collision collision)
	{
		if (collision.collider.name.ToLower ().Equals ("bulletdestroyer"))
		{
			Destroy (gameObject);
		}

		if (collision.collider.name == "GroundPlane")
		{
			SoundController.Instance.InstantiateSound (transform, "Panel_Stone");
		}
	}
}
