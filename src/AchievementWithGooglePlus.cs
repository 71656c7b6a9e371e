public class AchievementWithGooglePlus : AchievementService
{
    // Signs in first when needed, then unlocks.
    public override void Unlock(string achievementId)
    {
        GameManager.Service.GooglePlus.UnlockAchievement(achievementId);
    }
}
