/*
 * Copies color onto the sprite every frame, after Update has run.
 */
using UnityEngine;

public class ColorAnimation : MonoBehaviour
{
	public tk2dBaseSprite Sprite;

	public Color color;

	private void LateUpdate()
	{
		this.Sprite.color = this.color;
	}
}
