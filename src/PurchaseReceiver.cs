/*
 * Receives purchase and review completions and passes them to PurchaseManager. Each purchase also
 * posts a history record, serialized to JSON, encrypted and sent as the form field "data" from a
 * coroutine.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class PurchaseReceiver : Singleton<PurchaseReceiver>
{
	public PurchaseManager purchaseManager;

	public void OnPurchaseCompleted(string item)
	{
		// Enum.Parse needs an exact PurchaseItems member name and throws ArgumentException for
		// anything else.
		this.Purchased((PurchaseItems)Enum.Parse(typeof(PurchaseItems), item));
	}

	public void Purchased(PurchaseItems item)
	{
		Debug.Log(item);
		this.purchaseManager.OnPurchaseCompleted(item);
		this.SendPurchaseHistory(item.ToString());
	}

	public void OnReviewCompleted()
	{
		this.purchaseManager.OnReviewCompleted();
	}

	public void SendPurchaseHistory(string product)
	{
		// The coroutine is hosted on GameManager.Service, not on this receiver.
		GameManager.Service.StartCoroutine(this.SendPurchaseHistoryCoroutine(product));
	}

	private IEnumerator SendPurchaseHistoryCoroutine(string product)
	{
		WWWForm form = new WWWForm();
		PurchaseHistoryPostData data = new PurchaseHistoryPostData();
		data.Product = product;
		form.AddField("data", ObjectExtends.Encrypt(JsonMapper.ToJson(data)));
		WWW request = new WWW("http://services.example", form);
		yield return request;
		yield break;
	}
}
