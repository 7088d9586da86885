using System;
using Xunit;

/// <summary>
/// Job 7, the bag: the Items tab lists the player's items from the server by tab.
/// </summary>
[Collection("engine")]
public class ItemTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheBagListsTheItemsOfEachTab()
    {
        const string bag = Session.Center + "ItemUI(Clone)/";
        Assert.True(player.Click(Session.Bar + "Items"));
        player.Wait(1);
        string resources = player.Screen();
        Assert.Contains("Icon Gold", resources);
        Assert.Contains("Icon Uranium", resources);
        Assert.DoesNotContain("5-Minute Speed-Up", resources);
        Assert.True(player.Click(bag + "Tabs/Tab2"));
        player.Wait(1);
        string speedUps = player.Screen();
        Assert.Contains("5-Minute Speed-Up", speedUps);
        Assert.DoesNotContain("Icon Gold", speedUps);
    }
}
