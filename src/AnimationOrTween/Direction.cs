/*
 * Play direction as a sign: -1 backward, 1 forward, 0 toggle.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Which way to play an animation.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
