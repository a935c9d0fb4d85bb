/*
 * Drives the campaign selection screen through a fresh or restarted test game and checks which
 * campaign it opens on, how its slider scales buttons and enables arrows, and what a click saves.
 * The saved campaign is read back by deserializing the "progress" string from PlayerPrefs with
 * The.setup. Two further tests cover SetupCod's lobby address fallback and where the device id
 * comes from.
 */
using UnityEngine;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// A button counts as enabled by its UIButton.isEnabled flag.
    /// </summary>
    static bool Enabled(Component c)
    {
        return c.GetComponent<UIButton>().isEnabled;
    }

    static Campaign SavedCampaign()
    {
        return ((Progress)The.setup.DeserializeProgress(PlayerPrefs.GetString("progress"))).campaign;
    }

    [Fact]
    public void StartShowsOneButtonPerCampaignOnTheSavesCampaignWithMapMusicThatClosingRestores()
    {
        // Music.current is reset first so the test can see the screen switch it to Map and closing
        // switch it back.
        Music.current = MusicTrackKind.None;
        TestGame.Start();

        CampaignSelectionScreen screen = TestGame.Popup<CampaignSelectionScreen>();
        Assert.Equal(new[] { Campaign.Candy, Campaign.Jelly, Campaign.Chocolate },
            screen.campaignButtonList.ConvertAll(b => b.campaign));
        // A fresh save opens on Candy, the first of three campaigns, so the slider is at 0, the
        // first button is at the bigger scale and the left arrow is disabled.
        Assert.Equal(0f, screen.progress.value);
        Assert.Equal(screen.biggerSizeScale, screen.campaignButtonList[0].scalePanel.localScale.x);
        Assert.False(Enabled(screen.leftButton.transform));
        Assert.True(Enabled(screen.rightButton.transform));
        Assert.Equal(MusicTrackKind.Map, Music.current);

        TestGame.Click(screen.CloseButton);

        Assert.False(screen.gameObject.activeSelf);
        Assert.Equal(MusicTrackKind.None, Music.current);
    }

    [Fact]
    public void ScrollingMovesScalesAndSetsArrowsOnceTheFirstNotificationsHaveRecentred()
    {
        TestGame.Start();
        CampaignSelectionScreen screen = TestGame.Popup<CampaignSelectionScreen>();
        // The first two writes of 1 are snapped back to 0. Only the third write, at 557, is kept.
        screen.progress.value = 1f;
        Assert.Equal(0f, screen.progress.value);
        screen.progress.value = 1f;
        Assert.Equal(0f, screen.progress.value);

        screen.progress.value = 1f;

        Assert.Equal(1f, screen.progress.value);
        // At 1 the last campaign, Chocolate, is focused. Its button is big and the only one
        // enabled, and the right arrow is disabled.
        Assert.Equal(-100f, screen.progressShow.localPosition.x);
        Assert.Equal(screen.biggerSizeScale, screen.campaignButtonList[2].scalePanel.localScale.x);
        Assert.Equal(screen.smallerSizeScale, screen.campaignButtonList[1].scalePanel.localScale.x);
        Assert.True(Enabled(screen.campaignButtonList[2]));
        Assert.False(Enabled(screen.campaignButtonList[1]));
        Assert.True(Enabled(screen.leftButton.transform));
        Assert.False(Enabled(screen.rightButton.transform));

        // 0.625 is 0.125 past Jelly's stop at 0.5 (see 594). The test expects Jelly's scale
        // halfway between small and big, Jelly still the one enabled button, and both arrows
        // enabled.
        screen.progress.value = 0.625f;

        Assert.Equal((screen.smallerSizeScale + screen.biggerSizeScale) / 2,
            screen.campaignButtonList[1].scalePanel.localScale.x, 5);
        Assert.True(Enabled(screen.campaignButtonList[1]));
        Assert.False(Enabled(screen.campaignButtonList[2]));
        Assert.True(Enabled(screen.leftButton.transform));
        Assert.True(Enabled(screen.rightButton.transform));
    }

    [Fact]
    public void ClickingACampaignClosesAndSavesItSoTheNextStartOpensOnItOrRunsTheGivenAction()
    {
        TestGame.Start();
        CampaignSelectionScreen.ShowPopup(Campaign.Jelly);
        CampaignSelectionScreen screen = TestGame.Popup<CampaignSelectionScreen>();

        // Clicking Jelly disables every campaign button, closes the screen and saves Jelly as the
        // progress campaign.
        TestGame.Click(screen.campaignButtonList[1]);

        Assert.DoesNotContain(screen.campaignButtonList, b => Enabled(b));
        Assert.False(screen.gameObject.activeSelf);
        Assert.Equal(Campaign.Jelly, SavedCampaign());

        // After a restart that keeps the save, the screen opens focused on Jelly with the slider
        // at 0.5.
        TestGame.Start(keepSave: true);
        screen = TestGame.Popup<CampaignSelectionScreen>();
        Assert.Equal(Campaign.Jelly, screen.currentCampaign);
        Assert.Equal(0.5f, screen.progress.value);

        Campaign chosen = Campaign.None;
        // When an action is given, the clicked campaign goes to it and the saved progress is left
        // unchanged, still Jelly.
        CampaignSelectionScreen.ShowPopup(Campaign.Chocolate, c => chosen = c);
        TestGame.Click(screen.campaignButtonList[2]);

        Assert.Equal(Campaign.Chocolate, chosen);
        Assert.Equal(Campaign.Jelly, SavedCampaign());
    }

    [Fact]
    public void ABrokenSaveIsReplacedByANewOneOnStart()
    {
        PlayerPrefs.DeleteAll();
        // Text that is not valid JSON, which DeserializeProgress cannot read.
        PlayerPrefs.SetString("progress", "{broken");

        TestGame.Start(keepSave: true);

        Assert.Equal(Campaign.Candy, SavedCampaign());
        Assert.Equal(Campaign.Candy, TestGame.Popup<CampaignSelectionScreen>().currentCampaign);
    }

    [Fact]
    public void WithFewerThanTwoCampaignsTheHighestWithLevelsStartsWithoutTheScreen()
    {
        TestGame.Start();
        CampaignSelectionScreen screen = TestGame.Popup<CampaignSelectionScreen>();
        screen.Close();
        // A fresh Campaigns replaces the loaded one. With it, ShowPopup saves Candy without the
        // screen becoming active.
        The.campaigns = new Campaigns();

        CampaignSelectionScreen.ShowPopup(Campaign.Candy);
        Assert.Equal(Campaign.Candy, SavedCampaign());

        // Jelly has 5 levels and Chocolate none, so Jelly is chosen and saved while the screen
        // stays closed.
        The.campaigns.SetLevelCount(Campaign.Jelly, 5);
        The.campaigns.SetLevelCount(Campaign.Chocolate, 0);
        CampaignSelectionScreen.ShowPopup(Campaign.Candy);

        Assert.False(screen.gameObject.activeSelf);
        Assert.Equal(Campaign.Jelly, SavedCampaign());
    }

    [Fact]
    public void SetupCodTakesTheConfiguredLobbyElseTheBuiltInOne()
    {
        TestGame.Start();

        Assert.Equal("http://127.0.0.1:5080/", The.setup.LobbyServerAddress);
        // An empty configured address makes LobbyServerAddress fall back to the address built into
        // SetupCod.
        The.config.lobbyServerAddress = "";
        Assert.Equal("http://gdb.lobby.example:8080/cop/rest/", The.setup.LobbyServerAddress);
    }

    [Fact]
    public void TheDeviceIdIsKeptInPlayerPrefsUnlessTheSkinUsesTheLegacyOne()
    {
        TestGame.Start();
        string kept = CommonScript.deviceId;
        Assert.False(The.setup.LegacyDeviceUniqueIdentifier);
        Assert.Equal(kept, PlayerPrefs.GetString("DeviceId"));
        // The id is stored under "DeviceId" and is not the SystemInfo id. The restart at 654 shows
        // it is read back unchanged.
        Assert.NotEqual(SystemInfo.deviceUniqueIdentifier, kept);

        TestGame.Start(keepSave: true);
        Assert.Equal(kept, CommonScript.deviceId);

        // This setup answers true to LegacyDeviceUniqueIdentifier, so SetDeviceID takes
        // SystemInfo.deviceUniqueIdentifier instead of the kept id.
        The.setup = new LegacySkinSetup();
        CommonScript.SetDeviceID();

        Assert.Equal(SystemInfo.deviceUniqueIdentifier, CommonScript.deviceId);
    }

    class LegacySkinSetup : SetupCod
    {
        public override bool LegacyDeviceUniqueIdentifier
        {
            get { return true; }
        }
    }
}
