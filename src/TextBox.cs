/*
 * Collects text from the on-screen keyboard and shows it in a label. Open starts a coroutine that
 * polls each frame until the keyboard is done. It then trims the text, replaces surrogate
 * characters, cuts it to MaxLenght and passes it to Close. Close shows either the label or the
 * placeholder and calls onCompleted with the result.
 */
using System;
using System.Collections;
using UnityEngine;

public class TextBox : MonoBehaviour {
    public string Default = string.Empty;

    public int MaxLenght = 50;

    public TouchScreenKeyboardType Type;

    public bool Multiline;

    public bool Secure;

    private string m_InputTextBuffer = string.Empty;

    private bool m_IsDrawTextInput;

    /// <summary>
    ///     เปลี่ยนข้อความป้อน ตัวเอง
    /// </summary>
    [SerializeField]
    private Label m_Text;

    /// <summary>
    ///     เปลี่ยนอีกข้อความชั่วคราว ตัวเอง
    /// </summary>
    [SerializeField]
    private Label m_Placeholder;

    public void Open(Action<string> onCompleted) {
        StartCoroutine(InputInviteCode(onCompleted));
    }

    private IEnumerator InputInviteCode(Action<string> onCompleted) {
        TouchScreenKeyboard key = TouchScreenKeyboard.Open(Default, Type, false, Multiline, Secure);

        while (!key.done) {
            yield return null;
        }

        key.text = key.text.Trim();
        key.text = ReplaceSurrogateChar(key.text);
        // Cut after replacement, so the limit counts the inserted spaces. Example: 60 characters
        // with MaxLenght 50 keep the first 50.
        key.text = key.text.Substring(0, Mathf.Min(key.text.Length, MaxLenght));

        Close(key.text, onCompleted);

        yield return 0;
    }

    private string ReplaceSurrogateChar(string source) {//替换超出范围的代理项，使表情无法输入上去

        for (int i = 0; i < source.Length; i++) {

            // Each pair found becomes one space, and the scan restarts from the start of the new
            // string, so a string with n pairs recurses n times.
            if (char.IsSurrogate(source, i)) {
                source = source.Remove(i, 2);
                source = source.Insert(i, " "); //替换为空格，防止两字符间的字符串直接相连

                return ReplaceSurrogateChar(source);
            }
        }

        return source;
    }

    public void Close(string text, Action<string> onCompleted) {
        // Empty text, including text that trimmed to nothing, hides the label and shows the
        // placeholder.
        if (!string.IsNullOrEmpty(text)) {
            if (m_Text != null) {
                m_Text.gameObject.SetActive(true);
                m_Text.Text = text;
            }

            if (m_Placeholder != null) {
                m_Placeholder.gameObject.SetActive(false);
            }
        } else {
            if (m_Text != null) {
                m_Text.gameObject.SetActive(false);
            }

            if (m_Placeholder != null) {
                m_Placeholder.gameObject.SetActive(true);
            }
        }

        onCompleted(text);
    }
}
