/*
 * Game-over panel with buttons to restart the level, return to the main scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{
	private bool input;

	void OnEnable() {
		this.input = true;
	}

	public void RestartLevel() {
		if (input) {
			// Cleared before the restart so that repeated taps restart only once per enable.
			input = false;
			GameManager.Instance.RestartLevel(true);
		}
	}

	public void MainMenu() {
		SceneManager.LoadScene("main");
	}

	public void ExitGame() {
		if (this.input) {
			Application.Quit();
		}
	}
}
