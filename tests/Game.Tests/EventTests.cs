using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 13, events: the events window lists one card an event kind with its countdown; the
/// kingdom event's detail shows the player's points and targets from the server, an info button's
/// description while it is held, its title's strategy help, its ranking, the past events and every
/// place's rewards. Each test opens the events by touching Captain Reed's event building (type 20,
/// on CitySpace 10) in the city.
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
        Assert.Contains("MyPoint \"3,400\"", detail);
        Assert.Contains("Target3 \"6,000\"", detail);
        Assert.Contains("Prize2 \"Production Boost *1\"", detail);
        // Holding an info button shows its description until it is let go.
        GameObject info = player.Find(Detail + "EventDetail/TypeDesBtn");
        info.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Contains("Content \"Build the strongest fleet: every warship you build counts.\"", player.Screen());
        info.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Assert.DoesNotContain("Build the strongest fleet", player.Screen());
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

    [Fact]
    public void AnEventNotOpenToThePlayerAndTheAllianceEventWithoutAnAlliance()
    {
        OpenEvents();
        // The personal event needs a few days of the server and some power: its detail says it is not open.
        Assert.True(player.Click(Events + "Item2"));
        player.Wait(1);
        Assert.Contains("None \"This event has not started yet.\"", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/BottomUI/BottomCityPanel/MainBtn"));
        player.Wait(1);
        OpenEvents();
        // The player is in no alliance: the alliance event offers to join one instead of its detail.
        Assert.True(player.Click(Events + "Item3"));
        player.Wait(1);
        string screen = player.Screen();
        Assert.Contains("AllianceJoinTipUI(Clone)", screen);
        Assert.DoesNotContain("ActivityDetail(Clone)", screen);
    }
}
