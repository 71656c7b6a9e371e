/*
 * Reveals Text on the required tk2dTextMesh one character at a time. With AutoStart set, enabling
 * the object prints localized text from localize, or from the object's name when localize is
 * empty. StartPrint resets the state and starts the Print coroutine by name, and OnDisable stops
 * it the same way. isRunning keeps a second run from starting while one is in progress.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

[RequireComponent(typeof(tk2dTextMesh))]
public class Typewriter : MonoBehaviour
{
	public float Delay = 0.3f;
	tk2dTextMesh SpriteText;
	
    public string localize;

    public string Text;

    int CurrentChar = 0;
    StringBuilder sb = new StringBuilder();

    public bool AutoStart;
    public float AutoStartDelay;

    bool isRunning = false;

    public Action<Typewriter> OnPrintComplete;

    public bool IsCompleted;

    void OnEnable()
    {
        if (AutoStart && !isRunning)
        {
            if (string.IsNullOrEmpty(localize))
                StartPrint(Localize.Format(this.name), AutoStartDelay);
            else 
                StartPrint(Localize.Format(localize), AutoStartDelay);
        }
    }

    void OnDisable()
    {
        StopCoroutine("Print");
        isRunning = false;
    }

    #region Methods

    public void StartPrint(string text, float startDelay)
    {
        if (!isRunning)
        {
            isRunning = true;
            Text = text;
            if (sb.Length > 0)
                sb.Remove(0, sb.Length);
            SpriteText = GetComponent<tk2dTextMesh>();
            SpriteText.text = string.Empty;
            CurrentChar = 0;
            StartCoroutine("Print", startDelay);
        }
    }

    IEnumerator Print(float startDelay)
    {
        yield return new WaitForSeconds(startDelay);

        // Example: Text "Hi" with Delay 0.3 shows "H", waits, starts a new Print with no delay,
        // shows "Hi", waits again and then finishes; an empty Text finishes after one Delay.
        if (Text.Length > CurrentChar)
            sb.Append(Text[CurrentChar++]);
        SpriteText.text = sb.ToString();
        yield return new WaitForSeconds(Delay);
        if (SpriteText.text != Text)
            StartCoroutine("Print", 0f);
        else 
        {
            isRunning = false;
            if (OnPrintComplete != null)
                OnPrintComplete(this);
            IsCompleted = true;
        }
    }
    #endregion
}
