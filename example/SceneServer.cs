// The scene's parts that talk to the game's server: the title screen's app link, app panel and pull
// bar, and the NicoNico banner. They ask the server when they start, so they are built only when
// Online (set when GAME_SERVER_URL points the engine's WWW at a server): no request leaves the machine.
using System;
using UnityEngine;

public static partial class Scene
{
    public static bool Online = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL"));

    static void Promotions(Transform title)
    {
        if (!Online)
        {
            return;
        }
        AppLinkButton link = Shown<AppLinkButton>("AppLink", title, 0);
        link.Anchor = Add<tk2dCameraAnchor>("Anchor", link.transform, -320, -480);
        link.LinkButtonPrefab = LinkPrefab<LinkButton>("LinkButton");

        AppPanel panel = Shown<AppPanel>("AppPanel", title, -50);
        Back(panel, false);
        panel.Background.gameObject.SetActive(false);
        panel.Foreground = Add<tk2dSprite>("Foreground", panel.transform);
        panel.CloseButton = Btn("Close", panel.transform, 0, 0, "Hide");
        panel.CloseButton.GetComponent<Button>().Target = panel.gameObject;
        panel.CloseButton.SetActive(false);
        panel.LinkButtonPrefab = LinkPrefab<LinkButton>("LinkButton");

        PullBarPanel pull = Shown<PullBarPanel>("PullBar", title, -5);
        pull.CloseY = -600;
        pull.OpenY = -300;
        pull.PullBar = Obj("Bar", pull.transform, 0, pull.CloseY);
        PullBarPageController pages = pull.PageController = Add<PullBarPageController>("Pages", pull.PullBar.transform);
        pages.GUICamera = ui;
        pages.SpaceOfPage = 640;
        pages.MoveSpeed = 10;
        pages.ActiveMoveTime = 0.2f;
        pages.ActiveDistance = 50;
        pages.PageParent = Obj("PageParent", pages.transform).transform;
        pages.PullButton = Btn("Pull", pull.PullBar.transform, 270, 160);
        pages.PullButton.GetComponent<Button>().Target = pull.gameObject;
        pages.PullButton.SetActive(false);
        Btn("Previous", pull.PullBar.transform, -270, 100).GetComponent<Button>().Target = pages.gameObject;
        Btn("Next", pull.PullBar.transform, 270, 100).GetComponent<Button>().Target = pages.gameObject;
        pages.PageButtons = new PageButton[3];
        for (int i = 0; i < 3; i++)
        {
            pages.PageButtons[i] = Sprite("Page" + (i + 1), pull.PullBar.transform, "dot", 40 * i - 40, 100).gameObject.AddComponent<PageButton>();
            pages.PageButtons[i].FocusIcon = Sprite("Focus", pages.PageButtons[i].transform, "focus", 0, 0, -1).gameObject;
        }
        pages.LinkButtonPrefab = LinkPrefab<LinkButton>("LinkButton");
        pages.AppLinkButtonPrefab = LinkPrefab<AppButton>("AppButton");
        pages.ImagePrefab = Prefab(() =>
        {
            Image image = Add<Image>("Image", null);
            image.Sprite = Add<MeshRenderer>("Sprite", image.transform);
            image.Loading = Obj("Loading", image.transform);
            return image;
        });

        NicoTexture banner = Add<NicoTexture>("NicoTexture", null);
        banner.NicoUI = banner.gameObject.AddComponent<NicoNicoUI>();
    }

    // A panel shown from the start, driving the buttons under it.
    static T Shown<T>(string name, Transform parent, float z) where T : Panel
    {
        T panel = Add<T>(name, parent, 0, 0, z);
        panel.LayerMask = 1 << UILayer;
        panel.Status = PanelBase.PanelStatus.Showed;
        return panel;
    }

    // A button that opens its Url when tapped, showing the picture it downloads (and a label, for
    // an app button).
    static T LinkPrefab<T>(string name) where T : LinkButton
    {
        return Prefab(() =>
        {
            T button = Touch<T>(name, null, 0, 0, "Open");
            button.Target = button.gameObject;
            button.Sprite = Add<MeshRenderer>("Sprite", button.transform);
            button.Loading = Obj("Loading", button.transform);
            AppButton app = button as AppButton;
            if (app != null)
            {
                app.Label = Add<MeshRenderer>("Label", button.transform, 0, -60);
            }
            return button;
        });
    }
}
