/*
 * Map that marks the room of the current chapter and changes chapter when a room is chosen. On
 * showing, each room sprite is coloured and placed in depth, and the marked room pulses through a
 * looping iTween that calls OnColorUpdate. Room handlers pass a chapter index to RoomChange, which
 * fades, plays a sound and calls GotoChapter.
 */
using UnityEngine;

public class MapPanel : Panel
{
    public Color Red;
    public Color Yellow;
    public tk2dBaseSprite[] Rooms;
    private tk2dBaseSprite pulsing;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        for (int i = 0; i < Rooms.Length; i++)
        {
            iTween.Stop(Rooms[i].gameObject);
            // Room i matches chapter i + 6, except room 4, which matches chapter 11. For example,
            // chapter 8 marks room 2, while chapter 10 marks no room.
            Rooms[i].color = (EscapeGameController.Instance.CurrentChapterIndex - 6 == i && i != 4) || (EscapeGameController.Instance.CurrentChapterIndex == 11 && i == 4) ? Red : Yellow;
            if ((EscapeGameController.Instance.CurrentChapterIndex - 6 == i && i != 4) || (EscapeGameController.Instance.CurrentChapterIndex == 11 && i == 4))
            {
                Rooms[i].gameObject.transform.SetLocalZ(-20);
                pulsing = Rooms[i];
                iTween.ValueTo(Rooms[i].gameObject, iTween.Hash("from", Red, "to", new Color(0.63f, 0f ,0f, 1), "onupdate", "OnColorUpdate", "onupdatetarget", gameObject, "time", 1, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            }
            else
                Rooms[i].gameObject.transform.SetLocalZ(-10);
        }
        // Room 4 is shown only when the ToiletCompleted preference is 1; a missing key reads as 0
        // and hides it.
        Rooms[4].gameObject.SetActive(PlayerPrefs.GetInt("ToiletCompleted")==1);
    }

    /// <summary>
    /// Receives each iTween colour step and applies it to the room stored in pulsing.
    /// </summary>
    void OnColorUpdate(Color color)
    {
        pulsing.color = color;
    }

    void Genkan()
    {
        RoomChange(6);
    }

    void Doors()
    {
        RoomChange(5);
    }

    void Bathroom()
    {
        RoomChange(9);
    }

    void ChildrenRoom()
    {
        RoomChange(7);
    }

    void Living()
    {
        RoomChange(8);
    }

    void Toilet()
    {
        RoomChange(11);
    }

    void RoomChange(int index)
    {
        Singleton<GUIGroup>.Instance.Fade(() =>
        {
            // Entering chapter 11 or leaving it plays se_toiret_door; every other move plays
            // se_ashioto.
            if (index == 11 || EscapeGameController.Instance.CurrentChapterIndex == 11)
                GameManager.Sound.PlaySE(Sounds.se_toiret_door);
            else
                GameManager.Sound.PlaySE(Sounds.se_ashioto);
            gameObject.SetActive(false);
            EscapeGameController.Instance.GotoChapter(index);
        }, () =>
        {
        });

    }
}
