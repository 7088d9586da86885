using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Rankings: the More menu's Rankings list the first commander of each statistic from
/// the server's world, and one entry's detail ranks the players with the player's own place.
/// </summary>
[Collection("engine")]
public class RankingTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheRankingListAndOneDetail()
    {
        const string table = Session.Center + "RankingPanel(Clone)/WorldRank/Scroll/Content/Table/";
        Session.OpenMore(player, "Rankings");
        player.Wait(1);
        string list = player.Screen();
        Assert.Contains("\"(PAV)Commodore Vance\"", list);
        Assert.Contains("\"Admiral Hart\"", list);
        Assert.Contains("WorldBtn on", list);
        Assert.Contains("AllianceBtn off", list);
        // The chosen tab's label is the light one.
        Color light = new Color(255 / 255f, 245 / 255f, 217 / 255f, 1);
        Assert.Equal(light, player.Find(Session.Center + "RankingPanel(Clone)/Tabs/WorldBtn/Label").GetComponent<UILabel>().color);
        Assert.NotEqual(light, player.Find(Session.Center + "RankingPanel(Clone)/Tabs/AllianceBtn/Label").GetComponent<UILabel>().color);
        // Without an alliance the Alliances tab opens the join tip and the Commanders tab stays chosen.
        Assert.True(player.Click(Session.Center + "RankingPanel(Clone)/Tabs/AllianceBtn"));
        player.Wait(0.5f);
        Assert.NotNull(player.Find(Session.Center + "AllianceJoinTipUI(Clone)"));
        Assert.NotEqual(light, player.Find(Session.Center + "RankingPanel(Clone)/Tabs/AllianceBtn/Label").GetComponent<UILabel>().color);
        Assert.True(player.Click(table + "Item0"));
        player.Wait(1);
        string detail = player.Screen();
        Assert.Contains("\"My rank 4\"", detail);
        Assert.Contains("\"Captain Reed\"", detail);
        // The battles won that his Commander window shows.
        Assert.Equal("42", player.Find(Session.Center + "RankingItemMsgPanel(Clone)/Scroll/Table/Item3/Value").GetComponent<UILabel>().text);
    }
}
