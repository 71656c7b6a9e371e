/// <summary>
/// Abstract hook that unlocks an achievement by its id; a subclass picks the service that does it.
/// </summary>
public abstract class AchievementService
{
    public abstract void Unlock(string achievementId);
}
