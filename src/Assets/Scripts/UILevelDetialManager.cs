/*
 * Scene navigation for level screens: each method plays the click sound and then loads a scene
 * derived from the active scene's name. Levels are named with a group prefix (scene_levelA, B or
 * C) plus a number. The bare prefix is that group's level-select scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILevelDetialManager : MonoBehaviour {

	public AudioSource audioSource;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//返回选择关卡
	public void GoToSceneName(string sceneName){
		audioSource.Play ();
		SceneManager.LoadSceneAsync(sceneName);
	}
	
	//选择关卡
	public void GoToSceneLevel(){
		audioSource.Play ();
		string sceneName = SceneManager.GetActiveScene().name;
		// Contains matches both the group's select scene and its numbered levels.
		if(sceneName.Contains("scene_levelA")){
			SceneManager.LoadSceneAsync("scene_levelA");
		}else if(sceneName.Contains("scene_levelB")){
			SceneManager.LoadSceneAsync("scene_levelB");
		}else if(sceneName.Contains("scene_levelC")){
			SceneManager.LoadSceneAsync("scene_levelC");
		}
	}
	
	//重玩关卡
	public void GoToSceneReload(){
		audioSource.Play ();
		SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
	}
	
	//下一关卡
	public void GoToSceneNext(){
		audioSource.Play ();
		string sceneName = SceneManager.GetActiveScene().name;
		if(sceneName.Contains("scene_levelA")){
			// Removing the prefix leaves the level number: scene_levelA7 gives 7 and loads
			// scene_levelA8. From level 24 on, index reaches 25, so the player returns to the
			// select scene.
			string str = sceneName.Replace("scene_levelA", string.Empty);
			int index = int.Parse(str)+1;
			if(index >= 25){
				SceneManager.LoadScene("scene_levelA");
			}else{
				SceneManager.LoadScene("scene_levelA" + index);
			}
			
		}else if(sceneName.Contains("scene_levelB")){
			// Same numbering rule for group B.
			string str = sceneName.Replace("scene_levelB", string.Empty);
			int index = int.Parse(str)+1;
			if(index >= 25){
				SceneManager.LoadScene("scene_levelB");
			}else{
				SceneManager.LoadScene("scene_levelB" + index);
			}
		}else if(sceneName.Contains("scene_levelC")){
			// Same numbering rule for group C.
			string str = sceneName.Replace("scene_levelC", string.Empty);
			int index = int.Parse(str)+1;
			if(index >= 25){
				SceneManager.LoadScene("scene_levelC");
			}else{
				SceneManager.LoadScene("scene_levelC" + index);
			}
		}
	}
	
}
