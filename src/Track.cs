/*
 * Each method writes one line to the Unity log: the event name followed by its arguments,
 * separated by spaces. Nothing is sent elsewhere.
 */
using UnityEngine;

// Analytics events, written to the log.
public static class Track
{
    public static void OnEnd()
    {
        Debug.Log("Track.OnEnd");
    }

    public static void OnMissionBegin(string mission)
    {
        Debug.Log("Track.OnMissionBegin " + mission);
    }

    public static void OnMissionCompleted(string mission)
    {
        Debug.Log("Track.OnMissionCompleted " + mission);
    }

    public static void OnReward(int amount, string reason)
    {
        Debug.Log("Track.OnReward " + amount + " " + reason);
    }

    public static void OnPurchase(string item, int number, int price)
    {
        // OnPurchase("coin5", 2, 100) logs "Track.OnPurchase coin5 x2 100".
        Debug.Log("Track.OnPurchase " + item + " x" + number + " " + price);
    }

    public static void OnChargeRequest(string orderId, string iapId, double amount, string currency, double virtualAmount, string paymentType)
    {
        Debug.Log("Track.OnChargeRequest " + orderId + " " + iapId + " " + amount + " " + currency + " " + virtualAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        Debug.Log("Track.OnChargeSuccess " + orderId);
    }
}
