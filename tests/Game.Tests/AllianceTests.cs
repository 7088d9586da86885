/*
 * Two xUnit classes drive the running game through a Player object: they click or tap UI object
 * paths built from Session prefixes, wait a number of steps so windows and server answers can
 * arrive, and assert on the text dump that Screen returns or on labels reached through Find. xUnit
 * builds a fresh class instance for every test, so each test gets its own EnterCity session and
 * Dispose stops it afterwards, and no state passes from one test to the next. AllianceTests enters
 * with the default device, outside any alliance, while AllianceLeaderTests enters as dev-002 and
 * opens the Alliance tab in its constructor. Both classes share the "engine" collection, so xUnit
 * never runs them in parallel with each other.
 */
using System;
using Xunit;

/// <summary>
/// Finding an alliance: the Alliance tab of a player with no alliance lists the server's
/// alliances, whose statistics open from their profile; a search filters them and a too-short name
/// is refused; the player creates an alliance; the join tip closes without joining.
/// </summary>
[Collection("engine")]
public class AllianceTests : IDisposable
{
    /// <summary>
    /// The initializer runs once per test because xUnit constructs the class anew for each one, so
    /// every test starts right after EnterCity and never sees an alliance that an earlier test
    /// joined, created or left.
    /// </summary>
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheJoinWindowListsAndSearchesTheServersAlliancesAndCreatesOne()
    {
        // Paths end in "(Clone)" for instantiated windows, and a "[n]" suffix picks one of several
        // same-named rows; in this class [1] of the join list is Pacific Vanguard and [2] is Reef
        // Sentinels, as the join and application tests show.
        const string page = Session.Center + "AllianceJoinUI(Clone)/JoinPage/";
        // Click returns whether the object at the path could be clicked, so a wrong or not yet
        // created path fails here rather than at a later text check; the following Wait gives the
        // window time to open before Screen is read.
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        string list = player.Screen();
        Assert.Contains("(PAV)Pacific Vanguard", list);
        Assert.Contains("(RFS)Reef Sentinels", list);
        Assert.DoesNotContain("Ice Wardens", list);

        // Another alliance's statistics open from its profile, close and open again.
        Assert.True(player.Click(page + "Scroll/Table/AllianceJoinList(Clone)[1]/ViewBtn"));
        player.Wait(1);
        // The four-argument overload is needed because this window's close button sits directly
        // under it rather than under Title; the expected text spans two dump lines, so the newline
        // and the exact indentation of Screen's output are part of the match.
        OpenCloseTwice(Session.Center + "AllianceInformation(Clone)/StatsBtn", "CloseBtn", "AllianceSummaryStatsOther", "Name \"Win rate\"\n                Num \"0.76\"");
        // The profile window must be closed before the search field on the join page is typed
        // into.
        Assert.True(player.Click(Session.Center + "AllianceInformation(Clone)/CloseBtn"));
        player.Wait(1);

        // The lowercase "reef" is expected to find "Reef Sentinels", so the search has to match
        // regardless of letter case, and it must also drop Pacific Vanguard from the list.
        Assert.True(player.Type(page + "Search", "reef"));
        Assert.True(player.Click(page + "SearchBtn"));
        player.Wait(1);
        string found = player.Screen();
        Assert.Contains("(RFS)Reef Sentinels", found);
        Assert.DoesNotContain("(PAV)Pacific Vanguard", found);

        // A two-letter query is refused with a message box; that box lives under UIRoot/Camera
        // rather than Session.Center and has to be dismissed with OkBtn before anything behind it
        // can be clicked.
        Assert.True(player.Type(page + "Search", "zz"));
        Assert.True(player.Click(page + "SearchBtn"));
        player.Wait(1);
        Assert.Contains("Enter an alliance name.", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/MessageCase(Clone)/OkBtn"));

        const string create = Session.Center + "AllianceJoinUI(Clone)/CreatePage/";
        const string picker = Session.Center + "AllianceSelectIcon(Clone)/";
        Assert.True(player.Click(Session.Center + "AllianceJoinUI(Clone)/Tabs/CreateBtn"));
        // The picker is first closed without choosing and checked to be gone, so the reopen that
        // follows proves that a closed picker can be opened again.
        Assert.True(player.Click(create + "SymbolBtn"));
        player.Wait(1);
        Assert.True(player.Click(picker + "CloseBtn"));
        player.Wait(1);
        Assert.DoesNotContain("AllianceSelectIcon(Clone)", player.Screen());
        Assert.True(player.Click(create + "SymbolBtn"));
        player.Wait(1);
        // Choosing the fifth entry is expected to show AllianceSymbol4 on the create page, so
        // reordering the picker's icons or changing how the rows are numbered breaks the check at
        // the Symbol assertion.
        Assert.True(player.Click(picker + "Grid/AllianceSelectIconSingle(Clone)[5]"));
        Assert.True(player.Click(picker + "OkBtn"));
        player.Wait(1);
        Assert.Contains("Symbol AllianceSymbol4", player.Screen());
        Assert.True(player.Type(create + "Name", "Blue Fleet"));
        // "Blue Fleet" passes the name rule (9 letters and a space), but "B!" fails the tag rule
        // twice over, with only 2 characters and a '!', so the refusal message is expected;
        // retyping the tag as "BLU" then lets the same name through.
        Assert.True(player.Type(create + "Tag", "B!"));
        Assert.True(player.Click(create + "CreateAllianceBtn"));
        player.Wait(1);
        Assert.Contains("\"A name has 3 to 16 letters, digits or spaces; a tag has 3 letters or digits.\"", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/MessageCase(Clone)/OkBtn"));
        Assert.True(player.Type(create + "Tag", "BLU"));
        Assert.True(player.Click(create + "CreateAllianceBtn"));
        // Creating waits two steps, as every action here that changes alliance membership or
        // points does, because the server's answer has to arrive before the main screen is built.
        player.Wait(2);
        string main = player.Screen();
        // The main screen is expected to show the tag in parentheses in front of the name, the
        // icon chosen above, and Captain Reed, the name of the default player.
        Assert.Contains("Name \"(BLU)Blue Fleet\"", main);
        Assert.Contains("Icon AllianceSymbol4", main);
        Assert.Contains("Value \"Captain Reed\"", main);
        Assert.DoesNotContain("AllianceJoinUI(Clone)", main);
    }

    [Fact]
    public void TheJoinTipClosesWithoutJoining()
    {
        // The alliance event, tapped twice without an alliance, puts up a join tip each time; each
        // closes on its own and the event list stays.
        const string tip = Session.Center + "AllianceJoinTipUI(Clone)";
        // Building10 in the city opens the activity list; Item3 of that list is the alliance
        // event, whose TypeName is checked at the end of the method.
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building10/CityActivityPrefab(Clone)"));
        player.Wait(1);
        // The two taps are made without waiting, and each must put up its own join tip, so two
        // AllianceJoinTipUI clones end up on screen at the same time.
        player.Tap(Session.Center + "ActivityUI(Clone)/Scroll/Grid/Item3");
        player.Tap(Session.Center + "ActivityUI(Clone)/Scroll/Grid/Item3");
        // One tip is closed through its "[1]" index and the other through the plain path; Find
        // returns null only once neither clone is left.
        player.Tap(tip + "[1]/CloseBtn");
        player.Tap(tip + "/CloseBtn");
        Assert.Null(player.Find(tip));
        Assert.Contains("TypeName \"Alliance Pirate Hunt\"", player.Screen());
    }

    /// <summary>
    /// Shared prefixes for the join list and for the member's main screen, used by the helpers and
    /// by several tests.
    /// </summary>
    const string Join = Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/";
    const string Main = Session.Center + "AllianceMainUI(Clone)/";

    /// <summary>The player joins the open alliance from the join list and sees its main screen.</summary>
    void JoinPacificVanguard()
    {
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        // The tip's JoinBtn has to be clicked before the list row; row [1] is the open alliance,
        // so the join takes effect at once, whereas row [2] only records an application (see
        // AnApplicationWaitsOnTheSentPageUntilItIsWithdrawn).
        Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
        Assert.True(player.Click(Join + "AllianceJoinList(Clone)[1]/JoinBtn"));
        player.Wait(2);
    }

    /// <summary>Goes back to the city and opens the alliance's main screen again.</summary>
    void ReopenMain()
    {
        // Returning to the city closes the alliance window; for a member the Alliance tab then
        // opens the main screen instead of the join list.
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
    }

    [Fact]
    public void JoiningAnOpenAllianceOpensItsMainScreenItsStatisticsRanksAndEventPoints()
    {
        JoinPacificVanguard();
        string main = player.Screen();
        Assert.Contains("AllianceMainUI(Clone)", main);
        Assert.Contains("\"(PAV)Pacific Vanguard\"", main);
        Assert.Contains("\"Commodore Vance\"", main);
        // For comparison, the same Value field reads "2" for Harbor Watch once one applicant has
        // joined its lone leader.
        Assert.Contains("Value \"5\"", main);
        Assert.Contains("\"The Pacific's first line: we sail together and help every build.\"", main);
        Assert.DoesNotContain("AllianceJoinUI(Clone)", main);

        // Statistics: the win rate of battles won and lost, then the alliance's places under their heading.
        Assert.True(player.Click(Main + "Buttons/StatsBtn"));
        player.Wait(1);
        string stats = player.Screen();
        // The expected text includes the row's sprite name and the indentation of the dump, so
        // both have to stay as they are for the match to hold.
        Assert.Contains("AllianceStats003 TY-xinxishensedi\n                Name \"Win rate\"\n                Num \"0.76\"", stats);
        Assert.Contains("AllianceStats100 \"Places among the server's alliances\"", stats);
        // The statistics window is not closed by a button here; going back through the city
        // reopens the main screen, where the Ranks button can then be reached.
        ReopenMain();
        Assert.True(player.Click(Main + "Buttons/RanksBtn"));
        player.Wait(1);
        // The three-argument overload closes the permissions window through Title/CloseBtn.
        OpenCloseTwice(Session.Center + "AllianceViewRank(Clone)/Rank1", "AllianceViewPermissions", "Caption \"Rank 1 members may:\"");

        // A member's alliance is found by its members too: the alliance event counts the alliance's points.
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building10/CityActivityPrefab(Clone)"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "ActivityUI(Clone)/Scroll/Grid/Item3"));
        player.Wait(1);
        // The event shows the alliance's points with a thousands separator, so it is only reached
        // through membership of Pacific Vanguard, which was joined earlier in the same method.
        Assert.Contains("MyPoint \"64,000\"", player.Screen());
    }

    /// <summary>Opens a window by its button (it shows what it must), closes it by its title's close button, and does both again.</summary>
    void OpenCloseTwice(string button, string window, string shows)
    {
        // Forwards with "Title/CloseBtn", the close path that most windows here use.
        OpenCloseTwice(button, "Title/CloseBtn", window, shows);
    }

    /// <summary>Clicks a button that opens a window (it shows what it must), closes it by its close button, twice.</summary>
    void OpenCloseTwice(string button, string close, string window, string shows)
    {
        // Running the cycle twice catches a window that opens once but fails to open again after
        // it has been closed.
        for (int i = 0; i < 2; i++)
        {
            Assert.True(player.Click(button));
            player.Wait(1);
            Assert.Contains(shows, player.Screen());
            // The close path is put together from the window name; for example window
            // "AllianceViewPermissions" with close "Title/CloseBtn" gives Session.Center +
            // "AllianceViewPermissions(Clone)/Title/CloseBtn".
            Assert.True(player.Click(Session.Center + window + "(Clone)/" + close));
            player.Wait(1);
            // Only the clone's name is checked for absence, so any leftover object whose name
            // contains it would fail the check.
            Assert.DoesNotContain(window + "(Clone)", player.Screen());
        }
    }

    [Fact]
    public void AnApplicationWaitsOnTheSentPageUntilItIsWithdrawn()
    {
        const string window = Session.Center + "AllianceJoinUI(Clone)/";
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
        // Row [2] is Reef Sentinels, which answers with an application rather than membership, as
        // the message checked next shows.
        Assert.True(player.Click(Join + "AllianceJoinList(Clone)[2]/JoinBtn"));
        player.Wait(2);
        Assert.Contains("You applied to (RFS)Reef Sentinels.", player.Screen());
        // Tap's result is not asserted, unlike Click's; the label checks that follow are what fail
        // if a tap missed its target.
        player.Tap(window + "Tabs/InvitesBtn");
        player.Tap(window + "InvitesPage/SentBtn");
        // The sent application's row reuses the join row's layout, with its JoinBtn labelled
        // Withdraw; tapping that button empties the sent page, leaving only the tip text.
        Assert.Equal("Withdraw", player.Find(window + "InvitesPage/Scroll/Table/AllianceJoinList(Clone)/JoinBtn/Label").GetComponent<UILabel>().text);
        player.Tap(window + "InvitesPage/Scroll/Table/AllianceJoinList(Clone)/JoinBtn");
        Assert.Equal("You have not applied to any alliance.", player.Find(window + "InvitesPage/Tip").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheRecommendationsAndTheMainScreensWindowsOpenCloseAndOpenAgain()
    {
        const string chat = "UIRoot/Camera/WorldUIMain/BottomUI/Chat/Tips/Pages/Alliance";
        const string recommend = Session.Center + "AllianceJoinRecommendUI(Clone)/";
        // The first round closes the recommendation window to show that it can be reopened; the
        // second round leaves it open so that a recommended alliance can be joined from it.
        for (int i = 0; i < 2; i++)
        {
            Assert.True(player.Click(chat));
            player.Wait(1);
            Assert.Contains("JoinBtn btn_blue [button]\n            Label \"Apply\"", player.Screen());
            Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
            player.Wait(1);
            Assert.Contains("Name \"(RFS)Reef Sentinels\"", player.Screen());
            if (i == 0)
            {
                Assert.True(player.Click(recommend + "CloseBtn"));
                player.Wait(1);
                Assert.DoesNotContain("AllianceJoinRecommendUI(Clone)", player.Screen());
            }
        }
        // Recommendation row [1] is Pacific Vanguard, and joining from it is expected to replace
        // the recommendation window with that alliance's main screen.
        Assert.True(player.Click(recommend + "Scroll/Table/AllianceJoinRecommendList(Clone)[1]/JoinBtn"));
        player.Wait(2);
        Assert.Contains("Name \"(PAV)Pacific Vanguard\"", player.Screen());
        Assert.DoesNotContain("AllianceJoinRecommendUI(Clone)", player.Screen());

        // Each main-screen button's window must open with its own content and close twice;
        // RallyBtn and DefenseBtn are told apart by the leader each one names.
        OpenCloseTwice(Main + "Buttons/RallyBtn", "AllianceWar", "Leader \"Commodore Vance\"");
        OpenCloseTwice(Main + "Buttons/DefenseBtn", "AllianceWar2", "Leader \"Lt. Mara Quinn\"");
        OpenCloseTwice(Main + "Buttons/ReinforceBtn", "AllianceReinforce", "Label \"Reinforcements\"");
        OpenCloseTwice(Main + "Buttons/ResourceHelpBtn", "AllianceResourceHelp", "Label \"Resource Help\"");
        OpenCloseTwice(Main + "Buttons/InviteBtn", "AllianceManageInvite", "Label \"Invite\"");
        Assert.True(player.Click(Main + "Buttons/MailBtn"));
        player.Wait(1);
        Assert.Contains("MailPlayerInboxPlayer(Clone)\n          Name \"(PAV)Pacific Vanguard\"", player.Screen());
        Assert.True(player.Click(Session.Center + "MailPlayerInboxPlayer(Clone)/CloseBtn"));
        player.Wait(1);
        // The Events arrow switches the description between its Full and Short forms, so the
        // second click is expected to undo the first.
        Assert.True(player.Click(Main + "Events/Arrow"));
        player.Wait(1);
        Assert.Contains("Full \"The Pacific's first line", player.Screen());
        Assert.True(player.Click(Main + "Events/Arrow"));
        player.Wait(1);
        Assert.Contains("Short \"The Pacific's first line", player.Screen());
    }

    [Fact]
    public void AMemberLeavesFromTheManageScreenAndIsOutsideAnyAllianceAgain()
    {
        JoinPacificVanguard();
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        string manage = player.Screen();
        Assert.Contains("\"View Permissions\"", manage);
        // A member's manage screen offers View Permissions but no Disband.
        Assert.DoesNotContain("\"Disband\"", manage);
        // The leave entry is the second list item in row10 of the manage table; the method uses it
        // three times with different outcomes.
        const string leave = Session.Center + "AllianceLimit(Clone)/Scroll/Table/row10/AllianceLimitList(Clone)[2]";
        Assert.True(player.Click(leave));
        player.Wait(1);
        // Cancelling the first confirmation must close it without leaving.
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissB(Clone)/CancelBtn"));
        player.Wait(1);
        Assert.DoesNotContain("AllianceLeaveOrDismissB(Clone)", player.Screen());
        Assert.True(player.Click(leave));
        player.Wait(1);
        // Leave, then closing the second confirmation through CloseBtn, must also abort; only
        // OkBtn on that second window actually leaves.
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissB(Clone)/LeaveBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissS(Clone)/CloseBtn"));
        player.Wait(1);
        Assert.DoesNotContain("AllianceLeaveOrDismissS(Clone)", player.Screen());
        Assert.True(player.Click(leave));
        player.Wait(1);
        // On the third try the first window asks "want" and the second asks "really", and the
        // second one's OkBtn finally leaves the alliance.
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
        // After leaving, the Alliance tab again shows the join list, with Pacific Vanguard back
        // among the alliances to join.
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
        // Sending with the input still empty is refused: the input window stays on screen instead
        // of closing.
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
        // Loyalty starts at 120; item201 costs 50, giving 120 - 50 = 70, and item105 costs 800 >
        // 70, so that buy is refused and the balance is expected to stay at 70.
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
        // The refusal box is closed first, then the buy window, whose absence is checked before
        // the store row is used again.
        Assert.True(player.Click("UIRoot/Camera/MessageCase(Clone)/OkBtn"));
        Assert.True(player.Click(Session.Center + "AllianceStoreBuyItem(Clone)/CloseBtn"));
        player.Wait(1);
        Assert.DoesNotContain("AllianceStoreBuyItem(Clone)", player.Screen());
        Assert.True(player.Click(store + "Scroll/Table/item201/Item1"));
        player.Wait(1);
        // Opening item201 again after the refusal must still show its own cost, 50, and not the
        // 800 of the refused item.
        Assert.Contains("Cost \"50\"", player.Screen());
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
        // Opening the first gift must mark it "Opened"; the gift goes into the bag.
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
        // The progress "0/1,200" turns into "10/1,200" after one help, so a help is expected to
        // add 10, and Lt. Mara Quinn's request is expected to leave the list once it has been
        // helped.
        Assert.Contains("\"0/1,200\"", requests);
        Assert.Contains("\"Help upgrade the Power Plant to level 4.\"", requests);
        // The row is addressed by its object name bAllianceHelp1000651 rather than by a list
        // index.
        Assert.True(player.Click(help + "Scroll/Table/bAllianceHelp1000651/HelpBtn"));
        player.Wait(2);
        string helped = player.Screen();
        Assert.Contains("\"10/1,200\"", helped);
        Assert.DoesNotContain("\"(PAV)Lt. Mara Quinn\"", helped);
    }
}

/// <summary>
/// Finding an alliance as the leader of Harbor Watch (world file device code dev-002), alone in the alliance with
/// two applicants: answering applicants, promoting and demoting, the manage entries, inviting a player
/// from his profile, placing the alliance's tower, and disbanding.
/// </summary>
[Collection("engine")]
public class AllianceLeaderTests : IDisposable
{
    const string Main = Session.Center + "AllianceMainUI(Clone)/";
    const string Manage = Session.Center + "AllianceLimit(Clone)/Scroll/Table/";
    Player player;

    /// <summary>
    /// The constructor runs before each test, so every test starts on Harbor Watch's main screen;
    /// the Click result is not asserted here, so a failure to open shows up in the test's first
    /// check instead.
    /// </summary>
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

    /// <summary>Clicks the manage screen's entry of that name, wherever the permissions put it.</summary>
    void Entry(string name)
    {
        // The search covers all labels under the manage table and clicks the parent of the one
        // whose text matches exactly; if no label matches, Array.Find gives null and the next line
        // throws, and UICamera.Click's failure reports the entry's name.
        UILabel entry = Array.Find(player.Find(Session.Center + "AllianceLimit(Clone)/Scroll/Table").GetComponentsInChildren<UILabel>(), l => l.text == name);
        Assert.True(UICamera.Click(entry.transform.parent.gameObject), name);
        player.Wait(1);
    }

    void Disband()
    {
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        // The disband entry is the fourth list item in row12 of the manage table.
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
        Assert.Contains("Label \"By application\"", applicants);
        Assert.Contains("\"Cadet Lin Wei\"", applicants);
        Assert.Contains("\"Midshipman Okafor\"", applicants);
        // Both clicks go to row [1]: accepting Cadet Lin Wei removes his row, which moves
        // Midshipman Okafor up to [1] for the refusal, so afterwards neither name is left among
        // the applicants.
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
        // Two members: the leader and the accepted Cadet Lin Wei.
        Assert.Contains("Value \"2\"", player.Screen());
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        // Row10's fourth entry opens the member window at rank 1, and clicking his row raises him
        // to rank 2.
        Assert.True(player.Click(Manage + "row10/AllianceLimitList(Clone)[4]"));
        player.Wait(1);
        Assert.Contains("Rank \"1\"", player.Screen());
        Assert.True(player.Click(Session.Center + "AllianceManageMember(Clone)/Scroll/Grid/Row(Clone)"));
        player.Wait(1);
        string promoted = player.Screen();
        Assert.Contains("\"Cadet Lin Wei\"", promoted);
        Assert.Contains("Rank \"2\"", promoted);

        // Demoted to rank 1, the lowest, he cannot be demoted again: the server says so.
        Assert.True(player.Click(Session.Center + "AllianceManageMember(Clone)/Title/CloseBtn"));
        player.Wait(1);
        // Demote opens the same member window; the first tap takes him from 2 to 1, and the second
        // is refused with the server's message, while the rank stays at 1 and no LittleLoading
        // indicator is left behind.
        Entry("Demote");
        player.Tap(Session.Center + "AllianceManageMember(Clone)/Scroll/Grid/Row(Clone)");
        player.Tap(Session.Center + "AllianceManageMember(Clone)/Scroll/Grid/Row(Clone)");
        string demoted = player.Screen();
        Assert.Contains("Rank \"1\"", demoted);
        Assert.Contains("\"Your rank does not allow that, or the member's rank can go no further.\"", demoted);
        Assert.DoesNotContain("LittleLoading", demoted);

        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        // With Cadet Lin Wei still a member, disbanding is refused with a message, and no
        // confirmation window opens.
        Disband();
        string refused = player.Screen();
        Assert.Contains("Other members are still in the alliance", refused);
        Assert.DoesNotContain("AllianceLeaveOrDismissB(Clone)", refused);
    }

    [Fact]
    public void TheManageEntriesWithoutAScriptOpenAndCloseAndTheFlagPickersOkClosesIt()
    {
        Assert.True(player.Click(Main + "Buttons/ManageBtn"));
        player.Wait(1);
        // Each row holds the manage entry's label, its window's name and that window's close path;
        // Change Flag is closed through its OkBtn rather than a close button.
        foreach (string[] entry in new[]
        {
            new[] { "Recruitment", "AllianceOpenRecruitment", "Title/CloseBtn" },
            new[] { "Change Name", "AllianceChangeName", "CloseBtn" },
            new[] { "Blacklist", "AllianceBlackManage", "Title/CloseBtn" },
            new[] { "Description", "AllianceDescription", "CloseBtn" },
            new[] { "View Permissions", "AllianceViewPerTotal", "CloseBtn" },
            new[] { "Change Flag", "AllianceSelectIcon", "OkBtn" },
        })
        {
            for (int i = 0; i < 2; i++)
            {
                Entry(entry[0]);
                Assert.Contains(entry[1] + "(Clone)", player.Screen());
                Assert.True(player.Click(Session.Center + entry[1] + "(Clone)/" + entry[2]));
                player.Wait(1);
                string closed = player.Screen();
                Assert.DoesNotContain(entry[1] + "(Clone)", closed);
                // Closing an entry's window must return to the manage screen, which the next
                // round's Entry call needs.
                Assert.Contains("AllianceLimit(Clone)", closed);
            }
        }
    }

    [Fact]
    public void APlayerInvitedFromHisProfileSeesTheInvitationAndAcceptsIt()
    {
        player.Tap(Session.Bar + "MainBtn");
        player.Tap("UIRoot/Camera/WorldUIMain/BottomUI/Chat/Tips/Pages/Kingdom");
        // Captain Reed's chat line is found by the text of its Person label; if he has not posted
        // in Kingdom chat, Find gives null and the click fails.
        Chating reed = Array.Find(player.Find(Session.Center + "ChatRoom(Clone)/KingdomChat/Scroll/Table").GetComponentsInChildren<Chating>(), c => c.Person.text == "Captain Reed");
        Assert.True(UICamera.Click(reed.gameObject));
        player.Wait(1);
        player.Tap(Session.Center + "RoleOtherAttrbute(Clone)/Buttons/InviteBtn");

        // Captain Reed logs in: the invitation waits on his Applications page, and he accepts it.
        player.Tap(Session.Bar + "MainBtn");
        // Switching accounts to dev-001, which is Captain Reed, shows the invitation from his
        // side.
        Session.OpenMore(player, "Account");
        player.Wait(1);
        player.Tap(Session.Center + "AccountUI(Clone)/SwitchBtn", 4);
        Session.LogIn(player, "dev-001");
        const string page = Session.Center + "AllianceJoinUI(Clone)/InvitesPage/Scroll/Table/AllianceJoinList(Clone)/";
        player.Tap(Session.Bar + "Alliance");
        Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
        player.Tap(Session.Center + "AllianceJoinUI(Clone)/Tabs/InvitesBtn");
        // The invitation appears on the Invites page as a join row named after Harbor Watch, and
        // its JoinBtn accepts it, bringing the member count to 2.
        Assert.Equal("(HBW)Harbor Watch", player.Find(page + "Name").GetComponent<UILabel>().text);
        player.Tap(page + "JoinBtn", 2);
        string main = player.Screen();
        Assert.Contains("Name \"(HBW)Harbor Watch\"", main);
        Assert.Contains("Value \"2\"", main);
    }

    [Fact]
    public void TheLeaderPlacesTheTowerOnAFreeTileButHasTooLittleGoldToMoveIt()
    {
        const string lands = "UIRoot/Camera/WorldUIMain/WorldScene/Lands/";
        const string place = "UIRoot/Camera/WorldUIMain/WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/Buttons/AllianceBuilding";
        player.Tap(Main + "Title/CloseBtn");
        player.Tap(Session.Bar + "MainBtn", 3);
        // Land_2_2 is expected to be free, so placing the tower there succeeds and writes the tag
        // "(HBW)" into the tile's Name label.
        player.Tap(lands + "Land_2_2", 2);
        player.Tap(place);
        // This confirmation box is under Session.Center, unlike the message boxes under
        // UIRoot/Camera in AllianceTests.
        player.Tap(Session.Center + "MessageCase(Clone)/OkBtn", 2);
        Assert.Equal("(HBW)", player.Find(lands + "Land_2_2/Name").GetComponent<UILabel>().text);
        // Moving it costs 500 gold; Captain Morrow has 300.
        player.Tap(lands + "Land_1_2", 2);
        player.Tap(place);
        Assert.Contains("Spend 500 gold?", player.Screen());
        player.Tap(Session.Center + "MessageCase(Clone)/OkBtn");
        Assert.Contains("\"Not enough gold.\"", player.Screen());
        player.Wait(1);
        // After the refused move the new tile's label must stay empty, so no tower is shown on
        // Land_1_2.
        Assert.Equal(string.Empty, player.Find(lands + "Land_1_2/Name").GetComponent<UILabel>().text);
        player.Tap(Session.Bar + "Alliance");
        // The tower button on the main screen opens the tower window after the tower has been
        // placed.
        player.Tap(Main + "Buttons/TowerBtn");
        Assert.Contains("AllianceTowerUI(Clone)", player.Screen());
    }

    [Fact]
    public void TheLeaderAloneDisbandsTheAllianceAfterTwoConfirmations()
    {
        Disband();
        Assert.True(player.Click(Session.Center + "AllianceLeaveOrDismissB(Clone)/LeaveBtn"));
        player.Wait(1);
        // The leader is alone, so disbanding goes ahead, but the second confirmation has to be
        // accepted twice: the first OK only puts up a final warning.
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
        // After disbanding, the Alliance tab shows the join list without Harbor Watch, while other
        // alliances such as Pacific Vanguard remain.
        Assert.DoesNotContain("Harbor Watch", list);
    }
}
