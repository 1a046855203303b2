/*
 * Spawns a stack of ten rigidbody copies under a parent from an on-screen button and tracks them
 * in a list. Another button pushes them with random forces, and the reset button destroys them
 * all. Update destroys any that fall below y = -10.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxTester : MonoBehaviour
{
	public GameObject ObjectToSpawn;
	public Transform Parent;
	private bool _isSpawningStarted = false;
	private List<Rigidbody> _rigids = new List<Rigidbody>();


	void OnGUI ()
	{
		if( GUI.Button (new Rect (10,10,150,50), "Spawn 10 objects.") && !_isSpawningStarted )
		{
			_isSpawningStarted = true;
			SpawnObjects();
		}
		if( GUI.Button (new Rect (Screen.width/2,Screen.height - 50 ,150,50), "Reset." )) 
		{
			 WipeObjects();
		}

		if (GUI.Button (new Rect (Screen.width - 300,10,150,50), "You have " + _rigids.Count + " objects." ))
		{
			foreach (Rigidbody rb in _rigids) 
			{
				// Integer Range excludes its maximum, so x and z come from -10 to 9 and y from 1
				// to 9 before scaling by 5000.
				rb.AddForce(new Vector3(UnityEngine.Random.Range(-10,10), UnityEngine.Random.Range(1,10), UnityEngine.Random.Range(-10,10)) * 5000);
			}
		}
	}

	private void Update ()
	{
		for(int i = 0; i < _rigids.Count; i++)
		{
			if(_rigids[i].transform.position.y < -10)
			{
				Destroy(_rigids[i].gameObject);
				_rigids.RemoveAt(i);
			}
		}
	}

    private void SpawnObjects()
    {
        for (int i = 0; i < 10; ++i)
        {
            // Heights run 7, 9, ... 25, two units apart, so the spawned objects start stacked
            // above the origin.
            Vector3 pos = new Vector3(0,7 + i * 2,0);
            GameObject go = Instantiate(ObjectToSpawn, pos, UnityEngine.Random.rotation) as GameObject;
			go.transform.parent = Parent;
			_rigids.Add(go.GetComponent<Rigidbody>());
        }
		_isSpawningStarted = false;
    }

    private void WipeObjects()
    {
        for (int i = 0; i < _rigids.Count; ++i)
        {
			Destroy(_rigids[i].gameObject);
        }
		_rigids.Clear();
    }
}
