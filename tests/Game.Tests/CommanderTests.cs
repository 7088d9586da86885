using System;
using Xunit;

/// <summary>
/// Job 9, the commander: the More menu's Commander window shows the player's name, power and
/// kills from the server, and its tabs switch between the statistics and the boosts.
/// </summary>
[Collection("engine")]
public class CommanderTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheCommanderWindowShowsTheRoleAndSwitchesTabs()
    {
        const string window = Session.Center + "RoleAttrbute(Clone)/";
        player.Click(Session.Bar + "More");
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "MoreUI(Clone)/Scroll/Table/row10/FunctionItem(Clone)[1]"));
        player.Wait(1);
        Assert.Equal("Captain Reed", player.Find(window + "Info/Name").GetComponent<UILabel>().text);
        Assert.Equal("23,840", player.Find(window + "Info/Power").GetComponent<UILabel>().text);
        Assert.Equal("1,350", player.Find(window + "Info/Kills").GetComponent<UILabel>().text);
        Assert.Contains("\"Battles won\"", player.Screen());
        Assert.True(player.Click(window + "Buttons/BoostsBtn"));
        player.Wait(1);
        string boosts = player.Screen();
        Assert.Contains("\"Build speed\"", boosts);
        Assert.DoesNotContain("\"Battles won\"", boosts);
    }
}
