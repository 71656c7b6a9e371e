/*
 * Shows one app request's message; the panel fills No, Button and Tag.
 */
using UnityEngine;

public class FacebookAppRequestsItem : MonoBehaviour
{
	public UILabel No;
	public UILabel Message;
	public UIButtonMessage Button;
	public object Tag;

	public void Refresh(FacebookAppRequestData data)
	{
		Message.text = data.message;
	}
}
