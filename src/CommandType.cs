/// <summary>
/// Enumeration of command kinds; its only member is None.
/// </summary>
public enum CommandType
{
    None
}
