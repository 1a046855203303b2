/*
 * Lowers Time.timeScale by an eased amount when a collider whose name contains "bullet" enters
 * this trigger, tweening over 0 to 0.6 across AnimationDuration seconds. _slowMoStartTime doubles
 * as the running flag: Update animates while it is non-zero, and AnimateTimeScale sets it back to
 * 0 once the duration has passed, leaving the last scale in place.
 */
using UnityEngine;

public class SlowMoController : MonoBehaviour
{	
	private float _slowMoStartTime;
	public float AnimationDuration = 1.0f;
	
	public bool SlowMoEnabled = true;
	
	private float _direction = 1;
	
	private void OnTriggerEnter(Collider collider) 
	{	
		if (collider.name.ToLower().Contains("bullet"))
		{
			// Starts only while time runs at normal speed, so a trigger during an active slowdown
			// does not restart it.
			if (Time.timeScale == 1)
			{
                _direction = 1;

                if (SlowMoEnabled)
                {
                    _slowMoStartTime = Time.time;
                }
			}
		}
	}
	
	private void OnTriggerExit(Collider collider) 
	{}
	
	private void Update()
    {
		if(_slowMoStartTime != 0)
		{
			Time.timeScale = 1.0f - AnimateTimeScale();
		}
	}

    /// <summary>
    /// Called when we want to stop slow-mo animation
    /// </summary>
	private void ResetTimeScale()
	{
        _slowMoStartTime = Time.time;
        _direction = -1;
	}

    /// <summary>
    /// Called every frame to animate timeScale
    /// </summary>
	private float AnimateTimeScale()
	{
        float maxTimeScale = 0.6f;
        float multiplier = maxTimeScale / maxTimeScale;
        float time = Time.time - _slowMoStartTime;
        float result = Tween.Apply(Tween.QuadEaseIn, time, 0, maxTimeScale, AnimationDuration * multiplier);

        if (time >= AnimationDuration)
        {
            _slowMoStartTime = 0;
        }
        
        if (_direction < 0)
        {
            result *= -1;
        }   

        return result;
	}
}
