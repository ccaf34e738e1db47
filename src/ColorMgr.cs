/*
 * Applies colours set in the inspector to the player, its particle material and the UI, and fills
 * the leaderboard name and score labels. Start and retrieve clear flags, and Update polls those
 * flags every frame, so each apply step runs once until they are cleared again. On iPhone the
 * scores come from a Social leaderboard callback, which builds two newline-separated lists and
 * sets gotScores; Update then copies the lists into the labels on a later frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

using UnityEngine.SocialPlatforms;


public class ColorMgr : MonoBehaviour {

	public Color obstacleColor;
	public Color smasherColor;
	public Color spinnerColor;
	public Color playerColor;
	public Color primaryLabelColor;
	public Color secondaryLabelColor;
	/// <summary>
	/// Flags polled by Update: gotConfig and gotScores mean the data is ready, the other three mean
	/// it has been applied.
	/// </summary>
	private bool gotConfig;
	private bool gotScores;
	private bool setScores;
	private bool changedUI;
	private bool changedPlayer;
	/// <summary>
	/// These are built in step, so line n of nameList matches line n of scoreList.
	/// </summary>
	private string nameList;
	private string scoreList;

	public Text pauseButtonText;
	public Text counterText;

	public Text globalPlayers;
	public Text globalScores;

	public Text globalScoreLabel;
	public Text localScoreLabel;
	public Text musicLabel;
	public Text muteLabel;
	public Text plankText;
	public Text fallingText;
	public Text rotateText;
	public Image arrowLeft;
	public Image arrowRight;

	public GameObject playButton;
	public GameObject resumeButton;

	public GameObject playerObject;
	public Material particleMaterial;

	void Start ()
	{
		getConfig ();

		if (Application.platform == RuntimePlatform.IPhonePlayer) {			
			getScoresIOS ();
		} else {
			getScores ();
		}
	}
	
	void Update ()
	{
		if (gotConfig && !changedUI) {
			changeUITextColor ();
		}

		if (gotConfig && !changedPlayer) {
			changePlayerColor ();
		}

		if (gotScores && !setScores) {
			setGlobalScores ();
		}

	}

	IEnumerator ExecuteAfterTime(float time) {
		yield return new WaitForSeconds(time);
		
		changeUITextColor ();
	}

	public void retrieve(){
		getConfig ();
		if (Application.platform == RuntimePlatform.IPhonePlayer) {			
			getScoresIOS ();
		} else {
			getScores ();
		}
	}

	/// <summary>
	/// The colours come from the inspector fields, so the config is got at once; clearing the
	/// done-flags makes Update apply them again.
	/// </summary>
	void getConfig (){
		gotConfig = true;
		changedUI = false;
		changedPlayer = false;
		
	}

	void changePlayerColor (){
		playerObject.GetComponent<SpriteRenderer> ().color = playerColor;
		particleMaterial.color = playerColor;
		changedPlayer = true;
	}

	void changeUITextColor (){
		pauseButtonText.color = primaryLabelColor;
		counterText.color = primaryLabelColor;
		globalScoreLabel.color = primaryLabelColor;
		localScoreLabel.color = primaryLabelColor;
		globalPlayers.color = secondaryLabelColor;
		globalScores.color = secondaryLabelColor;
		musicLabel.color = primaryLabelColor;
		fallingText.color = primaryLabelColor;
		plankText.color = primaryLabelColor;
		muteLabel.color = primaryLabelColor;
		rotateText.color = primaryLabelColor;
		arrowLeft.color = primaryLabelColor;
		arrowRight.color = primaryLabelColor;
		playButton.GetComponent<Image> ().color = primaryLabelColor;
		resumeButton.GetComponent<Image> ().color = primaryLabelColor;
		
		changedUI = true;
		
	}

	void setGlobalScores (){

		
		globalPlayers.text = nameList;
		globalScores.text = scoreList;
		
		// An empty name list gets a placeholder; the score column stays empty.
		if(globalPlayers.text.Length == 0){
			globalPlayers.text = "NO PLAYERS FOUND";	
		}
		
		setScores = true;
	}

	public void saveScore(int score){
	}

	void getScoresIOS ()
	{
		
		nameList = string.Empty;
		scoreList = string.Empty;

		// Clearing both flags before the async load keeps Update from showing a half-built list.
		gotScores = false;
		setScores = false;
		
		ILeaderboard leaderboard = Social.CreateLeaderboard ();
		leaderboard.id = "highscores";
		// Range takes a start and a count: ranks 1 to 50.
		leaderboard.range = new Range (1, 50);

		// Ranks are numbered from 1 in the order the scores arrive. The callback does not check
		// result; gotScores is set whenever the callback runs.
		leaderboard.LoadScores (result => {
			int i = 1;
			Debug.Log ("Received " + leaderboard.scores.Length + " scores");
			foreach(IScore score in leaderboard.scores ) {
				nameList += i + ". " + score.userID + "\n";
				scoreList += score.value + "\n";
				i++;
			}

			gotScores = true;
				
		});


	}

	void getScores ()
	{
		nameList = string.Empty;
		scoreList = string.Empty;
		
		gotScores = false;
		setScores = false;



	}
}
