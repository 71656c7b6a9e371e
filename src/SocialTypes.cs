// Passed to the device as an int.
public enum SocialTypes
{
    Twitter
}
