/*
 * Holds one touch sample with read-only fields. One constructor copies a Unity Touch, and the
 * other builds a sample from raw values; MOUSE_POINTER_FINGER_ID is a reserved finger id for the
 * mouse pointer.
 */
using UnityEngine;

public struct tk2dUITouch {
	public const int MOUSE_POINTER_FINGER_ID = 9999;
	
	/// <summary>
	/// The call to this() is needed because a struct's auto-property backing fields must be
	/// assigned before the private setters can be used.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this() {
		this.phase = _phase;
		this.fingerId = _fingerId;
		this.position = _position;
		this.deltaPosition = _deltaPosition;
		this.deltaTime = _deltaTime;
	}

	public tk2dUITouch(Touch touch) : this() {
		this.phase = touch.phase;
		this.fingerId = touch.fingerId;
		this.position = touch.position;
		this.deltaPosition = touch.deltaPosition;
		this.deltaTime = touch.deltaTime;
	}	

	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }
	
	
	public override string ToString ()
	{
		// Gives text such as "Began,0,(10.0, 20.0),(0.0, 0.0),0". The vectors contain commas of
		// their own, so this text can't be split cleanly on commas.
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
