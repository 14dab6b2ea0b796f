/*
 * Three explicitly numbered options, 0 to 2, for handling an object's enabled state.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
