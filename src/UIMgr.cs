/*
 * Runs the menu and in-run screens. It shows and hides panels, pauses through Time.timeScale, and
 * moves the player between a looping menu spin and a run start using iTween tweens. The best
 * distance is kept in PlayerPrefs under playerScore: savePlayerScore only raises it, while a
 * successful Play Games sign-in overwrites it with the leaderboard's player score. Start sets
 * isDead true, gameReady sets isPlaying and clears isDead once the start tween ends, and
 * backToMenu clears isPlaying. Each return to the menu counts toward showing an interstitial ad,
 * which is requested on Start and again after a failed load or a close.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;

public class UIMgr : MonoBehaviour {

	public GameObject pausePanel;
	public GameObject scoreRect;
	public GameObject mainMenu;
	public GameObject gameUI;
	public GameObject instructions;
	public GameObject player;
	public Text localScore;
	public InputField playerName;
	/// <summary>
	/// Set by gameReady after the start tween and cleared by backToMenu.
	/// </summary>
	public bool isPlaying;
	/// <summary>
	/// While false, losing focus pauses the game.
	/// </summary>
	public bool isDead;
	public Text distLabel;
	public Text signInButtonText;
	public GameObject signInButton;
	public GameObject leaderBoardsButton;
	public GameObject achievementsButton;
	/// <summary>
	/// Set only by signIn, to block a second interactive attempt while a callback is pending.
	/// </summary>
	bool mAuthenticating = false;
	/// <summary>
	/// Refreshed as a side effect of getPlayerScore whenever the stored score is nonzero; nothing
	/// here sets it back to zero.
	/// </summary>
	public int bestDistance;
	public bool hasShownRecord;
	/// <summary>
	/// True once a load has started; cleared on a failed load, a close or leaving the app, so that
	/// backToMenu requests a new ad.
	/// </summary>
	bool didRequestAd;
	private InterstitialAd interstitial;
	/// <summary>
	/// Counts returns to the menu since an ad last opened.
	/// </summary>
	int numDeaths;

	// Use this for initialization
	void Start () {
		isDead = true;
		Application.targetFrameRate = 60;
		instructions.SetActive(false);
		pausePanel.SetActive(false);
		gameUI.SetActive(false);
		// Loops one full z turn every three seconds as the menu animation; startGame stops it.
		iTween.RotateBy(player, iTween.Hash("z", 1f, "time", 3f, "easetype", "linear", "looptype", iTween.LoopType.loop));

		if (getPlayerScore() != 0) {
			localScore.text = "BEST DISTANCE: " + getPlayerScore();
		} else {
			localScore.text = "BEST DISTANCE: 0";
		}

		// Activation must come before signInSilent and the other calls use
		// PlayGamesPlatform.Instance.
		PlayGamesPlatform.Activate();
		signInSilent();
		RequestInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Tries a sign-in without UI. On either result it shows the sign-in button labelled LOGOUT or
	/// LOGIN and toggles the leaderboard and achievement buttons; on success it also pulls the
	/// remote best score.
	/// </summary>
	void signInSilent() {
		if (!PlayGamesPlatform.Instance.localUser.authenticated) {
			PlayGamesPlatform.Instance.Authenticate((bool success) =>
				{
					if (success)
					{
					signInButtonText.text = "LOGOUT";
					signInButton.SetActive(true);
					leaderBoardsButton.SetActive(true);
					achievementsButton.SetActive(true);
					getGooglePlayerScore();
					}
					else
					{
					signInButtonText.text = "LOGIN";
					signInButton.SetActive(true);
					leaderBoardsButton.SetActive(false);
					achievementsButton.SetActive(false);
					}
				}, true);
		}
	}

	/// <summary>
	/// Works as a toggle. When the user is signed out and no attempt is pending, it starts an
	/// interactive sign-in. Otherwise, including while an attempt is still pending, it signs out
	/// and resets the buttons to LOGIN.
	/// </summary>
	public void signIn()
	{
		if (!PlayGamesPlatform.Instance.localUser.authenticated && !Authenticating)
		{
			mAuthenticating = true;
			PlayGamesPlatform.Instance.Authenticate((bool success) =>
				{
					mAuthenticating = false;
					if (success)
					{
					signInButtonText.text = "LOGOUT";
					leaderBoardsButton.SetActive(true);
					achievementsButton.SetActive(true);
					getGooglePlayerScore();
					}
					else
					{
					signInButtonText.text = "LOGIN";
					leaderBoardsButton.SetActive(false);
					achievementsButton.SetActive(false);
					}
				}, false);
		} else {
			PlayGamesPlatform.Instance.SignOut();
			signInButtonText.text = "LOGIN";
			leaderBoardsButton.SetActive(false);
			achievementsButton.SetActive(false);
		}
	}

	public bool Authenticating
	{
		get { return mAuthenticating; }
	}

	public void ShowLeaderboardUI()
	{
		if (Authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}

	public void ShowAchievementsUI()
	{
		if (Authenticated)
		{
			Social.ShowAchievementsUI();
		}
	}

	public bool Authenticated
	{
		get { return Social.Active.localUser.authenticated; }
	}

	void reportScore(int score) {
		Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => {});
	}

	/// <summary>
	/// Loads up to 100 public all-time entries centered on the player. If any entries come back,
	/// the player's own score replaces the local best, even when it is lower.
	/// </summary>
	private void getGooglePlayerScore() {
		PlayGamesPlatform.Instance.LoadScores(
			"YOUR_LEADERBOARD_ID",
			LeaderboardStart.PlayerCentered,
			100,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
			(data) => {
				if (data.Valid && data.Scores.Length > 0) {
					saveHighScoreToLocal(data.PlayerScore);
				}
			});
	}

	/// <summary>
	/// Switches timeScale between 0 and 1; the panel is shown dimmed at alpha 150 while frozen and
	/// hidden with a clear tint otherwise.
	/// </summary>
	public void pause() {
		if (Time.timeScale > 0) {
			Time.timeScale = 0;
			pausePanel.SetActive(true);
			pausePanel.GetComponent<Image>().color = new Color32(0, 0, 0, 150);
		} else {
			Time.timeScale = 1;
			pausePanel.SetActive(false);
			pausePanel.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Pauses only during a run. Regaining focus does not resume the game; that takes resume or
	/// pause.
	/// </summary>
	void OnApplicationFocus(bool focus) {
		if (!focus && !isDead) {
			Time.timeScale = 0;
			pausePanel.SetActive(true);
			pausePanel.GetComponent<Image>().color = new Color32(0, 0, 0, 150);
		}
	}

	public void resume() {
		Time.timeScale = 1;
		pausePanel.SetActive(false);
		pausePanel.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
	}

	public void startGame() {
		savePlayerName();
		iTween.Stop(player);
		// gameReady runs when this rotation ends, so isPlaying becomes true only after the
		// one-second tween toward (0, 2, 0).
		iTween.RotateTo(player, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 1f, "easetype", "linear", "onComplete", "gameReady", "onCompleteTarget", gameObject));
		iTween.MoveTo(player, new Vector3(0f, 2f, 0f), 1f);
		// Resets the spawner's distance before the new run.
		GameObject.Find("Spawner").GetComponent<SpawnScript>().lastDistance = 0f;
		mainMenu.SetActive(false);
		removeAllObstacles();
		gameUI.SetActive(true);
		hasShownRecord = false;
		// Hidden again once the controls were seen, even when the last run ended before they hid.
		instructions.SetActive(!getHasSeenControls());
		player.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		resetScore();
	}

	public void gameReady() {
		isPlaying = true;
		isDead = false;
	}

	public void backToMenu() {
		numDeaths++;
		// The menu is no run: while still playing, the spawner would drop a record line here.
		isPlaying = false;
		removeAllObstacles();
		mainMenu.SetActive(true);
		pausePanel.SetActive(false);
		gameUI.SetActive(false);
		// Parks the player at (0, -2, 0) and restarts the looping menu spin.
		player.transform.position = new Vector3(0f, -2f, 0f);
		player.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		iTween.RotateBy(player, iTween.Hash("z", 1f, "time", 3f, "easetype", "linear", "looptype", iTween.LoopType.loop));
		playerName.text = getPlayerName();

		// Display current high score when returning to menu
		if (getPlayerScore() != 0) {
			localScore.text = "BEST DISTANCE: " + getPlayerScore();
			// The controls count as seen once any nonzero best score is stored.
			if (!getHasSeenControls()) {
				PlayerPrefs.SetInt ("seenControls", 1);
			}
		} else {
			localScore.text = "BEST DISTANCE: 0";
		}

		// A new ad is requested only when no load is outstanding.
		if (!didRequestAd) {
			RequestInterstitial();
		}

		// Shows an ad only if it has loaded; otherwise numDeaths keeps growing, so the next return
		// tries again.
		if (numDeaths >= 5) {
			showInterstitial();
		}
	}

	public string getPlayerName() {
		return PlayerPrefs.GetString("playerName");
	}

	/// <summary>
	/// An empty field leaves the stored name unchanged.
	/// </summary>
	void savePlayerName() {
		if (playerName.text.Length != 0) {
			PlayerPrefs.SetString("playerName", playerName.text);
		}
	}

	/// <summary>
	/// Locally only a higher score is kept. On Android every finished score is still reported and
	/// checked against the achievement thresholds, whether or not it beats the local best.
	/// </summary>
	public void savePlayerScore(int score) {
		int savedScore = getPlayerScore();
		if (savedScore < score) {
			PlayerPrefs.SetInt("playerScore", score);
		}

		// Save to games play serivces if on android
		if (Application.platform == RuntimePlatform.Android)
		{
			reportScore(score);
			unlockAchievements(score);
		}
	}

	private void saveHighScoreToLocal(IScore score) {
		// Overwrites the local best unconditionally; the cast narrows the long value to int.
		PlayerPrefs.SetInt("playerScore", (int)score.value);
		if (getPlayerScore() != 0) {
			localScore.text = "BEST DISTANCE: " + getPlayerScore();
		} else {
			localScore.text = "BEST DISTANCE: 0";
		}
	}

	/// <summary>
	/// GetInt returns 0 for a missing key, so 0 means no best has been stored yet.
	/// </summary>
	int getPlayerScore() {
		if (PlayerPrefs.GetInt("playerScore") != 0) {
			bestDistance = PlayerPrefs.GetInt("playerScore");
			return(PlayerPrefs.GetInt("playerScore"));
		}

		return 0;
	}

	bool getHasSeenControls() {
		return(PlayerPrefs.GetInt("seenControls") > 0);
	}

	void resetScore() {
		distLabel.text = "0";
		GameObject.Find("DistanceManager").GetComponent<DistanceManager>().distance = 0;
	}

	/// <summary>
	/// Clears every object tagged Death, both when a run starts and when returning to the menu.
	/// </summary>
	void removeAllObstacles() {
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Death");
		for (int i = 0; i < objs.Length; ++i) {
			Destroy(objs[i]);
		}
	}

	// Check score and unlock achievements accordingly
	void unlockAchievements(int score) {
		// The thresholds are cumulative: a score of 450 reports the 100, 200 and 400 achievements,
		// each at full progress of 100.
		if (score >= 100) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_100", 100, (bool success) => {});
		}
		if (score >= 200) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_200", 100, (bool success) => {});
		}
		if (score >= 400) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_400", 100, (bool success) => {});
		}
		if (score >= 800) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_800", 100, (bool success) => {});
		}
		if (score >= 1600) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1600", 100, (bool success) => {});
		}
	}

	/// <summary>
	/// Destroys any previous ad object before creating the new one, so that handlers are only
	/// attached to the current ad.
	/// </summary>
	private void RequestInterstitial() {
		string adUnitId = "YOUR_AD_UNIT_ID";

		// Destroy the previous InterstitialAd, then initialize a new one.
		if (this.interstitial != null) {
			this.interstitial.Destroy();
		}
		this.interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
		this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
		this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR")
			.AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		this.interstitial.LoadAd(request);
		didRequestAd = true;
	}

	private void showInterstitial() {
		if (this.interstitial.IsLoaded()) {
			this.interstitial.Show();
		}
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		didRequestAd = false;
	}

	/// <summary>
	/// Restarts the count, so the next ad comes after five more returns.
	/// </summary>
	public void HandleInterstitialOpened(object sender, EventArgs args) {
		numDeaths = 0;
	}

	public void HandleInterstitialClosed(object sender, EventArgs args) {
		didRequestAd = false;
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
		didRequestAd = false;
	}
}
