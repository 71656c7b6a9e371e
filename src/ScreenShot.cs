using UnityEngine;

public class ScreenShot
{
    // Nothing is rendered off-device, so the capture is a blank texture of the screen's size.
    public Texture2D Capture()
    {
        return new Texture2D(Screen.width, Screen.height);
    }
}
