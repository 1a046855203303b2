using UnityEngine;

/// <summary>
/// Horizontal version of LineAnimFXSimple that keeps the starting vertical offset.
/// </summary>
public class LineAnimFXSimpleH : MonoBehaviour 
{	
	float _time = 0;
	float _lineOffset;
	float _origY;
    public float _animationSpeed = 1;
	
	void Start () 
	{
        // Store the starting vertical offset so the horizontal scroll does not reset it.
        _origY = renderer.material.mainTextureOffset.y;
	}
	
	void Update () 
	{		
		_time -= .01f * _animationSpeed; //Used to increment the texture offset. Causing it to animate.
        renderer.material.SetTextureOffset ("_MainTex", new Vector2(_time, _origY));	//Changes the texture offset to animate/Scroll the texture.
	}
}
