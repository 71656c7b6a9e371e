using UnityEngine;

public class GCMReceiver : MonoBehaviour {

}
