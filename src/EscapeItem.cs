/*
 * Panel content for an item, with its ID and display sprite.
 */
using UnityEngine;

public class EscapeItem : EscapeContent
{
    public string ID;

    public tk2dBaseSprite Sprite;
}
