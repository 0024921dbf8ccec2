using UnityEngine;

/// <summary>
/// Holds a sprite reference and timing fields but has no behaviour of its own.
/// </summary>
public class particleControl : MonoBehaviour
{
	public GameObject moveSprite;
	private int moveSpeed;
	private float _frameTime;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
