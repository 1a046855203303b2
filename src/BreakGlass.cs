using UnityEngine;

/// <summary>
/// A breakable pane; GlassBreaker on the moving object reads these settings and calls BreakIt.
/// </summary>
public class BreakGlass : MonoBehaviour
{
	public float AfterCollisionSpeedMultiplier = 0.8f;

	public bool BreakByVelocity = true;

	public float BreakVelocity = 5f;

	public bool BreakByImpulse;

	public float BreakImpulse = 5f;

	/// <summary>
	/// Hides the pane and makes it a trigger, then frees its shard children to fall.
	/// </summary>
	public void BreakIt()
	{
		if (renderer != null)
		{
			renderer.enabled = false;
		}

		collider.isTrigger = true;

		for (int j = 0; j < transform.childCount; j++)
		{
			Transform child = transform.GetChild(j);
			child.gameObject.SetActive(true);

			if (child.collider != null)
			{
				child.collider.isTrigger = false;
			}

			if (child.rigidbody != null)
			{
				child.rigidbody.isKinematic = false;
			}

			if (child.renderer != null)
			{
				child.renderer.enabled = true;
			}
		}
	}
}
