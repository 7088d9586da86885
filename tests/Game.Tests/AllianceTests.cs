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

    [Fact]
    public void TheBoardTakesAPostButNotAnEmptyOneAndTheStoreRefusesTooFewPoints()
    {
        const string input = Session.Center + "AllianceLeaveMessageInput(Clone)/";
        JoinPacificVanguard();
        Assert.True(player.Click(Main + "Buttons/CommentsBtn"));
        player.Wait(1);
        Assert.Contains("\"Reef patrol at 20:00, bring your fastest destroyers.\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceLeaveMessage(Clone)/WriteBtn"));
        player.Wait(1);
        Assert.True(player.Click(input + "SendBtn"));
        player.Wait(1);
        Assert.Contains("AllianceLeaveMessageInput(Clone)", player.Screen());
        Assert.True(player.Type(input + "Input", "Glad to sail with you all."));
        Assert.True(player.Click(input + "SendBtn"));
        player.Wait(2);
        string board = player.Screen();
        Assert.DoesNotContain("AllianceLeaveMessageInput(Clone)", board);
        Assert.Contains("Name \"Captain Reed\"", board);
        Assert.Contains("\"Glad to sail with you all.\"", board);

        const string store = Session.Center + "AllianceStore(Clone)/";
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.True(player.Click(Main + "Buttons/StoreBtn"));
        player.Wait(1);
        Assert.Contains("\"Loyalty: 120\"", player.Screen());
        Assert.True(player.Click(store + "Scroll/Table/item201/Item1"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceStoreBuyItem(Clone)/BuyBtn"));
        player.Wait(2);
        Assert.Contains("\"Loyalty: 70\"", player.Screen());
        Assert.True(player.Click(store + "Scroll/Table/item105/Item1"));
        player.Wait(1);
        Assert.Contains("Cost \"800\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceStoreBuyItem(Clone)/BuyBtn"));
        player.Wait(1);
        string refused = player.Screen();
        Assert.Contains("\"Not enough alliance points.\"", refused);
        Assert.Contains("\"Loyalty: 70\"", refused);
    }

    [Fact]
    public void AGiftOpensIntoTheBagAndAHelpPaysAlliancePoints()
    {
        const string gifts = Session.Center + "AllianceGifts(Clone)/Scroll/Table/";
        JoinPacificVanguard();
        Assert.True(player.Click(Main + "Buttons/GiftsBtn"));
        player.Wait(1);
        string box = player.Screen();
        Assert.Contains("\"Vance bought a pack. Every member receives: Common Gift.\"", box);
        Assert.Contains("\"Rare Gift\"", box);
        Assert.Contains("\"Expired\"", box);
        Assert.True(player.Click(gifts + "AllianceGiftsList(Clone)[1]/OpenBtn"));
        player.Wait(2);
        Assert.Contains("\"Opened\"", player.Screen());

        const string help = Session.Center + "AllianceTimeHelp(Clone)/";
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.True(player.Click(Main + "Buttons/HelpBtn"));
        player.Wait(1);
        string requests = player.Screen();
        Assert.Contains("\"(PAV)Lt. Mara Quinn\"", requests);
        Assert.Contains("\"(PAV)Ensign Tobias Hale\"", requests);
        Assert.Contains("\"0/1,200\"", requests);
        Assert.True(player.Click(help + "Scroll/Table/bAllianceHelp1000651/HelpBtn"));
        player.Wait(2);
        string helped = player.Screen();
        Assert.Contains("\"10/1,200\"", helped);
        Assert.DoesNotContain("\"(PAV)Lt. Mara Quinn\"", helped);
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
        player = Session.EnterCity(deviceCode: "dev-002");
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
