/*
 * Fills the game-over panel for a loss (state 1) or a win (state 2), reading the best time
 * PlayerPrefs stores under the active scene's name. It then shows an ad when one is ready, in
 * about three of eight calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameOverUI : MonoBehaviour {

	public Text txt_statue;
	public Text txt_yourTime;
	public Text txt_bestTime;
	public GameObject bt_next;

	// Use this for initialization
	void Start () {
		Advertisement.IsReady();
	}
	public void GameOverInfo(int state){
		string sceneName = SceneManager.GetActiveScene().name;
		// The elapsed-time label is found by name under Canvas on each call.
		Text txt_time = GameObject.Find("Canvas").transform.Find("txt_time").GetComponent<Text>();
		if(state == 1){
			bt_next.SetActive(false);
			txt_statue.text = "失败!";
			txt_yourTime.text = "通关时间 : --:--:--";
			if(PlayerPrefs.GetString(sceneName, string.Empty) == string.Empty){
				txt_bestTime.text = "最好纪录 : --:--:--";
			}else{
				txt_bestTime.text = "最好纪录 : " + PlayerPrefs.GetString(sceneName);
			}
		}else if(state == 2){
			txt_statue.text = "成功!";
			txt_yourTime.text = "通关时间 : " + txt_time.text;
			// On a win PlayerController has already saved the record for this scene, so the key is
			// set here.
			txt_bestTime.text = "最好纪录 : " + PlayerPrefs.GetString(sceneName);
		}
		if (Advertisement.IsReady())
		{
			// Random.Range with ints returns 0 to 39, so 15 of 40 values (37.5%) pass.
			if (Random.Range(0, 40) >= 25) {
				Advertisement.Show();
			}
		}
	}
	
	
}
