/*
 * Holds an item's tk2d sprite and text mesh for other scripts to set.
 */
using UnityEngine;

public class ItemImage : MonoBehaviour
{
    public tk2dBaseSprite Image;

    public tk2dTextMesh Text;
}
