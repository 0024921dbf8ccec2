using UnityEngine;

public class tomingControl : MonoBehaviour {

	public Material _toming;
	public Material _toming1;
	public static tomingControl _tomingControl;

	// Use this for initialization
	void Start () {
		_tomingControl = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Change()
	{
		// Clearing the fallWood tag means playerTranslate's trigger no longer matches this piece.
		// Recovery restores both the tag and the material.
		transform.tag = "Untagged";
		gameObject.GetComponent<MeshRenderer> ().material = _toming1;
	}

	public void Recovery()
	{
		transform.tag = "fallWood";
		gameObject.GetComponent<MeshRenderer> ().material = _toming;

	}
}
