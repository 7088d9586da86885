/*
 * Exercises the mail windows through a Player that enters the city afresh for each test, since
 * xUnit builds a new instance per test and calls Dispose after it. Paths are built from the inbox
 * prefix: Groups are the rows of mail groups, Mails the mails of the opened group, and a bracketed
 * number picks one row among clones of the same name. Each test opens the inbox from the bar,
 * picks a group and a mail, then reads the window through Screen text or Find, checking counts,
 * labels and refusal messages. The last test adds two more logged-in players to check that a mail
 * sent by one reaches another.
 */
using System;
using Xunit;

/// <summary>
/// Mail: the inbox lists the server's mail groups with their counts; a system mail's reward
/// is collected once (the bag gains it) and the mail is deleted; a notice shows its own text; a
/// battle report (the sides at their cities) and a wonder mail open; each mail's window closes
/// back to the inbox and opens again, and a wonder mail with nothing to collect is collected and
/// deleted; a report shared in the alliance chat opens from its line, and its city link goes to the
/// map; the conversation with a player is read and a mail sent to him arrives; a Mail All reaches
/// the alliance's members; and the rules: an uncollected reward's mail is not deleted, an empty
/// mail is not sent, a player in no alliance shares no report.
/// </summary>
[Collection("engine")]
public class MailTests : IDisposable
{
    const string Inbox = Session.Center + "MailGroupUI(Clone)/";
    const string Groups = Inbox + "Scroll/Grid/RowTemplate(Clone)";
    const string Mails = Inbox + "Mails/Grid/MailTemplate(Clone)";
    const string War = Session.Center + "MailInfoWar(Clone)/";
    /// <summary>
    /// Created per test instance and stopped in Dispose, so every test starts from a fresh city.
    /// </summary>
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void ASystemMailsRewardIsCollectedOnceAndTheMailDeleted()
    {
        const string mail = Session.Center + "MailPlayerInboxGet(Clone)/";
        player.Click(Session.Bar + "Mail");
        player.Wait(1);
        Assert.True(player.Click(Groups + "[1]"));
        player.Wait(1);
        Assert.True(player.Click(Mails + "[1]"));
        player.Wait(1);
        // Closing and reopening the mail checks that the window goes back to the inbox and opens
        // again with the same text.
        player.Tap(mail + "Frame/CloseBtn");
        // The prefix ends in a slash, which is trimmed when asking Find for the window itself.
        Assert.Null(player.Find(mail.TrimEnd('/')));
        player.Tap(Mails + "[1]");
        Assert.Contains("\"Supplies from headquarters are waiting for you.\"", player.Screen());
        player.Click(mail + "DeleteBtn");
        player.Wait(0.5f);
        // Deleting before collecting is refused with this message, and the mail stays.
        Assert.Contains("\"Collect the reward before deleting this mail.\"", player.Screen());
        Assert.True(player.Click(mail + "GetBtn"));
        player.Wait(1);
        Assert.Contains("GetBtn btn_yellow [disabled] [button]", player.Screen());
        // The button is disabled after one collection, so a second click is not taken and the
        // reward cannot be collected twice.
        Assert.False(player.Click(mail + "GetBtn"));
        player.Click(mail + "DeleteBtn");
        player.Wait(1);
        // Deletion goes through only after the confirmation box's OK.
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(1);
        string inbox = player.Screen();
        // After the deletion the maintenance group shows one mail, and no Supply crate entry
        // remains in the inbox.
        Assert.Contains("Title \"Server maintenance\"\n                Count \"1\"", inbox);
        Assert.DoesNotContain("\"Supply crate\"", inbox);
        Assert.True(player.Click(Mails));
        player.Wait(1);
        string notice = player.Screen();
        Assert.Contains("Title \"Server maintenance\"", notice);
        Assert.Contains("Text \"Maintenance finished, thank you for waiting.\"", notice);
        // A notice carries no reward, so its window has no Collect button.
        Assert.DoesNotContain("GetBtn", notice);
        player.Tap(Session.Center + "MailPlayerInboxSystem(Clone)/Frame/CloseBtn");
        player.Tap(Inbox + "Title/CloseBtn");
        player.Click(Session.Bar + "Items");
        player.Wait(1);
        // The bag now lists the gold item with a count of 5, the reward just collected.
        Assert.Contains("Dec \"Adds the gold to your account.\"\n                  Num \"5\"", player.Screen());
    }

