/*
 * Counts frames in Update and, once per interval of real time, turns the count into frames per
 * second, drawn as a centered label.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	private float counter;
	private float lastTime;
	public  float FpsCountInterval = 1;
	private string fps = "0";
	public GUIStyle TextStyle; 

	private void Update()
	{
		counter++;
		if(Time.realtimeSinceStartup - lastTime >= FpsCountInterval)
		{
			// For example, 120 frames counted with an interval of 2 gives 60.
			fps = ((int)(counter/FpsCountInterval)).ToString();
			counter = 0;
			lastTime = Time.realtimeSinceStartup;
		}
	}

	private void OnGUI()
	{
		GUI.Label(new Rect(Screen.width/2 - 25, 10, 50, 50), "FPS: " + fps, TextStyle);
	}
}
