/*
 * Waits one second after Start, then loads the scene named main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadLevelLate ());
	}

	IEnumerator LoadLevelLate (){
		yield return new WaitForSeconds (1.0f);
		SceneManager.LoadScene ("main");
	}
}
