/*
 * Runs a sliding tile puzzle on a GridX by GridY board. GameStart loads the layout into UserData,
 * either the saved string or a fixed default. CreateMatrix then builds a PuzzleItem for every cell
 * except the gap, which is marked by the value Ana. Tapping a tile slides the run between it and
 * the gap by one cell, updating each tile's X and Y and tweening it. ReFormatMatrix then rebuilds
 * the grid, rewrites UserData and compares it with Answer. SaveGame writes UserData back as
 * comma-separated text.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;

public class PuzzleController : EscapeSmallGame
{
    public int GridX, GridY;
    public Vector2 GridSize;

    public Transform PuzzleItemParent;
    public PuzzleItem PuzzleItemPrefab;
    public PuzzleItem[,] PuzzleItems;

    public int[] Stage;
    /// <summary>
    /// Tile numbers in row-major order, where index = y * GridX + x and the gap holds Ana.
    /// </summary>
    public List<int> UserData;
    public int[] Answer;

    public tk2dSpriteAnimation SpriteAnimation;
    public Texture[] Textures;
    public string SaveKey;

    public float startX;
    public float startY;

    public float Space;

    /// <summary>
    /// Tile number that stands for the gap; no tile is created for it, and empty cells are written
    /// back as this value.
    /// </summary>
    public int Ana;

    public override void GameStart()
    {
        LoadGame();
        CreateMatrix();
    }

    public override void LoadGame()
    {
        // Seeds UserData from Stage, but any non-empty stored or default string replaces the whole
        // list. A malformed entry makes Convert.ToInt32 throw.
        UserData.Clear();
        UserData.AddRange(Stage);
        var str = PlayerPrefs.GetString(SaveKey, "1,14,5,3,0,2,9,6,8,11,12,7,13,4,10,15");
        if (!string.IsNullOrEmpty(str))
        {
            UserData = str.Split(',').ToList().ConvertAll(Convert.ToInt32);
        }
    }

    public void CheckCompleted()
    {
        // Walks cells in the same row-major order as UserData. The empty cell is skipped, so
        // Answer's entry at the gap position is never compared.
        int index = 0;
        bool IsCompleted = true;
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                {
                    if (PuzzleItems[y, x] != null)
                    {
                        IsCompleted &= (Answer[index] == PuzzleItems[y, x].Number);
                    }
                    index++;
                }
            }
        }

        // Runs after every slide. On any mismatch, the parent GamePanel's unlock button is
        // re-enabled and its message resets to the puzzle description.
        if (IsCompleted)
        {
            GameClear();
        }
        else
        {
            ((GamePanel)Parent).SetUnlockButton(true);
            ((GamePanel)Parent).Message.text = Localize.Format(Strings.desc_s2puzzle);
        }
    }

    public override void SaveGame()
    {
        PlayerPrefs.SetString(SaveKey, string.Join(",", UserData.ConvertAll(i => i.ToString()).ToArray()));
    }

    public void CreateMatrix()
    {
        PuzzleItemParent.Clear();

        PuzzleItems = new PuzzleItem[GridY, GridX];

        // Centre of the first column. With GridX 4, GridSize.x 100 and Space 10, startX is (400 +
        // 40) / -2 + 110 / 2 = -165. startY mirrors this upward for the top row, giving +165.
        startX = (GridX * GridSize.x + GridX * Space) / -2f + (Space + GridSize.x) / 2f;
        startY = (GridY * GridSize.y + GridY * Space) / 2f + (Space + GridSize.y) / -2f;
        int index = 0;
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                var tileNumber = UserData[index];
                if (tileNumber != Ana)
                {
                    var item = GameManager.Instantiate(PuzzleItemPrefab);
                    item.transform.parent = PuzzleItemParent;
                    item.transform.localPosition = GetPosition(y, x);
                    ((BoxCollider)item.GetComponent<Collider>()).size = new Vector3(GridSize.x, GridSize.y, 1);

                    // Reading Renderer.material gives each tile its own material instance, so
                    // setting one tile's texture leaves the others unchanged. Textures needs an
                    // entry for every tile number.
                    item.Sprite.material.SetTexture("_MainTex", Textures[tileNumber]);
                    item.Number = tileNumber;
                    item.X = x;
                    item.Y = y;

                    PuzzleItems[y, x] = item;
                }
                index++;
            }
        }
    }

    public Vector3 GetPosition(int y, int x)
    {
        // Rows go downward, and z is 0. With the numbers above, cell (y 0, x 2) sits at (2 * 110 -
        // 165, 165) = (55, 165).
        return new Vector3((x) * (GridSize.x + Space) + startX, (y) * -(GridSize.y + Space) + startY);
    }

    protected virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = GameCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {
                var item = hitInfo.collider.gameObject.GetComponent<PuzzleItem>();
                if (item != null)
                {
                    MovePuzzleItem(item);

                    GameManager.Sound.PlaySE(Sounds.se_partslide);
                }
            }
        }
    }

    /// <summary>
    /// Searches for the gap starting at the tapped cell: first down its column, then up, then right
    /// along its row, then left. It slides along the first direction that finds one. The count is
    /// the number of tiles from the tap to the gap, the tapped tile included. If no direction finds
    /// the gap, the tap changes nothing and no completion check runs.
    /// </summary>
    void MovePuzzleItem(PuzzleItem item)
    {
        bool isAnimated = false;
        int bottonSpaceCount = 0;
        for (int y = item.Y; y < GridY; y++)
        {
            if (PuzzleItems[y, item.X] == null)
            {
                isAnimated = true;
                break;
            }
            bottonSpaceCount++;
        }

        if (isAnimated)
        {
            // Moves tiles from the one nearest the gap back to the tapped one. For a tap at Y 0
            // with the gap at Y 2, the count is 2, so the loop runs y = 1 and then 0, and those
            // tiles get Y values 2 and 1.
            for (int y = item.Y + bottonSpaceCount - 1; y >= item.Y; y--)
            {
                // Only the item's Y changes here. The array keeps every tile in its old cell until
                // ReFormatMatrix re-slots them, so later iterations still index correctly.
                PuzzleItems[y, item.X].Y++;

                var tile = PuzzleItems[y, item.X];

                iTween.MoveTo(tile.gameObject, iTween.Hash(
                    "position", GetPosition(tile.Y, tile.X),
                    "islocal", true,
                    "time", 0.5));
            }
            ReFormatMatrix();
            return;
        }
        else
        {
            bottonSpaceCount = 0;
            for (int y = item.Y; y >= 0; y--)
            {
                if (PuzzleItems[y, item.X] == null)
                {
                    isAnimated = true;
                    break;
                }
                bottonSpaceCount++;
            }

            if (isAnimated)
            {
                // Starts one cell past the gap. For a tap at Y 3 with the gap at Y 1, the count is
                // 2 and the loop runs y = 2 and then 3, moving each tile up one row.
                for (int y = item.Y - (bottonSpaceCount - 1); y <= item.Y; y++)
                {
                    PuzzleItems[y, item.X].Y--;

                    var tile = PuzzleItems[y, item.X];

                    iTween.MoveTo(tile.gameObject, iTween.Hash(
                        "position", GetPosition(tile.Y, tile.X),
                        "islocal", true,
                        "time", 0.5));
                }
                ReFormatMatrix();
                return;
            }
        }

        // The column has no gap, so the same pattern runs along the row using X.
        bool isRowAnimated = false;
        int lineSpaceCount = 0;
        for (int x = item.X; x < GridX; x++)
        {
            if (PuzzleItems[item.Y, x] == null)
            {
                isRowAnimated = true;
                break;
            }
            lineSpaceCount++;
        }

        if (isRowAnimated)
        {
            for (int x = item.X + lineSpaceCount - 1; x >= item.X; x--)
            {
                PuzzleItems[item.Y, x].X++;

                var tile = PuzzleItems[item.Y, x];

                iTween.MoveTo(tile.gameObject, iTween.Hash(
                    "position", GetPosition(tile.Y, tile.X),
                    "islocal", true,
                    "time", 0.5));
            }
            ReFormatMatrix();
            return;
        }
        else
        {
            lineSpaceCount = 0;
            for (int x = item.X; x >= 0; x--)
            {
                if (PuzzleItems[item.Y, x] == null)
                {
                    isRowAnimated = true;
                    break;
                }
                lineSpaceCount++;
            }

            if (isRowAnimated)
            {
                for (int x = item.X - (lineSpaceCount - 1); x <= item.X; x++)
                {
                    PuzzleItems[item.Y, x].X--;

                    var tile = PuzzleItems[item.Y, x];

                    iTween.MoveTo(tile.gameObject, iTween.Hash(
                        "position", GetPosition(tile.Y, tile.X),
                        "islocal", true,
                        "time", 0.5));
                }
                ReFormatMatrix();
                return;
            }
        }
    }

    /// <summary>
    /// Rebuilds the grid from each tile's own X and Y. Tiles are collected first because some move
    /// into cells that other tiles still hold. After they are placed again, the single null cell
    /// marks the new gap. UserData is rewritten with Ana in that cell, but nothing is saved here.
    /// </summary>
    public void ReFormatMatrix()
    {
        List<PuzzleItem> items = new List<PuzzleItem>();
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                items.Add(PuzzleItems[y, x]);
            }
        }

        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                PuzzleItems[y, x] = null;
            }
        }

        foreach (var item in items)
        {
            if (item != null)
            {
                PuzzleItems[item.Y, item.X] = item;
            }
        }

        var index = 0;
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                if (PuzzleItems[y, x] != null)
                {
                    UserData[index] = PuzzleItems[y, x].Number;
                }
                else
                {
                    UserData[index] = Ana;
                }
                index++;
            }
        }

        CheckCompleted();
        
    }

    /// <summary>
    /// Runs only in play mode and draws a sphere on each occupied cell, offset by this object's
    /// world position.
    /// </summary>
    void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            for (int y = 0; y < GridY; y++)
            {
                for (int x = 0; x < GridX; x++)
                {
                    var item = PuzzleItems[y, x];
                    if (item != null)
                    {
                        Gizmos.DrawSphere(GetPosition(y, x) + transform.position, 6);
                    }
                }
            }
        }
    }

}
