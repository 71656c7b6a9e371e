/// <summary>
/// Request service names, written into PostData.Service by ServicePostData subclasses.
/// </summary>
public class Services
{
	public const string Ranking         = "ranking";
	public const string PurchaseHistory = "purchase_history";
	public const string Delivery        = "delivery";
	public const string DailyPresent    = "daily_present";
}
