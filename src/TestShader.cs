/*
 * Each frame drives the material's "_Scale" float along a sine wave between -0.2 and 0.2.
 */
using UnityEngine;

public class TestShader : MonoBehaviour
{
	private Renderer _shadeRenderer;

	private void Start ()
	{
		_shadeRenderer = this.transform.GetComponent<Renderer>();
	}
	
	private void Update ()
	{
		_shadeRenderer.material.SetFloat("_Scale", Mathf.Sin(Time.time/2)/5);
	}
}
