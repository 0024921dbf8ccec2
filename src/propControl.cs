using UnityEngine;

public class propControl : MonoBehaviour {

	/// <summary>
	/// Destination a player moves to when it jumps from this prop.
	/// </summary>
	public Vector3 jumpTO;
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
