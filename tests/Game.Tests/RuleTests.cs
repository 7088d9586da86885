/*
 * Checks the rules under start and login apart from the full UI flow: the table reader on a
 * tab-separated string, the text lookups after a Player start, and a login with a wrong password
 * that must leave the login screen as it is.
 */
using System;
using Xunit;

/// <summary>
/// Rules and error paths that the start and login rest on: the data-table reader, text lookups,
/// and a refused login.
/// </summary>
[Collection("engine")]
public class RuleTests
{
    [Fact]
    public void TableColumnsAreTypedByTheirValuesAndLookupsMissQuietly()
    {
        // Header row ID, Scale and Name with two rows. Scale holds 0.5, so the column is read as
        // float; Name holds Oil, so 7a stays a string though it starts with a digit.
        ExlData data = new ExlData("ID\tScale\tName\n1\t0.5\tOil\n2\t2\t7a\n");
        int scale, name, none;
        Assert.True(data.GetFieldByName("Scale", out scale));
        Assert.True(data.GetFieldByName("Name", out name));
        Assert.False(data.GetFieldByName("Missing", out none));
        ExlRow row = data.GetRowById(2);
        Assert.IsType<int>(row.GetRowField(0));
        // Row 2's Scale is written as 2, yet the cast to float succeeds, which an unboxing cast
        // would not do on a boxed int.
        Assert.Equal(2f, (float)row.GetRowField(scale));
        Assert.Equal("7a", (string)row.GetRowField(name));
        Assert.Null(data.GetRowById(3));
        // Row indexes run from 0 to count minus one; one past the end and -1 both give null.
        Assert.Null(data.GetRowByIndex(data.GetRowCount()));
        Assert.Null(data.GetRowByIndex(-1));
    }

    [Fact]
    public void AMissingTextShowsItsIdInBrackets()
    {
        // Started only so the text tables are loaded; the returned Player is not kept.
        Player.Start(false);
        Assert.Equal("Please enter your account name and password.", ExlDataMgr.GetText(2));
        Assert.Equal("[999999]", ExlDataMgr.GetText(999999));
        // A text that is no key comes back as it is (first-commit lines translate translated text).
        Assert.Equal("Battleship I", ExlDataMgr.GetTranslation(ExlDataMgr.GetTranslation("Ship_Name_1")));
    }

    [Fact]
    public void AWrongPasswordIsRefusedAndTheAccountPanelStays()
    {
        Player player = Session.Start();
        // Stop sits in finally so the player is stopped even when an assertion fails.
        try
        {
            const string login = "UIRoot/Camera/LoginMain/LoginUI/";
            player.Wait(4);
            player.Click(login + "LoginDeviceTestUI/AccountBtn");
            player.Type(login + "LoginSwitchRegisterUI/UserName", "admiral");
            player.Type(login + "LoginSwitchRegisterUI/Password", "wrong");
            player.Click(login + "LoginSwitchRegisterUI/LoginBtn");
            player.Wait(1);
            string screen = player.Screen();
            Assert.Contains("Wrong account name or password.", screen);
            Assert.NotNull(player.Find(login + "LoginSwitchRegisterUI/LoginBtn"));
            Assert.Null(player.Find(login + "LoginEnterGameUI"));
            // Only the login scene was ever asked for, so the refused login requested no other
            // scene.
            Assert.Equal(new[] { "Login" }, player.ScenesAsked);
        }
        finally
        {
            player.Stop();
        }
    }
}
