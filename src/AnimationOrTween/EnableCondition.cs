/*
 * Three enable conditions numbered 0 to 2, with DoNothing as the default value.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}
}
