using System;
using Xunit;

/// <summary>
/// Shop: the top bar's gold opens the store with the server's offers whose products the
/// payment SDK reports and the gold packs of the Pay table; a purchase goes to the server and on to
/// billing, which stays unpaid: no gold is added. The city's full-screen offer button shows the
/// server's offer, whose purchase stays unpaid too; it hides on the world map, and the offer that
/// waits since login shows once the carrier's level-up box is left for its skills.
/// </summary>
[Collection("engine")]
public class ShopTests : IDisposable
{
    const string Unpaid = "\"Purchases are not available here: nothing was charged.\"";
    const string Packs = Session.Center + "PayUIS(Clone)/PayList/Table/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheStoreListsGoldPacksAndAPurchaseStaysUnpaid()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Gold"));
        player.Wait(2);
        string store = player.Screen();
        Assert.Contains("Gold \"500 G\"", store);
        Assert.Contains("Gold \"1,100 G\"", store);
        Assert.Contains("Limit \"Limited: once a day\"", store);
        Assert.Contains("Heading \"Battle fleet pack\"\n                  Price \"$9.99\"", store);
        Assert.Contains("Heading \"Power pack\"", store);

        Assert.True(player.Click(Session.Center + "PayUIS(Clone)/Offers/Scroll/Pages/PayList00"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "PayPopupPayUI(Clone)/PayBtn"));
        player.Wait(1);
        string after = player.Screen();
        Assert.Contains("Price \"US$9.99\"", after);
        Assert.Contains(Unpaid, after);
        Assert.Contains("Value \"820\"", after);
    }

    [Fact]
    public void ThePackBoughtUpToItsDailyLimitIsRefused()
    {
        player.Click("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Gold");
        player.Wait(2);
        Assert.True(player.Click(Packs + "Pay1000/BuyBtn"));
        player.Wait(1);
        string screen = player.Screen();
        Assert.Contains("\"You have already bought this pack.\"", screen);
        Assert.DoesNotContain(Unpaid, screen);
        Assert.True(player.Click(Packs + "Pay0002/BuyBtn"));
        for (int i = 0; i < 100 && !(screen = player.Screen()).Contains(Unpaid); i++)
        {
            player.Wait(0.1f);
        }
        Assert.Contains(Unpaid, screen);
        Assert.Contains("Value \"820\"", screen);
    }

    [Fact]
    public void TheFullScreenOfferShowsTheServersOfferAndItsPurchaseStaysUnpaid()
    {
        const string offer = Session.Center + "PayPopupPayUIFullScreen(Clone)/";
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/PayColumn/FullScreenOffer/Btn"));
        player.Wait(1);
        string screen = player.Screen();
        Assert.Contains("Title \"Battle fleet pack\"", screen);
        Assert.Contains("Amount \"5m\"\n                Name \"5-Minute Speed-Up\"", screen);
        Assert.Contains("Price \"US$9.99\"", screen);
        Assert.StartsWith("Ends in ", player.Find(offer + "Time").GetComponent<UILabel>().text);

        Assert.True(player.Click(offer + "PayBtn"));
        player.Wait(1);
        screen = player.Screen();
        Assert.Contains(Unpaid, screen);
        Assert.Contains("Value \"820\"", screen);
    }

    [Fact]
    public void TheOfferWaitingSinceLoginShowsUnderTheCarriersSkills()
    {
        const string offer = Session.Center + "PayPopupPayUIFullScreen(Clone)";
        BattleTests.Attack(player, "Land_310_189");
        player.Wait(1);
        Assert.Null(player.Find("UIRoot/Camera/WorldUIMain/PayColumn/FullScreenOffer/Btn"));
        player.Tap(Session.Center + "HeroLevelUpBox(Clone)/SkillBtn");
        Assert.NotNull(player.Find(offer));
        player.Tap(Session.Center + "CVSkillPanel(Clone)/Close");
        Assert.Null(player.Find(Session.Center + "CVSkillPanel(Clone)"));
        Assert.Equal("Battle fleet pack", player.Find(offer + "/Title").GetComponent<UILabel>().text);
    }
}
