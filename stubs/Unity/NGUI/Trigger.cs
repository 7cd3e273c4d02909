// Stand-in for NGUI's AnimationOrTween.Trigger (no registry serves NGUI): the events on which UIPlayTween plays.
// The other AnimationOrTween enums (Direction, EnableCondition, DisableCondition) are the game's own (src/AnimationOrTween).
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
