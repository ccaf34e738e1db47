/*
 * Scrolls its obstacle upward at the player's realFallSpeed while playing and alive, and destroys
 * it above y 8. When UIMgr is not playing and not dead, the obstacle is destroyed; after death it
 * stays in place.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour {

	public PlayerControl player;
	public GameObject uiMgr;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").GetComponent<PlayerControl> ();
		uiMgr = GameObject.Find ("UIManager");
	}
	
	// Update is called once per frame
	void Update () {

		bool isPlaying = uiMgr.GetComponent<UIMgr>().isPlaying;
		bool isDead = uiMgr.GetComponent<UIMgr>().isDead;

		if (isPlaying && !isDead) {
			float speed = player.realFallSpeed;
			transform.Translate(0,speed * Time.deltaTime, 0);
			
			if(transform.position.y > 8){
				Destroy(gameObject);
			}
		} else {
			if (!isDead) {
				Destroy(gameObject);
			}
		}




	}
}
