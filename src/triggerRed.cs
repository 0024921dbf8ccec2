/*
 * Presses the linked _red object down to y = -0.13, and Recovery raises it back to y = 0.
 */
using UnityEngine;

public class triggerRed : MonoBehaviour {

	public GameObject _red;

	public void trigger()
	{
		_red.transform.position = new Vector3 (_red.transform.position.x, -0.13f, _red.transform.position.z);
	}

	public void Recovery()
	{
		_red.transform.position = new Vector3 (_red.transform.position.x, 0, _red.transform.position.z);
	}

}
