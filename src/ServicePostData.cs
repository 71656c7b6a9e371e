/*
 * Fills the fields shared by service requests: local time to the second, the device language name,
 * the service name, an empty Version and a fixed store.
 */
using System;
using UnityEngine;

public class ServicePostData : PostData
{
    public string RequestDate;
    public string Store;
    public string Language;
    public string Version;

    public ServicePostData(string service)
    {
        this.RequestDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        this.Language = Application.systemLanguage.ToString();
        this.Service = service;
        this.Version = string.Empty;
        this.Store = "googleplay";
    }
}
