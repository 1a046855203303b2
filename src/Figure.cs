/*
 * Holds a level's settings: shot count, star score thresholds and camera limits. It collects its
 * Element pieces in Awake to answer two questions: whether all crystals are broken, and whether
 * anything is still moving.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Figure : MonoBehaviour 
{
	#region fields
	public int ShotsCount = 5;

	public int ScoresForBall = 200;

	public float MovementThreshold = 0.001f;

	public int Star2Rim = 3000;

	public int Star3Rim = 5000;

	public List<Element> Crystals = new List<Element>();

	public List<Element> AllElements = new List<Element>();

	public float CameraYMax = 60;

	public float CameraYMin;

	public float CameraZMin = -34;

	public float CameraZMax = -14;

	public float CameraInitialRotationX;

	public float CameraInitialRotationY;

	#endregion

	#region properties
	public bool IsAllCrystalsDamaged
	{
		get
		{
			// True when every crystal is reported; with no crystals it is true at once.
			return Crystals.Where(element => element.IsReported).Count() == Crystals.Count;
		}
	}

	/// <summary>
	/// Checks every element that has a rigidbody and returns true if any one moves faster than
	/// MovementThreshold; elements without one are skipped.
	/// </summary>
	public bool IsSomeRigidbodiesActive
	{
		get
		{
			bool result = false;
		
			for (int i = 0; i < AllElements.Count; i++) 
			{
				if (AllElements[i].transform.rigidbody == null)
				{
					continue;
				}

				if (AllElements[i].transform.rigidbody.velocity.magnitude > MovementThreshold)
				{
					result = true;
				}
			}

			return result;
		}
	}
	#endregion

	private void Awake()
	{
		// The lists are collected once in Awake, so elements added later are not tracked, and
		// GetComponentsInChildren skips inactive children by default.
		Crystals = transform.GetComponentsInChildren<Element>().Where(element => element.EType == Element.ElementType.Crystal).ToList();

		AllElements = transform.GetComponentsInChildren<Element>().ToList();
	}
}
