/*
 * Turns this object each frame to face the tagged main camera.
 */
using UnityEngine;

public class ObjectIcon : MonoBehaviour {
	void Update () {
		transform.LookAt (GameObject.FindGameObjectWithTag(TagManager.Instance.mainCamera).transform.position);
	}
}
