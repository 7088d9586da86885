using System;
using Xunit;

/// <summary>
/// Alliance armies: a member of Pacific Vanguard picks an ally's city on the world map and its
/// Reinforce shows the city's defence from the server: its carrier, the allies' fleets stationed there
/// and its room, in a window that closes and opens again; a city without a hall of war takes no
/// reinforcements.
/// </summary>
[Collection("engine")]
public class AllianceArmyTests : IDisposable
{
    const string Lands = "UIRoot/Camera/WorldUIMain/WorldScene/Lands/";
    const string Reinforce = "UIRoot/Camera/WorldUIMain/WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/Buttons/SupportArmy";
    const string Army = Session.Center + "WorldAllianceArmyUI(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    void JoinTheAllianceAndPick(string land)
    {
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
        Assert.True(player.Click(Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/AllianceJoinList(Clone)[1]/JoinBtn"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "AllianceMainUI(Clone)/Title/CloseBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(3);
        Assert.True(player.Click(Lands + land));
        player.Wait(2);
        Assert.True(player.Click(Reinforce));
        player.Wait(2);
    }

    [Fact]
    public void AnAllysCityShowsItsDefenceAndTheFleetsStationedThere()
    {
        JoinTheAllianceAndPick("Land_314_190");
        string army = player.Screen();
        Assert.Contains("Name \"(PAV)Lt. Mara Quinn\"", army);
        Assert.Contains("Name \"Storm Petrel Lv.4\"", army);
        Assert.Contains("Name \"(PAV)Commodore Vance\"", army);
        Assert.Contains("Num \"300\"", army);
        Assert.Contains("Name \"(PAV)Bosun Ada Park\"", army);
        Assert.Contains("+420[-]/", army);
        Assert.True(player.Click(Army + "ReinforceBtn"));
        player.Wait(1);
        Assert.Contains("Room \"14,580/15,000\"", player.Screen());
        // The reinforcement window closes and opens again.
        Assert.True(player.Click(Session.Center + "WorldSupportArmyUI(Clone)/CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Session.Center + "WorldSupportArmyUI(Clone)"));
        Assert.True(player.Click(Lands + "Land_314_190"));
        player.Wait(2);
        Assert.True(player.Click(Reinforce));
        player.Wait(2);
        Assert.True(player.Click(Army + "ReinforceBtn"));
        player.Wait(1);
        Assert.Contains("Room \"14,580/15,000\"", player.Screen());
    }

    [Fact]
    public void ACityWithoutAHallOfWarTakesNoReinforcements()
    {
        JoinTheAllianceAndPick("Land_310_186");
        string army = player.Screen();
        Assert.Contains("Name \"(PAV)Ensign Tobias Hale\"", army);
        Assert.Contains("Text \"This city cannot take reinforcements.\"", army);
        Assert.False(player.Find(Army + "ReinforceBtn").GetComponent<UIButton>().isEnabled);
    }
}
