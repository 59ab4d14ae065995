/// <summary>
/// Two flare polarities: Negative is zero, so it is the default, and Positive is one.
/// </summary>
public enum FlareType
{
    Negative,
    Positive
}
