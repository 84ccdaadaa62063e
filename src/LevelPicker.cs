/*
 * Builds the level list when the picker wakes. It reads the level order from XML through the menu
 * manager and the furthest unlocked level from saved prefs, then creates one big button per level
 * inside the scroll content. Levels up to the last seen one show their name and can be pressed;
 * later ones show question marks and grey text, and are disabled. Each button's points come from
 * the score saved for that level's index, or -1 when none is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelPicker : MonoBehaviour {
	const int PAGE_BUTTONS = 18;
	int maxPages;

	public LevelButton ButtonPrefab;
	public GridLayoutGroup grid;

	public BigLevelButton BigButtonPrefab;

	public VerticalLayoutGroup ScrollContent;

	public MainMenuManager manager;
	public Text currentPage;
	public Button nextPageBtn;
	public Button prevPageBtn;

	List<Utils.Level> lvls;
	int lastSeen;

	void Awake() {
		lvls = manager.LoadLevelsFromXml();
		lastSeen = manager.GetLastLevel();

		Debug.Log("lastSeen: " + lastSeen);


		drawLevelPage();
	}

	void clearLevelGrid() {
		foreach (Transform child in ScrollContent.transform) {
			Destroy(child.gameObject);
		}
	}

	void drawLevelPage() {
		clearLevelGrid();

		for (int i = 0; i < lvls.Count; ++i) {
			BigLevelButton bigBtn = Instantiate(BigButtonPrefab);
			bigBtn.manager = manager;
			bigBtn.lvlNum = i;
			bigBtn.transform.SetParent(ScrollContent.transform, false);
			bigBtn.SetupSprite();

			// With a lastSeen of 2, indices 0 to 2 are unlocked; they are labelled 1 to 3 below.
			bool unlocked = i <= lastSeen;
			if (unlocked)
			{
				Debug.Log("seen: " + unlocked);
				bigBtn.Title.text = lvls[i].Name;
				bigBtn.btn.interactable = true;
			}
			else {
				Debug.Log("not seen: " + unlocked);

				bigBtn.Title.text = "???";
				bigBtn.Number.color = new Color(0.3f, 0.3f, 0.3f, 1);
				bigBtn.Title.color = new Color(0.35f, 0.35f, 0.35f, 1);
				bigBtn.btn.interactable = false;
			}

			bigBtn.Number.text = (i+1).ToString();
			bigBtn.SetupPoints(PlayerPrefs.GetInt(GameManager.SCORE_PREF + i, -1));
		}
	}
}
