using System;
using Xunit;

/// <summary>
/// The watchtower: touching the radar lists the marches heading for the city, as the server
/// sends them on entering the game; a row opens the level-difference window, which shows only what
/// the radar's level lets the player see (above level 10, the coming fleet's carrier and ships), and
/// its base position goes to the sender's city on the map. The times left count down with the times
/// that the server sends, in the list, in the detail and for a tracking.
/// </summary>
[Collection("engine")]
public class WatchTowerTests : IDisposable
{
    const string Radar = Session.Center + "Building_4(Clone)/";

    Player player;

    void OpenRadar(string deviceCode)
    {
        player = Session.EnterCity(deviceCode: deviceCode);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building5/CityBuildingPrefab(Clone)"));
        player.Wait(2);
    }

    public void Dispose()
    {
        player.Stop();
    }

    /// <summary>Polls until the time left at the path changes (the server sends the times each second).</summary>
    void AssertCountsDown(string path)
    {
        UILabel label = player.Find(path).GetComponent<UILabel>();
        string before = label.text;
        for (int i = 0; i < 30 && label.text == before; i++)
        {
            player.Wait(0.1f);
        }
        Assert.NotEqual(before, label.text);
    }

    [Fact]
    public void TheRadarListsTheIncomingMarchesAndALevelOneRadarShowsOnlyWhatComes()
    {
        OpenRadar("dev-001");
        string list = player.Screen();
        Assert.Contains("Title \"Radar Lv.1\"", list);
        Assert.Contains("Des \"A fleet is coming to attack you.\"", list);
        Assert.Contains("Des \"A fleet is coming to scout you.\"", list);
        // Below radar level 6 neither the sender's name nor the time left shows.
        Assert.DoesNotContain("Captain Ibarra", list);
        Assert.Null(player.Find(Radar + "Index/Scroll/Table/item10000/Time"));
        Assert.True(player.Click(Radar + "Index/Scroll/Table/item10000"));
        player.Wait(1);
        string detail = player.Screen();
        Assert.Contains("FiveTitleInfo \"Enemy attack\"", detail);
        Assert.Contains("FiveAimInfo \"A fleet is coming to attack you.\"", detail);
        Assert.DoesNotContain("ElevenInfo", detail);
    }

    [Fact]
    public void ARadarAboveLevelTenShowsTheComingFleetByCarrierAndShips()
    {
        // Captain Morrow's radar is at level 12: Commodore Vance's carrier and ships show, not their counts.
        OpenRadar("dev-002");
        Assert.Contains("Title \"Radar Lv.12\"", player.Screen());
        Assert.True(player.Click(Radar + "Index/Scroll/Table/item10000"));
        player.Wait(1);
        string detail = player.Screen();
        Assert.Contains("FifteenAttackPlayerName \"Commodore Vance\"", detail);
        Assert.Contains("Name \"Iron Albatross\"", detail);
        Assert.Contains("Head Ship4", detail);
        Assert.Contains("Name \"Battleship II\"", detail);
        Assert.DoesNotContain("Num \"120\"", detail);
        Assert.Contains("FifteenAttackPlayerTitle \"Commander:\"", detail);
        AssertCountsDown(Session.Center + "RadarLevelDiffPanel(Clone)/Info/FifteenAttackInfo/FifteenAttackTimeInfo");
        // The sender's base position goes to his city on the map.
        Assert.True(player.Click(Session.Center + "RadarLevelDiffPanel(Clone)/Info/FifteenAttackInfo/FifteenAttackBasePosInfo"));
        player.Wait(2);
        Assert.Equal("(PAV)Commodore Vance", player.Find("UIRoot/Camera/WorldUIMain/WorldScene/Lands/Land_220_140/Name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheIncomingMarchAndATrackingBoughtForGoldCountDown()
    {
        // Captain Morrow holds no tracking beacon: Use buys one for gold and tracks Commodore Vance's city.
        OpenRadar("dev-002");
        AssertCountsDown(Radar + "Index/Scroll/Table/item10000/Time");
        player.Tap(Radar + "Index/TrackBtn");
        Assert.True(player.Type(Session.Center + "WorldSearchUI(Clone)/X", "221"));
        Assert.True(player.Type(Session.Center + "WorldSearchUI(Clone)/Y", "141"));
        player.Tap(Session.Center + "WorldSearchUI(Clone)/OkBtn");
        player.Tap(Session.Center + "ItemSingle(Clone)/UseBtn");
        Assert.Contains("Des \"Tracked:(PAV)Commodore Vance\"", player.Screen());
        AssertCountsDown(Radar + "Index/Scroll/Table/item50000/Time");
    }
}
