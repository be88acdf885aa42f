using UnityEngine;

public class RCCResetScene : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Releasing R reloads the active scene from its build index.
		if(Input.GetKeyUp(KeyCode.R))
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
	}
}
