using UnityEngine;

public class SpinnerScript : MonoBehaviour {

	public int side;
	
	// Use this for initialization
	void Start () {
		// Picks the direction at even odds. iTween counts z in whole turns, so this is half a turn
		// every 2 s, looping at constant speed.
		int dir = Random.Range (0, 2);
		if (dir == 0) {
			iTween.RotateBy(gameObject, iTween.Hash("z", .5f, "looptype", "loop", "time", 2f, "EaseType", iTween.EaseType.linear));
		}else{
			iTween.RotateBy(gameObject, iTween.Hash("z", -.5f, "looptype", "loop", "time", 2f, "EaseType", iTween.EaseType.linear));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
