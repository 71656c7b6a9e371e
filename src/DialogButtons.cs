/// <summary>
/// Enumeration of dialog button choices: OK, Yes, No and YesNo.
/// </summary>
public enum DialogButtons
{
    OK,
    Yes,
    No,
    YesNo
}
