// Stand-in for tk2dSprite (2D Toolkit plug-in): a plain sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
