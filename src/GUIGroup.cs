/*
 * Singleton that holds every interface panel and runs the full-screen fade. Fade darkens
 * FadeSprite over half of FadeTime, runs the first callback, waits one second, lightens over the
 * other half, then clears IsFadeing and runs the second callback. FadeIn2 only darkens, over the
 * full FadeTime, and leaves the screen black. Colour steps come from iTween.ValueTo calling
 * FadeColorUpdate, and every tween ignores time scale.
 */
using System.Collections;
using System;
using UnityEngine;

public class GUIGroup : Singleton<GUIGroup>
{
    public tk2dBaseSprite FadeSprite;
    public bool IsFadeing;
    public float FadeTime;

    public Shop2Panel Shop2;
    public ShopPanel Shop;
    public HUDPanel HUD;
    public RankingPanel Ranking;
    public SettingPanel Setting;
    public StartupPanel Startup;
    public ResultPanel Result;
    public PausePanel Pause;
    public ItemDetailPanel ItemDetail;
    public GamePanel Game;
    public TerrifyingPanel Terrifying;
    public HintPanel Hint;
    public TextPanel Text;

    public int TerrifyingRate;

    public MemoPanel Memo;
    public MapPanel Map;
    public DetailPanel Detail;
    public BagPanel Bag;

    protected override void Initialize()
    {
        base.Initialize();
        // Hidden until a fade starts; OnFadeOutCompleted hides it again.
        FadeSprite.gameObject.SetActive(false);
    }

    public void Fade(Action onFadeInComplete, Action onFadeOutComplete)
    {
        IsFadeing = true;
        FadeIn(onFadeInComplete, onFadeOutComplete);
    }

    private void FadeIn(Action onFadeInComplete, Action onFadeOutComplete)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        // iTween finds "FadeColorUpdate" and "OnFadeInCompleted" by name on this object, so
        // renaming those private methods breaks the fade.
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted",
            "oncompleteparams", new object[] { onFadeInComplete, onFadeOutComplete },
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
    }

    public void FadeIn2(Action callback)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted2",
            "oncompleteparams", new object[] { callback },
            "time", FadeTime,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
    }
    /// <summary>
    /// Runs the single callback; IsFadeing is untouched and the sprite stays active and black.
    /// </summary>
    private void OnFadeInCompleted2(object[] callbacks)
    {
        var action = (Action)callbacks[0];
        if (action != null)
        {
            action();
        }
    }

    private void OnFadeInCompleted(object[] callbacks)
    {
        // The fade-out starts before the first callback runs. The callback therefore runs on a
        // fully black screen, with the one-second wait before lightening begins.
        var onFadeInComplete = (Action)callbacks[0];
        var onFadeOutComplete = (Action)callbacks[1];
        FadeOut(onFadeOutComplete);
        if (onFadeInComplete != null)
        {
            onFadeInComplete();
        }
    }

    private void FadeOut(Action callback)
    {
        StartCoroutine(StartFadeOut(callback));
    }

    private IEnumerator StartFadeOut(Action callback)
    {
        yield return new WaitForSeconds(1f);
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", Color.black,
            "to", new Color(0, 0, 0, 0),
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeOutCompleted",
            "oncompleteparams", callback,
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
    }
    /// <summary>
    /// Here the callback arrives directly as the oncompleteparams value, not inside an array.
    /// </summary>
    private void OnFadeOutCompleted(Action callback)
    {
        IsFadeing = false;
        FadeSprite.gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

    private void FadeColorUpdate(Color color)
    {
        FadeSprite.color = color;
    }

    public void ShowTerrifyingPanel()
    {
        // Never fires on chapter index 0. Otherwise Range(0, 100) gives 0 to 99, so a
        // TerrifyingRate of 30 shows the panel on about 30 of 100 calls, 0 never shows it, and 100
        // or more always does.
        if (EscapeGameController.Instance.CurrentChapterIndex != 0
                && UnityEngine.Random.Range(0, 100) < TerrifyingRate
            )
        {
            Terrifying.Show();
        }
    }

}
