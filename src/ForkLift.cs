/*
 * Runs the forklift's lift animation from UI buttons and shows those buttons only while the fork
 * touches something liftable. A press picks its direction from the fork's local height: exactly 0
 * raises and picks up the load, and exactly 1 lowers and drops it one second later.
 */
using UnityEngine;

public class ForkLift : MonoBehaviour {
	//control the forklift
	public static ForkLift Instance;
	public Animator forkAnim;
	public bool isUp,canLift;
	public GameObject buttons;
	void Awake () {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		isUp = false;
		canLift = false;
		forkAnim = GameObject.FindGameObjectWithTag (TagManager.Instance.forkLift).GetComponent <Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (canLift) {
			buttons.SetActive (true);		
		} else {
			buttons.SetActive (false);
		}
	}
	public void Lift(){
		if(Fork.Instance.transform.localPosition.y == 0){
			GetComponent<AudioSource> ().Play ();
			LiftUp ();
		}else if(Fork.Instance.transform.localPosition.y == 1){
			GetComponent<AudioSource> ().Play ();
			LiftDown ();
		}
	}
	public void LiftUp(){
		isUp = true;
		Fork.Instance.Pick ();
		forkAnim.Play ("Up");
	}
	public void LiftDown(){
		isUp = false;
		forkAnim.Play ("Down");
		Invoke ("DropDeley",1f);
	}
	void DropDeley(){
		Fork.Instance.Drop ();
	}
	/// <summary>
	/// Plays the lowering animation three seconds after the call, then marks the level failed in
	/// GameManager.
	/// </summary>
	public void DownAnim(){
		Invoke ("DropAnimDeley",3);
	}
	void DropAnimDeley(){
		forkAnim.Play ("Down");
		GameManager.Instance.isFailed = true;
	}
}
