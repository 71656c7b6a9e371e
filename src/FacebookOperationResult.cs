/*
 * Holds the success flag and optional exception given to every FacebookReceiver callback; both are
 * set once, in the constructor.
 */
using System;

public class FacebookOperationResult
{
    public bool IsSucceeded { get; private set; }
    public Exception Error { get; private set; }

    public FacebookOperationResult(bool succeeded, Exception error = null)
    {
        this.IsSucceeded = succeeded;
        this.Error = error;
    }
}
