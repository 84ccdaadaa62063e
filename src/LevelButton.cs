/*
 * Grid button for one level. Pressing it asks the menu manager to start that level, and
 * SetupSprite picks the checkpoint or the plain sprite set for its normal, pressed and disabled
 * looks.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	public MainMenuManager manager;
	public int lvlNum;
	public bool checkpoint;
	public Button btn;
	public Text btnText;

	public void StartLevel() {
		Debug.Log ("Start:" + lvlNum);
		this.manager.StartGame(this.lvlNum);
	}

	public void SetupSprite() {
		SpriteState spriteState = new SpriteState();


		if (checkpoint) {
			spriteState.pressedSprite = Resources.Load<Sprite>("Sprites/UI/checkbtn_pressed");
			spriteState.disabledSprite = Resources.Load<Sprite>("Sprites/UI/checkbtn_disabled");
			btn.image.sprite = Resources.Load<Sprite>("Sprites/UI/checkbtn_normal");
		}
		else {
			spriteState.pressedSprite = Resources.Load<Sprite>("Sprites/UI/levelbtn_pressed");
			spriteState.disabledSprite = Resources.Load<Sprite>("Sprites/UI/levelbtn_disabled");
			btn.image.sprite = Resources.Load<Sprite>("Sprites/UI/levelbtn_normal");
		}

		// The sprite state is a struct built locally, so it only takes effect once it is assigned
		// back to the button.
		btn.spriteState = spriteState;
	}
}
