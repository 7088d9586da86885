using System;
using Xunit;

/// <summary>
/// Pirates: the world map's find-pirate button lists the fleet slots with the pirate each
/// hunts (as the server sends them on entering the world); from base level 8 holding a slot opens
/// the picker, where a pirate kind and level are chosen, and the server answers with the nearest
/// base of that pirate (every level offered has its pirate), which stands on the map as a tile of its own.
/// A tap on a base sends a fleet against it, which fights the pirate's fleet and leaves a report.
/// </summary>
[Collection("engine")]
public class PirateTests : IDisposable
{
    const string Login = "UIRoot/Camera/LoginMain/LoginUI/";
    const string Find = Session.Center + "PirateFindUI(Clone)/Scroll/Grid/";
    const string Edit = Session.Center + "PirateFindUI(Clone)/PirateFindEditUI(Clone)/";

    Player player;

    public void Dispose()
    {
        player.Stop();
    }

    void OpenFinder()
    {
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(2);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopWorldUI/FindPirate"));
        player.Wait(1);
    }

    string Label(string path)
    {
        return player.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void AFleetSlotHuntsThePirateLevelPickedForIt()
    {
        // The Admiral (base level 8) on the Pacific.
        player = Session.Start();
        player.Wait(4);
        player.Click(Login + "LoginDeviceTestUI/AccountBtn");
        player.Type(Login + "LoginSwitchRegisterUI/UserName", "admiral");
        player.Type(Login + "LoginSwitchRegisterUI/Password", "anchor");
        player.Click(Login + "LoginSwitchRegisterUI/LoginBtn");
        player.Wait(1);
        player.Click(Login + "LoginEnterGameUI/SwitchServerBtn");
        player.Wait(1);
        player.Click(Login + "LoginSelectServerUI/Grid/Server1");
        player.Wait(1);
        player.Click(Login + "EnterGameByInputBtn");
        player.Wait(3);
        OpenFinder();
        // The slots hunt the pirates the server keeps for the Admiral.
        Assert.Equal("Corsair reef", Label(Find + "PirateFindItem(Clone)[2]/Title"));
        Assert.Equal("Lv.10", Label(Find + "PirateFindItem(Clone)[4]/Lv"));
        // A slot's picker opens on the slot's pirate, so OK without a change keeps it.
        Assert.True(player.Click(Find + "PirateFindItem(Clone)[4]"));
        player.Wait(1);
        Assert.True(player.Click(Edit + "OkBtn"));
        player.Wait(1);
        Assert.Equal("Lv.10", Label(Find + "PirateFindItem(Clone)[4]/Lv"));
        // Every level offered has its pirate.
        for (int level = 2; level <= 3; level++)
        {
            Assert.True(player.Click(Find + "PirateFindItem(Clone)[1]"));
            player.Wait(1);
            Assert.Equal("Fleet 1", Label(Edit + "Title"));
            Assert.Equal("Black Flag Raiders", Label(Edit + "Left/Table/Kind1/Label"));
            Assert.True(player.Click(Edit + "Right/Table/RightobjLV" + level));
            player.Wait(1);
            Assert.True(player.Click(Edit + "OkBtn"));
            player.Wait(1);
            Assert.Equal("Lv." + level, Label(Find + "PirateFindItem(Clone)[1]/Lv"));
            Assert.Equal("Raider cove", Label(Find + "PirateFindItem(Clone)[1]/Title"));
        }
        Assert.Equal("Distance:10", Label(Find + "PirateFindItem(Clone)[1]/Dis"));
        Assert.Equal("Corsair reef", Label(Find + "PirateFindItem(Clone)[2]/Title"));
        // Go centres the map on that base, which stands on its tile with its level.
        Assert.True(player.Click(Find + "PirateFindItem(Clone)[1]/GoBtn"));
        player.Wait(2);
        Assert.Equal("Lv.3", Label("UIRoot/Camera/WorldUIMain/WorldScene/Lands/Land_131_90/Name"));
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/WorldScene/Lands/Land_131_90"));
        player.Wait(2);
        Assert.DoesNotContain("Label \"Relocate\"", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopWorldUI/FindPirate"));
        player.Wait(1);
        // The picker opens again for another slot, and Cancel closes it.
        Assert.True(player.Click(Find + "PirateFindItem(Clone)[2]"));
        player.Wait(1);
        Assert.Equal("Fleet 2", Label(Edit + "Title"));
        Assert.True(player.Click(Edit + "CancelBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Edit + "Title"));
    }

    [Fact]
    public void AFleetSentAgainstAPirateBaseFightsItsFleetAndGetsTheReport()
    {
        // Captain Reed's fleet 3 (160 ships) against the Lv.1 base beside his city (PirateData 1: 40 ships).
        player = BattleTests.AttackAndSee("Land_314_187", true);
        player.Wait(5);
        string screen = player.Screen();
        Assert.Contains("Win \"Victory\"", screen);
        Assert.Contains("Num \"-40\"", screen);
        screen = BattleTests.OpenNewestReport(player);
        Assert.Contains("SubTitle \"VS. Black Flag Raiders\"", screen);
        Assert.Contains("Name \"Pirate Captain Lv.1\"", screen);
        player.Tap(Session.Center + "MailInfoWar(Clone)/Frame/CloseBtn");
        Assert.Contains("Title \"Battle report\"\n                From \"\"", player.Screen());
    }

    [Fact]
    public void BelowBaseLevelEightTheSlotsHuntTheDefaultPiratesAndCannotBeChanged()
    {
        player = Session.EnterCity();
        OpenFinder();
        Assert.Equal("Lv.1", Label(Find + "PirateFindItem(Clone)[1]/Lv"));
        Assert.Equal("Corsair reef", Label(Find + "PirateFindItem(Clone)[2]/Title"));
        Assert.Equal("Lv.10", Label(Find + "PirateFindItem(Clone)[4]/Lv"));
        Assert.True(player.Click(Find + "PirateFindItem(Clone)[1]"));
        player.Wait(1);
        Assert.DoesNotContain("PirateFindEditUI", player.Screen());
    }
}
