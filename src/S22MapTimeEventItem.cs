/*
 * When executed, also shows the map and its text.
 */
using UnityEngine;

public class S22MapTimeEventItem : TimeEventItem {
    public override void Excute() {
        base.Excute();
        GUIGroup.Instance.Map.Show();
        GUIGroup.Instance.Text.Show(Strings.map);
    }
}
