/*
 * Tile state: its current grid cell X, Y and the Number checked against Answer.
 */
using UnityEngine;

public class PuzzleItem : MonoBehaviour {

    public int X, Y, Number;
    public Renderer Sprite;

}
