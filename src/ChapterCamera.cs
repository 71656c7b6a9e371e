/*
 * Holds a single inspector-assigned Camera reference, GameCamera, and has no behavior.
 */
using UnityEngine;

public class ChapterCamera : MonoBehaviour {

    public Camera GameCamera;
}
