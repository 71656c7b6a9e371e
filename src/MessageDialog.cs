/*
 * Show builds a dialog from a prefab and turns on only the buttons that match the requested set.
 * It sets the default answer and opens the dialog in front of the UI camera. When the dialog
 * closes, Callback gets the answer and the dialog object is destroyed, so each dialog is used
 * once.
 */
using System;
using UnityEngine;

// A Yes/No/OK dialog panel loaded from Resources. Its buttons send "OnButton" to it; the
// Callback gets the answer once the dialog has closed (No or OK on Escape).
public class MessageDialog : Panel
{
    public GameObject Yes;

    public GameObject No;

    public GameObject OK;

    public tk2dTextMesh Message;

    public Action<DialogButtons> Callback;

    private DialogButtons result;

    private bool wasLocked;

    public static MessageDialog Show(string message, DialogButtons buttons)
    {
        return MessageDialog.Show<MessageDialog>("GamePrefabs/MessageDialog", message, buttons);
    }

    protected static T Show<T>(string prefab, string message, DialogButtons buttons) where T : MessageDialog
    {
        T dialog = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab))).GetComponent<T>();
        dialog.Message.text = message;
        MessageDialog.ShowButton(dialog.Yes, buttons == DialogButtons.Yes || buttons == DialogButtons.YesNo);
        MessageDialog.ShowButton(dialog.No, buttons == DialogButtons.No || buttons == DialogButtons.YesNo);
        MessageDialog.ShowButton(dialog.OK, buttons == DialogButtons.OK);
        // This is the answer before any button is pressed: No for YesNo, otherwise the one button
        // shown, such as OK for an OK dialog. Callback receives it if the panel closes without
        // OnButton.
        dialog.result = buttons == DialogButtons.YesNo ? DialogButtons.No : buttons;
        // Places the dialog 100 units along z beyond the UI camera's position.
        dialog.transform.position = Vector3.forward * (GameManager.Display.UICamera.transform.position.z + 100f);
        dialog.Show();
        return dialog;
    }

    private static void ShowButton(GameObject button, bool active)
    {
        if (button != null)
        {
            button.SetActive(active);
        }
    }

    private void OnButton(Button button)
    {
        // Any button that is neither Yes nor No counts as OK.
        this.result = button.gameObject == this.Yes ? DialogButtons.Yes : button.gameObject == this.No ? DialogButtons.No : DialogButtons.OK;
        this.Hide();
    }

    // The chapter stays locked afterwards if another panel had locked it before.
    protected override void OnPanelShowing()
    {
        EscapeGameController game = EscapeGameController.Instance;
        // Read before base.OnPanelShowing runs, so it records the lock state from before this
        // dialog opened.
        this.wasLocked = game != null && game.CurrentChapter != null && game.CurrentChapter.IsLock;
        base.OnPanelShowing();
    }

    protected override void OnPanelHided()
    {
        if (!this.wasLocked)
        {
            base.OnPanelHided();
        }
        if (this.Callback != null)
        {
            // Runs before Destroy, while the dialog object still exists.
            this.Callback(this.result);
        }
        Destroy(this.gameObject);
    }
}
