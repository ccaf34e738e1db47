/*
 * Scrolls two wall pieces upward each frame at the player's realFallSpeed and leapfrogs them. When
 * a piece rises above y 13, it is placed 12 units below the other piece, so the pair tiles an
 * endless shaft.
 */
using UnityEngine;

public class WallMover : MonoBehaviour {

	PlayerControl player;
	float size;
	public GameObject wall1;
	public GameObject wall2;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerControl>();
	}
	
	// Update is called once per frame
	void Update () {
		float parallaxSpeed = player.realFallSpeed;
		wall1.transform.Translate(0f, parallaxSpeed * Time.deltaTime, 0f);
		wall2.transform.Translate(0f, parallaxSpeed * Time.deltaTime, 0f);

		// For example, with wall2 at y 2, wall1 passing 13 moves to y -10.
		if (wall1.transform.position.y > 13) {
			wall1.transform.position = new Vector3(wall1.transform.position.x, wall2.transform.position.y - 12f, wall1.transform.position.z);
		}
		if (wall2.transform.position.y > 13) {
			wall2.transform.position = new Vector3(wall2.transform.position.x, wall1.transform.position.y - 12f, wall2.transform.position.z);
		}
	}
}
