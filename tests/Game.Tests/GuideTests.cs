using System;
using Xunit;

/// <summary>
/// The freshman guide: a new account (a device code the server has not seen) runs the
/// guide's steps to the end: the officer's typed text, fingers with a tip, the city camera's
/// moves, a building's finger and a building opened, ship tips, war tips, the base on the world
/// map, the nearest pirate, the base's upgrade and its running queue sped up with an item, the
/// wanted pirate's base and a chat line typed in; the server keeps each guide's step, so a finished
/// guide does not come back. A window's title shows the strategy help of the window; the top bar's
/// power opens its window.
/// </summary>
[Collection("engine")]
public class GuideTests : IDisposable
{
    const string Center = Session.Center;

    Player player = Session.Start();

    public void Dispose()
    {
        player.Stop();
    }

    static void LogIn(Player player, string deviceCode)
    {
        Session.LogIn(player, deviceCode);
        player.Wait(1);
    }

    [Fact]
    public void ANewAccountRunsTheGuideToItsEnd()
    {
        const string Bottom = "UIRoot/Camera/WorldUIMain/BottomUI/";
        LogIn(player, "guide-device-1");
        Assert.Contains("Des \"Welcome aboard, Commander. The fleet is yours now.\"", player.Screen());
        Assert.True(player.Click(Center + "GuideFreshman(Clone)"));
        player.Wait(1);
        Assert.Contains("Des \"Pirates roam these waters: we must grow strong fast.\"", player.Screen());
        Assert.True(player.Click(Center + "GuideFreshman(Clone)"));
        player.Wait(2);
        string finger = player.Screen();
        Assert.Contains("GuideFinger(Clone)", finger);
        Assert.Contains("Des \"Your next quest waits here: tap it.\"", finger);
        // The camera zooms in and back, then a finger stands on the Carrier Base; touching it opens the dock.
        Assert.True(player.Click(Bottom + "QuestView/APanel/Quest"));
        player.Wait(3);
        Assert.Contains("QuestFinger(Clone) finger", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building1/CityBuildingPrefab(Clone)"));
        player.Wait(3);
        string dock = player.Screen();
        Assert.Contains("DockUI(Clone)", dock);
        Assert.Contains("Des \"Your fleets wait in the dock. Tap here to go back to your base.\"", dock);
        Assert.True(player.Click(Bottom + "BottomCityPanel/APanel/MainBtn"));
        player.Wait(3);
        Assert.Contains("Des \"Warships are the heart of your fleet.\"", player.Screen());
        Assert.True(player.Click(Center + "GuideShipTips(Clone)"));
        player.Wait(1);
        Assert.True(player.Click(Center + "GuideShipTips(Clone)"));
        player.Wait(2);
        Assert.True(player.Click(Center + "GuideWarTips(Clone)"));
        player.Wait(2);
        string war = player.Screen();
        Assert.Contains("AC Carrier1", war);
        Assert.Contains("Des \"Your radar shows who comes near your base.\"", war);
        Assert.True(player.Click(Center + "GuideWarTips(Clone)/Text"));
        player.Wait(1);
        Assert.True(player.Click(Center + "GuideWarTips(Clone)/Text"));
        player.Wait(3);
        Assert.DoesNotContain("GuideWarTips(Clone)", player.Screen());
        // Out on the world map the pirate finger shows the new base; then back home and to the chat.
        Assert.True(player.Click(Bottom + "BottomCityPanel/APanel/MainBtn"));
        player.Wait(4);
        string world = player.Screen();
        Assert.Contains("PriateFinger(Clone)", world);
        Assert.Contains("Des \"This is your base on the world map. Other commanders can see it too.\"", world);
        Assert.Contains("Label \"X:101 Y:61\"", world);
        Assert.True(player.Click(Center + "PriateFinger(Clone)/Btn"));
        player.Wait(2);
        // The map goes to the nearest level 10 pirate base, where the pirate finger points.
        string pirate = player.Screen();
        Assert.Contains("PriateFinger(Clone)", pirate);
        Assert.Contains("Label \"X:105 Y:64\"", pirate);
        // Home, the base's finger, its Upgrade page and the upgrade; the running build queue's step.
        player.Tap(Bottom + "BottomCityPanel/MainBtn", 4);
        Assert.Contains("QuestFinger(Clone) finger", player.Screen());
        player.Tap("UIRoot/Camera/WorldUIMain/CityScene/Building1/CityBuildingPrefab(Clone)", 3);
        player.Tap(Center + "Building_1(Clone)/Tabs/APanel/UpdateTab", 2);
        player.Tap(Center + "Building_1(Clone)/Update/UpgradePanel/BuildingUpItemList(Clone)/Bottom/APanel/Upgrade", 3);
        Assert.Contains("Des \"Your builders are at work.", player.Screen());
        player.Tap(Center + "GuideFreshman(Clone)", 3);
        Assert.Contains("Des \"The queue counts the upgrade down. Tap Get more to speed it up.\"", player.Screen());
        // The speed-up window; the new player's 5-minute speed-up finishes the upgrade and closes it.
        player.Tap(Center + "Building_1(Clone)/Update/UpgradePanel/BuildingUpItemList(Clone)/UnMax/Table/UpItem122/APanel/GetMore", 2);
        Assert.Contains("Des \"Use your 5-minute speed-up: it finishes the upgrade at once.\"", player.Screen());
        player.Tap(Center + "QueueTimeSpeedUp(Clone)/Scroll/Table/APanel/ItemList20001", 3);
        string done = player.Screen();
        Assert.DoesNotContain("QueueTimeSpeedUp(Clone)", done);
        Assert.Contains("Title \"Carrier Base Lv.2\"", done);
        Assert.Contains("Des \"The upgrade is done. Close the window.\"", done);
        player.Tap(Center + "Building_1(Clone)/CommonUITitle(Clone)/APanel/Close", 3);
        // Out again: the wanted list, Go, and the finger on the wanted pirate's base; then home.
        player.Tap(Bottom + "BottomCityPanel/APanel/MainBtn", 4);
        player.Tap("UIRoot/Camera/WorldUIMain/Top/TopWorldUI/APanel/FindPirate", 3);
        player.Tap(Center + "PirateFindUI(Clone)/Scroll/Grid/PirateFindItem(Clone)[1]/APanel/GoBtn", 3);
        string wanted = player.Screen();
        Assert.Contains("PriateFinger(Clone)", wanted);
        Assert.Contains("Label \"X:104 Y:63\"", wanted);
        player.Tap(Bottom + "BottomCityPanel/MainBtn", 4);
        Assert.True(player.Click(Bottom + "Chat/Tips/Pages/APanel/Kingdom"));
        player.Wait(3);
        Assert.Contains("Input input_bg \"Hello, commanders!\"", player.Screen());
        Assert.True(player.Click(Center + "ChatRoom(Clone)/APanel/SendBtn"));
        player.Wait(2);
        string end = player.Screen();
        Assert.DoesNotContain("GuideFinger(Clone)", end);
        Assert.DoesNotContain("Box [button]", end);
        Assert.False(UIGuideMgr.gettype());
        Assert.Equal(-1, Game.FreshmanGuideMgr.GuideProgress[7]);
    }

    [Fact]
    public void AFinishedGuideDoesNotStartAgain()
    {
        // The world's player finished the guide: entering the city starts none.
        LogIn(player, "dev-001");
        Assert.DoesNotContain("GuideFreshman(Clone)", player.Screen());
        Assert.Equal(-1, Game.FreshmanGuideMgr.GuideProgress[6]);
        // A guide stopped halfway starts again from its first step; the server kept the step reached.
        Player again = Player.Start(false);
        LogIn(again, "guide-device-2");
        Assert.True(again.Click(Center + "GuideFreshman(Clone)"));
        again.Wait(1);
        Assert.True(again.Click(Center + "GuideFreshman(Clone)"));
        again.Wait(2);
        Player third = Player.Start(false);
        LogIn(third, "guide-device-2");
        Assert.Contains("Des \"Welcome aboard, Commander. The fleet is yours now.\"", third.Screen());
        Assert.Equal(601, Game.FreshmanGuideMgr.GuideProgress[6]);
    }

    [Fact]
    public void TheStrategyHelpOpensFromAWindowTitle()
    {
        LogIn(player, "dev-001");
        Assert.True(player.Click(Session.Bar + "More"));
        player.Wait(1);
        Assert.True(player.Click(Center + "MoreUI(Clone)/Scroll/Table/row10/FunctionItem(Clone)[1]"));
        player.Wait(1);
        Assert.True(player.Click(Center + "RoleAttrbute(Clone)/CommonUITitleSmall(Clone)/Help"));
        player.Wait(1);
        Assert.Contains("Text \"Your commander: power, battles and boosts.", player.Screen());
        Assert.Equal(6, player.Find(Center + "StrategyPanel(Clone)").GetComponent<StrategyUI>().HelpId);
        Assert.True(player.Click(Center + "StrategyPanel(Clone)/Title/CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Center + "StrategyPanel(Clone)"));
        Assert.True(player.Click(Center + "RoleAttrbute(Clone)/CommonUITitleSmall(Clone)/Help"));
        player.Wait(1);
        Assert.NotNull(player.Find(Center + "StrategyPanel(Clone)"));
        // The top bar's power opens the power window, whose title closes it, and opens it again.
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        for (int i = 0; i < 2; i++)
        {
            Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Power"));
            player.Wait(1);
            Assert.Contains("PowerUI(Clone)", player.Screen());
            Assert.True(player.Click(Center + "PowerUI(Clone)/Title/CloseBtn"));
            player.Wait(1);
            Assert.DoesNotContain("PowerUI(Clone)", player.Screen());
        }
    }
}
