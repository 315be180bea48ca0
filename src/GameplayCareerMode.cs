/*
 * Runs one timed career-mode shift in which the player rebuilds randomly generated burger orders
 * by tapping ingredient and add-on buttons. Start reads the day's target and timer from
 * GameManager, hides locked buttons and starts StartGame, which picks a burger set layout, fills
 * it with an order and starts the countdown. Each order is held in two pending lists, one served
 * front to back (ingredients) and one in any order (add-ons), with mirror copies so a wrong tap
 * can restart the same order. A completed order banks its points through ShowNextOption, which
 * builds the next order; when the countdown passes zero, TimeOver locks input and GameOver hands
 * the score to the scoreboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayCareerMode : BasePanel {

	/// <summary>
	/// Counts of unlocked ingredients and add-ons, set by InitializeArray; draws only use indices
	/// below these, so only the first that many entries of availableItems and availableAdons can
	/// appear in an order.
	/// </summary>
	private int availableItemsCount = 0;
	private int availableAdonsCount = 0;
	/// <summary>
	/// Index into burgerSets of the layout on show.
	/// </summary>
	private int currentOption = 0;
	private int rndIndex = 0;
	/// <summary>
	/// Number of add-ons the current order started with; AssignAdons uses it to pick a layout row
	/// and slot, and completion uses it to decide whether the +2 add-on bonus applies.
	/// </summary>
	private int adonsCount = 0;

	private GameObject itemClone = null;

	/// <summary>
	/// Pending ingredient ids in stacking order; each order is 1, then the random fillings, then 2,
	/// and only the head of the list is accepted as a tap.
	/// </summary>
	private List<int> itemsInOption = null;
	/// <summary>
	/// Snapshots of the full order taken by PopulateMirrorLists and copied back by PopulateLists
	/// after a wrong tap.
	/// </summary>
	private List<int> itemsInOptionMirror = null;
	/// <summary>
	/// Pending add-on ids; may hold duplicates because add-ons are drawn with repetition, and each
	/// matching tap removes one.
	/// </summary>
	private List<int> adonsInOption = null;
	private List<int> adonsInOptionMirror = null;
	/// <summary>
	/// Index pool for GenerateUniqueRandomNumber; the most recently drawn values sit at its end.
	/// </summary>
	private List<int> rndList = null;

	public int currCountdownValue = 0;
	public int currTargetValue = 0;
	/// <summary>
	/// Points earned by the order in progress; added to scoreLb only when the order is completed,
	/// and zeroed by a wrong tap.
	/// </summary>
	public int currScoreValue = 0;
	private bool isHandVisible = true;

	public UILabel timerLb = null;
	public UILabel targetLb = null;
	public UILabel scoreLb = null;
	public UILabel dayLb = null;
	public UILabel goalLb = null;
	public UILabel endServiceLb = null;
	public UILabel scoreAddLb = null;
	public UILabel expressionLb = null;

	public GameObject burger = null;
	public GameObject tray = null;
	public GameObject adonsParent = null;

	public UITexture itemTxt = null;
	public UITexture adonTxt = null;

	public Texture[] availableItems = null;
	public Texture[] availableAdons = null;

	public GameObject[] burgerSets = null;
	public GameObject[] adonsPositions = null;
	public GameObject[] burgerItems = null;
	public GameObject[] adonsItems = null;
	public Collider[] itemsColliders = null;
	public GameObject coinParticles = null;
	public GameObject[] ticks = null;
	public GameObject transparentImage = null;
	public GameObject highlightImage = null;
	/// <summary>
	/// Local y of the next ingredient placed on the burger: starts at 15 and grows by 10 per piece,
	/// so pieces one, two and three sit at 15, 25 and 35.
	/// </summary>
	public float offset = 15f;

	/// <summary>
	/// Resets the per-shift counters in GameManager and copies the career target into
	/// currTargetTimerMode, which TimeOver and the scoreboard compare the score against.
	/// </summary>
	private void Start() {
		MRUtilities.Instance.LogScreen("CareerMode_BurgerShop");
		MRUtilities.Instance.HideCrossPromoBanner();
		Singleton<SoundManager>.Instance.StopOneShotGameLoop();
		Singleton<GameManager>.Instance.gameMode = GameManager.GameMode.CareerMode;
		Singleton<GameManager>.Instance.numOfTrays = 0;
		Singleton<GameManager>.Instance.numOfburgers = 0;
		Singleton<GameManager>.Instance.numOfadons = 0;
		Singleton<GameManager>.Instance.currScoreTimerMode = 0;
		Singleton<GameManager>.Instance.currTargetTimerMode = Singleton<GameManager>.Instance.CareerModeTarget;
		transparentImage.GetComponent<TweenAlpha>().PlayForward();
		dayLb.text = "Day  " + Singleton<GameManager>.Instance.TotalDaysCount.ToString();
		goalLb.text = "Goal: " + Singleton<GameManager>.Instance.CareerModeTarget.ToString() + "M";
		// Hand hints are shown on the first two days only.
		if (Singleton<GameManager>.Instance.TotalDaysCount > 2) {
			isHandVisible = false;
		}
		InitializeArray();
		currCountdownValue = Singleton<GameManager>.Instance.CareerModeTimer;
		// Example: a 90-second timer shows 01:30.
		int minutes = Mathf.FloorToInt(currCountdownValue / 60F);
		int seconds = Mathf.RoundToInt(currCountdownValue % 60F);
		timerLb.text = minutes.ToString("00") + ":" + seconds.ToString("00");
		targetLb.text = Singleton<GameManager>.Instance.currTargetTimerMode.ToString();
		// The lists are created here because StartGame, running 2 s later, fills them.
		rndList = new List<int>();
		itemsInOption = new List<int>();
		itemsInOptionMirror = new List<int>();
		adonsInOption = new List<int>();
		adonsInOptionMirror = new List<int>();
		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Waits 2 s, then builds the first order, picking a layout from the first n burger sets, where
	/// n is the current difficulty's entry in levelDifficultySets.
	/// </summary>
	public IEnumerator StartGame() {
		yield return new WaitForSeconds(2f);
		currentOption = Random.Range(0, Singleton<GameManager>.Instance.levelDifficultySets[Singleton<GameManager>.Instance.currDifficultyLevel]);
		burgerSets[currentOption].SetActive(true);
		burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().ResetToBeginning();
		burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().PlayForward();
		burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().ResetToBeginning();
		burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().PlayForward();
		// The order matters: 1 goes first, then the random fillings, then 2, so the player must
		// tap 1 before anything else.
		itemsInOption.Add(1);
		AssignIngredientItemsToOptions(availableItems, "burger", itemsInOption, availableItemsCount, false);
		itemsInOption.Add(2);
		AssignIngredientItemsToOptions(availableAdons, "drinks", adonsInOption, availableAdonsCount, true);
		// Recorded before any add-on is served, so it holds the order's full add-on count.
		adonsCount = adonsInOption.Count;

		StartCoroutine(StartCountdown());
		// Mirrors must be taken after both lists are filled, since they are what a wrong tap
		// restores.
		PopulateMirrorLists();

		// The button for item id n is itemsColliders[n - 1]; the hand goes on the first expected
		// one.
		if(isHandVisible && itemsInOption.Count > 0) {
			itemsColliders[itemsInOption[0] - 1].transform.Find("hand").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Counts unlocked entries in both shop lists and hides the button of each locked one. Each
	/// button is matched by the position of its key in the dictionary's enumeration, so burgerItems
	/// and adonsItems must follow that order.
	/// </summary>
	public void InitializeArray() {
		int counter = 0;
		foreach (string key in Singleton<GameManager>.Instance.burgershop_itemsList.Keys) {
			if (!Singleton<GameManager>.Instance.burgershop_itemsList[key].isLocked) {
				availableItemsCount++;
			} else {
				burgerItems[counter].SetActive(false);
			}
			counter++;
		}

		counter = 0;
		foreach (string key in Singleton<GameManager>.Instance.burgershop_adonsList.Keys) {
			if (!Singleton<GameManager>.Instance.burgershop_adonsList[key].isLocked) {
				availableAdonsCount++;
			} else {
				adonsItems[counter].SetActive(false);
			}
			counter++;
		}
	}

	/// <summary>
	/// Shows the remaining time, waits a second and decrements until the value drops below zero; a
	/// 3-second timer shows 00:03, 00:02, 00:01 and 00:00, then calls TimeOver one second later.
	/// Each second below 10, including that last one, plays the warning sound and pulses the label
	/// red.
	/// </summary>
	public IEnumerator StartCountdown() {
		while (currCountdownValue >= 0) {
			int minutes = Mathf.FloorToInt(currCountdownValue / 60F);
			int seconds = Mathf.RoundToInt(currCountdownValue % 60F);
			timerLb.text = minutes.ToString("00") + ":" + seconds.ToString("00");
			yield return new WaitForSeconds(1f);
			currCountdownValue--;
			if (currCountdownValue < 10) {
				Singleton<SoundManager>.Instance.PlayRunningOutofTimeSound();
				timerLb.color = Color.red;
				timerLb.GetComponent<TweenScale>().ResetToBeginning();
				timerLb.GetComponent<TweenScale>().PlayForward();
			}
		}
		TimeOver();
	}

	/// <summary>
	/// Handles a tap on an ingredient button whose name is its numeric id. Only the head of
	/// itemsInOption is accepted: it is removed, a copy of itemTxt with that item's texture is
	/// stacked at offset, and the order scores a point. When both lists are empty the order
	/// completes, input is locked and ShowNextOption runs 1 s later; any other tap restarts the
	/// order through PressedWrongOption.
	/// </summary>
	public void IngredientsItemClicked(GameObject item) {
		if (itemsInOption.Count > 0 && int.Parse(item.name) == itemsInOption[0]) {
			// Clears pieces still waiting to be removed after an earlier wrong tap before this
			// piece is added.
			DestroyPendingBurgerItems();
			Singleton<SoundManager>.Instance.PlayBurgerItemSound(int.Parse(item.name) - 1);
			itemsInOption.RemoveAt(0);
			itemTxt.mainTexture = Resources.Load<Texture>("items/" + item.name);
			itemClone = NGUITools.AddChild(burger, itemTxt.gameObject);
			itemClone.transform.localPosition = new Vector3(0, offset, 0);
			itemClone.SetActive(true);
			burger.GetComponent<Animation>().Play();
			offset += 10;
			currScoreValue++;
			// Tick 0 marks the burger as done; otherwise the hand moves to the next expected
			// button.
			if(itemsInOption.Count == 0) {
				ticks[0].SetActive(true);
			} else {
				if (isHandVisible && itemsInOption.Count > 0) {
					itemsColliders[itemsInOption[0] - 1].transform.Find("hand").gameObject.SetActive(true);
				}
			}
			if(isHandVisible) {
				item.transform.Find("hand").gameObject.SetActive(false);
			}
			if (itemsInOption.Count == 0 && adonsInOption.Count == 0) {
				Singleton<SoundManager>.Instance.PlayTargetDoneSound();
				Singleton<GameManager>.Instance.numOfburgers++;
				// Orders with add-ons earn 2 extra points; for example, bun, two fillings, top and
				// a drink give 4 + 2 = 6.
				if (adonsCount > 0) {
					Singleton<GameManager>.Instance.numOfadons++;
					currScoreValue += 2;
				}
				tray.GetComponent<TweenPosition>().PlayForward();
				// Colliders stay off until ShowNextOption lays out the next order, so taps made
				// during the tray animation are ignored.
				DisableColliders();
				ShowCoinParticles();
				Invoke("ShowNextOption", 1f);
				ticks[0].SetActive(false);
				ticks[1].SetActive(false);
				ticks[2].SetActive(true);
			}
		} else {
			// Id 1 opens every order, so if it is still expected the tap gets the highlight and
			// the wrong-choice sound; a wrong tap later in the order gets the trash sound.
			if(itemsInOption.Count > 0 && itemsInOption[0] == 1) {
				highlightImage.GetComponent<TweenAlpha>().ResetToBeginning();
				highlightImage.GetComponent<TweenAlpha>().PlayForward();
				Singleton<SoundManager>.Instance.PlayWrongOptionSound();
			} else {
				Singleton<SoundManager>.Instance.PlayTrashSound();
			}
			// The hand is hidden here, and PressedWrongOption shows it again on the order's first
			// item.
			if (isHandVisible && itemsInOption.Count > 0) {
				itemsColliders[itemsInOption[0] - 1].transform.Find("hand").gameObject.SetActive(false);
			}
			PressedWrongOption();
		}
	}

	/// <summary>
	/// Add-ons can be served in any order: a tap is accepted if its id is anywhere in
	/// adonsInOption, and it removes one matching entry, so an order for the same drink twice needs
	/// two taps. The order completes here if the ingredients were already done, always with the +2
	/// bonus, since an add-on was just served.
	/// </summary>
	public void AdonsItemClicked(GameObject item) {
		if (adonsInOption.Contains(int.Parse(item.name))) {
			DestroyPendingBurgerItems();
			// The sound index is the id minus 13.
			Singleton<SoundManager>.Instance.PlayAdonsSound(int.Parse(item.name) - 13);
			// The layout row follows the order's add-on count: counts 1, 2 and 4 use rows 0, 1 and
			// 2 of adonsPositions.
			if (adonsCount == 1) {
				AssignAdons(0, item.name);
			}
			if (adonsCount == 2) {
				AssignAdons(1, item.name);
			}
			if (adonsCount == 4) {
				AssignAdons(2, item.name);
			}
			// Must come after AssignAdons, which reads the pending count to choose the slot.
			adonsInOption.Remove(int.Parse(item.name));
			if (adonsInOption.Count == 0){
				ticks[1].SetActive(true);
			}
			if (itemsInOption.Count == 0 && adonsInOption.Count == 0) {
				Singleton<SoundManager>.Instance.PlayTargetDoneSound();
				Singleton<GameManager>.Instance.numOfburgers++;
				Singleton<GameManager>.Instance.numOfadons++;
				currScoreValue += 2;
				tray.GetComponent<TweenPosition>().PlayForward();
				DisableColliders();
				ShowCoinParticles();
				Invoke("ShowNextOption", 1f);
				ticks[0].SetActive(false);
				ticks[1].SetActive(false);
				ticks[2].SetActive(true);
			}
		} else {
			Singleton<SoundManager>.Instance.PlayTrashSound();
			PressedWrongOption();
		}
	}

	/// <summary>
	/// Fills each child slot under the named container of the current set with a drawn texture,
	/// renames the slot to the texture's name and appends that name, parsed as an int, to
	/// itemsList, so texture names must be numeric ids. Ingredients are drawn through
	/// GenerateUniqueRandomNumber after rndList is refilled with 0 to availableCount - 1, while
	/// add-ons are drawn with repetition. The number of slots, not availableCount, sets the order's
	/// length.
	/// </summary>
	private void AssignIngredientItemsToOptions(Texture[] itemsArray, string itemTag, List<int> itemsList, int availableCount, bool isAdon){
		if(!isAdon) {
			for (int i = 0; i < availableCount; i++) {
				rndList.Add(i);
			}
		}
		for (int i = 0; i < burgerSets[currentOption].transform.Find(itemTag).childCount; i++) {
			if (!isAdon) {
				rndIndex = GenerateUniqueRandomNumber();
			} else {
				// Random.Range with ints excludes the top, so this draws from every unlocked add-on.
				rndIndex = Random.Range(0, availableCount);
			}
			burgerSets[currentOption].transform.Find(itemTag).GetChild(i).GetComponent<UITexture>().mainTexture = itemsArray[rndIndex];
			burgerSets[currentOption].transform.Find(itemTag).GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
			burgerSets[currentOption].transform.Find(itemTag).GetChild(i).GetComponent<TweenScale>().PlayForward();
			burgerSets[currentOption].transform.Find(itemTag).GetChild(i).name = itemsArray[rndIndex].name;
			itemsList.Add(int.Parse(itemsArray[rndIndex].name));
		}
	}

	/// <summary>
	/// Clones the slot template and places it at that slot's position under adonsParent. The slot
	/// index is the number already served: with adonsCount 2, the first tap uses child 0 and the
	/// second uses child 1.
	/// </summary>
	private void AssignAdons(int index, string itemName) {
		itemClone = NGUITools.AddChild(adonsParent, adonsPositions[index].transform.GetChild(adonsCount - adonsInOption.Count).gameObject);
		itemClone.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("items/" + itemName);
		itemClone.SetActive(true);
		itemClone.transform.localPosition = adonsPositions[index].transform.GetChild(adonsCount - adonsInOption.Count).localPosition;
	}

	/// <summary>
	/// Banks the finished order's points, clears the plates and ticks, swaps to a newly drawn
	/// burger set and builds the next order the same way StartGame does. The mirrors and rndList
	/// are cleared first so the new snapshot and draws don't mix with the old order.
	/// </summary>
	private void ShowNextOption() {
		// Counts completed orders for the scoreboard's tray line.
		Singleton<GameManager>.Instance.numOfTrays++;
		UpdatePlayerScore();
		currScoreValue = 0;
		ticks[0].SetActive(false);
		ticks[1].SetActive(false);
		ticks[2].SetActive(false);
		offset = 15f;
		NGUITools.DestroyChildren(burger.transform);
		NGUITools.DestroyChildren(adonsParent.transform);

		// The old set is hidden before the draw, which may pick the same index; that set is then
		// shown again.
		burgerSets[currentOption].SetActive(false);
		currentOption = Random.Range(0, Singleton<GameManager>.Instance.levelDifficultySets[Singleton<GameManager>.Instance.currDifficultyLevel]);
		burgerSets[currentOption].SetActive(true);

		burgerSets[currentOption].SetActive(true);
		burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().ResetToBeginning();
		burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().PlayForward();
		burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().ResetToBeginning();
		burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().PlayForward();

		itemsInOptionMirror.Clear();
		adonsInOptionMirror.Clear();
		rndList.Clear();
		itemsInOption.Add(1);
		AssignIngredientItemsToOptions(availableItems, "burger", itemsInOption, availableItemsCount, false);
		itemsInOption.Add(2);
		AssignIngredientItemsToOptions(availableAdons, "drinks", adonsInOption, availableAdonsCount, true);
		adonsCount = adonsInOption.Count;
		PopulateMirrorLists();
		// After time over the order stays on show but can no longer be served.
		if (!endServiceLb.gameObject.activeSelf) {
			EnableColliders();
		}
		if (isHandVisible && itemsInOption.Count > 0) {
			itemsColliders[itemsInOption[0] - 1].transform.Find("hand").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Restarts the current order: its points drop to 0, the placed pieces play their scale and
	/// fade tweens, and both pending lists are refilled from the mirrors. The pieces themselves are
	/// removed 0.26 s later by DesctroyBurgerItems.
	/// </summary>
	private void PressedWrongOption() {
		offset = 15f;
		currScoreValue = 0;
		ticks[0].SetActive(false);
		ticks[1].SetActive(false);
		ticks[2].SetActive(false);
		burger.GetComponent<TweenScale>().PlayForward();
		burger.GetComponent<TweenAlpha>().PlayForward();
		adonsParent.GetComponent<TweenScale>().PlayForward();
		adonsParent.GetComponent<TweenAlpha>().PlayForward();
		itemsInOption.Clear();
		adonsInOption.Clear();
		PopulateLists();
		if (isHandVisible && itemsInOption.Count > 0) {
			itemsColliders[itemsInOption[0] - 1].transform.Find("hand").gameObject.SetActive(true);
		}
		Invoke("DesctroyBurgerItems", 0.26f);
	}

	/// <summary>
	/// Removes the placed pieces and rewinds the tweens PressedWrongOption started, so the next
	/// pieces appear with the tweens at their start.
	/// </summary>
	private void DesctroyBurgerItems() {
		NGUITools.DestroyChildren(burger.transform);
		NGUITools.DestroyChildren(adonsParent.transform);
		burger.GetComponent<TweenScale>().ResetToBeginning();
		burger.GetComponent<TweenAlpha>().ResetToBeginning();
		adonsParent.GetComponent<TweenScale>().ResetToBeginning();
		adonsParent.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	// A wrong pick removes its pieces 0.26 s later; a piece placed before then would go with them,
	// so a correct tap removes them at once.
	private void DestroyPendingBurgerItems() {
		if (IsInvoking("DesctroyBurgerItems")) {
			CancelInvoke("DesctroyBurgerItems");
			DesctroyBurgerItems();
		}
	}

	/// <summary>
	/// The running total lives only in scoreLb's text, which TimeOver and GameOver parse back, so
	/// the text must hold an integer.
	/// </summary>
	private void UpdatePlayerScore() {
		scoreLb.text = (int.Parse(scoreLb.text) + currScoreValue).ToString();
		scoreLb.GetComponent<TweenScale>().ResetToBeginning();
		scoreLb.GetComponent<TweenScale>().PlayForward();
	}

	/// <summary>
	/// Appends rather than replaces, so callers clear the mirrors first when a new order is built.
	/// </summary>
	private void PopulateMirrorLists() {
		foreach(int val in itemsInOption) {
			itemsInOptionMirror.Add(val);
		}
		foreach (int val in adonsInOption) {
			adonsInOptionMirror.Add(val);
		}
	}

	/// <summary>
	/// Appends, so callers clear the live lists first, as PressedWrongOption does.
	/// </summary>
	private void PopulateLists() {
		foreach (int val in itemsInOptionMirror) {
			itemsInOption.Add(val);
		}
		foreach (int val in adonsInOptionMirror) {
			adonsInOption.Add(val);
		}
	}
	
	/// <summary>
	/// Ends the shift: locks input, plays the overlay fade in reverse over 1.5 s and shows the end
	/// label, which also stops ShowNextOption from re-enabling the buttons. The verdict compares
	/// only the banked score with the target, so points of an unfinished order don't count.
	/// </summary>
	private void TimeOver() {
		Singleton<SoundManager>.Instance.PlayTimeoutSound();
		Singleton<SoundManager>.Instance.StopInGameLoop();
		DisableColliders();
		transparentImage.GetComponent<TweenAlpha>().delay = 0f;
		transparentImage.GetComponent<TweenAlpha>().duration = 1.5f;
		transparentImage.GetComponent<TweenAlpha>().PlayReverse();
		endServiceLb.gameObject.SetActive(true);
		if (int.Parse(scoreLb.text) >= Singleton<GameManager>.Instance.currTargetTimerMode) {
			expressionLb.text = "Impressive";
		} else {
			expressionLb.text = "Oops..\n\nSo Close";
		}
		expressionLb.gameObject.SetActive(true);
		StartCoroutine(GameOver());
	}

	/// <summary>
	/// After 2.5 s, stores the final score where ScoreBoard reads it and opens the scoreboard.
	/// </summary>
	public IEnumerator GameOver() {
		yield return new WaitForSeconds(2.5f);
		Singleton<GameManager>.Instance.currScoreTimerMode = int.Parse(scoreLb.text);
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.ScoreBoard);
	}

	/// <summary>
	/// Draws from all but the last two entries of rndList, then moves the drawn value to the end,
	/// so a value just used can't come up in the next two draws. Example with five items: the list
	/// [0,1,2,3,4] gives an index from 0 to 2, say 1, which returns 1 and turns the list into
	/// [0,2,3,4,1], leaving 0, 2 and 3 for the next draw.
	/// </summary>
	private int GenerateUniqueRandomNumber() {
		int value = 0;
		int index = Random.Range(0, rndList.Count - 2);
		value = rndList[index];
		rndList.Remove(value);
		rndList.Add(value);
		return value;
	}

	/// <summary>
	/// Toggles input on every button listed in itemsColliders.
	/// </summary>
	private void DisableColliders() {
		foreach (Collider col in itemsColliders){
			col.enabled = false;
		}
	}

	private void EnableColliders() {
		foreach (Collider col in itemsColliders) {
			col.enabled = true;
		}
	}

	/// <summary>
	/// Shows the order's points as "+n" using the label's fade, move and scale tweens and spawns a
	/// coin effect under this panel; it must run before ShowNextOption zeroes currScoreValue.
	/// </summary>
	private void ShowCoinParticles(){
		Singleton<SoundManager>.Instance.PlayCoinsSound();
		scoreAddLb.text = "+" + currScoreValue;
		scoreAddLb.GetComponent<TweenAlpha>().ResetToBeginning();
		scoreAddLb.GetComponent<TweenAlpha>().PlayForward();
		scoreAddLb.GetComponent<TweenPosition>().ResetToBeginning();
		scoreAddLb.GetComponent<TweenPosition>().PlayForward();
		scoreAddLb.GetComponent<TweenScale>().ResetToBeginning();
		scoreAddLb.GetComponent<TweenScale>().PlayForward();
		itemClone = NGUITools.AddChild(gameObject, coinParticles);
		itemClone.transform.localPosition = new Vector3(0, 558, 0);
		itemClone.transform.localRotation = Quaternion.Euler(90, 0, 0);
		itemClone.SetActive(true);
	}
}
