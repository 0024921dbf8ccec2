/*
 * Spins the object every frame about _vector3 at 200 degrees per second.
 */
using UnityEngine;

public class UVrotation : MonoBehaviour {
	public Vector3 _vector3;
	void Start () {
	
	}

	void Update () {
		transform.Rotate(_vector3 , 200 * Time.deltaTime);
	}
}
