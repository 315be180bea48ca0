/*
 * Announces the item unlocked by the last career win, then continues into the next career shift.
 */
using UnityEngine;

public class NewItem : BasePanel {

	public UILabel itemNameLb = null;
	public UITexture unlockedItem = null;

	/// <summary>
	/// UnlockItemIndex was advanced past the new item when it was unlocked, so the item is at
	/// UnlockItemIndex - 1; its texture is loaded from items/ by its id.
	/// </summary>
	void Start () {
		MRUtilities.Instance.LogScreen("NewItemUnlocked_BurgerShop");
		MRUtilities.Instance.HideCrossPromoBanner();
		Singleton<GameManager>.Instance.isNewItemUnlocked = false;
		itemNameLb.text = Singleton<GameManager>.Instance.itemsNames[Singleton<GameManager>.Instance.UnlockItemIndex - 1];
		unlockedItem.mainTexture = Resources.Load<Texture>("items/" + Singleton<GameManager>.Instance.itemsToUnlockIndex[Singleton<GameManager>.Instance.UnlockItemIndex - 1]);
	}

	public void ContinuedButtonClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.CareerMode);
	}
}
