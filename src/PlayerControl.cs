/*
 * Steers the player and sets the game's fall speed. Update caches UIMgr's play and death flags and
 * rotates the player from the arrow keys or from presses on either half of the screen. FixedUpdate
 * uses those cached flags to turn the rotation angle into realFallSpeed and sideways drift. The
 * first Death trigger hit marks UIMgr dead, shows the explosion, saves the floored distance as the
 * score and returns to the menu after two seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {

	public float moveSpeed = 10f;
	public float turnSpeed = 100f;
	public float baseFallSpeed = 1f;
	public float realFallSpeed;
	public float maxSpeed = 5f;
	public Material particleMaterial;
	
	private bool collided;
	private bool isPlaying;
	private bool isDead;

	public AudioClip explode;

	private GameObject uiMgr;
	public GameObject explosion;

	// Use this for initialization
	void Start () {
		uiMgr = GameObject.Find ("UIManager");
		realFallSpeed = 3;
	}
	
	// Update is called once per frame
	void Update () {
		isPlaying = uiMgr.GetComponent<UIMgr>().isPlaying;
		isDead = uiMgr.GetComponent<UIMgr>().isDead;

		if (!isPlaying || isDead) {
			return;		
		}

		if (Input.GetKey(KeyCode.LeftArrow)){

			transform.Rotate(Vector3.forward * turnSpeed * Time.deltaTime);

		}

		if (Input.GetKey(KeyCode.RightArrow)){

			transform.Rotate(Vector3.forward * -turnSpeed * Time.deltaTime);
			
		}

		if (Input.GetMouseButton (0)) {
			// A press on the left half turns like the left arrow; presses in the top 40 pixels are
			// ignored.
			if(Input.mousePosition.x < Screen.width/2){
				if(Input.mousePosition.y < Screen.height - 40){
					transform.Rotate(Vector3.forward * turnSpeed * Time.deltaTime);
				}
			}
		}

		if (Input.GetMouseButton (0)) {
			if(Input.mousePosition.x > Screen.width/2){
				if(Input.mousePosition.y < Screen.height - 40){
					transform.Rotate(Vector3.forward * -turnSpeed * Time.deltaTime);
				}
			}
		}
	}

	void FixedUpdate(){
		if (!isPlaying || isDead) {
			return;		
		}

		// Zeroing the velocity on each step stops physics from moving the body; the code below
		// moves the position directly.
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;



		float rotation = Mathf.Abs(transform.rotation.eulerAngles.z);
		
		float rotDownDist45 = Mathf.Abs(315 - rotation);
		float rotLeftDist45 = Mathf.Abs(225 - rotation);
		float rotUpDist45 = Mathf.Abs(135 - rotation);
		float rotRightDist45 = Mathf.Abs(45 - rotation);

		float rotDownDist90 = Mathf.Abs(270 - rotation);
		float rotUpDist90 = Mathf.Abs(90 - rotation);
		
		float rot90Dist = Mathf.Min (rotDownDist90, rotUpDist90);
		float rotDownDist = Mathf.Min (rotDownDist45, rotLeftDist45);
		float rotUpDist = Mathf.Min (rotRightDist45, rotUpDist45);
		float rotDist = Mathf.Min (rotDownDist, rotUpDist);
		// moveMagnitude is 45 minus the distance to the nearest diagonal, so drift peaks on a
		// diagonal: at 45 degrees it is 45*0.1 = 4.5 units/s, and at 0 or 90 it is 0.
		float moveMagnitude = 45 - rotDist;
		
		// Speed peaks facing 90 or 270 degrees: at 90 it is 9 plus baseFallSpeed (1 by default),
		// which gives 10. At 0 the nearest of those is 90 away, so only baseFallSpeed is left.
		realFallSpeed = (90 - rot90Dist) * 0.1f;
		realFallSpeed = realFallSpeed + baseFallSpeed;
		moveMagnitude = moveMagnitude * 0.1f;

		// Drift goes left in the 0-90 and 180-270 ranges and right in the others; exact multiples
		// of 90 give no drift.
		if ((rotation > 0 && rotation < 90) && !collided) {
			transform.position -= new Vector3 (moveMagnitude*Time.deltaTime,0,0);		
		} else if ((rotation > 90 && rotation < 180) && !collided) {
			transform.position += new Vector3 (moveMagnitude*Time.deltaTime,0,0);		
		} else if ((rotation > 180 && rotation < 270) && !collided) { 
			transform.position -= new Vector3 (moveMagnitude*Time.deltaTime,0,0);			
		} else if ((rotation > 270 && rotation < 360) && !collided) {
			transform.position += new Vector3 (moveMagnitude*Time.deltaTime,0,0);		
		} 
	}

	IEnumerator ReloadGame (){
		yield return new WaitForSeconds (2);
		
		GameObject.Find ("UIManager").GetComponent<UIMgr>().backToMenu();

		realFallSpeed = 3;
	}

	void OnTriggerEnter2D(Collider2D other){
		// The isDead check lets only the first Death hit act.
		if (other.tag == "Death" && !(GameObject.Find ("UIManager").GetComponent<UIMgr>().isDead)) {

			// realFallSpeed stays 0 until ReloadGame sets it back to 3.
			realFallSpeed = 0;

			GameObject.Find("UIManager").GetComponent<UIMgr>().isDead = true;
			transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<AudioSource> ().PlayOneShot (explode);

			Hashtable hash = new Hashtable();
			hash.Add("x",0.5f); hash.Add ("y", 0.5f); hash.Add("time",0.4f);
			iTween.ShakePosition(Camera.main.gameObject, hash);
			explosion.GetComponent<Renderer>().material = particleMaterial;
			// The shared particle material takes the colour of the first SpriteRenderer on the
			// player or its children, so the explosion matches the player.
			particleMaterial.color = gameObject.GetComponentInChildren<SpriteRenderer>().color;
			Instantiate (explosion, transform.position, transform.rotation);
			float distance = GameObject.Find ("DistanceManager").GetComponent<DistanceManager> ().distance;
			GameObject.Find("UIManager").GetComponent<UIMgr>().savePlayerScore((int)distance);

			StartCoroutine ("ReloadGame");
		}



	}


}
