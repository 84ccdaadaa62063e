/*
 * Shows the player's current health as three heart images, each either full or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPBar : MonoBehaviour {

	public Image[] Hearts;
	public Sprite Full;
	public Sprite Empty;

	public void UpdateHP() {
		// Health 2, for example, gives two full hearts and then one empty; a value outside 0 to 3
		// matches no case and leaves the sprites as they were.
		switch (GameManager.Instance.Player.health.Current) {
		case 0:
			this.Hearts[0].sprite = Empty;
			this.Hearts[1].sprite = Empty;
			this.Hearts[2].sprite = Empty;
			break;
		case 1:
			this.Hearts[0].sprite = Full;
			this.Hearts[1].sprite = Empty;
			this.Hearts[2].sprite = Empty;
			break;
		case 2:
			this.Hearts[0].sprite = Full;
			this.Hearts[1].sprite = Full;
			this.Hearts[2].sprite = Empty;
			break;
		case 3:
			this.Hearts[0].sprite = Full;
			this.Hearts[1].sprite = Full;
			this.Hearts[2].sprite = Full;
			break;
		}
	}
}
