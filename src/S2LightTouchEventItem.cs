/*
 * This extends a light switch so that switching it on plays a shadow scene. A switch-on is counted
 * only once MotherFace has completed and the cat item is not held. When the count reaches PCount,
 * a coroutine fades the Shadow mesh in, slides it to ShadowEnd, fades it out, completes the item
 * and starts CatHead. Chapter.IsLock stays true for the whole sequence.
 */
using UnityEngine;
using System.Collections;

public class S2LightTouchEventItem : LightOnOffTouchEventItem {
    public bool Excuteable;
    public EventItem CatHead;
    public MeshFilter Face;
    public MeshFilter Shadow;
    public int PCount;
    public int PCurrentCount;
    public bool IsShadow;
    public Transform ShadowStart;
    public Transform ShadowEnd;
    public S2MotherFace MotherFace;
    public GameObject HiddenObject;

    public override void OnChange (bool ison)
    {
        base.OnChange (ison);
        if(!ItemController.Instance.Contains("item_cat01") && ison && MotherFace.IsCompleted) {
            PCurrentCount++;
            // The test is for equality, so the scene fires once, on exactly the PCount-th counted
            // switch-on; for example, with PCount 3 the third qualifying switch-on starts it, and
            // later ones pass the count.
            if(PCount == PCurrentCount) {
                StartCoroutine(EventCoroutine());
            }
        }
    }

    IEnumerator EventCoroutine() {
        Chapter.IsLock = true;
        // Every vertex colour is set to transparent before Shadow is activated, so it does not
        // show at full opacity before the fade-in tween begins.
        OnShadowColorUpdate(new Color(1f, 1f, 1f, 0f));
        Shadow.gameObject.SetActive(true);
        GameManager.Sound.PlaySE(Sounds.se_kioku2);
        // OnShadowColorUpdate is called by name through iTween's onupdate each frame of this
        // tween.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(1f, 1f, 1f, 0f),
            "to", Color.white,
            "onupdate", "OnShadowColorUpdate",
            "time", 1,
            "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        Chapter.Map.IsLock = false;
        iTween.MoveTo(Shadow.gameObject, iTween.Hash(
            "position", ShadowEnd.transform.position,
            "time", 4,
            "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(4f);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.white,
            "to", new Color(1f, 1f, 1f, 0f),
            "onupdate", "OnShadowColorUpdate",
            "time", 0.3f,
            "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        Shadow.gameObject.SetActive(false);
        // The whole sequence lasts about 7.5 s: 1 s fade-in, 4 s move, 0.5 s fade-out wait and 2 s
        // pause before release.
        yield return new WaitForSeconds(2f);
        Chapter.Map.IsLock = false;
        Chapter.IsLock = false;
        CompletedByContent();
        CatHead.EventStart();
    }

    /// <summary>
    /// The mesh's colour array is copied out, every entry is overwritten with c, and the array is
    /// assigned back, because changes reach the mesh only on assignment.
    /// </summary>
    void OnShadowColorUpdate(Color c) {
        var cs = Shadow.mesh.colors;
        for(int i=0;i<cs.Length;i++) {
            cs[i] = c;
        }
        Shadow.mesh.colors = cs;
    }

    void OnFaceColorUpdate(Color c) {
        var cs = Face.mesh.colors;
        for(int i=0;i<cs.Length;i++) {
            cs[i] = c;
        }
        Face.mesh.colors = cs;
    }

    void OnValueUpdate(float intensity) {
        GetComponent<Light>().intensity = intensity;
    }
}
