/*
 * A data-only component that stores one level's setup: entrance position, rotation and forward
 * direction; starting counts for each prop; the red-trigger count; and the red-trigger and toming
 * objects.
 */
using UnityEngine;

//存储关卡信息 
public class levelInformation : MonoBehaviour {
	public Vector3 entrancePosition;
	public Vector3 entranceRotation;
	public Vector3 _forward;
	public int propType;
	public int ChangeDirectionPropCount;
	public int noChangeDirectionPropCount;
	public int jumpPropCount;
	public int clockWiseWhirlPropCount;
	public int antiClockWiseWhirlPropCount;
	public int splitPropCount;
	public int triggerRedCount;
	public  GameObject[] m_triggerRed;
	public  GameObject[] m_toming;
}
