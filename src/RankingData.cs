/*
 * Pairs a Facebook ID with a score for one ranking entry.
 */
using UnityEngine;

public class RankingData
{
	public long FacebookID;
    public int	Socre;
}
