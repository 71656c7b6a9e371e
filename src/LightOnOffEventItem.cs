/*
 * On completion, tweens the light's intensity from From to To over time seconds, with each step
 * applied through OnValueUpdate.
 */
using UnityEngine;

public class LightOnOffEventItem : TouchEventItem {
    public Light light;

    public float From;

    public float To;

    public float time;

    public bool Excuteable;

    public override void Complete() {
        base.Complete();
        iTween.ValueTo(gameObject, iTween.Hash("from", From, "to", To, "time", time, "onupdate", "OnValueUpdate"));
    }

    void OnValueUpdate(float intensity) {
        light.intensity = intensity;
    }
}
