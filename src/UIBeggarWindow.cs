/*
 * Shows a two-step prompt: Show opens the like page, Like swaps to the rate page, and Rate records
 * it, opens rating, then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBeggarWindow : UIWindow {
	public GameObject ratePage;
	public GameObject likePage;

	public void Rate() {
		PreferencesManager.Instance.ShowBeggar();
		GameManager.Instance.Rate();
		Close();
	}

	public void Like() {
		likePage.SetActive(false);
		ratePage.SetActive(true);
	}

	public override void Show() {
		likePage.SetActive(true);
		ratePage.SetActive(false);
	}
}
