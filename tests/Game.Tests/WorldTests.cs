using System;
using Xunit;

/// <summary>
/// The world map: the main button turns the city into the world map, which shows the tiles
/// around the player's city as the server has them; a clicked tile's window shows what the server
/// says stands on it, with the deeds that apply to it: a shared tile shows in the chat, and a
/// holder's profile tracks him on the radar. The map's clouds and the windows that its deeds open show
/// what they are given, close and open again.
/// </summary>
[Collection("engine")]
public class WorldTests : IDisposable
{
    const string Scene = "UIRoot/Camera/WorldUIMain/WorldScene/";
    const string Lands = Scene + "Lands/";
    const string Info = Scene + "WorldResInfoPlace/WorldResInfo(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    void EnterWorld()
    {
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(2);
    }

    [Fact]
    public void AClickedTileShowsItsHolderAndItsDeeds()
    {
        EnterWorld();
        Assert.Equal("Captain Reed", player.Find(Lands + "Land_312_188/Name").GetComponent<UILabel>().text);
        Assert.True(player.Click(Lands + "Land_310_189"));
        player.Wait(1);
        string tile = player.Screen();
        Assert.Contains("ResName \"(RFS)Captain Ibarra\"", tile);
        Assert.Contains("Value \"18,000\"", tile);
        Assert.Contains("Label \"Attack\"", tile);
        Assert.True(player.Click(Info + "Buttons/Info"));
        player.Wait(2);
        Assert.Contains("RoleOtherAttrbute(Clone)", player.Screen());
        Assert.Contains("Name \"Captain Ibarra\"", player.Screen());
        // The profile's Track finds his city and offers the tracking item, bought for 100 gold; the
        // radar then tracks him, and its tracking offers the item again for more time.
        Assert.True(player.Click(Session.Center + "RoleOtherAttrbute(Clone)/Buttons/TrackBtn"));
        player.Wait(1);
        Assert.Contains("Title \"Target:(Reef Sentinels)Captain Ibarra\"", player.Screen());
        Assert.True(player.Click(Session.Center + "ItemSingle(Clone)/UseBtn"));
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(1);
        EnterWorld();
        Assert.Equal("720", player.Find("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Gold/Value").GetComponent<UILabel>().text);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building5/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "Building_4(Clone)/Index/Scroll/Table/item50000"));
        player.Wait(1);
        Assert.Contains("AddTraceTimePlayerName \"Captain Ibarra\"", player.Screen());
        Assert.True(player.Click(Session.Center + "RadarLevelDiffPanel(Clone)/Info/AddTraceTimeInfo/AddTimeBtn"));
        player.Wait(1);
        Assert.Contains("Title \"Target:(RFS)Captain Ibarra\"", player.Screen());
    }

    /// <summary>Twice over clicks the tile and the button of its window: the window opens showing the label's text, and its close button closes it.</summary>
    void OpenTwiceAndClose(string land, string button, string window, string label, string text)
    {
        for (int i = 0; i < 2; i++)
        {
            Assert.True(player.Click(Lands + land));
            player.Wait(2);
            Assert.True(player.Click(button));
            player.Wait(2);
            Assert.Equal(text, player.Find(Session.Center + window + "/" + label).GetComponent<UILabel>().text);
            Assert.True(player.Click(Session.Center + window + "/CloseBtn"));
            player.Wait(1);
            Assert.Null(player.Find(Session.Center + window));
        }
    }

    [Fact]
    public void TheMapsWindowsShowWhatTheyAreGivenCloseAndOpenAgain()
    {
        EnterWorld();
        Assert.Equal(8, player.Find(Scene + "Clouds").transform.childCount);
        OpenTwiceAndClose("Land_310_189", Info + "Buttons/Scout", "WorldScoutUI(Clone)", "Position", "X:311 Y:190");
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopWorldUI/GotoWonder"));
        player.Wait(2);
        OpenTwiceAndClose("Land_600_600", Scene + "WorldMiralceUIPlace/WorldMiralceUI(Clone)/Bt5/Slot4/MiracleBtInfo(Clone)", "CommonMoreInfoUI(Clone)", "Title", ExlDataMgr.GetText(7000));

        // Back to the city and out again (the main button switches), the map keeps its clouds.
        EnterWorld();
        EnterWorld();
        Assert.Equal(8, player.Find(Scene + "Clouds").transform.childCount);

        // In the city, the radar's Track asks for a place and offers to track the player whose city is there.
        EnterWorld();
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building5/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "Building_4(Clone)/Index/TrackBtn"));
        player.Wait(1);
        player.Type(Session.Center + "WorldSearchUI(Clone)/X", "315");
        player.Type(Session.Center + "WorldSearchUI(Clone)/Y", "191");
        Assert.True(player.Click(Session.Center + "WorldSearchUI(Clone)/OkBtn"));
        player.Wait(1);
        Assert.Contains("Title \"Target:(Pacific Vanguard)Lt. Mara Quinn\"", player.Screen());
        Assert.True(player.Click(Session.Center + "WorldSearchUI(Clone)/CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Session.Center + "WorldSearchUI(Clone)"));
        Assert.True(player.Click(Session.Center + "Building_4(Clone)/Index/TrackBtn"));
        player.Wait(1);
        Assert.Equal("Tracking", player.Find(Session.Center + "WorldSearchUI(Clone)/Title").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AFreeResourceTileOffersGatheringAndAnEmptyTileOnlyRelocation()
    {
        EnterWorld();
        Assert.True(player.Click(Lands + "Land_313_187"));
        player.Wait(1);
        string free = player.Screen();
        Assert.Contains("Label \"Gather\"", free);
        Assert.DoesNotContain("Label \"Attack\"", free);
        // Shared, the tile shows in the chat (Captain Reed is in no alliance: the kingdom's).
        Assert.True(player.Click(Info + "Buttons/Share"));
        player.Wait(2);
        Assert.Contains("Captain Reed: Oil Field Lv.3 at X:314 Y:188", player.Screen());
        Assert.True(player.Click(Lands + "Land_311_187"));
        player.Wait(1);
        string empty = player.Screen();
        Assert.Contains("Label \"Relocate\"", empty);
        Assert.DoesNotContain("Label \"Gather\"", empty);
        Assert.DoesNotContain("ResNum", empty);
    }
}
