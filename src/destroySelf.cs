/*
 * fallDestroy hides the object. Recovery shows it again and rewinds its TweenPosition, which must
 * be present.
 */
using UnityEngine;

public class destroySelf : MonoBehaviour {
	public destroySelf() {}


	//开始掉落
	public void fallDestroy() {
		gameObject.SetActive(false);
	}
	//恢复游戏
	public void	Recovery() {
		gameObject.SetActive(true);
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
	}
}
