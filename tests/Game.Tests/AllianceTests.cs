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

/// <summary>
/// Job 10 as the leader of Harbor Watch (world file device code dev-002), alone in the alliance with
/// two applicants: answering applicants, promoting, and disbanding.
/// </summary>
[Collection("engine")]
public class AllianceLeaderTests : IDisposable
{
    const string Main = Session.Center + "AllianceMainUI(Clone)/";
    const string Manage = Session.Center + "AllianceLimit(Clone)/Scroll/Table/";
    Player player;

    public AllianceLeaderTests()
    {
        const string login = "UIRoot/Camera/LoginMain/LoginUI/";
        player = Session.Start();
        player.Wait(4);
        player.Type(login + "LoginDeviceTestUI/DeviceCode", "dev-002");
        player.Click(login + "LoginDeviceTestUI/EnterGameBtn");
        player.Wait(1);
        player.Click(login + "EnterGameByInputBtn");
        player.Wait(2);
        player.Click(Session.Bar + "Alliance");
        player.Wait(1);
    }

    public void Dispose()
    {
        player.Stop();
    }

    void Disband()
    {
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        Assert.True(player.Click(Manage + "row12/AllianceLimitList(Clone)[4]"));
        player.Wait(1);
    }

    [Fact]
    public void TheLeaderAcceptsAndRefusesApplicantsPromotesAndCannotDisbandWithMembers()
    {
        const string rows = Session.Center + "AllianceManageApplicants(Clone)/Scroll/Table/";
        Assert.Contains("\"(HBW)Harbor Watch\"", player.Screen());
        Assert.True(player.Click(Main + "Buttons/ApplicantsBtn"));
        player.Wait(1);
        string applicants = player.Screen();
        Assert.Contains("\"Cadet Lin Wei\"", applicants);
        Assert.Contains("\"Midshipman Okafor\"", applicants);
        Assert.True(player.Click(rows + "AllianceManageApplicantList(Clone)[1]/AcceptBtn"));
        player.Wait(1);
        Assert.True(player.Click(rows + "AllianceManageApplicantList(Clone)[1]/RefuseBtn"));
        player.Wait(1);
        applicants = player.Screen();
        Assert.DoesNotContain("\"Cadet Lin Wei\"", applicants);
        Assert.DoesNotContain("\"Midshipman Okafor\"", applicants);

        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.Contains("Value \"2\"", player.Screen());
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        Assert.True(player.Click(Manage + "row10/AllianceLimitList(Clone)[4]"));
        player.Wait(1);
        Assert.Contains("Rank \"1\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceManageMember(Clone)/Scroll/Grid/Row(Clone)"));
        player.Wait(1);
        string promoted = player.Screen();
        Assert.Contains("\"Cadet Lin Wei\"", promoted);
        Assert.Contains("Rank \"2\"", promoted);

        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Disband();
        string refused = player.Screen();
        Assert.Contains("Other members are still in the alliance", refused);
        Assert.DoesNotContain("AllianceLeaveOrDismissB(Clone)", refused);
    }

    [Fact]
    public void TheLeaderAloneDisbandsTheAllianceAfterTwoConfirmations()
    {
        Disband();
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissB(Clone)/LeaveBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissS(Clone)/OkBtn"));
        player.Wait(1);
        Assert.Contains("\"Disbanding cannot be undone. Tap OK once more to disband the alliance.\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissS(Clone)/OkBtn"));
        player.Wait(2);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        string list = player.Screen();
        Assert.Contains("AllianceJoinUI(Clone)", list);
        Assert.Contains("\"(PAV)Pacific Vanguard\"", list);
        Assert.DoesNotContain("Harbor Watch", list);
    }
}
