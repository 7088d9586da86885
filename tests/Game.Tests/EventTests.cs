using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Events: the events window lists one card an event kind with its countdown; the
/// kingdom event's detail shows the player's points in that event and targets from the server, an
/// info button's description while it is held, its title's strategy help, its ranking, the past
/// events and every place's rewards. Each test opens the events by touching Captain Reed's event
/// building (type 20, on CitySpace 10) in the city.
/// </summary>
[Collection("engine")]
public class EventTests : IDisposable
{
    const string Events = Session.Center + "ActivityUI(Clone)/Scroll/Grid/";
    const string Detail = Session.Center + "ActivityDetail(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    /// <summary>The city's event building, touched.</summary>
    void OpenEvents()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building10/CityActivityPrefab(Clone)"));
        player.Wait(1);
    }

    [Fact]
    public void TheEventListADetailItsRankingHistoryAndRewards()
    {
        OpenEvents();
        string list = player.Screen();
        Assert.Contains("TypeName \"Power Race\"", list);
        Assert.Contains("TypeName \"Alliance Pirate Hunt\"", list);
        Assert.Contains("CountDownTitle \"Ends in\"", list);
        Assert.True(player.Click(Events + "Item1"));
        player.Wait(1);
        string detail = player.Screen();
        // The kingdom event of the hour (the Shipbuilder Contest until noon UTC, then the Harvest
        // Contest) shows the player's points in that contest.
        bool harvest = detail.Contains("Title \"Harvest Contest\"");
        Assert.Contains(harvest ? "MyPoint \"1,250\"" : "MyPoint \"3,400\"", detail);
        Assert.Contains("Target3 \"6,000\"", detail);
        Assert.Contains("Prize2 \"Production Boost *1\"", detail);
        // Holding an info button shows its description until it is let go.
        string des = harvest ? "Gather as much as you can from the seas." : "Build the strongest fleet: every warship you build counts.";
        GameObject info = player.Find(Detail + "EventDetail/TypeDesBtn");
        info.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Contains("Content \"" + des + "\"", player.Screen());
        info.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Assert.DoesNotContain(des, player.Screen());
        // The title's help (strategy id 0) opens the general strategy page.
        Assert.True(player.Click(Detail + "CommonUITitleSmall(Clone)/Help"));
        player.Wait(1);
        Assert.Contains("Text \"Grow your base:", player.Screen());
        Assert.True(player.Click(Session.Center + "StrategyPanel(Clone)/Title/CloseBtn"));
        player.Wait(1);
        Assert.True(player.Click(Detail + "Tabs/RankBtn"));
        player.Wait(1);
        string ranking = player.Screen();
        Assert.Contains("Name \"(PAV)Commodore Vance\"", ranking);
        Assert.Contains("Name \"Captain Reed\"", ranking);
        Assert.Contains("MyRank \"My rank:3\"", ranking);
        Assert.True(player.Click(Detail + "Tabs/EventBtn"));
        // History and all the rewards each open over the detail, close by their close button and open again.
        foreach (string[] window in new[]
        {
            new[] { "History", "ActivityHistroyDetail(Clone)", "TypeName \"Harvest Contest\"" },
            new[] { "AllPrizes", "ActivityRewardInformation(Clone)", "Name \"Truce Shield *1\"" },
        })
        {
            for (int i = 0; i < 2; i++)
            {
                Assert.True(player.Click(Detail + "EventDetail/" + window[0]));
                player.Wait(1);
                Assert.Contains(window[2], player.Screen());
                Assert.True(player.Click(Session.Center + window[1] + "/CloseBtn"));
                player.Wait(1);
                Assert.DoesNotContain(window[1], player.Screen());
            }
        }
    }

    /// <summary>The events window's card of that kind, touched from the city: the screen then.</summary>
    string OpenEvent(int kind)
    {
        OpenEvents();
        player.Tap(Events + "Item" + kind);
        return player.Screen();
    }

    /// <summary>Holding the detail's "how to earn" button shows that tip.</summary>
    void AssertWayTip(string tip)
    {
        GameObject way = player.Find(Detail + "EventDetail/GetWayDesBtn");
        way.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Contains("Content \"" + tip + "\"", player.Screen());
        way.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void ThePersonalEventOnTheServersFourthDayAndTheAllianceEventAfterJoining()
    {
        // The server has been open four days: the personal event (from day 3, with some power) shows
        // its own points (none of the player's) and how to earn them.
        string personal = OpenEvent(2);
        Assert.Contains("Title \"Power Race\"", personal);
        Assert.DoesNotContain("This event has not started yet.", personal);
        Assert.Contains("MyPoint \"0\"", personal);
        Assert.Contains("Target3 \"3,000\"", personal);
        AssertWayTip("Raise your power during the event to earn points.");
        player.Tap(Session.Bar + "MainBtn");
        // The player is in no alliance: the alliance event offers to join one instead of its detail.
        string screen = OpenEvent(3);
        Assert.Contains("AllianceJoinTipUI(Clone)", screen);
        Assert.DoesNotContain("ActivityDetail(Clone)", screen);
        // Joined, the alliance event's detail lists its own way to earn points.
        player.Tap(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn");
        player.Tap(Session.Center + "AllianceJoinRecommendUI(Clone)/Scroll/Table/AllianceJoinRecommendList(Clone)[1]/JoinBtn", 2);
        player.Tap(Session.Bar + "MainBtn");
        string hunt = OpenEvent(3);
        Assert.Contains("Title \"Defeat a pirate fleet\"", hunt);
        Assert.DoesNotContain("Build a warship", hunt);
        AssertWayTip("Defeat pirates together with your alliance to earn points.");
    }
}
