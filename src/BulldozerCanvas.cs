/*
 * Drives the loader bucket of the tagged bulldozer from UI buttons. Raising or lowering plays an
 * animator state and sets the body's Rigidbody drag, 0 when up and 0.7 when down. Fill and UnFill
 * track a loaded bucket, and the button panel stays hidden while it is filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulldozerCanvas : MonoBehaviour {
	public static BulldozerCanvas Instance;
	public Animator bullAnim;
	public bool isUp,isFilled;
	public GameObject buttons;
	public GameObject bulldozer;
	void Awake () {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		isUp = true;
		isFilled = false;
		bulldozer = GameObject.FindGameObjectWithTag (TagManager.Instance.bulldozer);
		bullAnim = bulldozer.GetComponent <Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		if (isFilled) {
			buttons.SetActive (false);		
		} else {
			buttons.SetActive (true);
		}
    }
	/// <summary>
	/// Toggles on isUp, which Start sets to true, so the first press lowers the bucket.
	/// </summary>
	public void Lift(){
		if (!isUp)
			LiftUp ();
		else if (isUp)
			LiftDown ();
	}
	public void LiftUp(){
		bulldozer.GetComponent<Rigidbody>().drag = 0;
		isUp = true;
		bullAnim.Play ("Up");
		GetComponent<AudioSource> ().Play ();
	}
	public void LiftDown(){
		bulldozer.GetComponent<Rigidbody>().drag = 0.7f;
		isUp = false;
		bullAnim.Play ("Down");
		GetComponent<AudioSource>().Play ();
	}
	public void Fill(){
		bulldozer.GetComponent<Rigidbody>().drag = 0;
		isFilled = true;
		isUp = true;
		bullAnim.Play ("Up");
	}
	public void UnFill(){
		isFilled = false;
		bullAnim.Play ("Drop");
	}
}
