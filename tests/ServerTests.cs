using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Boomlagoon.JSON;
using Xunit;

public class ServerTests
{
    [Fact]
    public void CreateAndReportCallsWrapTheirRequestWithDeviceGameAndVersion()
    {
        TestGame.Start();
        // Each entry holds the wrapped request, its expected url and the type name expected in the
        // inner request's "_t" field.
        var calls = new (AbstractRequest wrapped, string url, string type)[]
        {
            (CampaignAttributionRequest.ReportCampaignAttribution("ad-7"), "account/campaignAttribution", "CampaignAttributionRequest"),
            (GetWealthRequest.CreateWealthRequest(), "wealth/info", "GetWealthRequest"),
            (ReferralRequest.ReportReferer("u1"), "integration/referral", "ReferralRequest"),
            (SyncFriendsRequest.CreateSyncFriendsRequest(new List<SyncFriend>()), "integration/syncFriends", "SyncFriendsRequest"),
        };

        Assert.False(string.IsNullOrEmpty(CommonScript.deviceId));
        foreach (var call in calls)
        {
            // The envelope carries deviceId, gameId and version at its top level, with the wrapped
            // request under "request".
            JsonObject envelope = JsonObject.Parse(call.wrapped.Serialize());
            Assert.Equal(call.url, call.wrapped.url);
            Assert.Equal(CommonScript.deviceId, envelope.GetString("deviceId"));
            Assert.Equal("match3", envelope.GetString("gameId"));
            Assert.Equal("1.0.1", envelope.GetString("version"));
            Assert.Equal(call.type, envelope.GetObject("request").GetString("_t"));
        }
        Assert.Equal("ad-7", JsonObject.Parse(calls[0].wrapped.Serialize()).GetObject("request").GetString("campaignAttribution"));
    }

    [Fact]
    public void EachRequestReadsBackWhatItWrites()
    {
        // lang is never set here yet reads back as "English", so InitPayment fills it in itself.
        Assert.Equal("ad-7", CampaignAttributionRequest.Deserialize(new CampaignAttributionRequest("ad-7").Serialize()).campaignAttribution);
        Assert.NotNull(GetWealthRequest.Deserialize(new GetWealthRequest().Serialize()));
        InitPayment payment = InitPayment.Deserialize(new InitPayment("shop") { type = "rubies" }.Serialize());
        Assert.Equal(("rubies", "shop", "English"), (payment.type, payment.source, payment.lang));
        Assert.Equal("u1", ReferralRequest.Deserialize(new ReferralRequest("u1").Serialize()).uid);

        // The null entry must survive the round trip, leaving two friends with null at index 1.
        var sent = new List<SyncFriend> { new SyncFriend { uid = "f1", name = "Ann" }, null };
        List<SyncFriend> friends = SyncFriendsRequest.Deserialize(new SyncFriendsRequest(sent).Serialize()).friends;
        Assert.Equal(2, friends.Count);
        Assert.Equal(("f1", "Ann"), (friends[0].uid, friends[0].name));
        Assert.Null(friends[1]);

        SyncMyInfoRequest info = SyncMyInfoRequest.Deserialize(new SyncMyInfoRequest("Ann", "ann.png", "female", 30, "English").Serialize());
        Assert.Equal(("Ann", "ann.png", "female", 30, "English"), (info.name, info.photo, info.gender, info.age, info.lang));

        // SaveLogInfo is compared through its ToString, and createdAt needs a long.
        SaveLogInfo log = new SaveLogInfo { description = "level 3", saveHash = "ab12", createdAt = 1700000000000, format = 2 };
        Assert.Equal(log.ToString(), SaveLogInfo.Deserialize(log.Serialize()).ToString());
    }

    [Fact]
    public void ReportRefererRequestReachesTheLobbyStandInAndAFailedPostIsOnlyLogged()
    {
        TestGame.Start();
        // Binding port 0 lets the system pick a free port. The listener is stopped at once so the
        // lobby process can bind that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        The.config.lobbyServerAddress = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        // Runs LobbyServer.dll under dotnet with the address as its argument, and reads its
        // standard output to follow what it receives.
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LobbyServer.dll"));
        start.ArgumentList.Add(The.config.lobbyServerAddress);
        Process lobby = Process.Start(start);
        string post;
        try
        {
            // Waiting for the listening line keeps the request from being sent before the lobby is
            // ready.
            Assert.StartsWith("Lobby server stand-in listening", lobby.StandardOutput.ReadLine());
            ReferralRequest.ReportRefererRequest("friend-7");
            // The next output line is the logged POST. The test gives it at most ten seconds.
            Task<string> line = lobby.StandardOutput.ReadLineAsync();
            Assert.True(line.Wait(TimeSpan.FromSeconds(10)));
            post = line.Result;
        }
        finally
        {
            // The lobby is killed in finally so no child process outlives a failing assertion.
            lobby.Kill();
            lobby.WaitForExit();
        }
        Assert.StartsWith("POST /integration/referral {", post);
        JsonObject envelope = JsonObject.Parse(post.Substring(post.IndexOf('{')));
        Assert.Equal(CommonScript.deviceId, envelope.GetString("deviceId"));
        Assert.Equal("friend-7", envelope.GetObject("request").GetString("uid"));

        // The lobby is gone, so this post fails, and the failure only shows in the log instead of
        // throwing.
        string log = TestGame.ConsoleOutput(() => ReferralRequest.ReportRefererRequest("friend-7"));
        Assert.Contains("integration/referral failed", log);
    }
}
