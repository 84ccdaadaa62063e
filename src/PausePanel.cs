/*
 * Pause panel that fills a dropdown with the tap and swipe input types, saves and applies the
 * player's choice, and offers restart, main menu and quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PausePanel : MonoBehaviour
{
	static List<InputManager.InputType> options = new List<InputManager.InputType> { InputManager.InputType.Tap, InputManager.InputType.Swipe };
	private bool input;

	public Dropdown inputType;


	void Awake() {
		inputType.ClearOptions();
		foreach(InputManager.InputType s in options) {
			// OnInputChanged and OnEnable cast the dropdown index straight to and from the input
			// type, so the option order here must match the enum's numbering.
			inputType.options.Add(new Dropdown.OptionData(s.ToString()));
		}
	}

	public void OnInputChanged(Dropdown changed) {
		PlayerPrefs.SetInt("input", changed.value);
		InputManager.Instance.inputType = (InputManager.InputType) changed.value;
	}

	void OnEnable() {
		inputType.value = (int) InputManager.Instance.inputType;
		this.input = true;
	}

	public void RestartLevel() {
		if (input) {
			input = false;
			GameManager.Instance.RestartLevel(false);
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
