using UnityEngine;

/// <summary>
/// Moves this object to the world point under the cursor on each left click.
/// </summary>
public class CursorScript : MonoBehaviour {
	
	Vector3 cursorlocation;
	
	Camera maincamera;

	// Use this for initialization
	void Start () {
		cursorlocation = new Vector3(0,0,0);
		maincamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.GetMouseButtonDown (0))
		{
			// The point keeps the camera's z, so the object takes the camera's depth.
			cursorlocation = maincamera.ScreenToWorldPoint(Input.mousePosition);
            Debug.Log(cursorlocation);
			transform.position = cursorlocation;
            Debug.Log(transform.position);
		}
	}
}
