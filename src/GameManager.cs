/*
 * Runs one level: the child count of the TargetObjectContainer object sets the target total,
 * maxtime counts down while unpaused, and Update turns achieved, life and timeout into a pass or
 * fail. Setting isFinished before scheduling means at most one of LevelComplete or Failed is
 * invoked, two seconds later. Button handlers pause, resume, restart and leave the level, and show
 * interstitials through AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	public static GameManager Instance{get;set;}
	public GameObject 	loading,menuBgi;
	private AudioSource click;
	public Text			coinText,totalEarningText,earningText,timeBonusText,targetText,objectiveText;
	public GameObject	failedDialog,pauseDialog,passedDialog,exitDialog;
	public int			totalTargets,achieved,life,coin;
	public bool 		isPassed,isPaused,isFailed,isFinished;
	public Text 		timeText;
	/// <summary>
	/// Seconds left, set in the inspector; it can go below zero, and the clock keeps running after
	/// the level finishes unless the game is paused.
	/// </summary>
	public float 		maxtime;

	void Awake () {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		coin = 0;
		life = 1;
		click = GetComponent<AudioSource>();
		totalTargets = 1;
		// Each child is one target, so a container with four children needs achieved to reach 4.
		totalTargets = GameObject.FindGameObjectWithTag("TargetObjectContainer").transform.childCount;
		achieved = 0;
		isPassed = isFailed = isFinished = false;
		SetObjectiveText();
		pauseDialog.SetActive (false);
		StartLevel ();
	}
	public void StartLevel(){
		if (click) {
			click.Play();
		}
		failedDialog.SetActive (false);
		passedDialog.SetActive (false);
		isPaused = false;
	}
	void ManageTime(){
		maxtime -= Time.deltaTime;		
		if (!isFinished) {
			// Floor division: 125.4 seconds shows 2:5, since the seconds are not zero-padded.
			float minute = Mathf.Floor (maxtime / 60);
			float seconds = Mathf.Floor (maxtime % 60);
			timeText.text = "Time Left: " + minute.ToString() + ":" + seconds.ToString ();	
		}
		if (maxtime <= 0)
			isFailed = true;
	}
	// Update is called once per frame
	void Update () {
		if (!isPaused) {
			ManageTime ();
		}
		// Integer arithmetic, so 1 of 3 targets shows 33%.
		targetText.text = "Complete: " + achieved * 100/ totalTargets+"%";
		coinText.text = " X "+coin;
		if (!isPassed && !isFailed && achieved >= totalTargets) {
			isPassed = true;
		}
		// Life starts at 1, so a single lost life fails the level.
		if (life <= 0) {
			isFailed = true;
		}
		if (isPassed && !isFinished) {
			isFinished = true;
			Invoke ("LevelComplete",2f);
		}
		if (achieved >= totalTargets && !isFinished) {
			isPassed = true;
		}
		if (isFailed && !isFinished) {
			isFinished = true;
			Invoke ("Failed",2f);
		}
	}
	void Failed(){
		failedDialog.SetActive (true);
		menuBgi.SetActive (true);
		AdsManager.Instance.ShowAdMobIntertitial ();
	}
	public void LevelComplete(){
		ShowAds ();
		// Coin depends only on the build index, so index 3 gives 3*10*2 = 60. The stored Earning
		// grows by coin plus half the remaining seconds, truncated, so 60 with 45.8 seconds left
		// adds 60 + 22 = 82.
		coin = ((Application.loadedLevel*10)*2);
		earningText.text = "Earning: "+ coin.ToString();
		PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning")+(coin+(int)(maxtime/2)));
		totalEarningText.text = "Total Earning: "+PlayerPrefs.GetInt("Earning").ToString();
		timeBonusText.text = "Time Bonus: "+((int) (maxtime/2)).ToString();
		passedDialog.SetActive (true);
		// LevelCompleted keeps the highest build index passed; LevelSelection unlocks its buttons
		// up to that value.
		if (PlayerPrefs.GetInt ("LevelCompleted") < Application.loadedLevel) {
			PlayerPrefs.SetInt ("LevelCompleted", Application.loadedLevel);
		} 
		menuBgi.SetActive (true);
	}
	//*****************
	//Button cllick events
	//*****************
	public void RestartLevel(){
		loading.SetActive (true);
		if (click) {
			click.Play();
		}		
		AdsManager.Instance.ShowAdMobIntertitial ();
		SceneManager.LoadScene (Application.loadedLevel);
	}
	public void PauseLevel(){
		menuBgi.SetActive (true);
		if (click) {
			click.Play();
		}
		AdsManager.Instance.ShowAdMobIntertitial ();
		isPaused = true;
		pauseDialog.SetActive (true);
	}
	/// <summary>
	/// Routes the exit-dialog buttons by string: "exit" opens the confirm dialog, "yes" leaves for
	/// LevelSelection, and "no" returns to the pause dialog; any other string does nothing.
	/// </summary>
	public void ExitDialog(string s){
		if (s == "exit") {
			exitDialog.SetActive (true);
			pauseDialog.SetActive (false);
		} else if (s == "yes") {
			loading.SetActive (true);
			pauseDialog.SetActive (false);			
			QuitLevel();
		} else if (s == "no") {
			exitDialog.SetActive (false);
			pauseDialog.SetActive (true);
		}
	}
	public void ResumeLevel(){
		menuBgi.SetActive (false);
		if (click) {
			click.Play();
		}		
		isPaused = false;
		pauseDialog.SetActive (false);
	}
	public void QuitLevel(){
		loading.SetActive (true);
		if (click) {
			click.Play();
		}		
		isPaused = false;
		Application.LoadLevel("LevelSelection");
	}
	/// <summary>
	/// Alternates ad networks through the "Ads" key: 0 or unset shows an AdMob interstitial and
	/// stores 1, while 1 tries Unity Ads, falls back to AdMob when none is ready, and stores 0.
	/// </summary>
	public void ShowAds(){
		if (PlayerPrefs.GetInt ("Ads", 0) == 0) {
			PlayerPrefs.SetInt ("Ads", 1);
			AdsManager.Instance.ShowAdMobIntertitial();
		} else {
			PlayerPrefs.SetInt ("Ads", 0);
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			} else {
				AdsManager.Instance.ShowAdMobIntertitial ();
			}
		}
	}
	public void NextLevel(){
		loading.SetActive (true);
		if (click) {
			click.Play();
		}			
		SceneManager.LoadScene ("LevelSelection");
	}
	/// <summary>
	/// Objective text comes from the scene name, and names outside Level1 to Level10 get the
	/// default message.
	/// </summary>
	void SetObjectiveText(){
		string levelName = Application.loadedLevelName;
		switch(levelName){
		case "Level1":
			objectiveText.text = "Destroy all brick walls using front-end loader";
			break;
		case "Level2":
			objectiveText.text = "Lift up covered boxes and drop them to correct position using Forklift";
			break;
		case "Level3":
			objectiveText.text = "Fill sand container with sand using front-end loader";
			break;
		case "Level4":
			objectiveText.text = "Fill truck with sand using excavator.";
			break;
		case "Level5":
			objectiveText.text = "Destroy all brick walls using front-end loader";
			break;
		case "Level6":
			objectiveText.text = "Lift up boxes and drop them to correct position using Forklift";
			break;
		case "Level7":
			objectiveText.text = "Fill sand container with sand using front-end loader";
			break;
		case "Level8":
			objectiveText.text = "Fill sand into truck container using excavator";
			break;
		case "Level9":
			objectiveText.text = "Fill truck with sand in truck container using excavator";
			break;
		case "Level10":
			objectiveText.text = "Lift up road barrier and drop them to correct position using Forklift";
			break;
		default:
			objectiveText.text = "More Level Coming Soon.";
			break;
		}
	}
}
