/*
 * Quits the app when Escape is released twice within three seconds; a release after a longer gap
 * only restarts the timing.
 */
using UnityEngine;

public class DoubleClickToQuit : MonoBehaviour {
	
	private float doubleClickStart;
	private float doubleClickTime = 3f;
	
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if(Time.time - doubleClickStart > doubleClickTime) { //最后一次点击到现在的时间大于3秒
				doubleClickStart = Time.time;
			}else if (Time.time > doubleClickStart)
			{
				Application.Quit();
			}
		}
	}
}
