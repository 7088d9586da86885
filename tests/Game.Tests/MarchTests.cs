using System;
using Xunit;

/// <summary>
/// Marches: a tile's Attack opens the formation picker (the player has more than one
/// formation), which closes and opens again; a formation at sea is refused, one in port sails: its
/// fleet button counts the march down and opens its row, the map shows it sailing, the fight on
/// arrival (its ships against the tile holder's) shows as a battle tip; on its way home a recall is
/// refused, its marker opens its window, whose speed-up (an item held) halves the time left, and it
/// comes home and leaves the map. Sent again and recalled on
/// its way (the recall order bought with gold), it turns back without a fight. A formation sent to gather
/// a free resource tile stays there while it gathers and brings home what it gathered; called home
/// early, it brings what it has gathered so far.
/// </summary>
[Collection("engine")]
public class MarchTests : IDisposable
{
    const string World = "UIRoot/Camera/WorldUIMain/";
    const string Picker = Session.Center + "WorldArmSendFormationUI(Clone)/Scroll/Parent/";
    const string Fleet3 = World + "Queuetime/Battle/Buttons/Fleet3/Bar";
    const string ResInfo = World + "WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/";
    const string Marker = World + "WorldScene/Marches/WorldMarchItem(Clone)";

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
        Assert.True(player.Click(ResInfo + "Buttons/Attack"));
        player.Wait(2);

        Assert.True(player.Click(Picker + "Formation3/FormationListBtn3"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "DockFormationInfo(Clone)/Ok"));
        player.Wait(2);
        float going = player.Find(Fleet3).GetComponent<UISlider>().value;
        Assert.True(going > 0 && going < 1, "march under way: " + going);
        Assert.True(player.Click(World + "Queuetime/Battle/Buttons/Fleet3"));
        player.Wait(0.5f);
        Assert.Equal("Marching", player.Find(World + "Queuetime/Battle/Panels/Panel3/March/Running/Name").GetComponent<UILabel>().text);
        // On the map the fleet sails from the city (pixel x 7936) toward the tile (x 7744).
        UnityEngine.Transform fleet = player.Find(Marker).transform;
        float x = fleet.localPosition.x;
        player.Wait(1);
        Assert.True(fleet.localPosition.x < x && fleet.localPosition.x > 7744, "the fleet sails: " + x + " to " + fleet.localPosition.x);

        // The fleet arrives after about five seconds (server time); the tip then shows for a few.
        for (int i = 0; i < 100 && player.Find(World + "TopRight/WorldBattleTip(Clone)") == null; i++)
        {
            player.Wait(0.1f);
        }
        Assert.Contains("Result \"Victory\"", player.Screen());

        // The way home takes about five seconds; a recall on it is refused (no gold spent), and the
        // speed-up held halves what is left of it.
        Assert.True(player.Click(Marker));
        player.Wait(0.5f);
        Assert.True(player.Click(ResInfo + "Buttons/Recall"));
        player.Wait(0.3f);
        Assert.True(player.Click(Session.Center + "ItemSingle(Clone)/UseBtn"));
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(0.3f);
        Assert.Contains("Text \"That fleet is on its way home already.\"", player.Screen());
        Assert.True(player.Click(Session.Center + "ItemSingle(Clone)/CloseBtn"));
        Assert.True(player.Click(Marker));
        player.Wait(0.5f);
        Assert.Contains("Recall world_btn_recall [button]", player.Screen());
        // A flag picked in the window flies on the march.
        Assert.True(player.Click(ResInfo + "MarchSelect/Icons/WorldMyMarchSelectItem(Clone)[1]"));
        player.Wait(0.3f);
        Assert.NotNull(player.Find(ResInfo + "MarchSelect/Icons/WorldMyMarchSelectItem(Clone)[1]/Selected"));
        Assert.True(player.Click(ResInfo + "Buttons/SpeedUp"));
        player.Wait(0.5f);
        net_pb.PBMarchInfo home = Game.MyMarchListMgr.MarchList[0];
        Assert.True(player.Click(Session.Center + "ItemCommon(Clone)/Scroll/Table/ItemList20012"));
        player.Wait(0.3f);
        net_pb.PBMarchInfo faster = Game.MyMarchListMgr.MarchList[0];
        Assert.True(faster.targetTime - faster.curTime <= 0.5f * (home.targetTime - home.curTime), "time left: " + (home.targetTime - home.curTime) + " to " + (faster.targetTime - faster.curTime));
        Assert.Equal("0", player.Find(Session.Center + "ItemCommon(Clone)/Scroll/Table/ItemList20012/Num").GetComponent<UILabel>().text);
        Assert.True(player.Click(Session.Center + "ItemCommon(Clone)/CloseBtn"));

        WaitUntilHome();
        Assert.Equal(0f, player.Find(Fleet3).GetComponent<UISlider>().value);
        Assert.Equal(0, player.Find(World + "WorldScene/Marches").transform.childCount);

