/*
 * Scores and breaks scene pieces on collision. Boxes score once on first touching GroundPlane and
 * play a sound on hard hits elsewhere. Tubes and crystals break once when struck fast enough,
 * swapping the whole piece for its child fragments. Each scoring hit adds Scores to the current
 * stage and bumps a statistics counter.
 */
using UnityEngine;

public class Element : MonoBehaviour 
{
	#region fields

	public enum ElementType 
	{
		Box,
		Tube,
		Crystal
	};

	public int Scores = 100;

	public ElementType EType = ElementType.Box;

	/// <summary>
	/// Set on the first scoring hit so each element scores only once; Figure counts a crystal as
	/// damaged once this is true.
	/// </summary>
	public bool IsReported = false;

	public int BreakVelocityMagnitude;

	public bool IsSoundInstantiated = false;
	#endregion

	void Start () 
	{
		InitIt ();
	}

	private void OnCollisionEnter (Collision collision)
	{
		switch (EType) 
		{
		case ElementType.Box:

			if (collision.collider.name == "GroundPlane" && !IsReported) 
			{
				ChapterController.Instance.CurrentStage.Score += Scores;

				StatisticsController.Instance.StatisticsData.HitedElements++;

				IsReported = true;
			}

			if (collision.collider.name != "GroundPlane") 
			{
				// Plays a sound only when the hit is faster than BoxSoundLimit and the
				// SoundController has at most InstantiatedAudioSourcesLimit children.
				if (collision.relativeVelocity.magnitude > SoundController.Instance.BoxSoundLimit && SoundController.Instance.transform.childCount <= SoundController.Instance.InstantiatedAudioSourcesLimit) 
				{
					SoundController.Instance.InstantiateSound (transform, null);
				} 
			}
			break;

		case ElementType.Tube:
		case ElementType.Crystal:
			
			// The comparison is strictly greater: with BreakVelocityMagnitude 5, a hit at 5.0 does
			// not break the piece but 5.1 does.
			if (collision.relativeVelocity.magnitude > BreakVelocityMagnitude && !IsReported) 
			{
				BreakIt ();

				SoundController.Instance.InstantiateSound (transform, null);

				ChapterController.Instance.CurrentStage.Score += Scores;

				StatisticsController.Instance.StatisticsData.SmashedCrystals++;

				IsReported = true;
			}

			break;

		default:

			break;
		}
	}

	/// <summary>
	/// Puts the piece in its whole state: the body is solid and simulated, and every child fragment
	/// is inactive, trigger-only, kinematic, hidden and not emitting. Rigidbody and collider are
	/// used without null checks, so both must exist.
	/// </summary>
	public void InitIt ()
	{
		if (renderer != null) 
		{
			renderer.enabled = true;
		}

		rigidbody.isKinematic = false;

		collider.isTrigger = false;

		for (int j = 0; j < transform.childCount; j++) 
		{			
			Transform child = transform.GetChild (j);
			child.gameObject.SetActive (false);

			if (child.collider != null)
			{
				child.collider.isTrigger = true;
			}

			if (child.rigidbody != null) 
			{
				child.rigidbody.isKinematic = true;
			}

			if (child.renderer != null) 
			{
				child.renderer.enabled = false;
			}

			if (child.particleSystem != null) 
			{
				child.particleSystem.enableEmission = false;
			}
		}
	}

	/// <summary>
	/// Reverses InitIt: the body becomes a hidden kinematic trigger so it stops colliding, and the
	/// fragments become visible, simulated and emitting.
	/// </summary>
	public void BreakIt()
	{
		if (renderer != null) 
		{
			renderer.enabled = false;
		}

		rigidbody.isKinematic = true;

		collider.isTrigger = true;

		for (int j = 0; j < transform.childCount; j++) 
		{			
			Transform child = transform.GetChild (j);
			child.gameObject.SetActive (true);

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

			if (child.particleSystem != null) 
			{
				child.particleSystem.enableEmission = true;
				child.particleSystem.Play();
			}

			if (EType == ElementType.Crystal)
			{
				// Crystal fragments are removed 4 seconds after the break, while tube fragments
				// stay.
				Destroy(child.gameObject, 4);
			}
		}
	}
}
