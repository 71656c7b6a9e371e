/// <summary>
/// Request base class whose Service is set by ServicePostData from the Services names.
/// </summary>
public class PostData
{
    public string Service;
}
