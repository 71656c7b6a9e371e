/*
 * Keeps a frame time for UI that ignores Time.timeScale. While running, the scaled delta is
 * divided back out; while paused, it uses the real time elapsed, capped at 0.1/1.5 (about 0.067
 * s). Init seeds the real-time reference, and Update must run once each frame.
 */
using UnityEngine;

public static class tk2dUITime {
	
	private static float _deltaTime = 1.0f/60.0f;
	public static float deltaTime { get { return _deltaTime; } }

	private static double lastRealTime;
	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update() {
		float realTime = Time.realtimeSinceStartup;
		// Limit to 15fps
		if (Time.timeScale < 0.001f) 
			_deltaTime = Mathf.Min(0.1f / 1.5f, (float)(realTime - lastRealTime));
		else
			_deltaTime = Time.deltaTime / Time.timeScale;

		lastRealTime = realTime;
	}
}
