using Xunit;

/// <summary>
/// Job 29, battle: the More menu's battle tip switch (BattleVolumeControl, role data 208) turns the
/// tips about the player's battles off and on as the server answers. The battle scene itself has
/// no way in from a player's action (see the issue note).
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
}
