using System;
using Xunit;

/// <summary>
/// The bag: the Items tab lists the player's items from the server by tab; an item used
/// gives what it holds and leaves the bag, an item bought costs the gold its store row shows, and a
/// purchase beyond the player's gold is refused; the truce shield used puts its shield on the base.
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

    const string Bag = Session.Center + "ItemUI(Clone)/";
    const string Top = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/";

    [Fact]
    public void UsingAResourceItemAddsItsAmountToTheCity()
    {
        Assert.True(player.Click(Session.Bar + "Items"));
        player.Wait(1);
        Assert.Contains("\"5,000 Oil\"", player.Screen());
        Assert.Equal("64.5K", player.Find(Top + "Oil/Value").GetComponent<UILabel>().text);
        Assert.True(player.Click(Bag + "Scroll/Table/Item004/Item1"));
        player.Wait(0.5f);
        Assert.Contains("\"+1\"", player.Screen());
        player.Wait(2);
        Assert.Equal("69.5K", player.Find(Top + "Oil/Value").GetComponent<UILabel>().text);
        Assert.DoesNotContain("5,000 Oil", player.Screen());
    }

    [Fact]
    public void BuyingTakesTheGoldAndAPurchaseBeyondItIsRefused()
    {
        Assert.True(player.Click(Session.Bar + "Items"));
        player.Wait(1);
        Assert.True(player.Click(Bag + "Switch/StoreBtn"));
        player.Wait(1);
        Assert.True(player.Click(Bag + "Tabs/Tab4"));
        player.Wait(1);
        Assert.Equal("500", player.Find(Bag + "Scroll/Table/Item031/Item1/Price").GetComponent<UILabel>().text);
        Assert.True(player.Click(Bag + "Scroll/Table/Item031/Item1"));
        player.Wait(1);
        Assert.Equal("320", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
        Assert.Equal("1", player.Find(Bag + "Scroll/Table/Item031/Item1/Num").GetComponent<UILabel>().text);
        Assert.True(player.Click(Bag + "Scroll/Table/Item031/Item1"));
        player.Wait(0.5f);
        Assert.Contains("\"Not enough gold.\"", player.Screen());
        Assert.Equal("320", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
        Assert.Equal("1", player.Find(Bag + "Scroll/Table/Item031/Item1/Num").GetComponent<UILabel>().text);

        // The truce shield bought, used from My Items, shields the base for its 8 hours.
        player.Tap(Bag + "Switch/MyItemsBtn");
        player.Tap(Bag + "Tabs/Tab4");
        player.Tap(Bag + "Scroll/Table/Item031/Item1");
        player.Tap(Bag + "Title/CloseBtn");
        player.Tap(Top + "Buff");
        Assert.Matches("^Time left:(7h 59m|8h 0m)$", player.Find(Session.Center + "BufferUI(Clone)/Scroll/Table/Item103(Clone)/Bar/Label").GetComponent<UILabel>().text);
    }
}