    [Fact]
    public void ABattleReportAndAWonderMailOpen()
    {
        player.Click(Session.Bar + "Mail");
        player.Wait(1);
        player.Click(Groups + "[2]");
        player.Wait(1);
        // One unread report before the first open.
        Assert.Contains("NoRead \"1\"", player.Screen());
        Assert.True(player.Click(Mails + "[1]"));
        player.Wait(1);
        string report = player.Screen();
        Assert.Contains("SubTitle \"VS. Admiral Hart\"", report);
        Assert.Contains("CVName \" Sea Hawk Lv.5\"", report);
        Assert.Contains("Oil \"+1,200\"", report);
        // Total and Lost are matched as one block, so the two labels must sit next to each other
        // in the screen text.
        Assert.Contains("Total \"15\"\n                    Lost \"-9\"", report);
        Assert.Contains("Point \"[u](X:312 Y:188)[/u]\" [button]", report);
        Assert.True(player.Click(War + "Buttons/ShareBtn"));
        player.Wait(0.5f);
        // The player is in no alliance in this test, so sharing is refused with this message.
        Assert.Contains("\"Join an alliance to share a report.\"", player.Screen());
        player.Tap(War + "Frame/CloseBtn");
        // Opening the report marked it read: NoRead drops from 1 to 0 while Count stays 2.
        Assert.Contains("Title \"Battle at the reef\"\n                Count \"2\"\n                NoRead \"0\"", player.Screen());
        player.Tap(Mails + "[1]");
        player.Tap(War + "Frame/CloseBtn");
        player.Click(Groups + "[3]");
        player.Wait(1);
        player.Click(Mails + "[2]");
        player.Wait(1);
        Assert.Contains("\"Sea Fortress [u]X:120 Y:80[/u]\"", player.Screen());
        // "Wonder held" holds no reward: Collect is answered, and the mail is deleted.
        const string wonder = Session.Center + "MailPlayerInboxMinMiracle(Clone)/";
        player.Tap(wonder + "GetBtn");
        Assert.Contains("GetBtn btn_yellow [disabled] [button]", player.Screen());
        player.Tap(wonder + "Frame/CloseBtn");
        player.Tap(Mails + "[2]");
        player.Tap(wonder + "DeleteBtn");
        player.Tap(Session.Center + "MessageCase(Clone)/OkBtn");
        Assert.Contains("Title \"Wonder reward\"\n                Count \"1\"", player.Screen());
        player.Tap(Inbox + "Title/CloseBtn");
        player.Tap(Session.Bar + "Mail");
        // The wonder group still holds one mail, so reopening the inbox shows its row again.
        Assert.NotNull(player.Find(Groups + "[3]"));
    }

