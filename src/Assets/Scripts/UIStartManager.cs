using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIStartManager : MonoBehaviour {

	public AudioSource audioSource;
	public GameObject MusicBk;
	
	/// <summary>
	/// Static, so however often this scene loads, MusicBk is cloned only once; DontDestroyOnLoad
	/// keeps that clone across scenes.
	/// </summary>
	public static bool IsHaveMusicBk = false;
	
	private GameObject clone;
	// Use this for initialization
	void Start () {
		//Store MusicBk to clone ,and then assign the transform of parameter
		if(!IsHaveMusicBk){
			clone= GameObject.Instantiate (MusicBk, transform.position, transform.rotation);
			IsHaveMusicBk = true;
			DontDestroyOnLoad(clone);//使clone在切换场景时不会销毁
		}
		Advertisement.IsReady();
	}
	
	public void GoToSceneLevel(string levelName){
		audioSource.Play();
		SceneManager.LoadSceneAsync(levelName);
	}
}
