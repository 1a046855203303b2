// Stand-in for the NGUI UI kit: the widgets, button click delegates and tweeners src/ uses.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

/// <summary>
/// Calls a parameterless method, found by name (private ones too) on the target's type or its bases.
/// </summary>
public class EventDelegate
{
	private MonoBehaviour target;
	private string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Debug.LogWarning("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].Execute();
		}
	}
}

/// <summary>
/// Plays nothing: nothing is drawn.
/// </summary>
public class UITweener : MonoBehaviour
{
	public void PlayForward()
	{
	}

	public void PlayReverse()
	{
	}

	public void ResetToBeginning()
	{
	}
}
