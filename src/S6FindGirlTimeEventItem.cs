/*
 * Runs a scripted ending. LateUpdate adds up time while the player holds item_cat03 with the bag
 * and both detail screens closed, or at any time when debug is set. Once time reaches NeedTime, it
 * hides the HUD, marks the item completing and calls ExcuteEnd. ExcuteEnd pans the chapter camera
 * to the origin, and iTween then sends StartExcuteCoroutine to this object, which starts the timed
 * hand, blood, eyelid and girl sequence. The sequence ends in a fade to the Ending group, and its
 * scrolling label sends ShowDialog when it stops. The time field later serves as the heartbeat
 * timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S6FindGirlTimeEventItem : EventItem
{
    public GameObject Girl;
    
    public GameObject Hand;

    public GameObject HandKirei;

    public MeshFilter Eye1;

    public MeshFilter Eye2;

    public Flashlight light;

    /// <summary>
    /// Seconds the item must be held, summed over frames. Time is not reset when the item is put
    /// away, so holding it 3 s, switching, then holding it 2 s more reaches a NeedTime of 5.
    /// </summary>
    public float NeedTime;

    public float time;

    public GameObject Cat;

    public tk2dBaseSprite Blood;

    public tk2dBaseSprite Blood1;

    public GameObject UserEye;

    public GameObject UserEyeUp;

    public GameObject UserEyeBottom;

    public GameObject Ending;

    public GameObject EndingLabel;

    public GameObject EndingButtons;

    public bool PlayHeart;

    public GameObject LightObject;

    public AudioSource EndingSound;

    public S6CheckAllEventItem CheckAllEventItem;

    /// <summary>
    /// Gap in seconds between heartbeats. It grows while the heart plays and is never reset here.
    /// </summary>
    public float HeartSpace = 0.5f;

    /// <summary>
    /// Disabled while the end dialog is open and enabled again by its callback, whichever button is
    /// pressed.
    /// </summary>
    public BoxCollider[] Colliders;

    public bool debug;

    public Camera DialogCamera;

    public void Start()
    {
        this.Hand.gameObject.SetActive(false);

        this.Blood.gameObject.SetActive(false);

        this.Blood1.gameObject.SetActive(false);

        this.Girl.gameObject.SetActive(false);

        this.UserEye.gameObject.SetActive(false);

        this.Ending.SetActive(false);

        this.HandKirei.SetActive(false);

        this.PlayHeart = false;
    }

    public override void EventStart()
    {
        base.EventStart();
    }

    private void LateUpdate()
    {
        if (!this.IsCompleted && !this.IsCompleting)
        {
            // && binds tighter than ||, so debug alone passes the test, whatever the item or open
            // screens.
            if (ItemController.Instance.CurrentItem == "item_cat03" && !Singleton<GUIGroup>.Instance.Bag.gameObject.activeInHierarchy && !Singleton<GUIGroup>.Instance.Detail.gameObject.activeInHierarchy && !Singleton<GUIGroup>.Instance.ItemDetail.gameObject.activeInHierarchy || this.debug)
            {
                this.time += Time.deltaTime;
                if (this.NeedTime <= this.time)
                {
                    Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);

                    this.IsCompleting = true;

                    this.light.SuperOn();

                    base.Chapter.IsLock = true;

                    this.Cat.SetActive(true);

                    this.ExcuteEnd();
                }
            }
        }

        if (this.PlayHeart)
        {
            this.time += Time.deltaTime;

            // Starting from 0.5, ten seconds of beating add 1.0, so by then beats come about 1.5 s
            // apart.
            this.HeartSpace += Time.deltaTime * 0.1f;

            if (this.HeartSpace <= this.time)
            {
                this.time = 0f;

                GameManager.Sound.PlaySE(Sounds.se_heart);
            }
        }
    }

    public void ExcuteEnd()
    {
        this.light.SuperOn();

        this.IsExcuting = true;

        base.Chapter.IsLock = true;

        base.Chapter.Map.IsLock = true;

        // Moves the camera to x 0, y 0, keeping its z, at speed 100. The oncomplete name is sent
        // as a message to this object, so StartExcuteCoroutine must keep that name.
        iTween.MoveTo(base.Chapter.chapterCamera.gameObject, iTween.Hash(
            "position",
            new Vector3(0f, 0f, base.Chapter.chapterCamera.gameObject.transform.position.z),
            "speed",
            100,
            "easetype",
            iTween.EaseType.linear,
            "oncomplete",
            "StartExcuteCoroutine",
            "oncompletetarget",
            base.gameObject));
    }

    private void StartExcuteCoroutine()
    {
        StartCoroutine(ExcuteCoroutine());
    }

    /// <summary>
    /// Steps are timed from the start: the hand strikes at 2 s, swaps to HandKirei at 2.3 s and
    /// lands the final blow with camera shake at 3.3 s. Blood and heartbeat follow at 6.3 s, the
    /// eyelids at 10.3 s, the girl at 17.3 s and the fade at 23.3 s.
    /// </summary>
    private IEnumerator ExcuteCoroutine()
    {
        base.Chapter.Lock();

        this.Eye1.gameObject.SetActive(true);

        this.Eye2.gameObject.SetActive(true);

        yield return new WaitForSeconds(2f);

        GameManager.Sound.PlaySE(Sounds.se_kaese2);

        this.Hand.gameObject.SetActive(true);

        iTween.MoveTo(this.Hand.gameObject, iTween.Hash(
            "x",
            50,
            "time",
            0.3,
            "easetype",
            iTween.EaseType.linear));

        yield return new WaitForSeconds(0.3f);

        // Chapter audio and CheckAllEventItem's heartbeat are turned off here. This item's own
        // heartbeat starts at the blood step.
        base.Chapter.Audio.Stop();

        this.CheckAllEventItem.PlayHeart = false;

        this.HandKirei.SetActive(true);

        this.Hand.SetActive(false);

        yield return new WaitForSeconds(1f);

        this.HandKirei.SetActive(false);

        this.Hand.SetActive(true);

        GameManager.Sound.PlaySE(Sounds.se_todome);

        iTween.MoveTo(this.Hand.gameObject, iTween.Hash(
            "x",
            4000,
            "time",
            1.5,
            "easetype",
            iTween.EaseType.easeOutBack));

        iTween.MoveTo(base.Chapter.chapterCamera.gameObject, iTween.Hash(
            "x",
            2500,
            "time",
            1.5,
            "easetype",
            iTween.EaseType.easeOutBack));

        iTween.ShakeRotation(base.Chapter.chapterCamera.gameObject, iTween.Hash(
            "amount",
            new Vector3(5f, 5f, 0f),
            "time",
            1));

        yield return new WaitForSeconds(3f);

        this.Hand.SetActive(false);

        GameManager.Sound.PlaySE(Sounds.se_bloodlast);

        this.Blood.gameObject.SetActive(true);

        this.Blood1.gameObject.SetActive(true);

        this.PlayHeart = true;

        // Both blood sprites slide to local y -500 at a steady rate, one over 7 s and the other
        // over 6 s.
        iTween.MoveTo(this.Blood.gameObject, iTween.Hash(
            "y",
            -500,
            "time",
            7,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        iTween.MoveTo(this.Blood1.gameObject, iTween.Hash(
            "y",
            -500,
            "time",
            6,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        yield return new WaitForSeconds(4f);

        this.UserEye.gameObject.SetActive(true);

        iTween.MoveTo(this.UserEyeUp.gameObject, iTween.Hash(
            "y",
            200,
            "time",
            4,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        iTween.MoveTo(this.UserEyeBottom.gameObject, iTween.Hash(
            "y",
            -150,
            "time",
            4,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        yield return new WaitForSeconds(7f);

        this.Girl.gameObject.SetActive(true);

        this.Girl.transform.localScale = new Vector3(0.2f, 0.2f, 1f);

        // Clears any iTween left on the eyelids before giving them new targets of 500 and -400.
        iTween.Stop(this.UserEyeUp.gameObject);

        iTween.Stop(this.UserEyeBottom.gameObject);

        iTween.MoveTo(this.UserEyeUp.gameObject, iTween.Hash(
            "y",
            500,
            "time",
            4,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        iTween.MoveTo(this.UserEyeBottom.gameObject, iTween.Hash(
            "y",
            -400,
            "time",
            4,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        // Fades both blood sprites over 1 s to white at 20% alpha through the ColorTo extension.
        this.Blood.ColorTo(new Color(1f, 1f, 1f, 0.2f), 1f);

        this.Blood1.ColorTo(new Color(1f, 1f, 1f, 0.2f), 1f);

        iTween.ScaleTo(this.Girl.gameObject, iTween.Hash(
            "scale",
            Vector3.one * 0.8f,
            "easetype",
            iTween.EaseType.linear,
            "time",
            7));

        if (GameManager.Sound.IsBGMEnabled)
        {
            this.EndingSound.Play();
        }

        yield return new WaitForSeconds(6f);

        // The eyelids close part way, to 150 and -100, in half a second, and the heartbeat stops
        // before the fade.
        iTween.MoveTo(this.UserEyeUp.gameObject, iTween.Hash(
            "y",
            150,
            "time",
            0.5,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        iTween.MoveTo(this.UserEyeBottom.gameObject, iTween.Hash(
            "y",
            -100,
            "time",
            0.5,
            "islocal",
            true,
            "easetype",
            iTween.EaseType.linear));

        this.PlayHeart = false;

        // The first delegate swaps the lit scene for the Ending group and scrolls EndingLabel to
        // local y 730 over 10 s. iTween sends ShowDialog to this object when the label arrives.
        // The second delegate unlocks an achievement.
        Singleton<GUIGroup>.Instance.Fade(delegate
        {
            this.LightObject.SetActive(false);

            this.Ending.SetActive(true);

            iTween.MoveTo(this.EndingLabel.gameObject, iTween.Hash(
                "y",
                730,
                "time",
                10,
                "islocal",
                true,
                "easetype",
                iTween.EaseType.linear,
                "oncomplete",
                "ShowDialog",
                "oncompletetarget",
                base.gameObject));
        }, delegate
        {
            Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
        });
    }

    public void ShowDialog()
    {
        foreach (BoxCollider box in this.Colliders)
        {
            box.enabled = false;
        }

        // The dialog is placed 1000 units in front of DialogCamera and moved, with all its
        // children, onto that camera's layer. Its GUICamera and LayerMask come from the same
        // camera, so the dialog is drawn and hit-tested there.
        MessageDialog dialog = MessageDialog.Show(Localize.Format(Strings.LK_POPUP_JUSOU0), DialogButtons.YesNo);

        dialog.transform.position = Vector3.forward * 1000f + this.DialogCamera.transform.position;

        dialog.gameObject.SetLayer(this.DialogCamera.gameObject.layer, true);

        dialog.GUICamera = this.DialogCamera;

        dialog.LayerMask = this.DialogCamera.cullingMask;

        // An extra 1000 by 1000 box collider on EndingLabel's layer is parented under the dialog
        // background, at its center.
        GameObject layerObj = new GameObject();

        layerObj.transform.parent = dialog.Background.transform;

        layerObj.transform.localPosition = Vector3.zero;

        layerObj.layer = this.EndingLabel.layer;

        BoxCollider layerCollider = layerObj.AddComponent<BoxCollider>();

        layerCollider.size = new Vector3(1000f, 1000f, 1f);

        dialog.Callback = delegate (DialogButtons button)
        {
            // Yes opens a store page. Either answer restores the scene colliders.
            if (button == DialogButtons.Yes)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sequel");
            }

            foreach (BoxCollider box in this.Colliders)
            {
                box.enabled = true;
            }
        };
    }
}
