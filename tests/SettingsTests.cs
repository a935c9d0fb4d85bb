/*
 * Checks how ProjectConfig and its nested setting types are written to and read from JSON, and
 * what Prepare and the level-count methods do afterwards. Fill and Sample use reflection to give
 * every public field declared on a type a distinct value, and they recurse into nested objects and
 * lists. The round-trip test can therefore cover every field without naming any of them. NewConfig
 * creates each config as a component on a new GameObject, so Deserialize always writes into an
 * instance that already exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void EveryFieldRoundTripsWithEnumsByName()
    {
        ProjectConfig config = NewConfig();
        Fill(config);
        string json = config.Serialize();
        ProjectConfig read = NewConfig();
        // Deserialize fills the instance it is passed rather than returning a new one, so the
        // target must be created first.
        ProjectConfig.Deserialize(json, read);

        // Serializing the read config again and comparing the text proves that every field
        // survived the round trip in one assertion.
        Assert.Equal(json, read.Serialize());
        foreach (Type type in new[] { typeof(ProjectConfig), typeof(AdMobMediation), typeof(ItemPrice) })
        {
            // Nested AdMobMediation and ItemPrice keys can only appear because Sample gives every
            // list one element and fills every nested object.
            Assert.All(Fields(type), f => Assert.Contains("\"" + f.Name + "\":", json));
        }
        // Sample picks the last value of each enum, so this shows that enums are written by name
        // rather than by number.
        Assert.Contains("\"partner\":\"Kakao\"", json);
    }

    [Fact]
    public void UnknownEnumNamesAreLoggedAndDefaultedAndMissingKeysReadAsDefaults()
    {
        ProjectConfig config = NewConfig();
        Fill(config);
        string log = TestGame.ConsoleOutput(() => ProjectConfig.Deserialize(
            "{'MaxQuality':'Ultra','partner':'Nobody','flags':['Testing','Bogus'],'levelCount':[{'key':'Nowhere'}]}".Replace('\'', '"'), config));

        // The four unreadable names (Ultra, Nobody, Bogus, Nowhere) each log one message, and
        // Split returns one more piece than there are matches.
        Assert.Equal(4, log.Split("Enum parse error").Length - 1);
        Assert.Equal(Quality.LegacyMobile, config.MaxQuality);
        Assert.Equal(PartnerKind.None, config.partner);
        // An unknown name inside a list becomes None where it stands, so the list keeps its
        // length.
        Assert.Equal(new[] { Flag.Testing, Flag.None }, config.flags);
        Assert.Equal((Campaign.None, 0), (config.levelCount[0].key, config.levelCount[0].value));
        // Fill had set these scalars, but keys missing from the JSON reset them to defaults, while
        // the missing scenes list below keeps its filled value.
        Assert.Equal((Language.None, "", 0), (config.defaultLanguage, config.gameId, config.LastBuildVersion));
        Assert.Equal(new[] { "scenesé" }, config.scenes);
    }

    [Fact]
    public void PrepareFillsTheLookupsCampaignsAndPartnerConfigAndLevelCountsOnlyGrow()
    {
        TestGame.Start();
        // Checks the config that Start created from the scene's settings, before the new config
        // below is prepared.
        Assert.Contains("\"levelCount\":[{\"key\":\"Candy\",\"value\":30},", The.config.Serialize());
        ProjectConfig config = NewConfig();
        config.flags.Add(Flag.Testing);
        config.leaderboardsGooglePlay.Add(new StringToStringPair { key = "best", value = "board1" });
        config.levelCount.Add(new CampaignToIntPair { key = Campaign.Jelly, value = 0 });
        config.supportedPartners = new List<PartnerKind> { PartnerKind.Dalderio };
        ItemPrice price = new ItemPrice(2.5f, 40, 5, 2.5f);
        config.prices = new List<PurchaseItemPricePair> { new PurchaseItemPricePair { purchaseKind = PurchaseKind.RubyPack2, value = price } };
        PartnerConfig partner = The.partnerSetup.currentPartnerConfig;
        // These login flags are what make Prepare add Facebook, GooglePlus and Kakao next to the
        // listed Dalderio.
        partner.canLoginWithFb = partner.canLoginWithGoogle = partner.canLoginWithKakao = true;

        config.Prepare();

        Assert.True(config.HasFlag(Flag.Testing));
        Assert.False(config.HasFlag(Flag.Use_Server));
        Assert.Equal("board1", config.leaderboardsGooglePlayDict["best"]);
        // Jelly was added with zero levels, so it is left out of the campaigns with levels.
        Assert.Equal(new[] { Campaign.Candy, Campaign.Chocolate }, The.campaigns.GetCampaignsWithLevels());
        Assert.Equal(new[] { PartnerKind.Dalderio, PartnerKind.Facebook, PartnerKind.GooglePlus, PartnerKind.Kakao },
            config.supportedPartnersSet.OrderBy(k => k));
        // Same rather than Equal: Prepare puts the ItemPrice object itself into the partner's
        // prices.
        Assert.Same(price, partner.prices[PurchaseKind.RubyPack2]);

        config = The.config;
        Assert.Equal(0, config.GetLevelCount(Campaign.None));
        // Level counts only grow. None goes from 0 to 4, while 12 for Jelly leaves its configured
        // 20 in place.
        config.UpdateLevelCount(Campaign.None, 4);
        config.UpdateLevelCount(Campaign.Jelly, 12);
        Assert.Equal((4, 20), (config.GetLevelCount(Campaign.None), config.GetLevelCount(Campaign.Jelly)));
        // A larger value does replace the old one: 25 is greater than 20.
        config.UpdateLevelCount(Campaign.Jelly, 25);
        Assert.Equal(25, config.GetLevelCount(Campaign.Jelly));
        Assert.Equal("1.0.1", config.FullVersion);
    }

    [Fact]
    public void MediationAndPairsRoundTripLeavingOutNullsAndZero()
    {
        string mediation = new AdMobMediation { ChartboostAppId = "c", VungleAppId = "v" }.Serialize();
        // ReadyToPlayAppId and UnityZoneId were never set, so they are left out of the output, and
        // reading them back gives an empty string.
        Assert.Equal("{\"ChartboostAppId\":\"c\",\"VungleAppId\":\"v\"}", mediation);
        Assert.Equal("", AdMobMediation.Deserialize(mediation).UnityZoneId);
        Assert.Equal("{\"key\":\"k\",\"value\":\"é\"}", StringToStringPair.Deserialize("{\"key\":\"k\",\"value\":\"é\"}").Serialize());
        Assert.Equal("{\"key\":\"Jelly\",\"value\":7}", CampaignToIntPair.Deserialize("{\"key\":\"Jelly\",\"value\":7}").Serialize());
        // A value of zero is left out, while the enum key is always written, even as None.
        Assert.Equal("{\"key\":\"None\"}", new CampaignToIntPair().Serialize());
    }

    static ProjectConfig NewConfig()
    {
        return new GameObject("Config").AddComponent<ProjectConfig>();
    }

    static IEnumerable<FieldInfo> Fields(Type type)
    {
        // DeclaredOnly skips the fields inherited from MonoBehaviour. Fields typed as
        // UnityEngine.Object are skipped so that Fill never has to create them and the key check
        // never expects them.
        return type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(f => !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
    }

    static void Fill(object target)
    {
        foreach (FieldInfo field in Fields(target.GetType()))
        {
            field.SetValue(target, Sample(field.FieldType, field.Name));
        }
    }

    static object Sample(Type type, string name)
    {
        if (type == typeof(string))
        {
            // Adding é to the field's name makes every string distinct and carries a non-ASCII
            // character through the JSON.
            return name + "é";
        }
        if (type.IsEnum)
        {
            Array values = Enum.GetValues(type);
            return values.GetValue(values.Length - 1);
        }
        if (type == typeof(bool))
        {
            return true;
        }
        // An int gets its field name's length, for example 16 for LastBuildVersion. Other numeric
        // types get the length plus one half, for example 5.5 for a float named price.
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(name.Length + (type == typeof(int) ? 0 : 0.5), type);
        }
        // This needs a parameterless constructor. A list gets one element sampled under the list
        // field's name, and any other object has its own fields filled recursively.
        object sample = Activator.CreateInstance(type);
        if (sample is IList list)
        {
            list.Add(Sample(type.GetGenericArguments()[0], name));
        }
        else
        {
            Fill(sample);
        }
        return sample;
    }
}
