/*
 * Drags the camera while the left mouse button is held and zooms the orthographic camera with the
 * scroll wheel, keeping its size between 100 and 500. CameraToPosition lets other code place the
 * camera directly.
 */
using UnityEngine;

public class CameraPan : MonoBehaviour {
	
	private float mouseX, mouseY;
	private float mouseScroll;
	private Vector3 cameraPosition;
	private Vector3 cameraZero;
	
	private float tileSize;
	
	// Use this for initialization
	void Awake () {
		cameraPosition = new Vector3(0,0,0);
		cameraZero = new Vector3(0,0,-10);
		tileSize = 10.0f;

	}
	
	// Update is called once per frame
	void Update () {
		mouseX = Input.GetAxis("Mouse X");
		mouseY = Input.GetAxis("Mouse Y");
		
		mouseScroll = Input.GetAxis("Mouse ScrollWheel");
		
		// Negated so the view moves opposite to the mouse, like dragging the map.
		cameraPosition.x = -mouseX * 15;
		cameraPosition.y = -mouseY * 15;
		
		if(Input.GetMouseButton(0)){
			camera.transform.position += cameraPosition;
		}
		
		// At zero scroll both checks pass and cancel out. Scrolling up shrinks the size by 10,
		// which zooms in.
		if(mouseScroll >= 0.0f){
			camera.orthographicSize = camera.orthographicSize - tileSize;
		}
		
		if(mouseScroll <= 0.0f){
			camera.orthographicSize = camera.orthographicSize + tileSize;
		}

		if (camera.orthographicSize < 100){
			camera.orthographicSize = 100;
		}

		if (camera.orthographicSize > 500){
			camera.orthographicSize = 500;
		}

	}
	public void CameraToPosition(float x, float y, float z){
		camera.transform.position = new Vector3(x,y,z);
	}
}
