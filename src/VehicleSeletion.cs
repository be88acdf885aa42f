/*
 * Shows the stored Earning every frame on the vehicle screen and moves back to scene index 0 or on
 * to LevelSelection. Pressing P adds 500 to Earning, and pressing O erases all PlayerPrefs,
 * including unlocks and progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSeletion : MonoBehaviour {
	public GameObject loading;
	public AudioSource click;
	public Text earningText;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		click = GetComponent<AudioSource>();
		earningText.text = "Earning: "+PlayerPrefs.GetInt("Earning").ToString();
		if (Input.GetKeyDown (KeyCode.P)) {
			PlayerPrefs.SetInt ("Earning", PlayerPrefs.GetInt ("Earning") + 500);
		} else if (Input.GetKeyDown (KeyCode.O)) {
			PlayerPrefs.DeleteAll ();
		}
	}
	public void Back(){
		if (click) {
			click.Play();
		}			
		loading.SetActive (true);
		Application.LoadLevel (0);
	}
	public void play(){
		if (click) {
			click.Play();
		}			
		loading.SetActive (true);
		Application.LoadLevel ("LevelSelection");
	}
}