        // Recalled a second out, for 100 gold, it turns back where it is and is home with no fight.
        SendFleet3("Land_310_189", "Attack");
        player.Wait(1);
        Assert.True(player.Click(Marker));
        player.Wait(0.5f);
        Assert.True(player.Click(ResInfo + "Buttons/Recall"));
        player.Wait(0.5f);
        Assert.Equal("Recall Order", player.Find(Session.Center + "ItemSingle(Clone)/Name").GetComponent<UILabel>().text);
        Assert.True(player.Click(Session.Center + "ItemSingle(Clone)/UseBtn"));
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(0.5f);
        Assert.Equal(720, Singleton<Game>.Instance.ClientRoleInfo.gold);
        Assert.Equal(4, Game.MyMarchListMgr.MarchList[0].state);
        Assert.NotEqual(310, Game.MyMarchListMgr.MarchList[0].target.x);
        WaitUntilHome();
        Assert.Null(player.Find(World + "TopRight/WorldBattleTip(Clone)"));
    }

    /// <summary>Sends fleet 3 from the map to the tile with the tile window's button.</summary>
    void SendFleet3(string land, string button)
    {
        Assert.True(player.Click(World + "WorldScene/Lands/" + land));
        player.Wait(2);
        Assert.True(player.Click(ResInfo + "Buttons/" + button));
        player.Wait(2);
        Assert.True(player.Click(Picker + "Formation3/FormationListBtn3"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "DockFormationInfo(Clone)/Ok"));
    }

    /// <summary>Sends fleet 3 from the map to gather the tile and waits until it gathers there.</summary>
    void GatherWithFleet3(string land)
    {
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(3);
        SendFleet3(land, "Occupy");
        // Out about three seconds (server time), then it gathers.
        for (int i = 0; i < 200 && (Game.MyMarchListMgr.MarchList.Count == 0 || Game.MyMarchListMgr.MarchList[0].state != 5); i++)
        {
            player.Wait(0.1f);
        }
    }

    void WaitUntilHome()
    {
        for (int i = 0; i < 200 && Game.MyMarchListMgr.MarchList.Count > 0; i++)
        {
            player.Wait(0.1f);
        }
        Assert.Empty(Game.MyMarchListMgr.MarchList);
    }

    [Fact]
    public void AFleetGathersAnOilFieldAndBringsTheOilHome()
    {
        // The field's 300 oil take about five seconds to gather; the way back about three.
        GatherWithFleet3("Land_311_189");
        Assert.Equal(300, Game.MyMarchListMgr.MarchList[0].getCount);
        WaitUntilHome();
        Assert.Equal("", player.Find(World + "WorldScene/Lands/Land_311_189/Name").GetComponent<UILabel>().text);
        Assert.True(player.Click(World + "WorldScene/Lands/Land_311_189"));
        player.Wait(1);
        Assert.Contains("Label \"Relocate\"", player.Screen()); // the field is gathered up: open sea
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(2);
        Assert.Equal("64.8K", player.Find("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Oil/Value").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ARecalledFleetBringsHomeWhatItHasGatheredSoFar()
    {
        // 24,000 oil: the fleet's 4,580 cargo would take many seconds to fill.
        GatherWithFleet3("Land_313_187");
        // A fleet at sea is not free to sail: the picker says so, closes, and the tile's Attack opens it again.
        Assert.True(player.Click(World + "WorldScene/Lands/Land_310_189"));
        player.Wait(2);
        Assert.True(player.Click(ResInfo + "Buttons/Attack"));
        player.Wait(2);
        Assert.True(player.Click(Picker + "Formation3/FormationListBtn3"));
        Assert.Contains("Text \"That fleet is not free to sail.\"", player.Screen());
        Assert.DoesNotContain("DockFormationInfo(Clone)", player.Screen());
        player.Tap(Session.Center + "WorldArmSendFormationUI(Clone)/CloseBtn");
        Assert.Null(player.Find(Session.Center + "WorldArmSendFormationUI(Clone)"));
        player.Tap(World + "WorldScene/Lands/Land_310_189", 2);
        player.Tap(ResInfo + "Buttons/Attack", 2);
        Assert.NotNull(player.Find(Session.Center + "WorldArmSendFormationUI(Clone)"));
        player.Tap(Session.Center + "WorldArmSendFormationUI(Clone)/CloseBtn");
        Assert.True(player.Click(World + "WorldScene/Lands/Land_313_187"));
        player.Wait(1);
        Assert.True(player.Click(ResInfo + "Buttons/GoHome"));
        WaitUntilHome();
        Assert.True(player.Click(World + "WorldScene/Lands/Land_313_187"));
        player.Wait(1);
        string tile = player.Screen();
        Assert.Contains("Label \"Gather\"", tile);
        Assert.DoesNotContain("Value \"24,000\"", tile);
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(2);
        Assert.NotEqual("64.5K", player.Find("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Oil/Value").GetComponent<UILabel>().text);
    }
}
