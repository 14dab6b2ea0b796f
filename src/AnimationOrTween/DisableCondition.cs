/*
 * Its numbers follow Direction's signs: forward is 1, reverse is -1.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DoNotDisable = 0,
        DisableAfterForward = 1,
        DisableAfterReverse = -1,
    }
}
