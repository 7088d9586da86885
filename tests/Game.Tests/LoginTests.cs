/*
 * Drives the account window through a Player. The first test starts in the city on a device
 * account and walks the sign-in buttons, the warning and the forms, checking after each click and
 * one-unit wait which clone is open or gone. The second logs in from the login screen with a name
 * and password. It then checks that the same window shows a bound account and that its sign button
 * leads back to login. Both tests end with Stop.
 */
using System;
using Xunit;

/// <summary>
/// Login, in the account window: a device account's sign-in options go through the
/// warning to the sign-in and sign-up forms, each of which closes and opens again; a bound
/// account's Switch account goes back to the login screen.
/// </summary>
[Collection("engine")]
public class LoginTests
{
    /// <summary>
    /// Path prefix of the sign-in panel inside the window whose path AccountTests gives, so both
    /// tests address the same buttons.
    /// </summary>
    const string SignIn = AccountTests.Window + "SignIn/";

    [Fact]
    public void SignInOfADeviceAccountGoesThroughTheWarningToTheForms()
    {
        Player player = Session.EnterCity();
        Session.OpenMore(player, "Account");
        player.Wait(1);
        // A device account still shows the create-account button, while the bound account in the
        // other test has none.
        Assert.NotNull(player.Find(SignIn + "CreatAccountBtn"));
        Assert.Contains("\"Sign in\"", player.Screen());
        Assert.True(player.Click(SignIn + "SignBtn"));
        player.Wait(1);
        Assert.Contains("Signing in to another account", player.Screen());
        Assert.True(player.Click(Session.Center + "LoginWarning(Clone)/LoginBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Session.Center + "LoginWarning(Clone)"));
        // The warning's LoginBtn closed it and opened the sign-in form; its SubmitBtn in turn
        // closes that form and leaves LoginSubmit, where the name is typed next.
        Assert.True(player.Click(Session.Center + "LoginSignIn(Clone)/SubmitBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Session.Center + "LoginSignIn(Clone)"));
        Assert.True(player.Type(Session.Center + "LoginSubmit(Clone)/UserName", "newcaptain"));
        // Each pass closes a form, checks it is gone and opens another from the panel. After
        // LoginSubmit, SignBtn reopens the warning; after LoginWarning, CreatAccountBtn opens
        // LoginSubmit directly. The next pass's Assert.True on CloseBtn fails if the expected form
        // did not appear.
        foreach (string form in new[] { "LoginSubmit", "LoginWarning", "LoginSubmit" })
        {
            Assert.True(player.Click(Session.Center + form + "(Clone)/CloseBtn"));
            player.Wait(1);
            Assert.Null(player.Find(Session.Center + form + "(Clone)"));
            player.Click(SignIn + (form == "LoginSubmit" ? "SignBtn" : "CreatAccountBtn"));
            player.Wait(1);
        }
        // The last pass clicked SignBtn, so the warning must be open again.
        Assert.NotNull(player.Find(Session.Center + "LoginWarning(Clone)"));
        player.Stop();
    }

    [Fact]
    public void ABoundAccountSwitchesAccountBackToTheLoginScreen()
    {
        const string login = "UIRoot/Camera/LoginMain/LoginUI/";
        Player player = Session.Start();
        player.Wait(4);
        player.Click(login + "LoginDeviceTestUI/AccountBtn");
        player.Type(login + "LoginSwitchRegisterUI/UserName", "admiral");
        player.Type(login + "LoginSwitchRegisterUI/Password", "anchor");
        player.Click(login + "LoginSwitchRegisterUI/LoginBtn");
        player.Wait(1);
        player.Click(login + "LoginEnterGameUI/EnterBtn");
        player.Wait(1);
        player.Click(login + "EnterGameByInputBtn");
        player.Wait(2);
        Session.OpenMore(player, "Account");
        player.Wait(1);
        string screen = player.Screen();
        // A bound account gets a disabled Bind button and its sign button relabelled Switch
        // account.
        Assert.Contains("BindBtn btn_blue [disabled]", screen);
        Assert.Null(player.Find(SignIn + "CreatAccountBtn"));
        Assert.Equal("Switch account", player.Find(SignIn + "SignBtn/Label").GetComponent<UILabel>().text);
        Assert.True(player.Click(SignIn + "SignBtn"));
        player.Wait(4);
        // ScenesAsked lists the requested scenes in order, so its last entry is the scene that
        // Switch account asked for.
        Assert.Equal("Login", player.ScenesAsked[player.ScenesAsked.Count - 1]);
        Assert.NotNull(player.Find(login + "LoginDeviceTestUI/EnterGameBtn"));
        player.Stop();
    }
}
