/*
 * End-of-game panel whose buttons reload the main scene or quit, once the panel has been enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndPanel : MonoBehaviour {
	private bool input;

	void OnEnable() {
		this.input = true;
	}

	public void RestartGame() {
		if (this.input) {
			SceneManager.LoadScene("main");
		}
	}

	public void ExitGame() {
		if (this.input) {
			Application.Quit();
		}
	}
}
