/*
 * Starts the game once and checks the services it sets up from the scene's settings: game id,
 * flags, three campaigns, six ruby packs and the starting rubies. It also checks that campaign
 * selection opens on the save's campaign, with the first campaign button focused.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartFillsTheFromTheSettingsAndShowsTheCampaignSelectionOnTheSavesCampaign()
    {
        TestGame.Start();

        Assert.Equal("match3", The.config.gameId);
        Assert.True(The.config.HasFlag(Flag.Use_Server));
        Assert.Equal(3, The.campaigns.GetCampaignCount());
        Assert.Equal(6, The.paymentService.ListAvailableForSellRubiesPacks().Length);
        Assert.Equal(The.rubySetup.StartingRubies(), Wealth.Get(WealthType.RUBIES));
        CampaignSelectionScreen screen = TestGame.Popup<CampaignSelectionScreen>();
        Assert.True(screen.gameObject.activeSelf);
        Assert.Equal(Campaign.Candy, ((Progress)Saves.current).campaign);
        Assert.Equal(Campaign.Candy, screen.currentCampaign);
        Assert.Same(screen.campaignButtonList[0].gameObject, AutoFocusButton.focused);
    }
}
