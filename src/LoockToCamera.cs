using UnityEngine;

public class LoockToCamera : MonoBehaviour {

	public Transform mainCamera;
	// Use this for initialization
	void Start () 
	{
		// Falls back to the first Camera found if none is assigned.
		if(mainCamera == null) {mainCamera = FindObjectOfType<Camera> ().transform; }
	}
	
	// Update is called once per frame
	void Update () {
		// Turns this object toward the camera each frame, billboard-style.
		transform.LookAt(mainCamera.position);
	}
}
