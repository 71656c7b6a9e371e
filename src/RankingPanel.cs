/*
 * Builds a ranking list from ranking-service results or Facebook user data, with one prefab item
 * per entry stacked downward. Names and photos are filled in later as profiles arrive.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingPanel : MonoBehaviour
{
    public FacebookRankingItem RankingItemPrafab;
    public Transform RankingItemParent;
    public List<FacebookRankingItem> RankingItems;

    public void ShowRanking()
    {
        GameManager.Service.Ranking.GetRanking(0, CreateRankingList);
    }

    public void CreateRankingList(List<RankingData> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            CreateRankingItem(i + 1, datas[i].Socre, datas[i].FacebookID);
        }
    }

    public void CreateRankingList(List<FacebookUserData> users)
    {
        for (int i = 0; i < users.Count; i++)
        {
            // Entries built from Facebook data get score 0 and are filled with that user's data at
            // once.
            CreateRankingItem(i + 1, 0, users[i].uid).Refresh(users[i]);
        }
    }

    public FacebookRankingItem CreateRankingItem(int no, int score, long facebookID)
    {
        FacebookRankingItem item = GameManager.Instantiate<FacebookRankingItem>(RankingItemPrafab);
        item.transform.parent = RankingItemParent;
        Destroy(item.GetComponent<UIPanel>());
        item.transform.localScale = Vector3.one;
        // Each item sits 50 units below the previous one, so rank 1 is at y -50 and rank 3 at y
        // -150.
        item.transform.localPosition = Vector3.down * no * 50;
        item.UID = facebookID.ToString();
        item.Score.text = score.ToString();
        // Two-digit rank, so rank 3 shows as "03".
        item.No.text = no.ToString("D2");
        // Name and photo start hidden; profile data later reaches the item through Refresh.
        item.Name.gameObject.SetActive(false);
        item.Photo.gameObject.SetActive(false);
        RankingItems.Add(item);
        return item;
    }

    public void OnFacebookProfileComin(List<FacebookUserData> users)
    {
        foreach (FacebookUserData user in users)
        {
            // Matching compares the uid as text with the stored UID string, and every item with
            // that UID is refreshed.
            foreach (FacebookRankingItem item in RankingItems)
            {
                if (user.uid.ToString().Equals(item.UID))
                {
                    item.Refresh(user);
                    item.Photo.Refresh();
                }
            }
        }
    }
}
