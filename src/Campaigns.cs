/*
 * Stores a level count for each campaign and lists, in enum value order, the campaigns whose count
 * is above zero. None is always left out, and a campaign with no count stored is treated like one
 * with zero levels.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Level counts per campaign; only campaigns with levels are playable.
/// </summary>
public class Campaigns
{
    private readonly Dictionary<Campaign, int> levelCounts = new Dictionary<Campaign, int>();

    public void SetLevelCount(Campaign campaign, int count)
    {
        // Setting a count again replaces the old one, and setting it to 0 removes the campaign
        // from the list.
        levelCounts[campaign] = count;
    }

    public int GetCampaignCount()
    {
        return GetCampaignsWithLevels().Count;
    }

    public List<Campaign> GetCampaignsWithLevels()
    {
        List<Campaign> result = new List<Campaign>();
        // The values come in ascending order here, so the result follows Candy, Jelly, Chocolate.
        foreach (Campaign campaign in Enum.GetValues(typeof(Campaign)))
        {
            int count;
            if (campaign != Campaign.None && levelCounts.TryGetValue(campaign, out count) && count > 0)
            {
                result.Add(campaign);
            }
        }
        return result;
    }
}
