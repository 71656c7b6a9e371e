/*
 * Event items triggered by time or by touch count. The time event records the chapter play time
 * when it starts. The touch event fires once the given count reaches its threshold.
 */
using System;
using UnityEngine;

public class TimeEventItem : EventItem
{
    public override EventTypes Type
    {
        get
        {
            return EventTypes.Time;
        }
    }

    public float Time;

    public float StartTime;

    public override void EventStart()
    {
        base.EventStart();

        this.StartTime = Chapter.PlayTime;
    }
}

public class TouchCountEventItem : EventItem
{
    public override EventTypes Type
    {
        get
        {
            return EventTypes.TouchCount;
        }
    }

    public int ExcuteTouchCount;

    public void CheckTouch(int count)
    {
        // Any call at or above the threshold runs Excute again. For example, with a threshold of
        // 3, counts 3 and 4 run it twice.
        if (count >= this.ExcuteTouchCount)
        {
            this.Excute();
        }
    }
}
