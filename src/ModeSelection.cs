/*
 * Mode selection panel, where Career is always open and the Timer and Creator buttons stay dimmed
 * and untappable until TotalDaysCount reaches 5, with a background collider switched on in their
 * place. A flag set by the scoreboard when that fifth day is continued plays confetti and a
 * celebration sound once.
 */
using UnityEngine;

public class ModeSelection : BasePanel {

	public GameObject timeModeBtn = null;
	public GameObject creatorModeBtn = null;
	public GameObject textPopup = null;
	public Collider backgroundCol = null;
	public GameObject confettiParticle = null;

	private void Start() {
		MRUtilities.Instance.LogScreen("GameModes_BurgerShop");
		MRUtilities.Instance.HideCrossPromoBanner();
		Singleton<SoundManager>.Instance.PlayBackgroundSound();
		if (Singleton<GameManager>.Instance.TotalDaysCount < 5) {
			timeModeBtn.GetComponent<UITexture>().alpha = 0.5f;
			creatorModeBtn.GetComponent<UITexture>().alpha = 0.5f;
			timeModeBtn.GetComponent<BoxCollider>().enabled = false;
			creatorModeBtn.GetComponent<BoxCollider>().enabled = false;
			backgroundCol.enabled = true;
		} else {
			backgroundCol.enabled = false;
		}
		// The flag is cleared at once, so the confetti plays only on the first visit.
		if (Singleton<GameManager>.Instance.isParticleShown) {
			Singleton<GameManager>.Instance.isParticleShown = false;
			Singleton<SoundManager>.Instance.PlayCelebrationSound();
			confettiParticle.SetActive(true);
		}
	}
	
	public void CareerModeClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		MRUtilities.Instance.LogEvent ("Game Mode", "Career", "Selected");
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.CalenderScene);
	}
	
	public void TimeModeClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		MRUtilities.Instance.LogEvent ("Game Mode", "Timer", "Selected");
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.TimerMode);
	}
	
	public void BurgerModeClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		MRUtilities.Instance.LogEvent ("Game Mode", "Creator", "Selected");
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.MakerMode);
	}

	/// <summary>
	/// Plays the popup's slide and keeps the background collider off for 2.8 s, so repeated taps
	/// can't restart the slide midway.
	/// </summary>
	public void BtnPressed() {
		backgroundCol.enabled = false;
		textPopup.GetComponent<TweenPosition>().ResetToBeginning();
		textPopup.GetComponent<TweenPosition>().PlayForward();
		Invoke("EnableBackgroundCollider", 2.8f);
	}

	private void EnableBackgroundCollider() {
		backgroundCol.enabled = true;
	}
}