    [Fact]
    public void AReportSharedInTheAllianceChatOpensFromItsLineAndGoesToTheEnemysCity()
    {
        const string chat = Session.Center + "ChatRoom(Clone)/";
        player.Click(Session.Bar + "Alliance");
        player.Wait(1);
        player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn");
        // Joining the first listed alliance makes sharing possible; Assert.True fails the test if
        // no alliance row is there to click.
        Assert.True(player.Click(Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/AllianceJoinList(Clone)[1]/JoinBtn"));
        player.Wait(2);
        player.Click(Session.Bar + "MainBtn");
        player.Wait(1);
        player.Click(Session.Bar + "Mail");
        player.Wait(1);
        player.Click(Groups + "[2]");
        player.Wait(1);
        player.Click(Mails + "[1]");
        player.Wait(1);
        Assert.True(player.Click(War + "Buttons/ShareBtn"));
        player.Wait(1);
        player.Click(Session.Bar + "MainBtn");
        player.Wait(1);
        player.Click("UIRoot/Camera/WorldUIMain/BottomUI/Chat/Tips/Pages/Kingdom");
        player.Wait(1);
        player.Click(chat + "Tabs/Alliance");
        player.Wait(1);
        // The shared report appears as a chat line whose mail button is active; Array.Find takes
        // the first such line in the alliance chat.
        Chating line = Array.Find(player.Find(chat + "AllianceChat/Scroll/Table").GetComponentsInChildren<Chating>(), c => c.MailBtn.activeSelf);
        Assert.Equal("Battle at the reef", line.Message.text);
        Assert.True(UICamera.Click(line.MailBtn));
        player.Wait(1);
        string shared = player.Screen();
        Assert.Contains("SubTitle \"VS. Admiral Hart\"", shared);
        // A report opened from chat has no share button, so it cannot be shared again.
        Assert.DoesNotContain("ShareBtn", shared);
        player.Tap(War + "Frame/CloseBtn");
        Assert.True(UICamera.Click(line.MailBtn));
        player.Wait(1);
        // The enemy's coordinates are a button; clicking it moves the world map there, which the
        // position label then shows.
        Assert.True(player.Click(War + "Scroll/Table/Enemy/Point"));
        player.Wait(3);
        Assert.Equal("X:140 Y:96", player.Find("UIRoot/Camera/WorldUIMain/BottomUI/WorldPosition/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AConversationIsReadAndAMailSentArrives()
    {
        const string talk = Session.Center + "MailPlayerInboxPlayer(Clone)/";
        player.Click(Session.Bar + "Mail");
        player.Wait(1);
        Assert.True(player.Click(Groups + "[4]"));
        player.Wait(1);
        Assert.Contains("\"Meet me at the reef at dawn.\"", player.Screen());
        player.Click(talk + "SendBtn");
        player.Wait(0.5f);
        // An empty mail is refused with this message.
        Assert.Contains("\"Write something before sending the mail.\"", player.Screen());
        player.Type(talk + "Input", "On my way.");
        player.Click(talk + "SendBtn");
        player.Wait(1);
        Assert.Contains("\"On my way.\"", player.Screen());
        player.Click(talk + "CloseBtn");
        player.Wait(1);
        // The sent reply joins the conversation: Count rises to 2 and nothing is left unread.
        Assert.Contains("Title \"Admiral Hart\"\n                Count \"2\"\n                NoRead \"0\"", player.Screen());
    }

    [Fact]
    public void MailAllReachesTheAlliancesMembers()
    {
        const string talk = Session.Center + "MailPlayerInboxPlayer(Clone)/";
        // Captain Reed and Engineer Vale join the Pacific Vanguard; Vale mails all its members.
        JoinTheFirstAlliance(player);
        // Start(false) gives a second Player, logged in separately; both it and the test player
        // join the first listed alliance.
        Player vale = Player.Start(false);
        Session.LogIn(vale, "dev-city");
        JoinTheFirstAlliance(vale);
        vale.Tap(Session.Bar + "MainBtn");
        vale.Tap(Session.Bar + "Alliance");
        vale.Tap(Session.Center + "AllianceMainUI(Clone)/Buttons/MailBtn");
        vale.Type(talk + "Input", "All hands to the reef.");
        vale.Tap(talk + "SendBtn");
        Assert.Contains("Text \"All hands to the reef.\"", vale.Screen());
        // A third Player logs in to read the mail as a member; his inbox lists Vale's mail as one
        // unread group, opened here as row six.
        Player reed = Player.Start(false);
        Session.LogIn(reed, "dev-001");
        reed.Tap(Session.Bar + "Mail");
        Assert.Contains("Title \"Engineer Vale\"\n                Count \"1\"\n                NoRead \"1\"", reed.Screen());
        reed.Tap(Groups + "[6]");
        Assert.Contains("Text \"All hands to the reef.\"", reed.Screen());
    }

    static void JoinTheFirstAlliance(Player player)
    {
        player.Tap(Session.Bar + "Alliance");
        player.Tap(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn");
        player.Tap(Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/AllianceJoinList(Clone)[1]/JoinBtn", 2);
    }
}
