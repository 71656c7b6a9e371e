/*
 * Start creates the message displayer and subscribes lambdas to the SDK events on the shared
 * NicoNico instance. Each lambda turns an event and its arguments into one line of text. Each
 * OnGUI pass then draws the banner across the full screen width, followed by the displayer's
 * messages.
 */
using UnityEngine;

// Draws the NicoNico banner and a log of the SDK's events.
public class NicoNicoUI : MonoBehaviour
{
	public Texture2D backgroundTexture;

	private NicoNicoMessageDisplayer displayer;

	private void Start()
	{
		this.displayer = new NicoNicoMessageDisplayer(10, 20);
		this.displayer.display = true;

		// Subscribing in Start means events raised before this component starts are not shown.
		NicoNico n = NicoNico.SharedInstance;
		// Arguments are joined with single spaces after the event name.
		n.FailedError += (domain, code, description, reason) => this.Show("FailedError " + domain + " " + code + " " + description + " " + reason);
		n.WillOpenView += () => this.Show("WillOpenView");
		n.OpenedView += () => this.Show("OpenedView");
		n.WillCloseView += () => this.Show("WillCloseView");
		n.ClosedView += () => this.Show("ClosedView");
		n.WillOpenChildView += () => this.Show("WillOpenChildView");
		n.OpenedChildView += () => this.Show("OpenedChildView");
		n.WillChangeSizeChildView += (frame) => this.Show("WillChangeSizeChildView " + frame);
		n.ChangedSizeChildView += (frame) => this.Show("ChangedSizeChildView " + frame);
		n.WillCloseChildView += () => this.Show("WillCloseChildView");
		n.ClosedChildView += () => this.Show("ClosedChildView");
		n.StartedRecording += () => this.Show("StartedRecording");
		n.StoppedRecording += () => this.Show("StoppedRecording");
		n.PausedRecording += () => this.Show("PausedRecording");
		n.ResumedRecording += () => this.Show("ResumedRecording");
		n.StartedUploading += () => this.Show("StartedUploading");
		n.FinishedUploading += (videoId, url) => this.Show("FinishedUploading " + videoId + " " + url);
		n.ProgressUploading += (progress) => this.Show("ProgressUploading " + progress);
		// For publisher, statistics and comment events, only the event name is shown; the objects
		// are not printed.
		n.ReadyForPublishing += (publisher) => this.Show("ReadyForPublishing");
		n.StartedPublishing += () => this.Show("StartedPublishing");
		n.StoppedPublishing += () => this.Show("StoppedPublishing");
		n.PausedPublishing += () => this.Show("PausedPublishing");
		n.BeginWaitingForPublishing += () => this.Show("BeginWaitingForPublishing");
		n.UpdateProgramStatistics += (statistics) => this.Show("UpdateProgramStatistics");
		n.UpdatePublishTimes += (elapsed, remaining) => this.Show("UpdatePublishTimes " + elapsed + " " + remaining);
		n.ReceivedCommentInPublishing += (comment) => this.Show("ReceivedCommentInPublishing");
		n.ReceivedCommentWhileDisconnectedInPublishing += (comment) => this.Show("ReceivedCommentWhileDisconnectedInPublishing");
		n.PostedBroadcasterComment += () => this.Show("PostedBroadcasterComment");
		n.CameraStartedSession += () => this.Show("CameraStartedSession");
		n.CameraStoppedSession += () => this.Show("CameraStoppedSession");
		// A null user gives the event name followed by a trailing space.
		n.FinishedAuthentication += (user) => this.Show("FinishedAuthentication " + (user == null ? string.Empty : user.NickName));
	}

	private void Show(string message)
	{
		this.displayer.Display(message);
	}

	// Turns the texture upside down, row by row.
	public void FlipTexture()
	{
		int width = this.backgroundTexture.width;
		int height = this.backgroundTexture.height;
		// GetPixels needs the texture to be readable. It returns one flat array of rows, each
		// width pixels long.
		Color[] pixels = this.backgroundTexture.GetPixels();
		Color[] flipped = new Color[pixels.Length];
		for (int y = 0; y < height; y++)
		{
			// Copies row y into row height-1-y. With a height of 4, row 0 goes to row 3 and row 1
			// to row 2.
			System.Array.Copy(pixels, y * width, flipped, (height - 1 - y) * width, width);
		}
		this.backgroundTexture.SetPixels(flipped);
		// Apply uploads the changed pixels, so the drawn texture shows the flip.
		this.backgroundTexture.Apply();
	}

	private void OnGUI()
	{
		if (this.backgroundTexture != null)
		{
			// The height keeps the texture's aspect ratio at full screen width. For example, a
			// 512x128 texture on a 1080-wide screen is drawn 270 high.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.width * this.backgroundTexture.height / (float)this.backgroundTexture.width), this.backgroundTexture);
		}
		// Guards against drawing before Start has created the displayer.
		if (this.displayer != null)
		{
			this.displayer.DisplayAll();
		}
	}
}
