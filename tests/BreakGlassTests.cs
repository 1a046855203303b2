// BreakGlass through GlassBreaker: a moving body hits a pane, which breaks by velocity or impulse and frees its shards.
using UnityEngine;
using Xunit;

public class BreakGlassTests
{
	/// <summary>
	/// Each row gives speed, mass, which checks are on and the expected break. At speed 5 the
	/// velocity check breaks the pane and at 3 it does not. A mass times speed of 5 breaks it by
	/// impulse and 3 does not.
	/// </summary>
	[Theory]
	[InlineData(5f, 1f, true, false, true)]
	[InlineData(2.5f, 2f, false, true, true)]
	[InlineData(3f, 1f, true, true, false)]
	[InlineData(3f, 2f, true, false, false)]
	[InlineData(10f, 1f, false, false, false)]
	public void GlassBreakerBreaksPaneByVelocityOrImpulse(float speed, float mass, bool byVelocity, bool byImpulse, bool breaks)
	{
		Host.Reset();
		GameObject pane = new GameObject("Pane", typeof(BoxCollider), typeof(Renderer), typeof(BreakGlass));
		((BoxCollider)pane.collider).size = new Vector3(0.2f, 2, 2);
		BreakGlass glass = pane.GetComponent<BreakGlass>();
		glass.BreakByVelocity = byVelocity;
		glass.BreakByImpulse = byImpulse;
		glass.AfterCollisionSpeedMultiplier = 0.5f;
		// The shards start inactive, hidden, kinematic and with trigger colliders, so a break has
		// to change all four.
		GameObject[] shards = new GameObject[2];
		for (int i = 0; i < shards.Length; i++)
		{
			shards[i] = new GameObject("Shard");
			shards[i].transform.parent = pane.transform;
			shards[i].AddComponent<Rigidbody>().isKinematic = true;
			shards[i].AddComponent<BoxCollider>().isTrigger = true;
			shards[i].AddComponent<Renderer>().enabled = false;
			shards[i].SetActive(false);
		}
		GameObject breaker = new GameObject("Breaker", typeof(Rigidbody), typeof(SphereCollider), typeof(GlassBreaker));
		// The sphere's edge sits at x -0.11, 0.01 short of the pane's face at -0.1, so the first
		// step closes the gap.
		breaker.transform.position = new Vector3(-0.36f, 0, 0);
		((SphereCollider)breaker.collider).radius = 0.25f;
		Rigidbody rb = breaker.rigidbody;
		rb.mass = mass;
		rb.velocity = new Vector3(speed, 9.81f * 0.02f, 0); // what gravity takes in the first step, in which the pane is struck level at speed

		// Steps until the hit changes the x velocity, giving up after 100 steps.
		for (int i = 0; i < 100 && rb.velocity.x == speed; i++)
		{
			Host.Step();
		}
		// The 0.5 multiplier halves the x speed whether or not the pane breaks.
		Assert.Equal(speed * 0.5f, rb.velocity.x, 4);
		Assert.Equal(!breaks, pane.renderer.enabled);
		Assert.Equal(breaks, pane.collider.isTrigger);
		Assert.All(shards, s => Assert.Equal(new[] { breaks, breaks, !breaks, !breaks },
			new[] { s.activeSelf, s.renderer.enabled, s.collider.isTrigger, s.rigidbody.isKinematic }));
	}
}
