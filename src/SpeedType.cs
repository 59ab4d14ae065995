/// <summary>
/// Speed units with explicit numbers, MPH zero and KPH one, so stored values keep their meaning.
/// </summary>
public enum SpeedType
{
    MPH = 0,
    KPH = 1
}
