/*
 * Fetches app entries from the service and turns each one into a link button built from the
 * prefab. Each button is parented under the shared camera anchor at the entry's x and y offset,
 * starts downloading its icon and pulses in a loop. The entry's anchor code then sets the anchor
 * point.
 */
using UnityEngine;

public class AppLinkButton : Panel
{
    public LinkButton LinkButtonPrefab;

    public tk2dCameraAnchor Anchor;

    public AppLinkButtonService Service = new AppLinkButtonService();

    protected override void Start()
    {
        base.Start();

        this.Service.RequestApps((AppLinkButtonService.AppInformation element) =>
        {
            // The service's no-app reply calls back with null: no button is made.
            if (element == null)
            {
                return;
            }
            LinkButton linkButton = GameManager.Instantiate<LinkButton>(this.LinkButtonPrefab);
            // Hidden before the download starts, and the download only ever hides it, so it stays
            // hidden even if the icon fails to load.
            linkButton.Loading.SetActive(false);

            linkButton.Style = null;
            linkButton.Url = element.link;

            // The empty callback only selects the overload that takes no version; the icon sizing
            // happens inside the download coroutine.
            linkButton.SetTexture(element.texture, () =>
            {
            });

            linkButton.transform.parent = this.Anchor.gameObject.transform;
            linkButton.transform.localPosition = new Vector3(element.offsetx, element.offsety, 0);
            // Scales toward 0.9 on every axis and back without end, at a linear rate.
            iTween.ScaleTo(linkButton.gameObject, iTween.Hash(
               "scale", new Vector3(1, 1, 1) * 0.9f,
               "looptype", iTween.LoopType.pingPong,
               "easetype", iTween.EaseType.linear));

            // Every button shares this one anchor, so the last entry handled decides its point.
            // Codes 1 to 9 go row by row from upper left, so 6 gives MiddleRight; any other value
            // leaves the point unchanged.
            switch (element.anchor)
            {
                case 1:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
                    break;
                case 2:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperCenter;
                    break;
                case 3:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperRight;
                    break;
                case 4:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleLeft;
                    break;
                case 5:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
                    break;
                case 6:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleRight;
                    break;
                case 7:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerLeft;
                    break;
                case 8:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerCenter;
                    break;
                case 9:
                    this.Anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerRight;
                    break;
            }
        });
    }
}
