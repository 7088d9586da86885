/*
 * Drives a running game client through the chat screens and checks the screen dump and the UI
 * objects it finds after each step. Each test enters the city through Session and opens the
 * kingdom chat from the bottom chat tips line. It then clicks paths in the UI hierarchy and waits
 * for the server round trip before it reads the screen. Each test sets the player field and
 * Dispose stops it, so a test that replaces the field must stop the old session itself. The tests
 * belong to the "engine" collection, so xUnit never runs them in parallel with other classes in
 * that collection.
 */
using System;
using Xunit;

/// <summary>
/// Chat: the chat window from the city's chat tips line with the kingdom's lines (less a
/// blocked player's), a line sent comes back from the server; rooms, a friend invitation accepted,
/// private chat, the blocked players window; the create-room, join-room, blocked players, room's
/// manage and contact's remove windows close and open again; a room's or a friend's chat goes back to
/// the rooms list or the contacts; and the rules: an empty line is
/// refused, no alliance shows the join tip, a commander who never chose a name gets the
/// change-name tip.
/// </summary>
[Collection("engine")]
public class ChatTests : IDisposable
{
    /// <summary>
    /// Path of the chat window's cloned prefab under Session.Center; Tips is the fixed chat line in
    /// the city's bottom UI that opens it.
    /// </summary>
    const string Chat = Session.Center + "ChatRoom(Clone)/";
    const string Tips = "UIRoot/Camera/WorldUIMain/BottomUI/Chat/";
    /// <summary>
    /// Each test assigns this rather than the constructor, because one test starts a second session
    /// with another device code.
    /// </summary>
    Player player;

    public void Dispose()
    {
        // Runs after every test, so a test stops a session itself only when it starts another one.
        player.Stop();
    }

    [Fact]
    public void TheKingdomChatShowsTheLinesAndASentLineComesBack()
    {
        player = Session.EnterCity();
        // Opening the Kingdom page of the tips line brings up the chat window whose paths start
        // with Chat.
        Assert.True(player.Click(Tips + "Tips/Pages/Kingdom"));
        player.Wait(1);
        string lines = player.Screen();
        // Screen returns the whole UI as text, with label text in quotes; the blocked player's
        // line must be missing from the same dump.
        Assert.Contains("\"Welcome to the Pacific, commanders.\"", lines);
        Assert.DoesNotContain("Reef Sentinels recruiting", lines);
        Assert.True(player.Type(Chat + "Input", "Hello from the reef"));
        Assert.True(player.Click(Chat + "SendBtn"));
        // The one-second wait gives the server time to echo the line; the second assertion checks
        // the echoed form, with the channel tag and sender name in front of the text.
        player.Wait(1);
        string sent = player.Screen();
        Assert.Contains("\"Hello from the reef\"", sent);
        Assert.Contains("\"[Kingdom]Captain Reed: Hello from the reef\"", sent);
    }

    [Fact]
    public void ARoomAndAFriendTakeLinesAndAnUnblockedPlayerLeavesTheList()
    {
        player = Session.EnterCity();
        player.Click(Tips + "Tips/Pages/Kingdom");
        player.Wait(1);
        Assert.True(player.Click(Chat + "Tabs/Rooms"));
        player.Wait(1);
        // A room row opens ChatRoomChat, a separate window under Session.Center rather than a part
        // of the chat window.
        Assert.True(player.Click(Chat + "Rooms/Scroll/Table/ChatRoomName(Clone)"));
        player.Wait(1);
        player.Type(Session.Center + "ChatRoomChat(Clone)/Input", "Escort ready");
        player.Click(Session.Center + "ChatRoomChat(Clone)/SendBtn");
        player.Wait(1);
        string room = player.Screen();
        Assert.Contains("\"Reef Patrol\"", room);
        Assert.Contains("\"Patrol leaves at dawn.\"", room);
        Assert.Contains("\"Escort ready\"", room);

        const string contacts = Session.Center + "ChatManage(Clone)/";
        player.Click(Tips + "Contact");
        player.Wait(1);
        // There are two pending invitations before one is accepted; the count drops to 1 after
        // Accept.
        Assert.Contains("Count \"2\"", player.Screen());
        // The bracketed index picks the second of the cloned invitation rows.
        Assert.True(player.Click(contacts + "Invites/Grid/ChatYaoqing(Clone)[2]/Accept"));
        player.Wait(1);
        string accepted = player.Screen();
        // The newline and indentation match how Screen lays out a contact row, so this checks that
        // the accepted name sits in a row followed by a Power field.
        Assert.Contains("Name \"Harbor Master\"\n                Power", accepted);
        Assert.Contains("Count \"1\"", accepted);
        // The second contact row opens a private chat in the same ChatRoomChat window that rooms
        // use.
        Assert.True(player.Click(contacts + "Scroll/Grid/RowTemplate(Clone)[2]"));
        player.Wait(1);
        player.Type(Session.Center + "ChatRoomChat(Clone)/Input", "Ahoy admiral");
        player.Click(Session.Center + "ChatRoomChat(Clone)/SendBtn");
        player.Wait(1);
        string friend = player.Screen();
        Assert.Contains("\"Admiral Hart\"", friend);
        Assert.Contains("\"Ahoy admiral\"", friend);

        const string blocks = Session.Center + "ChatBlockManage(Clone)/";
        player.Click(Session.Bar + "MainBtn");
        player.Wait(1);
        player.Click(Session.Bar + "More");
        player.Wait(1);
        // The blocked players window is reached through the main button, then More, then the first
        // item of row11 in the More window.
        Assert.True(player.Click(Session.Center + "MoreUI(Clone)/Scroll/Table/row11/FunctionItem(Clone)[1]"));
        player.Wait(1);
        Assert.Contains("\"Captain Ibarra\"", player.Screen());
        Assert.True(player.Click(blocks + "Scroll/Table/ChatBlockList(Clone)/UnblockBtn"));
        player.Wait(1);
        // Unblocking asks for confirmation in a MessageCase window, and the list changes only
        // after OK.
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(1);
        string unblocked = player.Screen();
        Assert.DoesNotContain("Captain Ibarra", unblocked);
        Assert.Contains("\"You have blocked no one.\"", unblocked);
    }

