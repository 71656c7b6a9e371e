/*
 * Coin shop: Buy requests the pressed button's Tag name as product id, opening refreshes the
 * "x"-prefixed coin label, and closing re-enables the hint NGUI camera.
 */
using UnityEngine;

public class Shop2Panel : Panel {
	
	public tk2dTextMesh CoinLabel;

	public void Buy(Button button) {
		Native.RequestPurchase(button.Tag.name);
	}
	
	protected override void OnPanelShowing() {
		UpdateCoin();
	}

	void OnEnable() {
		// Moves the Foreground hierarchy onto this panel's layer each time it is enabled.
		Foreground.gameObject.SetLayer(base.gameObject.layer, true);
	}

	protected override void OnPanelHided ()
	{
		Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = true;
	}

	public void UpdateCoin() {
		CoinLabel.text = "x"+ItemController.Instance.Coin.Value;
	}
}
