/*
 * Starts the Android adapter's session when this component wakes, and exposes that adapter through
 * a static field.
 */
using UnityEngine;

public class FlurryController : MonoBehaviour
{
	public static FlurryAndroidAdapter Instance;

	private void Awake()
	{
		Instance = FlurryAndroidAdapter.Instance;
		Instance.StartSession();
	}

	private void Start()
	{
		
	}
}
