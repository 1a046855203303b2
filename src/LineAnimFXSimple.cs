using UnityEngine;

/// <summary>
/// Scrolls the main texture vertically at a speed tied to the frame rate.
/// </summary>
public class LineAnimFXSimple : MonoBehaviour {
	
	float _time = 0;
	float _lineOffset;
    public float _animationSpeed = 1;
	
	void Update () {
		// The offset changes once per frame, not per second, so the scroll speed depends on the
		// frame rate.
		_time -= .01f * _animationSpeed ; //Used to increment the texture offset. Causing it to animate.
        renderer.material.SetTextureOffset ("_MainTex", new Vector2(0f, _time));	//Changes the texture offset to animate/Scroll the texture.
	}
}
