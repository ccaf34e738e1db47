/*
 * Moves its object around a rectangle with relative iTween moves, 4.45 units in x and 2.5 in y.
 * The oncomplete of each move starts the next one in the loop +x, +y, -x, -y.
 */
using UnityEngine;

public class MoverScript : MonoBehaviour {

	private bool rightStart;
	// Use this for initialization
	void Start () {
		// The int Range excludes 2, so 0 and 1 are equally likely; 0 shifts the object 4.45 right
		// and starts with the -x leg.
		int num = Random.Range (0, 2);
		if (num == 1) {
			rightStart = false;		
		} else {
			rightStart = true;
			transform.position = new Vector3(transform.position.x + 4.45f, transform.position.y, transform.position.z);
		}

		if (rightStart) {
			moveLeft();
		} else {
			moveRight();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void moveRight(){
		iTween.MoveBy(gameObject, iTween.Hash("x", 4.45, "duration", 1f, "oncomplete", "moveDown"));
	}

	void moveDown(){
		iTween.MoveBy(gameObject, iTween.Hash("y", 2.5, "duration", .5f, "oncomplete", "moveLeft"));
	}

	void moveLeft(){
		iTween.MoveBy(gameObject, iTween.Hash("x", -4.45, "duration", 1f, "oncomplete", "moveUp"));
		
	}
	
	void moveUp(){
		iTween.MoveBy(gameObject, iTween.Hash("y", -2.5, "duration", .5f, "oncomplete", "moveRight"));
	}

}
