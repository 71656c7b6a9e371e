/*
 * Drops a crow from a start point to a death point with an iTween move, then parks it at a rest
 * point showing its death sprite and completes the event.
 */
using UnityEngine;

public class Chapter1BirdDeathEvent : TimeEventItem {
	public tk2dSprite Crow;
	public string CrowLive;
	public string CrowDeath;

	public Transform StartPoint;
	public Transform DeathPoint;
	public Transform StayPoint;

	public iTween.EaseType EaseType;
	public float DownTime;



	public override void Initialize ()
	{
		base.Initialize();

		Crow.transform.position = StartPoint.transform.position;
		Crow.SetSprite(CrowLive);
	}

	public override void Excute ()
	{
		
		Crow.transform.position = StartPoint.transform.position;
		Crow.SetSprite(CrowLive);


		// iTween calls OnCompleted on this object, not on the crow, when the move ends.
		iTween.MoveTo(Crow.gameObject,iTween.Hash( "position", DeathPoint.position, "time", DownTime, "easetype", EaseType, "oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));
	}

	void OnCompleted()
	{
		Crow.transform.position = StayPoint.transform.position;
		Crow.SetSprite(CrowDeath);

		Complete();
	}
}
