using System;
using Xunit;

/// <summary>
/// After entering the game the city screen shows the player's resources, gold and power
/// from the server, the bottom bar, the chat tips and the barracks' ships in the harbour; the "more" menu opens and the main button
/// closes it.
/// </summary>
[Collection("engine")]
public class CityTests : IDisposable
{
    const string Top = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/";

    Player player;

    public CityTests()
    {
        player = Session.EnterCity();
    }

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void EnteringTheGameShowsTheCityWithTheServersNumbers()
    {
        Assert.Equal("820", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
        Assert.Equal("23,840", player.Find(Top + "Power/Value").GetComponent<UILabel>().text);
        Assert.Equal("64.5K", player.Find(Top + "Oil/Value").GetComponent<UILabel>().text);
        string screen = player.Screen();
        Assert.Contains("[Kingdom]Admiral Hart: Welcome to the Pacific, commanders.", screen);
        Assert.Contains("Mail", screen);
        // The harbour draws the barracks' ships as the city scene starts (16 for this role).
        Assert.Equal(16, screen.Split("Res Ship").Length - 1);

        Assert.True(player.Click(Session.Bar + "More"));
        player.Wait(1);
        Assert.Contains("\"Commander\"", player.Screen());
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.DoesNotContain("\"Commander\"", player.Screen());
    }
}
