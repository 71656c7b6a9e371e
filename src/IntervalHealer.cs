using System;
using UnityEngine;

// Refills a count one step every Interval seconds of real time, up to MOVIE_REWARD. The time the
// wait began is kept in PlayerPrefs (SaveKey, Unix seconds) so it survives restarts.
public class IntervalHealer : MonoBehaviour
{
    public const int MOVIE_REWARD = 1;

    public int Interval = 1800;

    public string SaveKey = "IntervalHealerStart";

    public Func<int> GetCount;

    public Action<int> SetCount;

    void Update()
    {
        if (this.GetCount == null)
        {
            return;
        }
        int count = this.GetCount();
        string saved = PlayerPrefs.GetString(this.SaveKey, string.Empty);
        if (count >= IntervalHealer.MOVIE_REWARD)
        {
            if (saved.Length > 0)
            {
                PlayerPrefs.SetString(this.SaveKey, string.Empty);
            }
        }
        else if (saved.Length == 0)
        {
            PlayerPrefs.SetString(this.SaveKey, IntervalHealer.Now().ToString());
        }
        else if (this.Remaining() <= 0)
        {
            this.SetCount(count + 1);
            PlayerPrefs.SetString(this.SaveKey, count + 1 < IntervalHealer.MOVIE_REWARD ? IntervalHealer.Now().ToString() : string.Empty);
        }
    }

    // "--:--" once count is reached, else the wait left as mm:ss.
    public string GetTimeRemaining(int count)
    {
        if (this.GetCount == null || this.GetCount() >= count)
        {
            return "--:--";
        }
        long left = Math.Max(0L, this.Remaining());
        return string.Format("{0:00}:{1:00}", left / 60, left % 60);
    }

    private long Remaining()
    {
        long start;
        if (!long.TryParse(PlayerPrefs.GetString(this.SaveKey, string.Empty), out start))
        {
            start = IntervalHealer.Now();
        }
        return start + this.Interval - IntervalHealer.Now();
    }

    private static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
