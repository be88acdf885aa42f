using UnityEngine;

public class TagManager : MonoBehaviour {
	//the tags the level scenes give their objects
	public static TagManager Instance;
	public string bulldozer = "Loader", liftable = "Liftable", forkLift = "Forklift", mainCamera = "MainCamera", player = "Player";
	void Awake () {
		Instance = this;
	}
}
