/*
 * Same signs as Direction: -1 after reverse, 1 after forward, 0 never.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Doesn't actually disable of course, but you get the idea. =)
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
