/*
 * A serializable record that pairs an achievement ID with a boolean Status flag.
 */
using System;

[Serializable]
public class AchievementStatus
{
    public string ID;
    public bool Status;
}
