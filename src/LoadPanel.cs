/*
 * Level loading screen that waits for two signals, in either order: the panel's fade-in finishing
 * and the level load finishing. Only once both have arrived does it show the tap prompt and let a
 * tap hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadPanel : MonoBehaviour {

	
	public Text Level_number;
	public Text Level_name;
	public Text Level_tip;
	public Text Level_load;
	public Slider slider;

	bool input;
	bool panelalpha;

	public void SetInfo(string level_Name, string level_tip, bool checkpoint) {
		this.input = false;
		this.panelalpha = false;
		
		this.Level_name.text = level_Name;
		this.Level_tip.text = level_tip;
		this.Level_load.text = "Loading...";
		this.Level_number.text = (GameManager.Instance.CurrentLevel + 1).ToString();
	}

	public void SetPanelAlphaOk() {
		this.panelalpha = true;
		updateMsg();
	}

	public void LoadingCompleted() {
		this.input = true;
		updateMsg();
	}

	private void updateMsg() {
		if (this.input && panelalpha) {
			Level_load.text = "Tap to start...";
		}
	}

	public void onTap() {
		if (this.input && panelalpha) {
			// Both flags are cleared so that the tap acts only once, until SetInfo and the two
			// signals arm the panel again.
			this.input = false;
			this.panelalpha = false;
			UIManager.Instance.HideLoadPanel();
		}
	}
}
