/*
 * Runs the title screen buttons: it loads the AdMob interstitial at start and shows it five
 * seconds later, goes to level selection, opens store pages and handles the exit dialog.
 */
using UnityEngine;

public class TitleMenu : MonoBehaviour {
	public GameObject exitDialog,loading;
	public AudioSource click;
	// Use this for initialization
	void Start () {
		click = GetComponent<AudioSource>();
		AdsManager.Instance.LoadAdMobIntertitial ();
		Invoke ("ShowInters",5f);
	}
	void ShowInters(){
		AdsManager.Instance.ShowAdMobIntertitial ();
	}
	public void Play(){
		AdsManager.Instance.ShowAdMobIntertitial ();
		if (click) {
			click.Play();
		}			
		loading.SetActive (true);
		Application.LoadLevel ("LevelSelection");
	}
	public void More(){
		if (click) {
			click.Play();
		}			
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Miroro");
	}
	public void Rate(){
		if (click) {
			click.Play();
		}			
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Miroro.cmachine&hl=en");
	}
	/// <summary>
	/// x selects the action: "yes" quits, "no" closes the dialog, and any other string opens it.
	/// </summary>
	public void Exit(string x){
		if (click) {
			click.Play();
		}			
		if (x == "yes") {
			Application.Quit ();
		} else if (x == "no") {
			exitDialog.SetActive (false);
		} else {
			exitDialog.SetActive (true);
		}
	}
}
