using UnityEngine;

public class AchivementController : Singleton<AchivementController>
{
    // Remembers the id (kept over a new game) and unlocks it through the achievement service.
    public void Unlock(string id)
    {
        if (string.IsNullOrEmpty(id) || PlayerPrefs.GetInt(id, 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt(id, 1);
        PlayerPrefs.Save();
        GameManager.Service.Achievement.Unlock(id);
    }
}
