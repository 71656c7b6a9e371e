public enum CommandType
{
    None
}
