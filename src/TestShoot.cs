/*
 * Fires physics bullets from touches or left clicks, allows a set number of shots per round, and
 * lets touch or right-mouse drags spin a center axis. On reset it swaps in the next figure from a
 * list, placed under the object tagged Respawn. That tagged object must exist when Start runs,
 * because OnReset reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TestShoot : MonoBehaviour
{
	public static TestShoot Instance;

	public GameObject	Bullet;
	public List<GameObject> Figure;
	public Transform CenterAxis;

	public float BulletSpeed = 2000f;
	public int TotalShots = 5; 
	public List<Vector3> InitialPositions;
	public List<Quaternion> InitialRotations;

	public static Action Reset;
	private int _currentFigure = 0;


	private int _currentShots = 0; 
	/// <summary>
	/// True while a touch is held, so one touch sequence fires at most one bullet.
	/// </summary>
	private bool _flag = false;
	/// <summary>
	/// Set once TotalShots shots are fired; it blocks further shots until OnReset clears it.
	/// </summary>
	private bool _shotSet = false;
	private bool _isKinematicSet = true;
	private Vector3 _prevMousePosition = Vector3.zero;
	private GameObject _respawn;

	private void Awake ()
	{
		Instance = this;
	}
	
	// Use this for initialization
	private void Start () 
	{
		Debug.Log(transform.childCount);
		_respawn = GameObject.FindGameObjectWithTag("Respawn");
		OnReset();
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if(Input.touchCount > 0)
		{
			if(!_flag && !_shotSet)
			{
				Shoot(Input.touches[0].position);
			}

			_flag = true;

			if(Input.touches[0].phase == TouchPhase.Moved)
			{
				float mag = Input.touches[0].deltaPosition.magnitude; 

				// The drag amount is the full delta length, signed by its horizontal direction, so
				// vertical movement also adds to the spin.
				if(Input.touches[0].deltaPosition.x < 0)
				{
					mag *= -1; 
				}
				CenterAxis.Rotate(Vector3.up, mag);		
			}
		}
		else
		{
			_flag = false;
		}

		if (Input.GetMouseButtonDown(0) && Input.touchCount == 0 && !_shotSet)
		{
			Shoot(Input.mousePosition);
		}

		if (Input.GetMouseButtonDown(1))
		{
			_prevMousePosition = Input.mousePosition;
		}

		if (Input.GetMouseButton(1))
		{
			Debug.Log("wg");
			float mag = (_prevMousePosition - Input.mousePosition).magnitude;
			if (_prevMousePosition.x - Input.mousePosition.x < 0)
			{
				mag *= -1;
			}
			// Moves of one unit or less are ignored; otherwise the spin is half the signed
			// distance, so a 10-pixel drag rightward gives mag -10 and rotates -5 degrees.
			if(mag > 1 || mag < -1)
			{
				CenterAxis.Rotate(Vector3.up, mag/2);
			}
			_prevMousePosition = Input.mousePosition;
		}
	}

	void OnGUI ()
	{
		if( GUI.Button( new Rect(0,0,200,200), "Restore" ) ) {
			OnReset();
		}
	}

	//=========================================================================
	// Shooting in tasks with bullet

	void	Shoot ( Vector3 pos )
	{
		_currentShots++;
		if(_currentShots == TotalShots)
		{
			_shotSet = true;
		}

		// Make ray starting from mousepos
		Ray	ray = Camera.main.ScreenPointToRay ( pos );
		// The bullet spawns three units along the ray through the screen point.
		Vector3 new_pos = ray.GetPoint( 3.0f );
		
		// Spawn bullet
		GameObject	bul = Instantiate( Bullet, new_pos, Quaternion.identity) as GameObject;
		
		// Calc direction
		Vector3	dir = ( new_pos - Camera.main.transform.position ) * BulletSpeed;
		
		// Add force
		bul.rigidbody.AddForce( dir );
	}
    private void OnReset() 
	{
		// Destroy is deferred to the end of the frame, so childCount and child indices stay stable
		// during this loop.
		for(int i = 0; i < _respawn.transform.childCount; i++)
		{
			Destroy(_respawn.transform.GetChild(i).gameObject);
		}
		GameObject go = Instantiate(this.Figure[_currentFigure],Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.parent = _respawn.transform;
        _shotSet = false;
        Time.timeScale = 1;
        _currentShots = 0;
		this._isKinematicSet = true;
		// The figure index wraps, so with three figures it cycles 0, 1, 2, 0.
		_currentFigure++;
		if(_currentFigure >= this.Figure.Count)
		{
			_currentFigure = 0; 
		}

        if (Reset != null)
		    Reset();
    }

	public void ResetKinematic()
	{
		// Runs once per round: later calls do nothing until OnReset sets the flag again, and
		// bodies tagged GameController stay kinematic.
		if(this._isKinematicSet)
		{
			_isKinematicSet = false;
			Rigidbody[] rbs = GameObject.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
			for( int i = 0; i < rbs.Length; i++)
			{
				if ( rbs[i].tag != "GameController")
					rbs[i].isKinematic = false;
			}
		}
	}
}
