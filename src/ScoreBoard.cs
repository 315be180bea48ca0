/*
 * Shows the result of a career or timer shift from the counters the gameplay panel left in
 * GameManager. The counts appear one after another, then the money total counts up to the score
 * and the success or failure buttons appear. A score at or above the target advances progression
 * at once in CheckValuesRelatedToModes, so replaying or continuing starts from the updated state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreBoard : BasePanel {
	/// <summary>
	/// Value reached so far by the money count-up.
	/// </summary>
	private int index = 0;
	public UILabel trayCountLb = null;
	public UILabel burgerCountLb = null;
	public UILabel adonsCountLb = null;
	public UILabel cashLb = null;
	public UILabel moneyLb = null;
	public UILabel coinsLb = null;
	public UILabel targetLb = null;
	public GameObject goodjobTxt = null;
	public GameObject newrecordTxt = null;
	public GameObject replayBtn = null;
	public GameObject continueBtn = null;
	public GameObject tick = null;
	public GameObject cross = null;
	public GameObject conffetiParticle = null;

	void Start () {
		MRUtilities.Instance.HideCrossPromoBanner();
		MRUtilities.Instance.ShowInterstitialAd(true);
		Singleton<SoundManager>.Instance.PlayBackgroundSound();
		StartCoroutine(ShowScore(trayCountLb, Singleton<GameManager>.Instance.numOfTrays, 0.5f, "x "));
		StartCoroutine(ShowScore(burgerCountLb, Singleton<GameManager>.Instance.numOfburgers, 1f, "x "));
		StartCoroutine(ShowScore(adonsCountLb, Singleton<GameManager>.Instance.numOfadons, 1.5f, "x "));
		// The score splits into cash and coins by integer division; for example, a score of 25
		// gives 25*70/100 + 1 = 18 cash and 25*30/100 = 7 coins.
		StartCoroutine(ShowScore(cashLb, ((Singleton<GameManager>.Instance.currScoreTimerMode * 70 / 100) + 1), 2f, string.Empty));
		StartCoroutine(ShowScore(coinsLb, ((Singleton<GameManager>.Instance.currScoreTimerMode * 30 / 100)), 2.5f, string.Empty));
		// Counts up one step every 0.03 s from 3 s on; a score of 40 takes 41 ticks, about 1.2 s.
		InvokeRepeating("ShowScoreAnimation", 3f, 0.03f);
		if (Singleton<GameManager>.Instance.gameMode == GameManager.GameMode.CareerMode) {
			MRUtilities.Instance.LogScreen("ScoreBoard_CareerMode_BurgerShop");
			targetLb.text = Singleton<GameManager>.Instance.CareerModeTarget + "M";
		} else {
			MRUtilities.Instance.LogScreen("ScoreBoard_TimerMode_BurgerShop");
			targetLb.text = Singleton<GameManager>.Instance.TimerModeTarget + "M";
		}
		// Progression is applied here, while the results are shown, before any button is pressed.
		if (Singleton<GameManager>.Instance.currScoreTimerMode >= Singleton<GameManager>.Instance.currTargetTimerMode) {
			CheckValuesRelatedToModes();
		} else {
			if (Singleton<GameManager>.Instance.gameMode == GameManager.GameMode.CareerMode) {
				MRUtilities.Instance.LogEvent("Failed", "Career Mode", Singleton<GameManager>.Instance.currScoreTimerMode.ToString());
			} else {
				MRUtilities.Instance.LogEvent("Failed", "Timer Mode", Singleton<GameManager>.Instance.currScoreTimerMode.ToString());
			}
		}
	}

	private IEnumerator ShowScore(UILabel lb, int val, float delay, string prefix) {
		yield return new WaitForSeconds(delay);
		Singleton<SoundManager>.Instance.PlayScoreSound();
		lb.text = prefix + val.ToString();
	}

	private void ShowScoreAnimation() {
		Singleton<SoundManager>.Instance.PlayScoreCountSound();
		index ++;
		if (index <= Singleton<GameManager>.Instance.currScoreTimerMode) {
			moneyLb.text = "= " + index.ToString() + "M";
		} else {
			// Once the count passes the score, the repeats stop and either the tick-and-continue
			// set or the cross-and-replay set is shown, by the same comparison Start uses.
			Singleton<SoundManager>.Instance.StopInGameLoop();
			CancelInvoke("ShowScoreAnimation");
			if (Singleton<GameManager>.Instance.currScoreTimerMode >= Singleton<GameManager>.Instance.currTargetTimerMode) {
				Singleton<SoundManager>.Instance.PlayCelebrationSound();
				newrecordTxt.SetActive(true);
				tick.SetActive(true);
				continueBtn.SetActive(true);
				conffetiParticle.SetActive(true);
			} else {
				Singleton<SoundManager>.Instance.PlayLevelFailSound();
				replayBtn.SetActive(true);
				cross.SetActive(true);
				goodjobTxt.SetActive(true);
			}
		}
	}

	public void ReplayBtnClicked() {
		if (Singleton<GameManager>.Instance.gameMode == GameManager.GameMode.CareerMode) {
			GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.CareerMode);
		} else {
			GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.TimerMode);
		}
	}

	/// <summary>
	/// A career win that brought TotalDaysCount to exactly 5 returns to mode selection with the
	/// confetti flag set, and the other modes are open there. Other career wins return to the
	/// calendar, and timer mode returns to its own panel.
	/// </summary>
	public void ContinueBtnClicked() {
		if (Singleton<GameManager>.Instance.gameMode == GameManager.GameMode.CareerMode) {
			if (Singleton<GameManager>.Instance.TotalDaysCount == 5) {
				Singleton<GameManager>.Instance.isParticleShown = true;
				GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.ModeSelection);
			} else {
				GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.CalenderScene);
			}
		} else {
			GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.TimerMode);
		}
	}

	/// <summary>
	/// Career wins advance the calendar, the day total, difficulty, unlocks, the target and the
	/// timer; timer wins raise the timer target.
	/// </summary>
	private void CheckValuesRelatedToModes() {
		if (Singleton<GameManager>.Instance.gameMode == GameManager.GameMode.CareerMode) {
			MRUtilities.Instance.LogEvent("Target Achieved", "Career Mode", Singleton<GameManager>.Instance.currScoreTimerMode.ToString());
			// The day index skips multiples of 7: from 6 it goes to 7 and straight on to 8.
			Singleton<GameManager>.Instance.CurrentDayIndex ++;
			if (Singleton<GameManager>.Instance.CurrentDayIndex % 7 == 0) {
				Singleton<GameManager>.Instance.CurrentDayIndex ++;
			}
			Singleton<GameManager>.Instance.TotalDaysCount ++;
			// Passing the month's length resets the index to day 1 of the next month; the skip for
			// multiples of 7 is not checked again for that day.
			if (Singleton<GameManager>.Instance.CurrentDayIndex > Singleton<GameManager>.Instance.daysInMonths[Singleton<GameManager>.Instance.CurrentMonth - 1]) {
				Singleton<GameManager>.Instance.CurrentDayIndex = 1;
				Singleton<GameManager>.Instance.CurrentMonth ++;
			}
			// Checks run from the highest threshold down, as in GameManager.Awake.
			if (Singleton<GameManager>.Instance.TotalDaysCount > Singleton<GameManager>.Instance.midLevelDays) {
				// Example: with beginnerDays 5 and midLevelDays 10, a total of 7 days gives
				// MidLevel.
				Singleton<GameManager>.Instance.currDifficultyLevel = GameManager.DifficultyLevel.AdvancedLevel;
			} else	if (Singleton<GameManager>.Instance.TotalDaysCount > Singleton<GameManager>.Instance.beginnerDays) {
				Singleton<GameManager>.Instance.currDifficultyLevel = GameManager.DifficultyLevel.MidLevel;
			} else	if (Singleton<GameManager>.Instance.TotalDaysCount > Singleton<GameManager>.Instance.trainingdays) {
				Singleton<GameManager>.Instance.currDifficultyLevel = GameManager.DifficultyLevel.BeginnerLevel;
			} else {
				Singleton<GameManager>.Instance.currDifficultyLevel = GameManager.DifficultyLevel.Training;
			}
			// At most one item unlocks per win, once TotalDaysCount passes that item's day count;
			// the NewItem panel clears the flag again.
			if (Singleton<GameManager>.Instance.UnlockItemIndex < Singleton<GameManager>.Instance.numOfDaysToUnlockItems.Length) {
				if (Singleton<GameManager>.Instance.TotalDaysCount > Singleton<GameManager>.Instance.numOfDaysToUnlockItems[Singleton<GameManager>.Instance.UnlockItemIndex]) {
					Singleton<GameManager>.Instance.isNewItemUnlocked = true;
					Singleton<GameManager>.Instance.itemsToUnlock[Singleton<GameManager>.Instance.UnlockItemIndex].isLocked = false;
					Singleton<GameManager>.Instance.UnlockItemIndex ++;
				}
			}
			// The remainder by 1 is always 0, so every career win raises the target by 2.
			if (Singleton<GameManager>.Instance.TotalDaysCount % 1 == 0) {
				Singleton<GameManager>.Instance.CareerModeTarget = Singleton<GameManager>.Instance.CareerModeTarget + 2;
			}
			if (Singleton<GameManager>.Instance.TotalDaysCount % 10 == 0) {
				// Every tenth day the round gets five more seconds; the target keeps its +2.
				Singleton<GameManager>.Instance.CareerModeTimer = Singleton<GameManager>.Instance.CareerModeTimer + 5;
			}
		} else {
			MRUtilities.Instance.LogEvent("Target Achieved", "Timer Mode", Singleton<GameManager>.Instance.currScoreTimerMode.ToString());
			// In the same way, every timer win raises the timer target by 23.
			if (Singleton<GameManager>.Instance.TimerModeWins % 1 == 0) {
				Singleton<GameManager>.Instance.TimerModeTarget = Singleton<GameManager>.Instance.TimerModeTarget + 23;
			}
		}
	}
}
