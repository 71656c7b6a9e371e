/*
 * Serializable ScriptableObject asset that stores two font references, a scale, top, bottom and
 * font colors, and two integer sizes.
 */
using UnityEngine;

public class FontObject : ScriptableObject
{
	public Font FontFile;

	public tk2dFont BitmapFont;

	public Vector2 FontScale;

	public Color TopColor;

	public Color BottomColor;

	public int CharSize;

	public int FontSize;

	public Color FontColor;
}
