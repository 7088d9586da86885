using System;
using Xunit;

/// <summary>
/// The hall of war: a member of an alliance opens its war window from the alliance screen and
/// sees the rallies that the alliance's members lead (not those of another alliance).
/// </summary>
[Collection("engine")]
public class HallOfWarTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheHallOfWarListsTheAlliancesRallies()
    {
        Assert.True(player.Click(Session.Bar + "Alliance"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "AllianceJoinTipUI(Clone)/JoinBtn"));
        Assert.True(player.Click(Session.Center + "AllianceJoinUI(Clone)/JoinPage/Scroll/Table/AllianceJoinList(Clone)[1]/JoinBtn"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "AllianceMainUI(Clone)/Buttons/WarBtn"));
        player.Wait(2);
        string list = player.Screen();
        Assert.Contains("Leader \"Commodore Vance\"", list);
        Assert.Contains("Target \"X:330 Y:201\"", list);
        Assert.Contains("Ships \"1,200\"", list);
        Assert.Contains("Leader \"Lt. Mara Quinn\"", list);
        Assert.DoesNotContain("Captain Ibarra", list);
    }
}
