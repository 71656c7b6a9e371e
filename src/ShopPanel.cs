/*
 * Coin shop: Buy requests the pressed button's Tag name as product id, showing refreshes the coin
 * label, hiding re-enables the hint NGUI camera.
 */
using UnityEngine;

public class ShopPanel : Panel {
	
	public tk2dTextMesh CoinLabel;
	
	public void Buy(Button button) {
		Native.RequestPurchase(button.Tag.name);
	}
	
	protected override void OnPanelShowing() {
		UpdateCoin();
	}

    protected override void OnPanelHided()
    {
        Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = true;
    }

	public void UpdateCoin() {
		CoinLabel.text = "x"+ItemController.Instance.Coin.Value;
	}
}
