/// <summary>
/// Two sound pocket kinds: Additive and Subtractive.
/// </summary>
public enum SoundPocketType
{
    Additive,
    Subtractive,
}
