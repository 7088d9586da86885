using System;
using Xunit;

/// <summary>
/// VIP: the top bar's VIP badge opens the VIP window with the player's tier, points and
/// VIP time from the server, and the privileges of the centred tier; the arrows show the detail of
/// the next tier and stop at the lowest one; Get points and Activate list the VIP items, and a VIP
/// points item used shows its points in the open window and a new tier on the top bar's badge.
/// </summary>
[Collection("engine")]
public class VipTests : IDisposable
{
    const string Window = Session.Center + "VIPUI(Clone)/";
    const string Detail = Window + "Detail/Panel1/Scroll/Grid/";
    const string ItemWindow = Session.Center + "ItemCommon(Clone)/";
    const string Items = ItemWindow + "Scroll/Table/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    string Text(string path)
    {
        return player.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheVipWindowShowsTierPointsAndTheDetailOfATier()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopCityUI/VIP"));
        player.Wait(2);
        string screen = player.Screen();
        Assert.Contains("Level \"VIP 1\"", screen);
        Assert.Contains("Total \"320 points\"", screen);
        Assert.Contains("Streak \"Logged in 3 days in a row\"", screen);
        Assert.Contains("Label \"VIP active\"", screen);
        Assert.Equal("5m 0s", Text(Detail + "Line01/Value"));
        Assert.Equal("Build speed", Text(Detail + "Line05/Name"));

        Assert.True(player.Click(Window + "Right"));
        player.Wait(2);
        Assert.Equal("10m 0s", Text(Detail + "Line01/Value"));
        Assert.Equal("Research speed", Text(Detail + "Line06/Name"));

        // Below the lowest tier there is none: the second click leaves tier 1's detail.
        Assert.True(player.Click(Window + "Left"));
        player.Wait(2);
        Assert.True(player.Click(Window + "Left"));
        player.Wait(2);
        Assert.Equal("5m 0s", Text(Detail + "Line01/Value"));

        player.Tap(Window + "Active/Btn");
        Assert.Equal("VIP Time (24h)", Text(Items + "ItemList70002/Name"));
        player.Tap(ItemWindow + "CloseBtn");
    }

    [Fact]
    public void AVipPointsItemBoughtAndUsedRaisesThePointsInTheOpenWindowAndTheTierOnTheBadge()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopCityUI/VIP"));
        player.Wait(2);
        foreach (string total in new[] { "420 points", "520 points" })
        {
            player.Tap(Window + "Points/AddBtn", 2);
            player.Tap(Items + "ItemList70001");
            player.Tap(Session.Center + "MessageCase(Clone)/OkBtn", 2);
            player.Tap(ItemWindow + "CloseBtn");
            player.Tap(Window + "Points/AddBtn", 2);
            player.Tap(Items + "ItemList70001", 2);
            Assert.Equal(total, Text(Window + "Points/Total"));
            Assert.Equal("0", Text(Items + "ItemList70001/Num"));
            player.Tap(ItemWindow + "CloseBtn");
        }
        // 520 points reach tier 2, and the top bar's badge shows it at once.
        Assert.Equal("VIP-2", player.Find("UIRoot/Camera/WorldUIMain/Top/TopCityUI/VIP/Level").GetComponent<UISprite>().spriteName);
    }
}
