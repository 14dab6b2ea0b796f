/// <summary>
/// Two particle targets: Rainbow is 0 and Lightning is 1.
/// </summary>
public enum TargetParticle
{
    Rainbow,
    Lightning,
}
