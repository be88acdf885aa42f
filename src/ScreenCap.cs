using UnityEngine;

public class ScreenCap : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.C)) {
			// The file number comes from a saved counter, and each shot is captured at three times
			// the screen resolution.
			Application.CaptureScreenshot ("Screenshot"+PlayerPrefs.GetInt("Screen")+".png",3);
			PlayerPrefs.SetInt ("Screen", PlayerPrefs.GetInt ("Screen") + 1);
		}
	}
}
