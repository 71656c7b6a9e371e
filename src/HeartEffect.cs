/*
 * Fades an audio source from full volume to silence over Life seconds and then destroys the
 * object. While it fades, it plays the Heart clip every Space seconds. For example, with Space 0.8
 * and Life 4 the clip plays about five times, each one quieter.
 */
using UnityEngine;

public class HeartEffect:MonoBehaviour
{
    public AudioClip Heart;

    public float Space;

    public float time;

    public float Life;

    public float Volume;

    // Use this for initialization
    void Start()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash(
            
            "from", 1,

            "to", 0,
            
            "time", this.Life,
            
            "onupdate", "OnUpdateValue",
            
            "oncomplete", "OnCompleted",
            
            "easetype", iTween.EaseType.linear));
    }

    void OnUpdateValue(float f)
    {
        this.GetComponent<AudioSource>().volume = f;
    }

    void OnCompleted()
    {
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // A clip plays only when SE sound is enabled, but the timer still resets, so the beat
        // keeps its rhythm while sound is muted.
        this.time += Time.deltaTime;

        if (this.Space <= this.time)
        {
            this.time = 0;

            if (GameManager.Sound.IsSEEnabled)
            {

                this.GetComponent<AudioSource>().PlayOneShot(this.Heart);
            }
        }
    }
}
