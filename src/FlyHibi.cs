/*
 * Waits five seconds, fades the sprite's alpha to zero over one second, waits that second, then
 * destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

public class FlyHibi : MonoBehaviour {

    public tk2dBaseSprite Sprite;

    void Start()
    {
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds(5f);
        Sprite.ColorTo(new Color(1f, 1f, 1f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
