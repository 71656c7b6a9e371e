namespace Communications
{
    // A server interface named after its class (as "DebugInterface") that answers in text.
    public abstract class TextCommunication
    {
    }
}
