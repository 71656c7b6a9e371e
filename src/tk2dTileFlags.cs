/*
 * Combinable bit flags in bits 24 to 26, above ordinary tile values.
 */
using UnityEngine;

/// <summary>
/// Tile creation flags
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
	None				= 0,
	FlipX				= 1 << 24,
	FlipY				= 1 << 25,
	Rot90				= 1 << 26
}
