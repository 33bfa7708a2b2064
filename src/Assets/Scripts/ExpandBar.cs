/*
 * Slides the bar down while barState is 1 and up while it is -1, at 0.6 units per second, stopping
 * at local y ±0.69.
 */
using UnityEngine;

public class ExpandBar : MonoBehaviour {

	//-1表示变小，1表示变大，0表示阻塞中
	public int barState = 1;
	private float speed = 0.6f;
	
	void Start () {
		
	}
	
	void FixedUpdate () {
		if ( barState == 1) {
			if(transform.localPosition.y > -0.69f){
				transform.Translate(Vector2.down * Time.fixedDeltaTime * speed);
			}
		}else if(barState ==-1){
			if(transform.localPosition.y < 0.69f){
				transform.Translate(Vector2.up * Time.fixedDeltaTime * speed);
			}
		}
	}
}
