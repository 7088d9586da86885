using System;
using Xunit;

/// <summary>
/// Boosts: the boost button on the city's top bar opens the boosts window with the time left
/// of each boost that is on; a boost row's item, used through the count picker, turns its boost on;
/// the pirate hunt row lists its item too; a tap on the boost button while the window is open leaves
/// it open, and it closes and opens again.
/// </summary>
[Collection("engine")]
public class BoostTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void ABoostItemTurnsItsBoostOn()
    {
        const string rows = Session.Center + "BufferUI(Clone)/Scroll/Table/";
        const string items = Session.Center + "ItemCommon(Clone)/Scroll/Table/";
        const string picker = Session.Center + "ItemUseMoreUI(Clone)/";
        const string buff = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/Buff";
        Assert.True(player.Click(buff));
        player.Wait(1);
        player.Tap(buff); // while the window is open
        Assert.Equal("Time left:1h 29m", player.Find(rows + "Item101(Clone)/Bar/Label").GetComponent<UILabel>().text);
        Assert.Null(player.Find(rows + "Item100(Clone)/Bar"));
        Assert.True(player.Click(rows + "Item102(Clone)"));
        player.Wait(1);
        Assert.Equal("Pirate Hunt", player.Find(items + "ItemList30003/Name").GetComponent<UILabel>().text);
        Assert.True(player.Click(Session.Center + "ItemCommon(Clone)/CloseBtn"));
        player.Wait(1);
        Assert.True(player.Click(rows + "Item100(Clone)"));
        player.Wait(1);
        Assert.Equal("2", player.Find(items + "ItemList30001/Num").GetComponent<UILabel>().text);
        Assert.True(player.Click(items + "ItemList30001"));
        player.Wait(1);
        Assert.True(player.Click(picker + "Add"));
        Assert.Equal("2", player.Find(picker + "Count").GetComponent<UILabel>().text);
        Assert.True(player.Click(picker + "Submit"));
        player.Wait(1);
        Assert.Matches("^Time left:(23h 59m|1d 0h)$", player.Find(rows + "Item100(Clone)/Bar/Label").GetComponent<UILabel>().text); // 24 hours from the server's clock, read on the client's
        Assert.Equal("1", player.Find(items + "ItemList30001/Num").GetComponent<UILabel>().text);
        player.Tap(Session.Center + "ItemCommon(Clone)/CloseBtn");
        player.Tap(Session.Center + "BufferUI(Clone)/CloseBtn");
        Assert.Null(player.Find(rows + "Item100(Clone)"));
        player.Tap(buff);
        Assert.NotNull(player.Find(rows + "Item100(Clone)"));
    }
}
