/*
 * Halves the current chapter's music while the panel is shown, keeps the previous level in volume,
 * and restores it on hide.
 */
using UnityEngine;

public class BlurEffectPanel : Panel {
	public float volume;
	protected override void OnPanelShowing ()
	{
		base.OnPanelShowing ();
		volume = EscapeGameController.Instance.CurrentChapter.Audio.volume;
		EscapeGameController.Instance.CurrentChapter.Audio.volume = volume * 0.5f;
	}

	protected override void OnPanelHideing ()
	{
		base.OnPanelHideing ();
		EscapeGameController.Instance.CurrentChapter.Audio.volume = volume;
	}
}
