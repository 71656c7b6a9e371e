/// <summary>
/// Lists four event kinds, valued 0 through 3 in the order shown.
/// </summary>
public enum EventTypes
{
    Normal,
    Touch,
    Time,
    TouchCount
}
