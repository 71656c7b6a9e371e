/*
 * GameStart clears this object and parents a fresh PasswordItemPrefab instance under it.
 */
using UnityEngine;

public class PasswordController : MonoBehaviour {


    public GameObject PasswordItemPrefab;

    public void GameStart()
    {
        transform.Clear();
        var item = GameManager.Instantiate(PasswordItemPrefab);
        item.transform.parent = transform;
    }
}
