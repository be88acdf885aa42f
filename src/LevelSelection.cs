/*
 * Drives the level selection menu: buttons unlock up to the stored LevelCompleted value, picking
 * one shows a contract panel with that level's objective, and Take loads the chosen scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public GameObject loadingImage;
	public AudioSource click;
	public Button[] levels;
	public GameObject levelContainer,contract;
	/// <summary>
	/// Scene name loaded by Take; it starts as Level1, so Take works even before any pick.
	/// </summary>
	string selectedLevel;
	public Text objectiveText;
	// Use this for initialization
	void Start () {
		selectedLevel = "Level1";
		click = GetComponent<AudioSource>();
		UpdateMenu();
	}
	void UpdateMenu(){
		// Button i unlocks when i is at most LevelCompleted, so with nothing saved (0) only the
		// first button opens, and after passing build index 3 buttons 0 to 3 open. Unlocked
		// buttons hide their lock child and show their Text child, and locked ones do the reverse.
		for(int i=0;i<levels.Length;i++){
			if (i <= PlayerPrefs.GetInt ("LevelCompleted", 0)) {
				levels [i].interactable = true;
				levels [i].transform.FindChild ("lock").gameObject.SetActive (false);
				levels [i].transform.FindChild ("Text").gameObject.SetActive (true);
			} else {
				levels [i].interactable = false;
				levels [i].transform.FindChild ("lock").gameObject.SetActive (true);
				levels [i].transform.FindChild ("Text").gameObject.SetActive (false);
			}
		}
	}
	public void Back(){
		Application.LoadLevel ("Title");
	}
	/// <summary>
	/// Called with a scene name from a level button; it swaps the grid for the contract panel,
	/// which CancelContract swaps back.
	/// </summary>
	public void LoadNewLevel(string name){
		selectedLevel = name;
		if (click) {
			click.Play();
		}			
		SetObjectiveText ();
		levelContainer.SetActive (false);
		contract.SetActive (true);
		AdsManager.Instance.ShowAdMobIntertitial ();
	}
	public void Take(){
		loadingImage.SetActive (true);
		Application.LoadLevel (selectedLevel);
	}
	public void CancelContract(){
		levelContainer.SetActive (true);
		contract.SetActive (false);
	}
	/// <summary>
	/// Maps the selected scene name to its objective text, and unknown names get the default
	/// message.
	/// </summary>
	void SetObjectiveText(){
		switch(selectedLevel){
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
