using System;
using Xunit;

/// <summary>
/// Aircraft: Captain Reed opens his aircraft factory (lot 13), claims the plane it made into the
/// hangar, lists its planes by type, opens a plane, levels it up with materials and starts raising its
/// quality; a level-up without the materials is refused by the window, which sends the player to where
/// materials come from; a plane put on a carrier's deck is listed once, as the carrier's. The idle-queue
/// panel's "Make planes" and the factory's text button open the factory on its parts and parts shop.
/// </summary>
[Collection("engine")]
public class AircraftTests : IDisposable
{
    const string Factory = Session.Center + "Building_9(Clone)/";
    const string Plane = Session.Center + "AirInfoUI(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    void OpenFactory()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building13/CityBuildingPrefab(Clone)"));
        player.Wait(2);
    }

    [Fact]
    public void TheFactoryListsPlanesByTypeAndLevelsOneUp()
    {
        OpenFactory();
        Assert.Equal("Get planes", player.Find(Factory + "GetPlane/Label").GetComponent<UILabel>().text);
        Assert.DoesNotContain("Icon 1202", player.Screen());
        player.Tap(Factory + "GetPlane");
        OpenFactory();
        string all = player.Screen();
        Assert.DoesNotContain("GetPlane", all);
        Assert.Contains("Icon 1202", all);
        Assert.Contains("Index004", all);
        Assert.Contains("Icon 1201", all);
        Assert.True(player.Click(Factory + "Filters/Type1"));
        player.Wait(1);
        string fighters = player.Screen();
        Assert.Contains("Icon 1101", fighters);
        Assert.Contains("Quality TY-pinzhi_C", fighters);
        Assert.DoesNotContain("Icon 1201", fighters);
        Assert.DoesNotContain("Index002", fighters);

        Assert.True(player.Click(Factory + "Planes/Grid/Index001"));
        player.Wait(2);
        Assert.Contains("Title \"Wildcat\"", player.Screen());
        Assert.True(player.Click(Plane + "Tabs/Upgrade"));
        player.Wait(1);
        string before = player.Screen();
        Assert.Contains("Num \"8/2\"", before);
        Assert.Contains("Level \" 1\"", before);
        Assert.True(player.Click(Plane + "UpgradePanel/UpBtn"));
        player.Wait(2);
        string after = player.Screen();
        Assert.Contains("Level \" 2\"", after);
        Assert.Contains("Num \"6/4\"", after);
        Assert.Contains("Num \"0/2\"", after);

        Assert.True(player.Click(Plane + "Tabs/Quality"));
        player.Wait(1);
        Assert.Contains("Num \"6/5\"", player.Screen());
        Assert.True(player.Click(Plane + "QualityPanel/QualityBtn"));
        player.Wait(2);
        string raising = player.Screen();
        Assert.DoesNotContain("AirInfoUI(Clone)", raising);
        int wildcat = raising.IndexOf("Index001");
        Assert.Contains("Effect", raising.Substring(wildcat, raising.IndexOf("Right", wildcat) - wildcat));
    }

    [Fact]
    public void TheQueuePanelAndTheTextButtonOpenTheFactorysPartsAndItsShop()
    {
        const string Window = Session.Center + "FactoryUI(Clone)/";
        const string State = "UIRoot/Camera/WorldUIMain/CityScene/Building13/CityBuildingText(Clone)/State";
        player.Tap("UIRoot/Camera/WorldUIMain/Queuetime/City/Making");
        player.Tap("UIRoot/Camera/WorldUIMain/Queuetime/City/MakingPanel/Table/A0003/Free/Btn", 2);
        Assert.Equal("2", player.Find(Window + "Chips/Grid/AirChipItemList(Clone)/Num").GetComponent<UILabel>().text);
        Assert.Contains("Name \"Wildcat Parts\"", player.Screen());
        player.Tap(Window + "Tabs/Shop");
        Assert.Equal("Avenger Parts", player.Find(Window + "Shop/Grid/AirChipItemList(Clone)[3]/Name").GetComponent<UILabel>().text);
        player.Tap(Window + "CommonUITitle(Clone)/Close");
        Assert.Null(player.Find(Window + "Tabs"));
        // The factory's text button first claims the plane made, then opens the window on its parts.
        player.Tap(State, 2);
        player.Tap(State, 2);
        Assert.NotNull(player.Find(Window + "Chips/Grid/AirChipItemList(Clone)"));
    }

    [Fact]
    public void ALevelUpWithoutTheMaterialsIsRefused()
    {
        OpenFactory();
        Assert.True(player.Click(Factory + "Planes/Grid/Index001"));
        player.Wait(2);
        Assert.True(player.Click(Plane + "Tabs/Upgrade"));
        player.Wait(1);
        string before = player.Screen();
        Assert.Contains("Title \"Dauntless\"", before);
        Assert.Contains("Num \"1/2\"", before);
        Assert.True(player.Click(Plane + "UpgradePanel/UpBtn"));
        player.Wait(2);
        string refused = player.Screen();
        Assert.Contains("Plane materials", refused);
        Assert.Contains("Level \" 2\"", refused);
        Assert.Contains("Num \"8/4\"", refused);
    }

    [Fact]
    public void APlaneOnADeckIsListedOnce()
    {
        const string Base = Session.Center + "Building_1(Clone)/";
        // The carrier base's first deck slot takes the hangar's first plane.
        foreach (string step in new[] { "UIRoot/Camera/WorldUIMain/CityScene/Building1/CityBuildingPrefab(Clone)", Base + "Base/Info/Plane1", Session.Center + "CVAirDeployPanel(Clone)/OkBtn", Base + "CommonUITitle(Clone)/Close" })
        {
            Assert.True(player.Click(step));
            player.Wait(2);
        }
        OpenFactory();
        string all = player.Screen();
        Assert.Contains("Index003", all);
        Assert.DoesNotContain("Index004", all);
    }
}
