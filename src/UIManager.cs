/*
 * Single persistent owner of the in-game panels: the first instance survives scene loads, and
 * later copies destroy themselves. It fades a full-screen overlay and the loading panel in and out
 * with coroutines, and tells the game manager when the overlay is fully shown or hidden. Loading
 * runs as a chain. ShowLoadPanel fills the info and fades the panel in; the panel then waits for
 * LoadCompleted. After the tap, HideLoadPanel fades it out and hides the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIManager : MonoBehaviour {
	private static UIManager instance;

	public HPBar HPBar;
	public Image OverlayPanel;
	public GameOverPanel GameOverPanel;
	public PausePanel PausePanel;
	public EndPanel EndPanel;
	public LoadPanel LoadPanel;
	public SignPanel SignPanel;

	public bool IsPauseOpen { get { return this.PausePanel.isActiveAndEnabled; } }
	public bool IsSignOpen { get { return this.SignPanel.isActiveAndEnabled; } }

	public static UIManager Instance {
		get {	
			return instance;
		}
	}

	void Awake() {
		if (instance != null) {
            Destroy(gameObject);
			return;
		}

		instance = this;
	    DontDestroyOnLoad(gameObject);
	    // The overlay starts active, so the first scene stays covered until it is hidden.
	    OverlayPanel.gameObject.SetActive(true);
	}

	public void HideOverlay() {
		// Alpha is set to zero at once so that a later fade-in starts from transparent.
		Color c = OverlayPanel.color;
		c.a = 0;
		OverlayPanel.color = c;
		OverlayPanel.gameObject.SetActive(false);
		GameManager.Instance.OverlayHidden();
	}

	public void ShowOverlay() {
		StartCoroutine(FadeInOverlay());
	}

	public void ShowGameOverPanel() {
		this.GameOverPanel.gameObject.SetActive(true);
	}

	public void HideGameOverPanel() {
		this.GameOverPanel.gameObject.SetActive(false);
	}

	public void ShowLoadPanel(string level_name, string level_info, bool checkpoint) {
		this.LoadPanel.SetInfo(level_name, level_info, checkpoint);
		StartCoroutine(FadeInLoading());
	}

	public void HideLoadPanel() {
		StartCoroutine(FadeOutLoading());
	}

	public void LoadCompleted() {
		this.LoadPanel.LoadingCompleted();
	}

	public void ShowPausePanel() {
		// The pause panel opens only during the player's turn; calls at other times are ignored.
		if (GameManager.Instance.CurrentGameState == GameManager.GameState.PlayerTurn) {
			this.PausePanel.gameObject.SetActive(true);
		}
	}

	public void HidePausePanel() {
		this.PausePanel.gameObject.SetActive(false);
	}

	public void ShowEndPanel() {
		this.EndPanel.gameObject.SetActive(true);
	}

	public void HideEndPanel() {
		this.EndPanel.gameObject.SetActive(false);
	}

	public void ShowSignPanel() {
		this.SignPanel.gameObject.SetActive(true);
	}

	public void HideSignPanel() {
		this.SignPanel.gameObject.SetActive(false);
		InputManager.Instance.ResetInputDelay();
	}

	IEnumerator FadeOutOverlay() {
		Color c = OverlayPanel.color;
		while (c.a > 0) {
			// At one alpha unit per second, a fade from full takes about one second before
			// OverlayHidden is reported.
			c.a -= Time.deltaTime;
			OverlayPanel.color = c;

			yield return null;
		}
		OverlayPanel.gameObject.SetActive(false);
		GameManager.Instance.OverlayHidden();
	}

	IEnumerator FadeInOverlay() {
		Color c = OverlayPanel.color;
		OverlayPanel.gameObject.SetActive(true);
		while (c.a < 1) {
			// At 0.8 per second, a fade from 0 to 1 takes about 1.25 seconds before OverlayShown
			// is reported.
			c.a += Time.deltaTime * 0.8f;
			OverlayPanel.color = c;

			yield return null;
		}

		GameManager.Instance.OverlayShown();
	}

	IEnumerator FadeOutLoading() {
		CanvasGroup cg = this.LoadPanel.GetComponent<CanvasGroup>();

		while (cg.alpha > 0) {
			// At 1.5 per second, a full fade-out takes about two thirds of a second; the overlay
			// is hidden only after the panel.
			cg.alpha -= Time.deltaTime * 1.5f;


			yield return null;
		}

		this.LoadPanel.gameObject.SetActive(false);
		this.HideOverlay();
	}

	IEnumerator FadeInLoading() {
		this.LoadPanel.gameObject.SetActive(true);
		CanvasGroup cg = this.LoadPanel.GetComponent<CanvasGroup>();

		while (cg.alpha < 1) {
			cg.alpha += Time.deltaTime * 1.5f;

			yield return null;
		}

		// Tells the panel its fade-in has ended, one of the two signals it needs before it accepts
		// a tap.
		this.LoadPanel.SetPanelAlphaOk();
	}


}
