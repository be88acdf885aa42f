/*
 * Lets the player page through vehicles, buy locked ones with the stored Earning and choose one as
 * SelectedVehicle. vehicles, states and price are parallel arrays indexed by listIndex, and only
 * the entry at listIndex is shown. Ownership is stored per vehicle under its GameObject name as a
 * PlayerPrefs value of 1, and the lock is never shown for index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelect : MonoBehaviour {
	public GameObject[]	vehicles,states;
	public Animator 	stateAnim;
	public int[]		price;
	public Text			priceTxt;
	public GameObject 	lockImg,SelButton;
	public GameObject	cashDialog,selectedText;
	public int listIndex;
	// Use this for initialization
	void Start () {
		lockImg.SetActive (false);
		cashDialog.SetActive (false);
		// Starts on the saved vehicle, or 0 when nothing is stored, so the Select button is hidden
		// and the selected label is shown.
		listIndex = PlayerPrefs.GetInt ("SelectedVehicle");
		for (int i = 0; i < vehicles.Length; i++) {
			if (listIndex == i) {
				vehicles [i].SetActive (true);
				states [i].SetActive (true);
			} else {
				vehicles [i].SetActive (false);
				states [i].SetActive (false);
			}
		}
		if (PlayerPrefs.GetInt ("SelectedVehicle") == listIndex) {
			SelButton.SetActive (false);
			selectedText.SetActive (true);
		} else {
			selectedText.SetActive (false);
		}
	}
	public void Next(){
		// Stops at the last vehicle; Rebind resets the animator so Show replays from its start on
		// each step.
		if (listIndex < vehicles.Length-1) {
			listIndex++;
			stateAnim.Rebind ();
			stateAnim.Play ("Show");
		}
		// For any index above 0, a stored value of 1 under the vehicle's name means it is owned
		// and enables Select; otherwise the lock and the price show.
		if (listIndex > 0) {
			if (PlayerPrefs.GetInt (vehicles[listIndex].name, 0) == 1) {
				lockImg.SetActive (false);
				SelButton.SetActive (true);
			} else {				
				lockImg.SetActive (true);
				SelButton.SetActive (false);
				priceTxt.text = "Buy: "+price [listIndex].ToString ();
			}
		} else {
			lockImg.SetActive (false);
		}
		for (int i = 0; i < vehicles.Length; i++) {
			if (listIndex == i) {
				vehicles [i].SetActive (true);
				states [i].SetActive (true);
			} else {
				vehicles [i].SetActive (false);
				states [i].SetActive (false);
			}
		}
		priceTxt.text = "Buy: "+price [listIndex].ToString ();
		// The saved choice overrides the buttons, so the current vehicle shows the selected label
		// instead of Select.
		if (PlayerPrefs.GetInt ("SelectedVehicle") == listIndex) {
			SelButton.SetActive (false);
			selectedText.SetActive (true);
		} else {
			selectedText.SetActive (false);
		}
	}

	public void Prev(){
		if (listIndex > 0) {
			listIndex--;
			stateAnim.Rebind ();
			stateAnim.Play ("Show");
		}
		if (listIndex > 0) {
			if (PlayerPrefs.GetInt (vehicles [listIndex].name, 0) == 1) {
				lockImg.SetActive (false);
				SelButton.SetActive (true);
			} else {				
				lockImg.SetActive (true);
				SelButton.SetActive (false);
				priceTxt.text = "Buy: "+price [listIndex].ToString ();
			}
		} else {
			lockImg.SetActive (false);
			SelButton.SetActive (true);
		}
		for (int i = 0; i < vehicles.Length; i++) {
			if (listIndex == i) {
				vehicles [i].SetActive (true);
				states [i].SetActive (true);
			} else {
				vehicles [i].SetActive (false);
				states [i].SetActive (false);
			}
		}
		priceTxt.text = "Buy: "+price [listIndex].ToString ();
		if (PlayerPrefs.GetInt ("SelectedVehicle") == listIndex) {
			SelButton.SetActive (false);
			selectedText.SetActive (true);
		} else {
			selectedText.SetActive (false);
		}
	}
	/// <summary>
	/// Spends the price from Earning only when Earning covers it: 1000 stored with a price of 800
	/// leaves 200 and marks the vehicle owned. Otherwise the cash dialog opens.
	/// </summary>
	public void BuyVehicle()
	{
		if(PlayerPrefs.GetInt("Earning")>=price[listIndex])
		{
			PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning")-price[listIndex]);
			lockImg.SetActive(false);
			SelButton.SetActive(true);
			PlayerPrefs.SetInt(vehicles[listIndex].name,1);
		}
		else
		{
			cashDialog.SetActive(true);
		}
	}
	public void SelectVehicle(){
		PlayerPrefs.SetInt ("SelectedVehicle",listIndex);
		SelButton.SetActive (false);
		selectedText.SetActive (true);
	}
}
