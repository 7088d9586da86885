using Xunit;

/// <summary>
/// Battle: the More menu's battle tip switch (BattleVolumeControl, role data 208) turns the
/// tips about the player's battles off and on as the server answers; a march's battle tip's "go to
/// see" plays the fight the server kept, round by round, then shows its result, and returns to the city;
/// the fleet comes home with its lost ships gone. A fleet that meets more ships loses them all and
/// the result shows the defeat, whose Power up opens the power-up panel (closed, it opens again); the
/// fight's battle report tells of the defeat and its Replay plays the fight again.
/// </summary>
[Collection("engine")]
public class BattleTests
{
    [Fact]
    public void TheBattleTipSwitchTurnsTipsOffAndOn()
    {
        const string sw = Session.Center + "BattleVolumeControlPanel(Clone)/Switch";
        Player player = Session.EnterCity();
        Session.OpenMore(player, "Battle tips");
        player.Wait(1);
        Assert.Equal("On", player.Find(sw + "/State").GetComponent<UILabel>().text);

        Assert.True(player.Click(sw));
        player.Wait(1);
        Assert.Equal("Off", player.Find(sw + "/State").GetComponent<UILabel>().text);
        Assert.False(Singleton<Game>.Instance.IsShowBattaleTip);

        Assert.True(player.Click(sw));
        player.Wait(1);
        Assert.Equal("On", player.Find(sw + "/State").GetComponent<UILabel>().text);
        player.Stop();
    }

    const string World = "UIRoot/Camera/WorldUIMain/";
    const string Result = "UIRoot/Camera/BattleResultUI/";

    /// <summary>Sends fleet 3 (Sea Hawk, 20 experience short of its level's 1,800) from the map against the tile and waits for the battle tip; a pirate base's tap opens the fleet picker itself.</summary>
    internal static void Attack(Player player, string land, bool pirateBase = false)
    {
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(3);
        Assert.True(player.Click(World + "WorldScene/Lands/" + land));
        player.Wait(2);
        if (!pirateBase)
        {
            Assert.True(player.Click(World + "WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/Buttons/Attack"));
            player.Wait(2);
        }
        Assert.True(player.Click(Session.Center + "WorldArmSendFormationUI(Clone)/Scroll/Parent/Formation3/FormationListBtn3"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "DockFormationInfo(Clone)/Ok"));
        // The fleet arrives after about five seconds (server time); the tip then shows for a few.
        for (int i = 0; i < 100 && player.Find(World + "TopRight/WorldBattleTip(Clone)/See") == null; i++)
        {
            player.Wait(0.1f);
        }
        Assert.Null(Game.S2CFightResult);
    }

    /// <summary>Logs in, attacks the tile and clicks the battle tip's "go to see".</summary>
    internal static Player AttackAndSee(string land, bool pirateBase = false)
    {
        Player player = Session.EnterCity();
        Attack(player, land, pirateBase);
        Assert.True(player.Click(World + "TopRight/WorldBattleTip(Clone)/See"));
        return player;
    }

    /// <summary>Returns from the battle's result to the city and opens the newest battle report; the screen then.</summary>
    internal static string OpenNewestReport(Player player)
    {
        player.Tap(Result + "Return", 3);
        player.Tap(Session.Bar + "Mail");
        player.Tap(Session.Center + "MailGroupUI(Clone)/Scroll/Grid/RowTemplate(Clone)[2]");
        player.Tap(Session.Center + "MailGroupUI(Clone)/Mails/Grid/MailTemplate(Clone)[1]");
        return player.Screen();
    }

    [Fact]
    public void GoingToSeeABattlePlaysItsRoundsThenTheResult()
    {
        Player player = AttackAndSee("Land_310_189");
        player.Wait(1.5f);
        string screen = player.Screen();
        Assert.Contains("Round \"Round 1/3\"", screen);
        Assert.Contains("Level \"Lv.6\"", screen);
        Assert.DoesNotContain("BattleResultUI", screen);

        player.Wait(3);
        screen = player.Screen();
        Assert.Contains("Round \"Round 3/3\"", screen);
        Assert.Contains("Win \"Victory\"", screen);
        Assert.Contains("Num \"-50\"", screen);

        Assert.True(player.Click(Result + "Return"));
        player.Wait(3);
        Assert.NotNull(player.Find(World + "BottomUI/BottomCityPanel/MainBtn"));

        // Home again, the fleet has the 50 ships it lost fewer (100 and 60 before); Sea Hawk, now at
        // level 6, commands 145 a slot.
        player.Wait(6);
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(3);
        Assert.True(player.Click(World + "WorldScene/Lands/Land_310_189"));
        player.Wait(2);
        Assert.True(player.Click(World + "WorldScene/WorldResInfoPlace/WorldResInfo(Clone)/Buttons/Attack"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "WorldArmSendFormationUI(Clone)/Scroll/Parent/Formation3/FormationListBtn3"));
        player.Wait(2);
        Assert.Equal("68/145", player.Find(Session.Center + "DockFormationInfo(Clone)/Slots/Slot4/Num").GetComponent<UILabel>().text);
        Assert.Equal("42/145", player.Find(Session.Center + "DockFormationInfo(Clone)/Slots/Slot5/Num").GetComponent<UILabel>().text);
        player.Stop();
    }

    [Fact]
    public void AFleetFacingMoreShipsLosesThemAllAndTheResultShowsTheDefeat()
    {
        // Commodore Vance's tile: his 420 ships against fleet 3's 160.
        Player player = AttackAndSee("Land_312_190");
        player.Wait(5.5f);
        string screen = player.Screen();
        Assert.Contains("Fail \"Defeat\"", screen);
        Assert.DoesNotContain("Win \"Victory\"", screen);
        Assert.Contains("Num \"-160\"", screen);
        for (int i = 0; i < 2; i++)
        {
            Assert.True(player.Click(Result + "Up"));
            player.Wait(1);
            Assert.Contains("Title \"Power up\"", player.Screen());
            Assert.True(player.Click(Result + "PowerUpUI(Clone)/CloseBtn"));
            Assert.DoesNotContain("PowerUpUI", player.Screen());
        }

        // The fight left its report among the battle reports, whose Replay plays it again.
        screen = OpenNewestReport(player);
        Assert.Contains("SubTitle \"VS. (PAV)Commodore Vance\"", screen);
        Assert.Contains("Lost \"Defeat\"", screen);
        Assert.Contains("Total \"100\"\n                    Lost \"-100\"", screen);
        Assert.True(player.Click(Session.Center + "MailInfoWar(Clone)/Buttons/Play"));
        player.Wait(2);
        Assert.Contains("Round \"Round 1/3\"", player.Screen());
        player.Stop();
    }
}
