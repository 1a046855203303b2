/*
 * Base for window views: it has empty virtual lifecycle and window hooks for subclasses to
 * override, plus helpers that drive every UITweener under a given object.
 */
using UnityEngine;

public class ViewController : MonoBehaviour 
{
	[HideInInspector]
	public WindowsController Manager;

	[HideInInspector]
	public object Parameter;

	public string WindowPath;

	public GameObject WindowGameObject;
	
	protected virtual void Awake()
	{	
		
	}

	protected virtual void Start ()
	{

	}
	
	protected virtual void Reset ()
	{
	
	}
	
	public virtual void OnWindowInit()
	{
	
	}
	
	public virtual void OnWindowShow()
	{
	
	}
	
	public virtual void OnWindowHide()
	{
	
	}
	
	/// <summary>
	/// Restarts each tween from its beginning before playing, unlike PlayForward, which continues
	/// from the tween's current point.
	/// </summary>
	public void ResetAndPlayTween (GameObject go)
	{
		UITweener[] scripts = go.GetComponentsInChildren<UITweener>();
		
		for (int i = 0; i < scripts.Length; i++)
		{
			scripts[i].ResetToBeginning();
			
			scripts[i].PlayForward();
		}
	}
	
	/// <summary>
	/// GetComponentsInChildren includes the object itself but skips inactive children, so tweens on
	/// hidden objects are not driven.
	/// </summary>
	public void PlayForward (GameObject go)
	{
		UITweener[] scripts = go.GetComponentsInChildren<UITweener>();
		
		for (int i = 0; i < scripts.Length; i++)
		{			
			scripts[i].PlayForward();
		}
	}
	
	public void PlayReverse (GameObject go)
	{
		UITweener[] scripts = go.GetComponentsInChildren<UITweener>();
		
		for (int i = 0; i < scripts.Length; i++)
		{			
			scripts[i].PlayReverse();
		}
	}
	
	public void ResetToBeginning (GameObject go)
	{
		UITweener[] scripts = go.GetComponentsInChildren<UITweener>();
		
		for (int i = 0; i < scripts.Length; i++)
		{
			scripts[i].ResetToBeginning();
		}
	}
}
