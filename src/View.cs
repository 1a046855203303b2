/*
 * Serializable record grouping an id, a view controller, scene objects and parameters.
 */
using UnityEngine;

[System.Serializable]
public class View
{
	public int id;
	public ViewController window;
	public GameObject[] objects;
	public object[] parameters;
}
