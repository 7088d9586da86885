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
    const string Login = "UIRoot/Camera/LoginMain/LoginUI/";
    const string Top = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/";

    Player player;

    public CityTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
        player = Player.Start(true);
    }

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void EnteringTheGameShowsTheCityWithTheServersNumbers()
    {
        player.Wait(4);
        player.Type(Login + "LoginDeviceTestUI/DeviceCode", "dev-001");
        player.Click(Login + "LoginDeviceTestUI/EnterGameBtn");
        player.Wait(1);
        player.Click(Login + "EnterGameByInputBtn");
        player.Wait(2);
        Assert.Equal("820", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
        Assert.Equal("23,840", player.Find(Top + "Power/Value").GetComponent<UILabel>().text);
        Assert.Equal("64.5K", player.Find(Top + "Oil/Value").GetComponent<UILabel>().text);
        string screen = player.Screen();
        Assert.Contains("[Kingdom]Admiral Hart: Welcome to the Pacific, commanders.", screen);
        Assert.Contains("Mail", screen);

        const string bar = "UIRoot/Camera/WorldUIMain/BottomUI/BottomCityPanel/";
        Assert.True(player.Click(bar + "More"));
        player.Wait(1);
        Assert.Contains("\"Commander\"", player.Screen());
        Assert.True(player.Click(bar + "MainBtn"));
        player.Wait(1);
        Assert.DoesNotContain("\"Commander\"", player.Screen());
    }
}
