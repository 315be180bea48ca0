/*
 * Main menu panel: on start it logs the screen and plays background music; Play opens mode
 * selection, and the other two buttons open store pages in the platform's app market.
 */
using UnityEngine;

public class MainMenu_Burger : BasePanel {
	
	public UIInput deviceID = null;

	private void Start(){
		MRUtilities.Instance.LogScreen("MainMenu_BurgerShop");
		MRUtilities.Instance.HideCrossPromoBanner();
		Singleton<SoundManager>.Instance.PlayBackgroundSound();	
	}
	
	public void PlayBtnClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.ModeSelection);
	}

	public void RateUsBtnClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		Application.OpenURL ("market://details?id=com.vallelio.burgershop");
	}

	public void MorefunBtnClicked() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		Application.OpenURL ("market://search?q=pub:GalviNex+Studios");
	}
}
