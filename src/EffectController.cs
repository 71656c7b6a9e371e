/*
 * Spawns effects from its prefabs as children of this object: hearts, coin counts, a hand and
 * touch markers. The coin and touch effects take this object's z so they sit on its plane. The
 * coin effect is also moved onto this object's layer.
 */
using UnityEngine;

public class EffectController : Singleton<EffectController>
{
    public HeartEffect HeartEffectPrefab;

    public CoinCountEffect CoinEffectPrefab;

    public GameObject HandEffectPrefab;

    public GameObject TouchEffectPrefab;

    public void ShowHeartEffect(float space, float life)
    {
        // The heart's Space and Life come straight from the caller.
        HeartEffect heart = GameManager.Instantiate<HeartEffect>(HeartEffectPrefab);
        heart.transform.parent = transform;
        heart.Space = space;
        heart.Life = life;
    }

    // A room position (isUI false) is carried from the chapter camera to the UI camera.
    public void ShowCoinEffect(Vector3 position, int count, bool isUI)
    {
        if (!isUI)
        {
            Camera room = EscapeGameController.Instance.CurrentChapter.chapterCamera.GameCamera;
            // The room camera gives the screen point, and the UI camera turns that point back into
            // a UI world position.
            position = GameManager.Display.UICamera.ScreenToWorldPoint(room.WorldToScreenPoint(position));
        }
        position.z = transform.position.z;
        CoinCountEffect coin = GameManager.Instantiate<CoinCountEffect>(CoinEffectPrefab);
        coin.transform.parent = transform;
        coin.transform.position = position;
        // For example, a count of 3 shows as "+3".
        coin.Count.text = "+" + count;
        coin.gameObject.SetLayer(gameObject.layer, true);
    }

    public void ShowHandEffect()
    {
        GameObject hand = GameManager.Instantiate(HandEffectPrefab);
        hand.transform.parent = transform;
    }

    public GameObject ShowTouchEffect(Vector3 position)
    {
        GameObject effect = GameManager.Instantiate(TouchEffectPrefab);
        effect.transform.parent = transform;
        effect.transform.position = new Vector3(position.x, position.y, transform.position.z);
        return effect;
    }
}
