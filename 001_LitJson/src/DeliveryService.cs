using System;
using System.Collections.Generic;
using Communications;
using LitJson;

[Serializable]
public class DeliveryService
{
    // Messages the server delivers to the player, as [{"message":"..."}]; "*" gives none.
    public void GetDeliveries(Action<List<string>> callback)
    {
        PrivateServer.Post(new ServicePostData(Services.Delivery), (string text) =>
        {
            List<string> messages = new List<string>();
            JsonData deliveries = text == null ? null : JsonMapper.ToObject(text);
            for (int i = 0; deliveries != null && i < deliveries.Count; i++)
            {
                messages.Add(Convert.ToString(deliveries[i]["message"]));
            }
            callback(messages);
        });
    }
}
