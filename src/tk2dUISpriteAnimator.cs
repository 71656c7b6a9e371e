/*
 * Advances this sprite animation on tk2dUITime, so it keeps playing while the game is paused.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
	public override void LateUpdate() {
		UpdateAnimation(tk2dUITime.deltaTime);
	}
}
