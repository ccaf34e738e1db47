/*
 * Adds realFallSpeed times the step time to the distance on each physics step while UIMgr reports
 * playing and not dead, and shows the floored distance in a label. It hides the instructions
 * object once the distance reaches 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceManager : MonoBehaviour {

	public float distance;
	public Text distLabel;

	private GameObject instructions;

	// Use this for initialization
	void Start () {
		instructions = GameObject.Find ("instructions");
	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate (){
		bool isPlaying = GameObject.Find ("UIManager").GetComponent<UIMgr>().isPlaying;
		bool isDead = GameObject.Find ("UIManager").GetComponent<UIMgr>().isDead;

		if (distance >= 5 && instructions.activeSelf) {
			instructions.SetActive(false);	
		}

		if (isPlaying && !isDead) {
			float realFallSpeed = GameObject.Find ("Player").GetComponent<PlayerControl>().realFallSpeed;
			distance += realFallSpeed * Time.deltaTime;
			distLabel.text = Mathf.FloorToInt(distance).ToString ();
		}
	}
}
