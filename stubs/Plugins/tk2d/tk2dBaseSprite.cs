// Stand-in for tk2dBaseSprite (2D Toolkit plug-in): holds a sprite's colour and sprite name.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public Color color = Color.white;
    public string spriteName;

    public void SetSprite(string name)
    {
        this.spriteName = name;
    }

    public void SetSprite(tk2dSpriteCollectionData collection, string name)
    {
        this.spriteName = name;
    }
}
