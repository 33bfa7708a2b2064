using UnityEngine;
using UnityEngine.SceneManagement;

public class UIGameDetial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	public void CloseSelf(){
		this.gameObject.SetActive(false);
	}
}
