using UnityEngine;

/// <summary>
/// Attach to the moving object, not to the glass.
/// </summary>
public class GlassBreaker : MonoBehaviour
{	
	/// <summary>
	/// The velocity has to be saved in FixedUpdate because by OnCollisionEnter physics has already
	/// changed it.
	/// </summary>
	Vector3 vel;	//Velocity of the collider before the collision.
	
	void FixedUpdate()
	{
		vel = rigidbody.velocity;	//Saves the collider's current velocity.
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.GetComponent<BreakGlass>() != null)	//Checks if the object hit has the breakable script. If it has it, it means it is a breakable object.
		{
				BreakGlass gScript = col.gameObject.GetComponent<BreakGlass>();
				
				// The speed change applies on every hit with breakable glass, even when the glass
				// does not break.
				rigidbody.velocity = vel * gScript.AfterCollisionSpeedMultiplier; // Once the collider has hit the glass, change its speed.
			
				// The velocity test comes first; once it breaks the glass, the impulse test is
				// skipped.
				if(gScript.BreakByVelocity)	//Checks to see if the Breaker is breaking glass by velocity.
				{
					if(col.relativeVelocity.magnitude >= gScript.BreakVelocity)	//If the velocity of the colliders is greater than or equal to the velocity required to break. Break the glass.
					{
						col.gameObject.GetComponent<BreakGlass>().BreakIt();	//Breaks the glass.
						return;
					}
				}
			
				if(gScript.BreakByImpulse)	//Checks to see if the Breaker is breaking glass by Impulse.
				{
					//The formula for calculating impulse is as follows I = F * t; I=Impuse F=Force t=time.
					//Since F=M * a. The impulse formula can also be written like this I = M * a * t. Since acceleration is equal to deltaVelocity/deltaTime.
					//Then it can be written like this too so that it matches the formula below. I = M * deltaVelocity.
					//The deltavelocity is equal to the relative velocity of the colliders and
					//The mass is equal to Mass of the current collider that has hit the glass. As this will be the only thing changing.
					if((col.relativeVelocity.magnitude * rigidbody.mass) >= gScript.BreakImpulse)	//This checks to see if the current force being applied to the glass is greater than the impusle value set on the BreakGlass script.
					{
						col.gameObject.GetComponent<BreakGlass>().BreakIt();	//Breaks the glass.
						return;
					}
				}
		}
	}
}
