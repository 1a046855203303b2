/*
 * Manages a tree of windows under this object. At start each child with a ViewController gets a
 * slash-separated WindowPath, and showing a path activates the views along it while hiding every
 * sibling branch. Start hides everything, then sets up paths, then shows /Main. The final view
 * becomes ActiveWindowObject, takes the optional parameter and is reported through
 * OnWindowChangedEvent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WindowsController : MonoBehaviour
{
	public string ActivePath;
	public ViewController ActiveWindowObject;

	public event Action<string> OnWindowChangedEvent;

    #region Singleton

	public static WindowsController Instance;

    public void Awake()
    {
        Instance = this;
    }

    #endregion

	private void Start ()
	{
	    ActivePath = null;
        HideAllWindows();
        InitWindowsRecoursive(transform);
        ShowWindow("/Main");
	}

	public void InitWindowsRecoursive(Transform tr, string path = null)
	{
		ViewController parentView = tr.GetComponent<ViewController>();
	    for (int i = 0; i < tr.childCount; i++)
	    {
	        Transform child = tr.GetChild(i);
            ViewController childView = child.GetComponent<ViewController>();

            if (childView!=null)
            {
                childView.Manager = this;
                // Appends to any WindowPath already set, so running this twice doubles the path. A
                // child under "Main" gets "/Main/" plus its own name; under a plain container, the
                // names on the way down.
                childView.WindowPath += (parentView != null ? parentView.WindowPath : path) + "/" + child.name;
                childView.OnWindowInit();
            }

	        // Recursion continues below every child, view or not, so plain containers still pass
	        // their names down in path.
	        InitWindowsRecoursive(child, path + "/" + child.name);
	    }
	}

    public void ShowWindow(string path)
	{
		ActivePath = path;
		// Empty entries are dropped, so /Main/Shop and Main/Shop both give [Main, Shop]. The path
		// needs at least one segment, since path[0] is read.
		List<string> route = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		ShowWindowRecoursive(route, transform, null);
	}

    public void ShowWindow(string path, object parameter)
    {
		ActivePath = path;
		List<string> route = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		ShowWindowRecoursive(route, transform, parameter);
	}

    /// <summary>
    /// Hands the rest of the route to the matched child, so later siblings are still matched against
    /// this level's segment. Siblings that don't match are hidden along with their whole subtree, so
    /// only one branch stays visible per level.
    /// </summary>
    public void ShowWindowRecoursive(List<string> path, Transform tr, object parameter)
	{
	    for (int i = 0; i < tr.childCount; i++)
	    {
	        Transform child = tr.GetChild(i);
	        ViewController childView = child.GetComponent<ViewController>();
		    // Every child whose name equals the segment is handled, so same-named siblings are all
		    // shown.
		    if (child.name == path[0])
		    {
		        // Views on the way to the target are shown and notified but get no parameter.
		        if (path.Count > 1)
		        {
		            if (childView != null)
		            {
		                childView.gameObject.SetActive(true);

		                if (childView.WindowGameObject != null)
		                {
		                    childView.WindowGameObject.SetActive(true);
		                }

		                childView.OnWindowShow();
		            }						
		            ShowWindowRecoursive(path.GetRange(1, path.Count - 1), child, parameter);
		        }
		        else
		        {
					// This is set even when the matched child has no ViewController, leaving it
					// null. Children below the target are not touched and keep their current
					// state.
					ActiveWindowObject = childView;

		            if (childView != null)
		            {
		                childView.Parameter = parameter;
		                childView.gameObject.SetActive(true);

		                if (childView.WindowGameObject != null)
		                {
		                    childView.WindowGameObject.SetActive(true);
		                }

		                childView.OnWindowShow();
		            }

		            // The event carries the view's WindowPath from set-up, not the path passed to
		            // ShowWindow.
		            if (OnWindowChangedEvent != null && childView != null)
		            {
		                OnWindowChangedEvent(childView.WindowPath);
		            }
		        }							
		    }
		    else
		    {
                if (childView != null)
                {
                    if (childView.WindowGameObject != null)
                    {
                        childView.WindowGameObject.SetActive(false);
                    }

                    childView.gameObject.SetActive(false);
                    // A hidden view loses its parameter, so if it is later shown only as a step on
                    // the way to another window, where no parameter is set, it holds null.
                    childView.Parameter = null;
                }

                HideWindowRecoursive(child);
		    }
	    }
	}

    public void HideAllWindows()
	{
		HideWindowRecoursive(transform);
	}

    /// <summary>
    /// Walks depth-first through every descendant, deactivating each view's WindowGameObject and
    /// the view's own object and clearing its parameter.
    /// </summary>
    public void HideWindowRecoursive(Transform tr)
	{
	    for (int i = 0; i < tr.childCount; i++)
	    {
	        Transform child = tr.GetChild(i);
	        ViewController childView = child.GetComponent<ViewController>();
            if (childView != null)
            {
                if (childView.WindowGameObject != null)
                {
                    childView.WindowGameObject.SetActive(false);
                }

                childView.gameObject.SetActive(false);
                childView.Parameter = null;
            }

		    HideWindowRecoursive(child);
	    }
	}
}
