using System;
using Xunit;

/// <summary>
/// Job 25, the world map: the main button turns the city into the world map, which shows the tiles
/// around the player's city as the server has them; a clicked tile's window shows what the server
/// says stands on it, with the deeds that apply to it.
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
        Assert.True(player.Click(Lands + "Land_311_187"));
        player.Wait(1);
        string empty = player.Screen();
        Assert.Contains("Label \"Relocate\"", empty);
        Assert.DoesNotContain("Label \"Gather\"", empty);
        Assert.DoesNotContain("ResNum", empty);
    }
}
