/*
 * Plays one of four toilet noises every 30 s and stages a one-time fly attack. Once ItemSteel is
 * completed and the item detail screen is closed, Update saves the ISFLAYED flag, hides Hae, stops
 * Audio and sends a FlyCome copy toward the camera. iTween then calls oncompleteplay, which
 * replaces the fly with a FlyHibi copy at world (0, 0, -700), with sound and vibration. Initialize
 * reads the same flag, so a later session starts with Hae hidden and Audio stopped.
 */
using System;
using UnityEngine;

public class S7FlyTouchEventItem : TouchEventItem
{
    public FlyCome FlyPrefab;

    public GameObject FlyHibi;

    public AudioSource Audio;

    public GameObject Hae;

    public bool Outed;

    public TouchEventItem ItemSteel;

    private float SoundTime;

    private float SoundSpace = 30f;

    /// <summary>
    /// Receives the fly through oncompleteparams. iTween finds this method by name, so it must not
    /// be renamed.
    /// </summary>
    private void oncompleteplay(FlyCome f)
    {
        UnityEngine.Object.Destroy(f.gameObject);

        GameObject flaye = GameManager.Instantiate(FlyHibi);

        flaye.transform.position = Vector3.back * 700f;

        GameManager.Sound.PlaySE(Sounds.se_hibi);

        GameManager.Sound.Vibrate();
    }

    public override void Initialize()
    {
        base.Initialize();
        
        
        Outed = PlayerPrefs.GetInt("ISFLAYED") == 1;
        if (Outed)
        {
            this.Hae.SetActive(false);
            this.Audio.Stop();
        }
    }

    private void Update()
    {
        this.SoundTime += Time.deltaTime;

        if (this.SoundTime > this.SoundSpace)
        {
            this.SoundTime = 0;

            // Random.Range with ints excludes the upper bound, so each of the four cases has equal
            // odds.
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0:
                    GameManager.Sound.PlaySE(Sounds.se_toiret_noiz1);
                    break;
                case 1:
                    GameManager.Sound.PlaySE(Sounds.se_toiret_noiz2);
                    break;
                case 2:
                    GameManager.Sound.PlaySE(Sounds.se_toiret_noiz3);
                    break;
                case 3:
                    GameManager.Sound.PlaySE(Sounds.se_toiret_noiz4);
                    break;
            }
        }

        
        // Outed is set first so this runs once per session. The saved flag, read back in
        // Initialize, keeps it from running again after a restart.
        if (!this.Outed && this.ItemSteel.IsCompleted && !Singleton<GUIGroup>.Instance.ItemDetail.gameObject.activeInHierarchy)
        {
            this.Outed = true;

            PlayerPrefs.SetInt("ISFLAYED",1);

            PlayerPrefs.Save();

            FlyCome flay = GameManager.Instantiate(this.FlyPrefab);
            
            this.Hae.SetActive(false);
            
            flay.transform.parent = base.transform;

            // Gives a random local x and y from -50 to 49, with z at -100.
            flay.transform.localPosition = new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50), -100f);

            this.Audio.Stop();

            GameManager.Sound.PlaySE(Sounds.se_flyattack);

            iTween.ScaleTo(flay.gameObject, iTween.Hash(

                "scale", Vector3.one * 3f,

                "easetype", iTween.EaseType.linear,

                "time", 1));

            // Moves over 1 s to 10 units along world forward from the camera, while the fly scales
            // to three times its size over the same second.
            iTween.MoveTo(flay.gameObject, iTween.Hash(

                "position", Chapter.chapterCamera.transform.position + (Vector3.forward * 10f),

                "easetype", iTween.EaseType.linear,

                "time", 1,

                "oncomplete", "oncompleteplay",

                "oncompletetarget", base.gameObject,

                "oncompleteparams", flay));
        }
    }
}
