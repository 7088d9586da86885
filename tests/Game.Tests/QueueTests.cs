using System;
using Xunit;

/// <summary>
/// The city's queue column shows the running queues with their timers; a queue is sped up
/// with a speed-up item the player holds (also from a building's upgrade page), or with one bought
/// with gold (refused when the gold is short); a queue whose time is used up finishes; the panel
/// closes; an item opens the second builder; an upgrade's queue runs the time its page showed.
/// </summary>
[Collection("engine")]
public class QueueTests : IDisposable
{
    const string City = "UIRoot/Camera/WorldUIMain/Queuetime/City/";
    const string SpeedUp = Session.Center + "QueueTimeSpeedUp(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    string Text(string path)
    {
        return player.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void AnItemFinishesTheResearchQueueAndThePanelCloses()
    {
        Assert.Equal("1/2", Text(City + "Build/Num"));
        Assert.Equal("1/1", Text(City + "Research/Num"));
        Assert.True(player.Click(City + "Research"));
        player.Wait(1);
        string row = City + "ResearchPanel/Table/A0000/";
        string before = Text(row + "Time");
        Assert.StartsWith("00:03:", before);
        player.Wait(2);
        Assert.NotEqual(before, Text(row + "Time"));

        Assert.True(player.Click(row + "SpeedBtn"));
        player.Wait(1);
        Assert.Equal("2", Text(SpeedUp + "Scroll/Table/ItemList20001/Num"));
        Assert.True(player.Click(SpeedUp + "Scroll/Table/ItemList20001"));
        player.Wait(1);
        Assert.Null(player.Find(SpeedUp.TrimEnd('/')));
        Assert.Equal("0/1", Text(City + "Research/Num"));
        Assert.Equal("", Text(row + "Time"));

        Assert.True(player.Click(City + "ResearchPanel/Back"));
        player.Wait(1);
        Assert.DoesNotContain("ResearchPanel", player.Screen());
    }

    [Fact]
    public void TheColumnTakesInTheWoundedShipsAndAnAllianceThatComeAfterItStarts()
    {
        // The hospital's 130 wounded ships give the Dock row; joining an alliance its quests row.
        Assert.Equal("0/5", Text(City + "Making/Num"));
        player.Tap(Session.Bar + "Alliance");
        player.Tap(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn");
        player.Tap(Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/AllianceJoinList(Clone)[1]/JoinBtn", 2);
        player.Tap(Session.Bar + "MainBtn");
        player.Tap(City + "Task");
        Assert.Equal("Alliance quests", Text(City + "TaskPanel/Table/A0004/Name"));
    }

    [Fact]
    public void GoldBuysTheItemOnlyWhenThereIsEnough()
    {
        const string gold = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/Gold/Value";
        Assert.True(player.Click(City + "Build"));
        player.Wait(1);
        Assert.Equal("Power Plant Lv.3", Text(City + "BuildPanel/Table/A0000/Name"));
        Assert.True(player.Click(City + "BuildPanel/Table/A0000/SpeedBtn"));
        player.Wait(1);
        const string more = Session.Center + "ItemUseMoreUI(Clone)/";
        player.Tap(SpeedUp + "Scroll/Table/ItemList20001");
        Assert.Equal("2", Text(more + "Count"));
        Assert.True(player.Click(more + "Close"));

        // From the oil rig's upgrade page: an item not held asks its price; one 5-minute item held.
        const string items = Session.Center + "ItemCommon(Clone)/Scroll/Table/";
        player.Tap("UIRoot/Camera/WorldUIMain/CityScene/Building3/CityOutCityPrefab(Clone)");
        player.Tap(Session.Center + "Building_11(Clone)/UpgradePanel/BuildingUpItemList(Clone)/Bottom/SpeedUp");
        player.Tap(Session.Center + "BuildingSpeedUpUI(Clone)/SpeedUp");
        player.Tap(items + "ItemList20002");
        Assert.Contains("\"Spend 50 gold?\"", player.Screen());
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/CancelBtn"));
        player.Tap(items + "ItemList20001");
        player.Tap(more + "Submit");
        player.Tap(Session.Bar + "MainBtn");
        Assert.StartsWith("00:24:", Text(City + "BuildPanel/Table/A0000/Time"));
        player.Tap(City + "BuildPanel/Table/A0000/SpeedBtn");

        // The 24-hour item costs 1,200 gold; the player has 820.
        Assert.True(player.Click(SpeedUp + "Scroll/Table/ItemList20003"));
        player.Wait(1);
        Assert.Contains("Not enough gold.", player.Screen());
        Assert.Equal("820", Text(gold));
        Assert.Equal("1/2", Text(City + "Build/Num"));

        // The 1-hour item costs 50 and covers the 30 minutes left.
        Assert.True(player.Click(SpeedUp + "Scroll/Table/ItemList20002"));
        player.Wait(1);
        Assert.Equal("770", Text(gold));
        Assert.Equal("0/2", Text(City + "Build/Num"));
        Assert.Null(player.Find(SpeedUp.TrimEnd('/')));

        // The second builder's item, bought and used, opens it for two days.
        player.Tap(City + "BuildPanel/Table/A0001/Free/Btn");
        Assert.Equal("Second Builder", Text(Session.Center + "ItemSingle(Clone)/Name"));
        player.Tap(Session.Center + "ItemSingle(Clone)/UseBtn");
        player.Tap(Session.Center + "MessageCase(Clone)/OkBtn");
        Assert.Equal("520", Text(gold));
        Assert.Contains("Second builder:", Text(City + "BuildPanel/Table/A0001/Free/Text"));

        // The oil rig's upgrade page shows its 960 s less the 38% build speed; its queue runs as long.
        const string page = Session.Center + "Building_11(Clone)/UpgradePanel/BuildingUpItemList(Clone)/Bottom/";
        player.Tap("UIRoot/Camera/WorldUIMain/CityScene/Building3/CityOutCityPrefab(Clone)");
        Assert.Equal("11m 35s", Text(page + "Time/Real"));
        player.Tap(page + "Upgrade");
        player.Tap(Session.Bar + "MainBtn");
        Assert.Matches("^00:11:3[2-5]$", Text(City + "BuildPanel/Table/A0000/Time"));
    }
}
