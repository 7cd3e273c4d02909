/*
 * Disable conditions: DisableAfterReverse is -1, so DoNotDisable is 0 and DisableAfterForward is
 * 1.
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
