/*
 * Each frame, moves Point by the device's tilt, keeping it within Radius of its parent's local
 * origin.
 */
using System;
using UnityEngine;

public class GravityChecker : MonoBehaviour
{
	private void Update()
	{
		Vector3 target = this.Point.transform.localPosition + new Vector3(Input.acceleration.x * this.SensitivityX, Input.acceleration.y * this.SensitivityY + this.OffsetY);
		Vector2 direction = new Vector2(0f, 0f) - new Vector2(target.x, target.y);
		direction.Normalize();
		// Caps the length at Radius, so Radius 64 and a target of (80, 60), at distance 100, give
		// (51.2, 38.4).
		float distance = Mathf.Min(Vector2.Distance(new Vector2(0f, 0f), target), this.Radius);
		Vector2 clamped = new Vector2(0f, 0f) + direction * -distance;
		this.Point.transform.localPosition = new Vector3(clamped.x, clamped.y, this.Point.transform.localPosition.z);
	}

	public float SensitivityX;

	public float SensitivityY;

	public float OffsetY;

	public GameObject Point;

	public float Radius = 64f;
}
