/*
 * A FacebookUserData plus the score matched to it by OnGetScoresCompleted.
 */
using System;

[Serializable]
public class FacebookUserScoreData : FacebookUserData
{
    public uint score;
}
