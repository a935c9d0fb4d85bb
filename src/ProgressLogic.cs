/*
 * Sets the campaign in the loaded save and writes the save at once; Saves.current must already
 * hold a Progress, or the cast throws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches the save to a campaign.
/// </summary>
public static class ProgressLogic
{
    public static void StartCampaign(Campaign campaign)
    {
        ((Progress)Saves.current).campaign = campaign;
        Saves.Save();
        Debug.Log("Starting campaign " + campaign);
    }

    public static void StartMaxCampaign()
    {
        List<Campaign> campaigns = The.campaigns.GetCampaignsWithLevels();
        if (campaigns.Count == 0)
        {
            Debug.LogWarning("No campaign has levels");
            return;
        }
        // The last entry in the returned list is taken as the highest campaign.
        StartCampaign(campaigns[campaigns.Count - 1]);
    }
}
