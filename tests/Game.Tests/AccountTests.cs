using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Account: the More menu's Account tile opens the account window, which asks the server
/// whether the account is bound; Bind opens the bind window; Switch account logs out through the
/// sign-in SDK and goes back to the login screen.
/// </summary>
[Collection("engine")]
public class AccountTests : IDisposable
{
    public const string Window = Session.Center + "AccountUI(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheAccountWindowShowsTheBindStateAndOpensTheBindWindow()
    {
        // The window's request and the server's answer can both come within OpenMore's frame, so
        // only the spinner's closing is asserted.
        Session.OpenMore(player, "Account");
        player.Wait(1);
        Assert.Null(player.Find("UIRoot/Camera/LittleLoading(Clone)/Spinner"));
        // The device account dev-001 is not bound: Bind is enabled.
        Assert.Contains("BindBtn btn_blue [button]", player.Screen());
        Assert.True(player.Click(Window + "BindBtn"));
        player.Wait(1);
        string screen = player.Screen();
        Assert.Contains("\"Google+\"", screen);
        Assert.Contains("\"Facebook\"", screen);
    }

    [Fact]
    public void SwitchAccountLogsOutToTheLoginScreen()
    {
        Session.OpenMore(player, "Account");
        player.Wait(1);
        Assert.True(player.Click(Window + "SwitchBtn"));
        player.Wait(4);
        Assert.Equal("Login", player.ScenesAsked[player.ScenesAsked.Count - 1]);
        Assert.False(Singleton<Game>.Instance._EnterGamed);
        Assert.NotNull(player.Find("UIRoot/Camera/LoginMain/LoginUI/LoginDeviceTestUI/EnterGameBtn"));
        Assert.Null(player.Find("UIRoot/Camera/WorldUIMain"));
    }
}
