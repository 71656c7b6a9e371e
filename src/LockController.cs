/*
 * Runs the key-dragging lock game. GameStart spawns a fresh LockItemPrefab instance 50 units up
 * under this object and resets IsClear. While the game is not cleared, Update lets the player
 * raycast onto a collider named "Key" and drag it in the z = 0 plane while the button is held.
 * Clear, reached from LockKey's trigger, sets IsClear, which stops all input handling here.
 */
using UnityEngine;

public class LockController : MonoBehaviour {

    public Camera GameCamera;
    public Transform StartPoint;
    public Vector3 Direction;
    public GameObject Key;
    public Vector3 KeyOffset;
    public GameObject LockItemPrefab;

    public bool IsClear;

    public void GameStart()
    {
        transform.Clear();
        var item = GameManager.Instantiate(LockItemPrefab);
        item.transform.parent = transform;
        item.transform.localPosition = Vector3.up * 50;
        IsClear = false;
    }

    public void Clear()
    {
        IsClear = true;
    }

    void Update()
    {
        if (!IsClear)
        {
            if (Input.GetMouseButtonDown(0))
            {
                var ray = GameCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo))
                {
                    if (hitInfo.collider.name == "Key")
                    {
                        Key = hitInfo.collider.gameObject;
                        // Offset from the key's position to the press point, with z flattened, so
                        // the key keeps the spot where it was grabbed instead of snapping its
                        // centre under the finger.
                        KeyOffset = ray.origin - Key.transform.position;
                        KeyOffset.z = 0f;
                    }
                }
            }

            if (Input.GetMouseButton(0) && Key != null)
            {
                var position = GameCamera.ScreenToWorldPoint(Input.mousePosition) - KeyOffset;
                position.z = 0f;
                Key.transform.position = position;
            }

            if (Input.GetMouseButtonUp(0))
            {
                Key = null;
            }
        }
    }

}
