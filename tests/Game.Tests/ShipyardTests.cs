using System;
using Xunit;

/// <summary>
/// The shipyard: each yard lists the warships of its type with how many the player has,
/// and a ship that is not unlocked shows the research that unlocks it.
/// </summary>
[Collection("engine")]
public class ShipyardTests : IDisposable
{
    const string City = "UIRoot/Camera/WorldUIMain/CityScene/";
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void EachYardListsItsShipsWithTheirCounts()
    {
        Assert.True(player.Click(City + "Building8/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        string battleships = player.Screen();
        Assert.Contains("Battleship Yard Lv.3", battleships);
        Assert.Contains("\"1,200\"", battleships);
        Assert.Contains("Battleship II", battleships);
        Assert.DoesNotContain("Cruiser I", battleships);
        // the ships not unlocked carry the lock mark
        Assert.Contains("Name \"Battleship III\"\n                Count \"0\"\n                Lock TY-suo", battleships);
        Assert.True(player.Click(Session.Center + "Building_31(Clone)/CommonUITitle(Clone)/Close"));
        player.Wait(2);
        Assert.True(player.Click(City + "Building9/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        string cruisers = player.Screen();
        Assert.Contains("Cruiser Yard Lv.2", cruisers);
        Assert.Contains("\"800\"", cruisers);
        Assert.True(player.Click(Session.Center + "Building_32(Clone)/CommonUITitle(Clone)/Close"));
        player.Wait(2);
        // The idle-queue panel's Make ships opens the battleship yard too.
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Queuetime/City/Making"));
        player.Wait(1);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Queuetime/City/MakingPanel/Table/A0000/Free/Btn"));
        player.Wait(2);
        Assert.Equal("Battleship II", player.Find(Session.Center + "BBShipyardUI(Clone)/Ships/Table/ship3/Name").GetComponent<UILabel>().text);
    }
}
