/*
 * Spins the four wheel transforms about local X at speed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class NPCar : MonoBehaviour {
	public Transform wheel1,wheel2,wheel3,wheel4;
	public float speed;
	void Update () {
		wheel1.Rotate (new Vector3(speed,0,0) * Time.deltaTime);
		wheel2.Rotate (new Vector3(speed,0,0) * Time.deltaTime);
		wheel3.Rotate (new Vector3(speed,0,0) * Time.deltaTime);
		wheel4.Rotate (new Vector3(speed,0,0) * Time.deltaTime);
	}
}
