/*
 * Hides this object when the tagged forklift enters its trigger.
 */
using UnityEngine;

public class Pickme : MonoBehaviour {
	void OnTriggerEnter(Collider c){
		if (c.gameObject.tag == TagManager.Instance.forkLift)
			gameObject.SetActive (false);
	}
}
