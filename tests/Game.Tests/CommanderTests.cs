using System;
using Xunit;

/// <summary>
/// The commander: the More menu's Commander window shows the player's name, power and
/// kills from the server, and its tabs switch between the statistics and the boosts, the totals of
/// his buildings, research, VIP and boost items; a ranking's row opens another player's profile
/// and hero; a profile's Manage window closes and opens again, and its Mail starts a thread; the
/// base's new level shows its level-up rewards; a fight that fills his carrier's level opens the
/// carrier's level-up box.
/// </summary>
[Collection("engine")]
public class CommanderTests : IDisposable
{
    Player player;

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheCommanderWindowShowsTheRoleAndSwitchesTabs()
    {
        player = Session.EnterCity();
        const string window = Session.Center + "RoleAttrbute(Clone)/";
        Session.OpenMore(player, "Commander");
        player.Wait(1);
        Assert.Equal("Captain Reed", player.Find(window + "Info/Name").GetComponent<UILabel>().text);
        Assert.Equal("23,840", player.Find(window + "Info/Power").GetComponent<UILabel>().text);
        Assert.Equal("1,350", player.Find(window + "Info/Kills").GetComponent<UILabel>().text);
        Assert.Contains("\"Battles won\"", player.Screen());
        // His places in the rankings: fourth in battles won, third in win rate.
        Assert.Equal("4", player.Find(window + "AttributePanel/Table/Stats201/Num").GetComponent<UILabel>().text);
        Assert.Equal("3", player.Find(window + "AttributePanel/Table/Stats207/Num").GetComponent<UILabel>().text);
        Assert.True(player.Click(window + "Buttons/BoostsBtn"));
        player.Wait(1);
        string boosts = player.Screen();
        Assert.Contains("\"Build speed\"", boosts);
        Assert.DoesNotContain("\"Battles won\"", boosts);
        // Buildings 3,300 and VIP 1's 500; the power plant's 400 and the electricity boost's 2,500.
        Assert.Equal("38%", player.Find(window + "BoostAttributePanel/Table/Boosts201/Num").GetComponent<UILabel>().text);
        Assert.Equal("29%", player.Find(window + "BoostAttributePanel/Table/Boosts102/Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AFightThatFillsTheCarriersLevelOpensItsLevelUp()
    {
        player = Session.EnterCity();
        const string box = Session.Center + "HeroLevelUpBox(Clone)/";
        BattleTests.Attack(player, "Land_310_189");
        Assert.Equal("[CEE9FF]Sea Hawk[-] [FD9530]Lv.6[-] ", player.Find(box + "Title").GetComponent<UILabel>().text);
        Assert.Equal("+2", player.Find(box + "SkillPoint/Num").GetComponent<UILabel>().text);
        Assert.Equal("+60", player.Find(box + "Health/Num").GetComponent<UILabel>().text);
        Assert.True(player.Click(box + "CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(box));
    }

    [Fact]
    public void ARankingRowOpensAnotherPlayersProfileAndHero()
    {
        player = Session.EnterCity();
        const string profile = Session.Center + "RoleOtherAttrbute(Clone)/";
        Session.OpenMore(player, "Rankings");
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "RankingPanel(Clone)/WorldRank/Scroll/Content/Table/Item0"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "RankingItemMsgPanel(Clone)/Scroll/Table/Item0/Icon"));
        player.Wait(1);
        Assert.Equal("Commodore Vance", player.Find(profile + "Info/Name").GetComponent<UILabel>().text);
        Assert.Equal("(PAV)Pacific Vanguard", player.Find(profile + "Info/Alliance").GetComponent<UILabel>().text);
        Assert.Equal("412,000", player.Find(profile + "Info/Power").GetComponent<UILabel>().text);
        Assert.Equal("76%", player.Find(profile + "Stats/Table/Stats103/Num").GetComponent<UILabel>().text);
        Assert.Equal("1", player.Find(profile + "Stats/Table/Stats201/Num").GetComponent<UILabel>().text);
        Assert.True(player.Click(profile + "Buttons/HeroBtn"));
        player.Wait(1);
        Assert.Equal("4", player.Find(Session.Center + "RoleOtherHero(Clone)/Level").GetComponent<UILabel>().text);
        Assert.Equal("2,500/8,000", player.Find(Session.Center + "RoleOtherHero(Clone)/ExpBar/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AMembersProfileShowsHisAllianceAndTheCountersHeHasNotYetAndTakesAMail()
    {
        // Lt. Mara Quinn, a member of Pacific Vanguard whom the world gives no battles, from her city's tile.
        player = Session.EnterCity();
        const string profile = Session.Center + "RoleOtherAttrbute(Clone)/";
        player.Tap(Session.Bar + "MainBtn", 2);
        player.Tap("UIRoot/Camera/WorldUIMain/WorldScene/Lands/Land_314_190");
        player.Tap("UIRoot/Camera/WorldUIMain/WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/Buttons/Info", 2);
        Assert.Equal("(PAV)Pacific Vanguard", player.Find(profile + "Info/Alliance").GetComponent<UILabel>().text);
        // The power that her alliance's member list shows.
        Assert.Equal("268,000", player.Find(profile + "Info/Power").GetComponent<UILabel>().text);
        Assert.Equal("0", player.Find(profile + "Stats/Table/Stats103/Num").GetComponent<UILabel>().text);
        for (int i = 0; i < 2; i++)
        {
            player.Tap(profile + "Buttons/ManageBtn");
            Assert.Equal("[PAV]Lt. Mara Quinn", player.Find(Session.Center + "ChatFriendManage(Clone)/Name").GetComponent<UILabel>().text);
            player.Tap(Session.Center + "ChatFriendManage(Clone)/CloseBtn");
            Assert.Null(player.Find(Session.Center + "ChatFriendManage(Clone)"));
        }
        const string talk = Session.Center + "MailPlayerInboxPlayer(Clone)/";
        player.Tap(profile + "Buttons/MailBtn");
        player.Type(talk + "Input", "Meet at the harbour.");
        player.Tap(talk + "SendBtn");
        Assert.Contains("Text \"Meet at the harbour.\"", player.Screen());
        player.Tap(talk + "CloseBtn");
        player.Tap(Session.Bar + "Mail");
        Assert.Contains("Title \"Lt. Mara Quinn\"\n                Count \"1\"", player.Screen());
    }

    [Fact]
    public void RaisingTheBaseShowsTheRewardsOfItsNewLevel()
    {
        player = Session.EnterCity(deviceCode: "dev-city");
        const string window = Session.Center + "LevelUpRewardUI(Clone)/";
        player.Tap("UIRoot/Camera/WorldUIMain/CityScene/Building1/CityBuildingPrefab(Clone)");
        player.Tap(Session.Center + "Building_1(Clone)/Tabs/UpdateTab");
        player.Tap(Session.Center + "Building_1(Clone)/Update/UpgradePanel/BuildingUpItemList(Clone)/Bottom/Gold", 2);
        Assert.Equal("2 Gold", player.Find(window + "Rewards/Item10001/Name").GetComponent<UILabel>().text);
        Assert.Equal("x1", player.Find(window + "Rewards/Item20001/Count").GetComponent<UILabel>().text);
        player.Tap(window + "Collect");
        Assert.Null(player.Find(window.TrimEnd('/')));
        player.Tap(Session.Bar + "Items");
        player.Tap(Session.Center + "ItemUI(Clone)/Tabs/Tab2");
        Assert.Contains("5-Minute Speed-Up", player.Screen());
    }
}
