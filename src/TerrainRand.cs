/*
 * Holds placement settings, a prefab, a count and rotation ranges, with no behavior of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TerrainRand : MonoBehaviour
{
	public GameObject prefab;
	public int count = 1000;
	public float randomRotationX = 0;
	public float randomRotationY = 0;
	public float randomRotationZ = 0;
}
