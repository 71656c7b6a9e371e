using UnityEngine;

public class GCMReceiver : MonoBehaviour {

	public string RegistrationId;

	// The device answers RequestRegistrationId here.
	void OnRegistered(string id) {
		RegistrationId = id;
	}
}
