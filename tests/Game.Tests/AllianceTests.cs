using System;
using Xunit;

/// <summary>
/// Job 10, finding an alliance: the Alliance tab of a player with no alliance lists the server's
/// alliances; a search filters them and a too-short name is refused.
/// </summary>
[Collection("engine")]
public class AllianceTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheJoinWindowListsAndSearchesTheServersAlliances()
    {
        const string page = Session.Center + "AllianceJoinUI(Clone)/JoinPage/";
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        string list = player.Screen();
        Assert.Contains("(PAV)Pacific Vanguard", list);
        Assert.Contains("(RFS)Reef Sentinels", list);
        Assert.DoesNotContain("Ice Wardens", list);

        Assert.True(player.Type(page + "Search", "reef"));
        Assert.True(player.Click(page + "SearchBtn"));
        player.Wait(1);
        string found = player.Screen();
        Assert.Contains("(RFS)Reef Sentinels", found);
        Assert.DoesNotContain("(PAV)Pacific Vanguard", found);

        Assert.True(player.Type(page + "Search", "zz"));
        Assert.True(player.Click(page + "SearchBtn"));
        player.Wait(1);
        Assert.Contains("Enter an alliance name.", player.Screen());
    }

    const string Join = Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/";
    const string Main = Session.Center + "AllianceMainUI(Clone)/";

    /// <summary>The player joins the open alliance from the join list and sees its main screen.</summary>
    void JoinPacificVanguard()
    {
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
        Assert.True(player.Click(Join + "AllianceJoinList(Clone)[1]/JoinBtn"));
        player.Wait(2);
    }

    [Fact]
    public void JoiningAnOpenAllianceOpensItsMainScreen()
    {
        JoinPacificVanguard();
        string main = player.Screen();
        Assert.Contains("AllianceMainUI(Clone)", main);
        Assert.Contains("\"(PAV)Pacific Vanguard\"", main);
        Assert.Contains("\"Commodore Vance\"", main);
        Assert.Contains("Value \"5\"", main);
        Assert.Contains("\"The Pacific's first line: we sail together and help every build.\"", main);
        Assert.DoesNotContain("AllianceJoinUI(Clone)", main);
    }

    [Fact]
    public void AMemberLeavesFromTheManageScreenAndIsOutsideAnyAllianceAgain()
    {
        JoinPacificVanguard();
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        string manage = player.Screen();
        Assert.Contains("\"View Permissions\"", manage);
        Assert.DoesNotContain("\"Disband\"", manage);
        Assert.True(player.Click(Session.Center + "AllianceLimit(Clone)/Scroll/Table/row10/AllianceLimitList(Clone)[2]"));
        player.Wait(1);
        Assert.Contains("\"Do you want to leave the alliance?\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissB(Clone)/LeaveBtn"));
        player.Wait(1);
        Assert.Contains("\"Do you really want to leave the alliance?\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissS(Clone)/OkBtn"));
        player.Wait(2);
        Assert.DoesNotContain("AllianceLimit(Clone)", player.Screen());

        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        string again = player.Screen();
        Assert.Contains("AllianceJoinUI(Clone)", again);
        Assert.Contains("\"(PAV)Pacific Vanguard\"", again);
        Assert.DoesNotContain("AllianceMainUI(Clone)", again);
    }
}
