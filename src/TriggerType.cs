/// <summary>
/// Front or Back trigger; Front is zero, so it is the default.
/// </summary>
public enum TriggerType
{
	Front,
	Back
}
