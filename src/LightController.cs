/*
 * Stores a light's intensity and color under keys built from SaveKey, and makes the light flicker
 * after its intensity is set. Awake loads the saved values, using defaultIntensity and the light's
 * current color as fallbacks. Each setter saves at once. SetIntensity restarts the flicker
 * coroutine, which dips the light and plays a noise sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightController : SaveLoadMonoBehaviour
{
    public Light light;

    public string SaveKey;

    public float intensity;

    public float defaultIntensity;

    private void Awake()
    {
        this.Load();
    }

    public override void Save(bool commit = true)
    {
        // Saving happens only right after light.intensity has been set to the full value, so a
        // dimmed flicker level is never stored.
        this.SetData(this.SaveKey + "Intensity", this.light.intensity);

        this.SetData(this.SaveKey + "ColorR", this.light.color.r);

        this.SetData(this.SaveKey + "ColorG", this.light.color.g);

        this.SetData(this.SaveKey + "ColorB", this.light.color.b);

        this.SetData(this.SaveKey + "ColorA", this.light.color.a);

        this.SaveData();
    }

    public override void Load()
    {
        this.light.intensity = this.GetData<float>(this.SaveKey + "Intensity", this.defaultIntensity);

        this.light.color = new Color(this.GetData<float>(this.SaveKey + "ColorR", this.light.color.r),
                                     this.GetData<float>(this.SaveKey + "ColorG", this.light.color.g),
                                     this.GetData<float>(this.SaveKey + "ColorB", this.light.color.b),
                                     this.GetData<float>(this.SaveKey + "ColorA", this.light.color.a));
    }
    

    public void SetIntensity(float intensity)
    {
        this.intensity = intensity;

        this.light.intensity = intensity;

        this.Save();

        // Stopping by name before starting ensures that only one flicker runs. Stopping by string
        // works only because the coroutine is also started by string.
        StopCoroutine("OnCoroutine");

        // An intensity of zero turns the flicker off, and the light stays dark.
        if (intensity != 0f)
        {
            StartCoroutine("OnCoroutine");
        }
    }

    public void SetColor(Color color)
    {
        this.light.color = color;

        this.Save();
    }

    public void On()
    {

    }
    public void Off()
    {

    }

    private IEnumerator OnCoroutine()
    {
        // There are five rounds. Each has one or two dips to 70–90% of the set intensity (the
        // integer Range upper bound is exclusive). Each dip lasts up to 0.3 s and ends with the
        // noise sound and a return to full intensity. After the dips comes a pause of 1–4 whole
        // seconds.
        for (int i = 0; i < 5; i++)
        {
            int count = UnityEngine.Random.Range(1, 3);

            for (int j = 0; j < count; j++)
            {
                light.intensity = intensity * UnityEngine.Random.Range(0.7f, 0.9f);

                yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.3f));

                GameManager.Sound.PlaySE(Sounds.se_lightnoiz);

                light.intensity = intensity;
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 5));
        }
    }
}
