using System;
using Xunit;

/// <summary>
/// Job 25, marches: a tile's Attack opens the formation picker (the player has more than one
/// formation); a formation at sea is refused, one in port sails: its fleet button counts the march
/// down, the fight on arrival (its ships against the tile holder's) shows as a battle tip, and it
/// comes home.
/// </summary>
[Collection("engine")]
public class MarchTests : IDisposable
{
    const string World = "UIRoot/Camera/WorldUIMain/";
    const string Picker = Session.Center + "WorldArmSendFormationUI(Clone)/Scroll/Parent/";
    const string Fleet3 = World + "Queuetime/Battle/Buttons/Fleet3/Bar";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void AFormationSailsFightsAndComesHome()
    {
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(3);
        Assert.True(player.Click(World + "WorldScene/Lands/Land_310_189"));
        player.Wait(2);
        Assert.True(player.Click(World + "WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/Buttons/Attack"));
        player.Wait(2);

        Assert.True(player.Click(Picker + "Formation2/FormationListBtn2"));
        Assert.Contains("Text \"That fleet is not free to sail.\"", player.Screen());
        Assert.DoesNotContain("DockFormationInfo(Clone)", player.Screen());

        Assert.True(player.Click(Picker + "Formation3/FormationListBtn3"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "DockFormationInfo(Clone)/Ok"));
        player.Wait(2);
        float going = player.Find(Fleet3).GetComponent<UISlider>().value;
        Assert.True(going > 0 && going < 1, "march under way: " + going);

        // The fleet arrives after about five seconds (server time); the tip then shows for a few.
        for (int i = 0; i < 100 && player.Find(World + "TopRight/WorldBattleTip(Clone)") == null; i++)
        {
            player.Wait(0.1f);
        }
        Assert.Contains("Result \"Victory\"", player.Screen());

        player.Wait(6);
        Assert.Equal(0f, player.Find(Fleet3).GetComponent<UISlider>().value);
        Assert.Empty(Game.MyMarchListMgr.MarchList);
    }
}
