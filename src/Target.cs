/*
 * Scores a liftable that enters this trigger once and untags it to block repeats, then releases it
 * from the fork and hides its icon child.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	void OnTriggerEnter(Collider c){
		if (c.gameObject.tag == TagManager.Instance.liftable) {
			c.gameObject.tag = "Untagged";
			GameManager.Instance.achieved++;
			ForkLift.Instance.canLift = false;
			Fork.Instance.Drop ();
			Fork.Instance.liftable = null;
			if(c.transform.FindChild("icon")){
				c.transform.FindChild("icon").gameObject.SetActive(false);
			}
		}
	}
}
