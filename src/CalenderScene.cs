using UnityEngine;

/// <summary>
/// The career calendar: the current day and month, then the day's round, or the new-item screen
/// first when the last win unlocked an item.
/// </summary>
public class CalenderScene : BasePanel {

	public UILabel dayLb = null;

	void Start () {
		MRUtilities.Instance.LogScreen("CalenderScene");
		MRUtilities.Instance.HideCrossPromoBanner();
		dayLb.text = "Day " + Singleton<GameManager>.Instance.CurrentDayIndex + ", Month " + Singleton<GameManager>.Instance.CurrentMonth;
	}

	public void PlayBtnClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		if (Singleton<GameManager>.Instance.isNewItemUnlocked) {
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.NewItem);
		} else {
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.CareerMode);
		}
	}
}
