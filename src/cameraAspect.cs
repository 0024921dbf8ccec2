/*
 * On start, forces the assigned camera to a 16:9 aspect (1.77777) whatever the screen shape.
 */
using UnityEngine;

public class cameraAspect : MonoBehaviour {
	public Camera mainCamera;
	

	void Start () {
		mainCamera.aspect = 1.77777f;
	}


}
