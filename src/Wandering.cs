/*
 * Moves a NavMeshAgent around the children of path in order. A new waypoint is set once the agent
 * is within 1 unit (tag Ped) or 2 units (other tags) on a complete path. Touching a Car stops the
 * agent and freezes its body, and leaving the Car unfreezes the body and resumes the agent five
 * seconds later.
 */
using UnityEngine;

public class Wandering : MonoBehaviour {
	public Transform path;
	public Transform[] navDes;
	public NavMeshAgent nav;
	int currentDes;

	// Use this for initialization
	void Start () {
		nav = GetComponent<NavMeshAgent> ();
		navDes = new Transform[path.childCount];
		for (int i = 0; i < path.childCount; i++) {
			navDes [i] = path.GetChild (i);
		}
		nav.SetDestination (navDes[0].position);
		currentDes = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.tag == "Ped") {
			if (nav.remainingDistance != Mathf.Infinity && nav.pathStatus == NavMeshPathStatus.PathComplete && nav.remainingDistance < 1)
			{
				SetNewDes ();
			}
		} else {
			if (nav.remainingDistance != Mathf.Infinity && nav.pathStatus == NavMeshPathStatus.PathComplete && nav.remainingDistance < 2)
			{
				SetNewDes ();
			}
		}
	}
	void SetNewDes(){
		// Wraps after the last child, so with 3 waypoints the index runs 0, 1, 2, 0.
		if (currentDes >= path.childCount - 1) {
			currentDes = 0;
		} else {
			currentDes++;
		}
		nav.SetDestination (navDes[currentDes].position);
	}
	void OnCollisionEnter(Collision c){
		if (c.gameObject.tag == "Car") {
			nav.Stop ();
			GetComponent <Rigidbody> ().isKinematic = true;
		}
	}
	void OnCollisionExit(Collision c){
		if (c.gameObject.tag == "Car") {
			GetComponent <Rigidbody> ().isKinematic = false;
			Invoke ("Resume", 5);
		}
	}
	void Resume(){
		nav.Resume ();
	}
}