    [Fact]
    public void TheRoomAndBlockedPlayersWindowsCloseAndOpenAgain()
    {
        player = Session.EnterCity();
        player.Click(Tips + "Tips/Pages/Kingdom");
        player.Wait(1);
        player.Click(Chat + "Tabs/Rooms");
        player.Wait(1);
        // The create window appears twice so that the loop checks it opens again after being
        // closed.
        foreach ((string button, string window) in new[] { ("CreateBtn", "ChatCreatRoom"), ("JoinBtn", "ChatJoinRoom"), ("CreateBtn", "ChatCreatRoom") })
        {
            Assert.True(player.Click(Chat + "Rooms/" + button));
            player.Wait(1);
            Assert.True(player.Click(Session.Center + window + "(Clone)/Title/CloseBtn"));
            player.Wait(1);
            // Find returning null shows the window was removed from the hierarchy, not just
            // hidden.
            Assert.Null(player.Find(Session.Center + window + "(Clone)"));
        }
        player.Tap(Chat + "Rooms/Scroll/Table/ChatRoomName(Clone)");
        // Iterations 0 and 1 close the room's manage window. At 2 the test switches to a friend's
        // chat, so iterations 2 and 3 close the contact's remove window, opened by the same
        // ManageBtn.
        for (int i = 0; i < 4; i++)
        {
            if (i == 2)
            {
                player.Tap(Session.Bar + "MainBtn");
                player.Tap(Tips + "Contact");
                player.Tap(Session.Center + "ChatManage(Clone)/Scroll/Grid/RowTemplate(Clone)[2]");
            }
            string window = Session.Center + (i < 2 ? "ChatRoomManage(Clone)" : "ChatDeleteContact(Clone)");
            player.Tap(Session.Center + "ChatRoomChat(Clone)/Title/ManageBtn");
            player.Tap(window + "/Title/CloseBtn");
            Assert.Null(player.Find(window));
        }
        player.Tap(Session.Bar + "MainBtn");
        player.Wait(1);
        // The window opens twice to check that it comes back with its list after closing.
        for (int i = 0; i < 2; i++)
        {
            Session.OpenMore(player, "Blocked players");
            player.Wait(1);
            Assert.Contains("\"Captain Ibarra\"", player.Screen());
            Assert.True(player.Click(Session.Center + "ChatBlockManage(Clone)/CloseBtn"));
            player.Wait(1);
            Assert.Null(player.Find(Session.Center + "ChatBlockManage(Clone)"));
        }
    }

    [Fact]
    public void TheChatsBackButtonReturnsToTheRoomsListOrTheContacts()
    {
        const string chat = Session.Center + "ChatRoomChat(Clone)";
        player = Session.EnterCity();
        player.Tap(Tips + "Tips/Pages/Kingdom");
        player.Tap(Chat + "Tabs/Rooms");
        player.Tap(Chat + "Rooms/Scroll/Table/ChatRoomName(Clone)");
        // The back button removes the chat window and leaves the list it came from active in the
        // hierarchy.
        player.Tap(chat + "/Title/BackBtn");
        Assert.Null(player.Find(chat));
        Assert.True(player.Find(Chat + "Rooms/Scroll/Table/ChatRoomName(Clone)").activeInHierarchy);

        player.Tap(Tips + "Contact");
        player.Tap(Session.Center + "ChatManage(Clone)/Scroll/Grid/RowTemplate(Clone)[2]");
        player.Tap(chat + "/Title/BackBtn");
        Assert.Null(player.Find(chat));
        Assert.True(player.Find(Session.Center + "ChatManage(Clone)/Scroll/Grid/RowTemplate(Clone)[2]").activeInHierarchy);
    }

    [Fact]
    public void AnEmptyLineNoAllianceAndANameNotChosenAreRefused()
    {
        player = Session.EnterCity();
        player.Click(Tips + "Tips/Pages/Kingdom");
        player.Wait(1);
        // With nothing typed, Click returns false, which the test reads as the send being refused.
        Assert.False(player.Click(Chat + "SendBtn"));
        Assert.True(player.Click(Chat + "Tabs/Alliance"));
        player.Wait(1);
        // Without an alliance, the Alliance tab shows the join tip instead of a chat.
        Assert.Contains("AllianceJoinTipUI(Clone)", player.Screen());
        // Stopped here because the next line replaces player, and Dispose only stops the last one.
        player.Stop();

        // A new device code gives a commander who has never chosen a name.
        player = Session.EnterCity(deviceCode: "dev-new");
        player.Click(Tips + "Tips/Pages/Kingdom");
        player.Wait(1);
        player.Type(Chat + "Input", "Hi all");
        Assert.True(player.Click(Chat + "SendBtn"));
        player.Wait(1);
        string tip = player.Screen();
        Assert.Contains("\"Choose your commander's name before you chat.\"", tip);
        // The send click is accepted, but the line must not show up as a message; the change-name
        // tip shows instead.
        Assert.DoesNotContain("Message \"Hi all\"", tip);
    }
}
