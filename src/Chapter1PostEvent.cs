/*
 * Touch-driven newspaper event. Each touch shakes the paper. When the touch count reaches
 * TouchCount, iTween drops the paper from StartPoint to DeathPoint, and it then rests at StayPoint
 * with the second sprite. A touch after it lands calls Complete.
 */
using UnityEngine;

public class Chapter1PostEvent : TouchEventItem {

    public string st01_obj_paper01;
    public string st01_obj_paper02;
    public tk2dSprite Paper;
    public Transform StartPoint;
    public Transform DeathPoint;
    public Transform StayPoint;
    public iTween.EaseType EaseType;
    public float DownTime;

    /// <summary>
    /// Initialize
    /// </summary>
    override public void Initialize()
    {
        Paper.transform.position = StartPoint.transform.position;
        Paper.SetSprite(st01_obj_paper01);

        base.Initialize();
    }

    /// <summary>
    /// Excute
    /// </summary>
    override public void Excute()
    {
        Paper.transform.position = StartPoint.transform.position;
        Paper.SetSprite(st01_obj_paper01);
        // When the move of DownTime seconds ends, iTween sends OnCompleted to this GameObject. The
        // sprite and position are reset first, so a repeated Excute starts from StartPoint.
        iTween.MoveTo(Paper.gameObject, iTween.Hash("position", DeathPoint.position, "time", DownTime, "easetype", EaseType, "oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));

    }

    override public void OnTouch(GameObject gameObject)
    {
        if (IsExcuting == false)
        {
            CurrentCount++;
            iTween.ShakeRotation(Paper.gameObject, iTween.Hash("z", 30, "time", 0.5f));
            if (CurrentCount >= TouchCount)
            {
                IsExcuting = true;
                Excute();
            }
        }

        // In this class only OnCompleted sets IsCompleting, so touches during the fall do not
        // reach Complete.
        if (IsCompleting)
        {
            Complete();
        }
    }
    
    void OnCompleted()
    {
        Paper.transform.position = StayPoint.transform.position;
        Paper.SetSprite(st01_obj_paper02);
        IsCompleting = true;
        GameManager.Sound.PlaySE(Sounds.se_newspaperfall);
    }
}
