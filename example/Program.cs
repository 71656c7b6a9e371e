// The host's part: builds the scene and runs the frame loop (filled by the start issue).
public static class Program
{
    public static void Main()
    {
    }
}
