/*
 * Ping-pongs its object 2 units right when side is 0 and 2 units left otherwise, with exponential
 * ease-in. playSound, set as iTween's oncomplete, plays a clunk only for side 0 when x is above
 * -3.
 */
using UnityEngine;

public class SmasherScript : MonoBehaviour {

	public int side;
	private float dist;
	public AudioClip clunk;
	
	// Use this for initialization
	void Start () {
		if (side == 0) {

			dist = 2;

		} else {

			dist = -2;

		}

		iTween.MoveBy (gameObject, iTween.Hash ("x", dist, "easeType", "easeInExpo", "loopType", "pingPong", "delay", .1, "oncomplete", "playSound"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void playSound (){
		if (side == 0) {

			if(gameObject.transform.position.x > -3){
				GetComponent<AudioSource> ().PlayOneShot (clunk);
			}		
		}

	}
}
