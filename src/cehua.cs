/*
 * Registers itself as the static _cehua on Start so that other scripts can reach LevelGameObject.
 */
using UnityEngine;
public class cehua : MonoBehaviour {
	public GameObject LevelGameObject;
	public static cehua _cehua;
	void Start () {
		_cehua = this;
	}
}
