/*
 * Serializable record of one app request, which JsonMapper fills by matching JSON key names.
 */
using System;

[Serializable]
public class FacebookAppRequestData
{
    public string request_id;
    public string message;
}
