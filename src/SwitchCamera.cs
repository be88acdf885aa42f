/*
 * Spins the tagged player transform about Y from a slider centred at 1: above 1 it turns at 50
 * degrees per second, below 1 it turns the other way, and at exactly 1 it holds still. ResetSlide
 * recentres the slider and ChangeCam zeroes the local rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchCamera : MonoBehaviour {
	public Transform player;
	public Slider sl;
	float speed;
	// Use this for initialization
	void Start () {
		speed = 50;
		player = GameObject.FindGameObjectWithTag (TagManager.Instance.player).transform;
		if(Application.loadedLevelName=="Level1")
			GetComponent<Animator>().Play("Cam");
	}
	
	// Update is called once per frame
	void Update () {
		if (sl.value > 1)
			player.transform.Rotate (0,speed*Time.deltaTime , 0);
		if (sl.value < 1)
			player.transform.Rotate (0,-speed*Time.deltaTime , 0);
	}
	public void ResetSlide(){
		sl.value = 1;
	}
	public void ChangeCam(){
		player.localRotation = Quaternion.Euler (Vector3.zero);
	}
}
