/*
 * The base completion behaviour is kept unchanged: Complete only calls the base version, and Moved
 * has an empty body.
 */
using UnityEngine;

public class S3SleepingPillsTouchEventItem : TouchEventItem {
	#region implemented abstract members of EventItem

	public override void Complete ()
	{
		base.Complete ();
	}

    void Moved() {
    }
	#endregion
}
