/// <summary>
/// Four colour channels, then hue, saturation and value, numbered zero to six.
/// </summary>
public enum ColorValues
{
    R, G, B, A, Hue, Saturation, Value
}
