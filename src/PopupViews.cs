/*
 * Builds each popup's object tree in code and registers it with PrefabLibrary. Popup<T> makes an
 * inactive root named after the type, adds the popup component and a close button. Node, Child,
 * Label, Sprite and Button add named children under a parent, and each view method fills the
 * popup's fields with these children and wires its clicks. RegisterAll needs The.campaigns set,
 * because the campaign screen adds one button for each campaign with levels at the moment it runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The popup views in their plainest form: each method builds what the popup's prefab holds, inactive,
/// with its widgets, fields and click wiring. No art: sprite names only.
/// </summary>
public static class PopupViews {
    /// <summary>
    /// PrefabLibrary keeps one popup per type, so registering a second view of the same type would
    /// replace the first.
    /// </summary>
    public static void RegisterAll() {
        PrefabLibrary.Register(ConfirmPopupView());
        PrefabLibrary.Register(SmallItemPopupView());
        PrefabLibrary.Register(BuyScreenNewView());
        PrefabLibrary.Register(BuySpellPopupView());
        PrefabLibrary.Register(SpellPopupView());
        PrefabLibrary.Register(CampaignSelectionScreenView());
        PrefabLibrary.Register(DailyBonusPopupView());
        PrefabLibrary.Register(CompletedGamePopupView());
    }

    private static T Popup<T>() where T : IngamePopup {
        GameObject root = new GameObject(typeof(T).Name);
        // The root is made inactive before AddComponent, so the popup's Awake and the children's
        // setup wait until StartAnimation activates it.
        root.SetActive(false);
        T popup = root.AddComponent<T>();
        // Every view built here gets a close button, so StartAnimation can always wire Cancel to
        // it and fall back to it for focus.
        popup.CloseButton = Button(popup, "CloseButton", "Close");
        popup.CloseButton.transform.localPosition = new Vector3(150, -200, 0);
        return popup;
    }

    private static GameObject Node(Component parent, string name) {
        GameObject go = new GameObject(name);
        // Parenting puts the child in the root's hierarchy, so it is activated and deactivated
        // together with the popup.
        go.transform.parent = parent.transform;
        return go;
    }

    private static T Child<T>(Component parent, string name) where T : Component {
        return Node(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// Localize is called only when a key is given; without one, the label is left for the popup's
    /// own code to fill, and ExampleProgram skips labels whose text is empty.
    /// </summary>
    private static UILabel Label(Component parent, string name, string key = null) {
        UILabel label = Child<UILabel>(parent, name);
        if (key != null) {
            label.Localize(key);
        }
        return label;
    }

    private static UISprite Sprite(Component parent, string name, string spriteName) {
        UISprite sprite = Child<UISprite>(parent, name);
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>
    /// The caption is a child named Label, localized from key.
    /// </summary>
    private static UIButton Button(Component parent, string name, string key) {
        UIButton button = Child<UIButton>(parent, name);
        Label(button, "Label", key);
        return button;
    }

    public static ConfirmPopup ConfirmPopupView() {
        ConfirmPopup popup = Popup<ConfirmPopup>();
        popup.Header = Label(popup, "Header");
        // This is built with Child rather than Button so the caption label can be stored in
        // ConfirmLabel without a key. It sits at x -150, opposite the close button at x 150.
        popup.ConfirmButton = Child<UIButton>(popup, "ConfirmButton");
        popup.ConfirmButton.transform.localPosition = new Vector3(-150, -200, 0);
        popup.ConfirmLabel = Label(popup.ConfirmButton, "Label");
        return popup;
    }

    public static SmallItemPopup SmallItemPopupView() {
        SmallItemPopup popup = Popup<SmallItemPopup>();
        popup.icon = Child<UISprite>(popup, "Icon");
        popup.text = Label(popup, "Text");
        return popup;
    }

    public static BuyScreenNew BuyScreenNewView() {
        BuyScreenNew popup = Popup<BuyScreenNew>();
        popup.MainPanel = Sprite(popup, "MainPanel", "ShopPanel");
        popup.buyRubyButtonList = new List<BuyScreenButton>();
        // Three per row is the countPerRow passed to BuyScreenButton.SetPosition for the grid
        // layout, and a popularId of -1 matches no button index.
        popup.availableIndexes = new List<int>();
        popup.horizontalButtonsCountPerRow = 3;
        popup.popularId = -1;
        popup.animButton = Sprite(popup, "AnimButton", "ShopRuby").gameObject;
        // Node returns a GameObject, so its transform is passed as the Component parent; the
        // template button lives under the Buttons node.
        BuyScreenButton button = Child<BuyScreenButton>(Node(popup, "Buttons").transform, "ButtonPrefab");
        // The background sprite sits on the button's own object, so BuyScreenButton.SetTransparent
        // hides the whole button face.
        button.background = button.gameObject.AddComponent<UISprite>();
        button.background.spriteName = "ShopButton";
        button.valueLabel = Label(button, "Value");
        button.priceLabel = Label(button, "Price");
        button.bonusLabel = Label(button, "Bonus");
        button.popularBadge = Sprite(button, "Popular", "BadgePopular").gameObject;
        popup.ButtonPrefab = button;
        return popup;
    }

    public static BuySpellPopup BuySpellPopupView() {
        BuySpellPopup popup = Popup<BuySpellPopup>();
        popup.spellName = Label(popup, "Name");
        popup.spellDescr = Label(popup, "Description");
        popup.spellIcon = Child<UISprite>(popup, "Icon");
        popup.spellCount = Label(popup, "Count");
        popup.ButtonGrid = Child<UITable>(popup, "ButtonGrid");
        // The price and video-ad buttons are children of the UITable, which lays out its children
        // in NGUI.
        popup.priceButton = Child<PriceButton>(popup.ButtonGrid, "PriceButton");
        popup.priceButton.textLabel = Label(popup.priceButton, "Text");
        popup.priceButton.priceLabel = Label(popup.priceButton, "Price");
        popup.priceButton.currencyIcon = Child<UISprite>(popup.priceButton, "Currency");
        popup.videoAdButton = Child<UIButton>(popup.ButtonGrid, "VideoAdButton");
        popup.freeVideoLabel = Label(popup.videoAdButton, "Label");
        // A click on the video-ad button calls ShowVideoAd on the popup directly.
        EventDelegate.Set(popup.videoAdButton.onClick, popup.ShowVideoAd);
        return popup;
    }

    public static SpellPopup SpellPopupView() {
        SpellPopup popup = Popup<SpellPopup>();
        popup.spellName = Label(popup, "Name");
        popup.spellIcon = Child<UISprite>(popup, "Icon");
        popup.useButton = Button(popup, "UseButton", "Use");
        return popup;
    }

    public static CampaignSelectionScreen CampaignSelectionScreenView() {
        CampaignSelectionScreen popup = Popup<CampaignSelectionScreen>();
        popup.prevNextSizeChange = true;
        popup.campaignButtonList = new List<CampaignSelectionButton>();
        // Only campaigns that have levels now get a button. The name "Campaign" plus the campaign,
        // such as CampaignCandy, is used as the object name, the sprite name and the localization
        // key.
        foreach (Campaign campaign in The.campaigns.GetCampaignsWithLevels()) {
            CampaignSelectionButton button = Child<CampaignSelectionButton>(popup, "Campaign" + campaign);
            button.gameObject.AddComponent<UIButton>();
            button.campaign = campaign;
            // The scale target is the button's own transform.
            button.scalePanel = button.transform;
            Sprite(button, "Icon", "Campaign" + campaign);
            Label(button, "Name", "Campaign" + campaign);
            popup.campaignButtonList.Add(button);
        }
        popup.progress = Child<UIProgressBar>(popup, "Progress");
        // Every change of the progress bar value calls the screen's NotifyScroll.
        EventDelegate.Set(popup.progress.onChange, popup.NotifyScroll);
        popup.progressShow = Node(popup, "ProgressShow").transform;
        popup.leftButton = Sprite(popup, "LeftArrow", "ArrowLeft").gameObject;
        popup.leftButton.AddComponent<UIButton>();
        popup.rightButton = Sprite(popup, "RightArrow", "ArrowRight").gameObject;
        popup.rightButton.AddComponent<UIButton>();
        return popup;
    }

    public static DailyBonusPopup DailyBonusPopupView() {
        DailyBonusPopup popup = Popup<DailyBonusPopup>();
        popup.HeaderLabel = Label(popup, "Header");
        popup.RewardLabel = Label(popup, "Reward");
        popup.Days = new List<DailyBonusButton>();
        // Seven day buttons with day 0 to 6, named Day1 to Day7. DailyBonusButton.SetConfig reads
        // config[day], so the reward list needs at least seven entries.
        for (int day = 0; day < 7; day++) {
            DailyBonusButton button = Child<DailyBonusButton>(popup, "Day" + (day + 1));
            button.day = day;
            button.background = Child<UISprite>(button, "Background");
            button.icon = Child<UISprite>(button, "Icon");
            button.dayLabel = Label(button, "Day");
            button.rewardLabel = Label(button, "Reward");
            popup.Days.Add(button);
        }
        popup.icons = new List<RewardsBigIcons>();
        // One big icon for each RewardType value, each storing the type it belongs to.
        foreach (RewardType rewardType in System.Enum.GetValues(typeof(RewardType))) {
            RewardsBigIcons icon = Child<RewardsBigIcons>(popup, "BigIcon" + rewardType);
            icon.rewardType = rewardType;
            icon.icon = icon.gameObject.AddComponent<UISprite>();
            popup.icons.Add(icon);
        }
        popup.shareButtons = Child<ShareButtons>(popup, "ShareButtons");
        popup.shareButtons.shareButton = Button(popup.shareButtons, "ShareButton", "Share");
        // The component and its GameObject go into two fields whose names differ only in case.
        popup.ShareButtons = popup.shareButtons.gameObject;
        popup.CloseButtons = Node(popup, "CloseButtons");
        // Moving the close button under CloseButtons means activating or hiding that node also
        // shows or hides the close button.
        popup.CloseButton.transform.parent = popup.CloseButtons.transform;
        return popup;
    }

    public static CompletedGamePopup CompletedGamePopupView() {
        CompletedGamePopup popup = Popup<CompletedGamePopup>();
        // The header and description are not stored in fields; their text comes only from their
        // keys.
        Label(popup, "Header", "GameCompletedHeader");
        Label(popup, "Description", "GameCompletedDescr");
        popup.moreGames = Child<MoreGamesButton>(popup, "MoreGames");
        Label(popup.moreGames, "Label", "MoreGames");
        return popup;
    }
}
