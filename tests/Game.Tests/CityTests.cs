using System;
using Xunit;

/// <summary>
/// Job 4: after entering the game the city screen shows the player's resources, gold and power
/// from the server, the bottom bar and the chat tips; the "more" menu opens and the main button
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

        Assert.True(player.Click(Session.Bar + "More"));
        player.Wait(1);
        Assert.Contains("\"Commander\"", player.Screen());
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.DoesNotContain("\"Commander\"", player.Screen());
    }
}
