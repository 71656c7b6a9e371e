// Stand-in for tk2dSlicedSprite (2D Toolkit plug-in): a sprite that also holds its dimensions.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}
