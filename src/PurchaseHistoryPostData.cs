/*
 * Describes a purchase-history record. Construction stamps local time, device model and
 * manufacturer and sets Service; the caller fills Product.
 */
using System;

public class PurchaseHistoryPostData : PostData
{
	public string PurchaseDate;

	public string Product;

	public string Model;

	public string Manufacturer;

	public PurchaseHistoryPostData()
	{
		this.PurchaseDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		this.Model = Native.GetModel();
		this.Manufacturer = Native.GetManufacturer();
		this.Service = "purchase_history";
	}
}
