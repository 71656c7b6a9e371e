// The gift notice: a MessageDialog built from its own prefab.
public class MessageGiftDialog : MessageDialog
{
    public static new MessageGiftDialog Show(string message, DialogButtons buttons)
    {
        return MessageDialog.Show<MessageGiftDialog>("GamePrefabs/MessageGiftDialog", message, buttons);
    }
}
