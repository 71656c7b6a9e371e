/*
 * Shows the localized store price for the product named by Coin, keeping the default label when
 * none is returned.
 */
using System;
using UnityEngine;

public class CoinItem : MonoBehaviour
{
	public tk2dTextMesh Label;

	public GameObject Coin;

	private void Start()
	{
		string text = Native.RequestPurchaseProductPrice(this.Coin.name);
		text = text.Replace("¥", "￥");
		if (!string.IsNullOrEmpty(text))
		{
			this.Label.text = text;
		}
	}
}
