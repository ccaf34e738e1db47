/*
 * Spawns obstacles as the distance grows. On each frame while playing, it reads the distance from
 * DistanceManager and the record data from UIMgr. When the distance exceeds lastDistance by more
 * than spawnDistance, it spawns one randomly chosen obstacle and stores the distance as
 * lastDistance. Near the best distance it also spawns a record line once and sets UIMgr's
 * hasShownRecord.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnScript : MonoBehaviour {
	
	public Transform hole1;
	public Transform hole2;
	public Transform hole3;
	public Transform hole4;
	public Transform hole5;
	public Transform hole6;
	public Transform hole7;
	private List<Transform> obstacles;
	public Transform smasher;
	public Transform spinner;
	public Transform stairs;
	public Transform mover;
	public Transform recordLine;
	

	public int spawnDistance = 30;
	public float lastDistance;
	public float smasherChance = 30;
	public float spinnerChance = 40;
	public float stairsChance = 50;
	public float moverChance = 60;

	private float distance;
	private GameObject uiMgr;
	private GameObject distMgr;
	


	// Use this for initialization
	void Start () {
		uiMgr = GameObject.Find ("UIManager");		
		distMgr = GameObject.Find ("DistanceManager");
		obstacles = new List<Transform>();
		obstacles.Add (hole1);
		obstacles.Add (hole2);
		obstacles.Add (hole3);
		obstacles.Add (hole4);
		obstacles.Add (hole5);
		obstacles.Add (hole6);
		obstacles.Add (hole7);
	
	}

	void Awake (){
		
	}

	// Update is called once per frame
	void Update () {
		distance = distMgr.GetComponent<DistanceManager> ().distance;
		bool isPlaying = uiMgr.GetComponent<UIMgr> ().isPlaying;
		int bestDistance = uiMgr.GetComponent<UIMgr>().bestDistance;
		bool hasShownRecord = uiMgr.GetComponent<UIMgr>().hasShownRecord;

		if (isPlaying) {
			// With bestDistance 100 the line appears at distance 90; a best of 0 never shows it.
			if(!hasShownRecord && bestDistance > 0 && distance >= bestDistance-10){
				uiMgr.GetComponent<UIMgr>().hasShownRecord = true;
				Instantiate(recordLine);
			}
			// With spawnDistance 30 and lastDistance 0, the first spawn comes once the distance
			// passes 30.
			if (distance - lastDistance > spawnDistance) {
				// spawnChance runs from 0 to 100 inclusive. With the defaults, 0-30 spawns a
				// smasher, 31-40 a spinner, 41-50 stairs, 51-60 a mover, and 61-100 one of the
				// seven holes.
				int spawnChance = Random.Range (0, 101);
				if (spawnChance <= smasherChance) {
					Instantiate (smasher);
				} else if (spawnChance <= spinnerChance && spawnChance > smasherChance) {
					Instantiate (spinner);
				} else if (spawnChance <= stairsChance && spawnChance > spinnerChance) {
					Transform stairsInstance = Instantiate (stairs);
					int stairDirec = Random.Range (0, 2);
					if (stairDirec == 1) {
						// Half of the stairs are flipped vertically by negating the y scale.
						stairsInstance.localScale = new Vector3 (stairsInstance.localScale.x, stairsInstance.localScale.y*-1, stairsInstance.localScale.z);
					}
				} else if (spawnChance <= moverChance && spawnChance > stairsChance) {
					Instantiate (mover);
				} else {
					int obsToSpawn = Random.Range (0, obstacles.Count);
					Instantiate (obstacles[obsToSpawn]);
				}

				lastDistance = distance;
			}

		}

	}
}
