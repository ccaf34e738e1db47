using UnityEngine;
using System.Collections;

public class ExplosionManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("remove");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes the effect object two seconds after it spawns.
	/// </summary>
	IEnumerator remove (){

		yield return new WaitForSeconds (2);
		Destroy (gameObject);

	}
}
