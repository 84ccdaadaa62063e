/*
 * Drives the main menu. It swaps between the main buttons and the level picker, and starts a game
 * by loading the game scene in the background while the menu's canvas group fades out, saving the
 * chosen level index under loadLevel. Once a start has begun, inputcheck blocks every guarded menu
 * action. It also reads the level order from an XML resource and the last reached level from saved
 * prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Collections;

public class MainMenuManager : MonoBehaviour {

	public GameObject MainButtons;
	public GameObject LevelPicker;

	private bool inputcheck = true;

	public void StartLevelPick() {
		if (!inputcheck)
			return;

		MainButtons.SetActive(false);
		LevelPicker.SetActive(true);
	}

	public void CloseLevelPick() {
		if (!inputcheck)
			return;

		MainButtons.SetActive(true);
		LevelPicker.SetActive(false);
	}

	public void StartGame(int level = 0) {
		if (!this.inputcheck)
			return;

		this.inputcheck = false;
		StartCoroutine(startGame());
		PlayerPrefs.SetInt("loadLevel", level);
	}

	IEnumerator startGame() {
		AsyncOperation op = SceneManager.LoadSceneAsync("game");
		// Activation is held back so the scene switches only after the fade, about one second from
		// full alpha.
		op.allowSceneActivation = false;

		CanvasGroup cg = this.GetComponent<CanvasGroup>();

		while (cg.alpha > 0) {
			cg.alpha -= Time.deltaTime;
			yield return null;
		}

		op.allowSceneActivation = true;
	}

	public void OpenTutorial() {
		return;
	}

	public void OpenAbout() {
		return;
	}

	public void QuitGame() {
		if (!this.inputcheck)
			return;
		
		Application.Quit();
	}

	public List<Utils.Level> LoadLevelsFromXml() {
		XmlReader reader = XmlReader.Create(new StringReader((Resources.Load("LevelOrder") as TextAsset).text));

		List<Utils.Level> lvls = new List<Utils.Level>();

		reader.MoveToContent();
		reader.Read();
		reader.Read();
		// Reads past the root and one more node, then collects each element found at the depth
		// reached; the loop ends as soon as the reader leaves that depth.
		int depth = reader.Depth;

		while (reader.Depth == depth) {
			if (reader.NodeType == XmlNodeType.Element) {
				Utils.Level lvl = new Utils.Level();
				lvl.File = reader.GetAttribute("file");
				lvl.Name = reader.GetAttribute("name");
				lvl.Tip = reader.GetAttribute("tip");
				// bool.Parse needs a checkpoint attribute of true or false; a missing or other
				// value throws.
				lvl.Checkpoint = bool.Parse(reader.GetAttribute("checkpoint"));

				lvls.Add(lvl);
			}

			reader.Read();
		}


		reader.Close();
		return lvls;
	}
	
	public int GetLastLevel() {
		return PlayerPrefs.GetInt("level", 0);
		
	}
}
