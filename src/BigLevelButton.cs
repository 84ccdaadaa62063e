/*
 * A level entry in the big level list. Pressing it asks the menu manager to start its level. It
 * loads its own normal, pressed and disabled sprites from Resources, and shows a row of point
 * images filled up to the level's saved score.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigLevelButton : MonoBehaviour {
	public MainMenuManager manager;
	public int lvlNum;
	public Button btn;
	public Text Number;
	public Text Title;
	public Image[] Points;

	public void StartLevel() {
		Debug.Log("Start:" + lvlNum);
		this.manager.StartGame(this.lvlNum);
	}

	public void SetupSprite() {
		SpriteState spriteState = new SpriteState();

		spriteState.pressedSprite = Resources.Load<Sprite>("Sprites/UI/levelbtn_pressed");
		spriteState.disabledSprite = Resources.Load<Sprite>("Sprites/UI/levelbtn_disabled");
		btn.image.sprite = Resources.Load<Sprite>("Sprites/UI/levelbtn_normal");

		btn.spriteState = spriteState;
	}

	public void SetupPoints(int score) {
		// A score of -1 means no score is stored, so every point image is hidden; the loop below
		// still gives them the empty sprite.
		if (score == -1) {
			foreach (Image point in Points) {
				point.enabled = false;
			}
		}

		for (int i = 0; i < Points.Length; ++i) {
			// Fills the first score points: with three images and a score of 2, images 0 and 1 are
			// full and image 2 is empty.
			if (i < score) {
				Points[i].sprite = Resources.Load<Sprite>("Sprites/UI/ui_point_full");
			}
			else {
				Points[i].sprite = Resources.Load<Sprite>("Sprites/UI/ui_point_empty");
			}
		}
	}
}
