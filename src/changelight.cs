/*
 * While isStart is true, swaps the button's normal sprite between "light_2" and "light_1" every
 * _changeTime seconds. m_time resets to 0 at each swap, so any overshoot is dropped.
 */
using UnityEngine;

public class changelight : MonoBehaviour {
	public float _changeTime;
	float m_time;
	bool isChange;
	public bool isStart;

	void Start () {
	
	}
	void Update () {
		if(isStart) {
			m_time+= Time.deltaTime;
	
			if(m_time >= _changeTime) {
				m_time = 0;
				isChange = !isChange;
				if(isChange) {
					gameObject.GetComponent<UIButton>().normalSprite = "light_2";
				}else {
					gameObject.GetComponent<UIButton>().normalSprite = "light_1";
				}
			}
		}
	}
}
