/*
 * Tracks the tagged liftable object inside the fork's trigger and, when asked, attaches it to the
 * fork as a kinematic child or releases it back to physics. Entering or leaving the trigger also
 * sets ForkLift.canLift, which shows or hides the lift buttons.
 */
using UnityEngine;

public class Fork : MonoBehaviour {
	public static Fork Instance;
	//used to pick the taget
	public GameObject liftable;
	void Awake () {
		Instance = this;
	}
	public void Pick(){
		if (liftable && liftable.GetComponent<Rigidbody>()) {			
			liftable.GetComponent<Rigidbody> ().isKinematic = true;
			liftable.transform.parent = this.transform;		
		}
	}
	public void Drop(){
		if (liftable && liftable.GetComponent<Rigidbody>()) {
			liftable.GetComponent<Rigidbody> ().isKinematic = false;
			liftable.transform.parent = null;
		}
	}
	void OnTriggerEnter(Collider c){
		Debug.Log("trigger to object");
		if (c.gameObject.tag == TagManager.Instance.liftable) {			
			ForkLift.Instance.canLift = true;
			liftable = c.gameObject;
		}
	}
	void OnTriggerExit(Collider c){
		Debug.Log("trigger to car exit");
		if (c.gameObject.tag == TagManager.Instance.liftable) {			
			ForkLift.Instance.canLift = false;
			liftable = null;
		}
	}
}
