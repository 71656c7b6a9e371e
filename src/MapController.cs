/*
 * Lets the player drag the chapter camera across the map with the primary mouse button, keeping
 * its x and y within Min and Max.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public bool IsLock;

    // Range of the chapter camera's x/y while dragging.
    public Vector2 Min;

    public Vector2 Max;

    private ChapterController chapter;

    private Vector3 lastPosition;

    private bool isDragging;

    void Awake()
    {
        chapter = GetComponent<ChapterController>();
    }

    void Update()
    {
        // Locking ends any drag in progress. After unlocking, a drag starts again only on a fresh
        // press.
        if (IsLock || chapter == null || chapter.chapterCamera == null)
        {
            isDragging = false;
            return;
        }
        Camera camera = chapter.chapterCamera.GameCamera;
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            lastPosition = camera.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (isDragging && Input.GetMouseButton(0))
        {
            Transform target = chapter.chapterCamera.transform;
            // Moves the camera by how far the grabbed world point slid under the pointer, so the
            // map follows the pointer. For example, if the pointer moves 1 unit right, the camera
            // moves 1 unit left.
            Vector3 position = target.position + lastPosition - camera.ScreenToWorldPoint(Input.mousePosition);
            position.x = Mathf.Clamp(position.x, Min.x, Max.x);
            position.y = Mathf.Clamp(position.y, Min.y, Max.y);
            target.position = position;
            // Read again after the move, because the camera's new position changes the pointer's
            // world point.
            lastPosition = camera.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            isDragging = false;
        }
    }
}
