using System;
using Xunit;

/// <summary>
/// Launch, log in and enter the game, through the host as a player drives it, with the
/// game-server stand-in over loopback.
/// </summary>
[Collection("engine")]
public class StartTests : IDisposable
{
    const string Login = "UIRoot/Camera/LoginMain/LoginUI/";

    Player player;

    public StartTests()
    {
        player = Session.Start();
    }

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void DeviceCodeLoginEntersTheGame()
    {
        player.Wait(4);
        Assert.True(player.Type(Login + "LoginDeviceTestUI/DeviceCode", "dev-001"));
        Assert.True(player.Click(Login + "LoginDeviceTestUI/EnterGameBtn"));
        player.Wait(1);
        // Back to the device code and log in with it again: the login connects anew (LoginUI's
        // second click, LoginMain's isClickAgain) and offers Connect as the first time.
        Assert.True(player.Click(Login + "LoginDeviceTestUI/AccountBtn"));
        Assert.True(player.Click(Login + "LoginSwitchRegisterUI/DeviceBtn"));
        Assert.True(player.Click(Login + "LoginDeviceTestUI/EnterGameBtn"));
        player.Wait(1);
        Assert.True(player.Click(Login + "EnterGameByInputBtn"));
        player.Wait(1);
        Assert.Equal(new[] { "Login", "Loading", "City" }, player.ScenesAsked);
        Assert.True(Singleton<Game>.Instance.EnterGameState);
    }

    [Fact]
    public void AccountLoginNeedsNameAndPasswordThenListsServers()
    {
        player.Wait(4);
        Assert.True(player.Click(Login + "LoginDeviceTestUI/AccountBtn"));
        Assert.True(player.Type(Login + "LoginSwitchRegisterUI/UserName", "admiral"));
        Assert.True(player.Click(Login + "LoginSwitchRegisterUI/LoginBtn"));
        Assert.Contains("Please enter your account name and password.", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/MessageCase(Clone)/OkBtn"));
        Assert.True(player.Type(Login + "LoginSwitchRegisterUI/Password", "anchor"));
        Assert.True(player.Click(Login + "LoginSwitchRegisterUI/LoginBtn"));
        player.Wait(1);
        Assert.Contains("Account \"admiral\"", player.Screen());
        Assert.True(player.Click(Login + "LoginEnterGameUI/SwitchServerBtn"));
        player.Wait(1);
        string screen = player.Screen();
        Assert.Contains("Pacific", screen);
        Assert.Contains("Arctic", screen);
        Assert.True(player.Click(Login + "LoginSelectServerUI/Grid/Server3"));
        player.Wait(1);
        Assert.True(player.Click(Login + "EnterGameByInputBtn"));
        player.Wait(1);
        Assert.Contains("City", player.ScenesAsked);
        Assert.Equal(3, Singleton<Game>.Instance.LastLoginServerId);
    }
}
