using System;
using Xunit;

/// <summary>
/// Job 25, the world map: the main button turns the city into the world map, which shows the tiles
/// around the player's city as the server has them; a clicked tile's window shows what the server
/// says stands on it, with the deeds that apply to it: a shared tile shows in the chat, and a
/// holder's profile offers to track him.
/// </summary>
[Collection("engine")]
public class WorldTests : IDisposable
{
    const string Lands = "UIRoot/Camera/WorldUIMain/WorldScene/Lands/";
    const string Info = "UIRoot/Camera/WorldUIMain/WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/";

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
        // The profile's Track finds his city and offers the tracking item.
        Assert.True(player.Click(Session.Center + "RoleOtherAttrbute(Clone)/Buttons/TrackBtn"));
        player.Wait(1);
        Assert.Contains("Title \"Target:(Reef Sentinels)Captain Ibarra\"", player.Screen());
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
        player.Wait(1);
        Assert.Contains("Captain Reed: Oil Field Lv.3 at X:314 Y:188", player.Screen());
        Assert.True(player.Click(Lands + "Land_311_187"));
        player.Wait(1);
        string empty = player.Screen();
        Assert.Contains("Label \"Relocate\"", empty);
        Assert.DoesNotContain("Label \"Gather\"", empty);
        Assert.DoesNotContain("ResNum", empty);
    }
}
