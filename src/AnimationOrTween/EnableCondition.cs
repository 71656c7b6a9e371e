/*
 * Zero, the default, does nothing, while 1 enables the target and then plays.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
