using System;
using Xunit;

/// <summary>
/// Buildings: the city's lots show the server's buildings; a resource building's output is
/// collected, a locked lot unlocked, and a free lot lists what it can take and builds one (the
/// reactor then opens its window); a building's window upgrades it (for time, with its timer in the city and
/// the new level at the end), shows its levels' information and pulls it down; the dock shows the
/// hospital's wounded (its repair button); refused upgrades and builds show the scripts' own reasons;
/// the storehouse, barracks, marketplace, repair and speed-up windows close and open again; the
/// upgrade window's time counts the build speed, a demolition waits for a free builder and its queue
/// names the building's level, and an open window follows the end of its building's upgrade; a build
/// that takes the last builder takes every lot's upgrade arrow, and an upgrade with none free says every builder is busy.
/// </summary>
[Collection("engine")]
public class BuildingTests : IDisposable
{
    const string City = "UIRoot/Camera/WorldUIMain/CityScene/";
    const string Power = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/Power/Value";

    Player player;

    public void Dispose()
    {
        player.Stop();
    }

    string Label(string path)
    {
        return player.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>The 1-hour speed-up ends the running build (Captain Reed's power plant) and frees its builder.</summary>
    void EndTheBuild()
    {
        player.Tap("UIRoot/Camera/WorldUIMain/Queuetime/City/Build");
        player.Tap("UIRoot/Camera/WorldUIMain/Queuetime/City/BuildPanel/Table/A0000/SpeedBtn");
        player.Tap(Session.Center + "QueueTimeSpeedUp(Clone)/Scroll/Table/ItemList20002", 2);
    }

    [Fact]
    public void TheOilRigIsCollectedALotUnlockedAndAFreeLotBuildsForGold()
    {
        player = Session.EnterCity();
        // The oil rig (900 an hour) was last collected two hours ago: its button brings the oil in.
        Assert.Equal("ZY-oil", player.Find(City + "Building3/CityBuildingText(Clone)/State/Icon").GetComponent<UISprite>().spriteName);
        Assert.True(player.Click(City + "Building3/CityBuildingText(Clone)/State"));
        player.Wait(1);
        Assert.Equal("66.3K", Label("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Oil/Value"));
        Assert.Null(player.Find(City + "Building3/CityBuildingText(Clone)/State"));
        Assert.Equal("Locked", Label(City + "Building6/CityBuildingText(Clone)/Level"));
        Assert.True(player.Click(City + "Building6/CityOutCityPrefab(Clone)"));
        player.Wait(1);
        Assert.Equal("Free plot", Label(City + "Building6/CityBuildingText(Clone)/Level"));
        // The nuclear reactor that the lot offers rewards uranium production.
        const string window = Session.Center + "BuildingRequirementUI (Clone)/";
        player.Tap(City + "Building6/CityOutCityPrefab(Clone)");
        player.Tap(Session.Center + "BuildingListUI(Clone)/Scroll/Grid/BuildingItem0");
        Assert.Equal("Nuclear Reactor", Label(window + "Name"));
        Assert.Contains("\"Uranium production\"", player.Screen());
        // Built for gold, it opens its own window.
        player.Tap(window + "Bottom/Gold");
        player.Tap(Session.Center + "MessageCase(Clone)/OkBtn", 2);
        player.Tap(City + "Building6/CityBuildingPrefab(Clone)");
        Assert.Equal("300/h", Label(Session.Center + "Building_10(Clone)/Produce"));
        player.Tap(Session.Center + "Building_10(Clone)/CommonUITitle(Clone)/Close");

        Assert.Equal("Lv.5", Label(City + "Building1/CityBuildingText(Clone)/Level"));
        Assert.True(player.Click(City + "Building7/CityOutCityPrefab(Clone)"));
        player.Wait(1);
        string list = player.Screen();
        Assert.Contains("\"Storehouse\"", list);
        Assert.Contains("\"Barracks\"", list);

        Assert.True(player.Click(Session.Center + "BuildingListUI(Clone)/Scroll/Grid/BuildingItem1"));
        player.Wait(1);
        Assert.Equal("Research Lab", Label(window + "Name"));
        Assert.Contains("\"Build queue\"", player.Screen());
        Assert.False(player.Click(window + "Bottom/Build"));
        Assert.Equal("1", Label(window + "Bottom/Gold/Value"));
        Assert.True(player.Click(window + "Bottom/Gold"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(2);
        Assert.Null(player.Find(window.TrimEnd('/')));
        Assert.Equal("Lv.1", Label(City + "Building7/CityBuildingText(Clone)/Level"));
        Assert.Equal("24,440", Label(Power));

        // The hospital holds 130 wounded ships: the dock shows its repair button.
        Assert.Equal("DL-weixiu_01", player.Find(City + "Building2/CityBuildingText(Clone)/State/Icon").GetComponent<UISprite>().spriteName);

        // The oil rig's upgrade window takes its 16 minutes less the 38% build speed; while the
        // power plant's upgrade holds the only builder, pulling the rig down for time is refused.
        const string rig = Session.Center + "Building_11(Clone)/CommonUITitle(Clone)/";
        const string upgrade = Session.Center + "BuildingRequirementList(Clone)/Header/";
        for (int open = 0; open < 2; open++)
        {
            player.Tap(City + "Building3/CityOutCityPrefab(Clone)");
            player.Tap(rig + "Upgrade");
            Assert.Equal("16m 0s", Label(upgrade + "OriginalTime"));
            Assert.Equal("11m 35s", Label(upgrade + "RealTime"));
            player.Tap(upgrade + "CommonUITitleSmall(Clone)/CloseBtn");
            Assert.Null(player.Find(upgrade.TrimEnd('/')));
        }
        player.Tap(City + "Building3/CityOutCityPrefab(Clone)");
        player.Tap(rig + "Remove");
        player.Tap(Session.Center + "BuildingDeconstructUI(Clone)/Demolish", 0.5f);
        Assert.Contains("\"Every builder is busy.\"", player.Screen());

        // The 1-hour speed-up ends the power plant's upgrade: its open window shows the new level
        // and production, and its queue bar goes.
        const string plant = Session.Center + "Building_12(Clone)/";
        const string bar = plant + "UpgradePanel/BuildingUpItemList(Clone)/QueueTimeBottomUI(Clone)";
        player.Tap(City + "Building4/CityBuildingPrefab(Clone)");
        Assert.NotNull(player.Find(bar));
        EndTheBuild();
        Assert.Equal("Lv.3", Label(plant + "Level"));
        Assert.Equal("900/h", Label(plant + "Produce"));
        Assert.Null(player.Find(bar));
    }

    [Fact]
    public void AnUpgradeForTimeCountsDownInTheCityAndRaisesTheLevelAtTheEnd()
    {
        player = Session.EnterCity(deviceCode: "dev-h3");
        const string window = Session.Center + "Building_12(Clone)/";
        const string page = window + "UpgradePanel/BuildingUpItemList(Clone)/";
        Assert.True(player.Click(City + "Building4/CityBuildingPrefab(Clone)"));
        player.Wait(1);
        Assert.Equal("Power Plant Lv.1", Label(window + "CommonUITitle(Clone)/Title"));
        Assert.Contains("\"20,000/3,200\"", player.Screen());
        // Its levels show the bonus of each.
        player.Tap(page + "UnMax/Info");
        Assert.Equal("2%", Label(Session.Center + "InfoUI(Clone)/Scroll/Objs/InfoItem1/Label3"));
        player.Tap(Session.Center + "InfoUI(Clone)/Close");
        Assert.True(player.Click(page + "Bottom/Upgrade"));
        player.Wait(1);
        Assert.Equal("Building", Label(page + "QueueTimeBottomUI(Clone)/Name"));

        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);
        Assert.Contains("s", Label(City + "Building4/ComBuildingTimeList(Clone)/Time"));
        Assert.Equal("Lv.1", Label(City + "Building4/CityBuildingText(Clone)/Level"));
        player.Wait(6);
        Assert.Equal("Lv.2", Label(City + "Building4/CityBuildingText(Clone)/Level"));
        Assert.Null(player.Find(City + "Building4/ComBuildingTimeList(Clone)"));
        Assert.Equal("5,600", Label(Power));

        // Pulled down for time, the power plant's queue names the level it stands at.
        player.Tap(City + "Building4/CityBuildingPrefab(Clone)");
        player.Tap(window + "CommonUITitle(Clone)/Remove");
        player.Tap(Session.Center + "BuildingDeconstructUI(Clone)/Demolish");
        player.Tap("UIRoot/Camera/WorldUIMain/Queuetime/City/Build");
        Assert.Equal("Power Plant Lv.2", Label("UIRoot/Camera/WorldUIMain/Queuetime/City/BuildPanel/Table/A0000/Name"));
    }

    [Fact]
    public void ABuildingShowsItsLevelsAndIsPulledDownWithTheItem()
    {
        player = Session.EnterCity(deviceCode: "dev-h3");
        const string window = Session.Center + "Building_11(Clone)/";
        Assert.True(player.Click(City + "Building3/CityOutCityPrefab(Clone)"));
        player.Wait(1);
        Assert.Equal("1,200/h", Label(window + "Produce"));
        Assert.True(player.Click(window + "UpgradePanel/BuildingUpItemList(Clone)/UnMax/Info"));
        player.Wait(1);
        Assert.Equal("Levels of the oil rig", Label(Session.Center + "InfoUI(Clone)/Note"));
        Assert.Equal("1200", Label(Session.Center + "InfoUI(Clone)/Scroll/Objs/InfoItem4/Label2"));
        Assert.True(player.Click(Session.Center + "InfoUI(Clone)/Close"));
        player.Wait(1);

        Assert.True(player.Click(window + "CommonUITitle(Clone)/Remove"));
        player.Wait(1);
        Assert.Equal("Owned:1", Label(Session.Center + "BuildingDeconstructUI(Clone)/Item/Owned"));
        Assert.True(player.Click(Session.Center + "BuildingDeconstructUI(Clone)/Item/Use"));
        player.Wait(2);
        Assert.Equal("Free plot", Label(City + "Building3/CityBuildingText(Clone)/Level"));
        Assert.Equal("2,000", Label(Power));
    }

    [Fact]
    public void RefusedUpgradesAndBuildsShowWhy()
    {
        player = Session.EnterCity(deviceCode: "dev-h3");
        // Needs not met: the base's level, the item and the uranium; neither button takes a click.
        const string page = Session.Center + "Building_11(Clone)/UpgradePanel/BuildingUpItemList(Clone)/";
        Assert.True(player.Click(City + "Building3/CityOutCityPrefab(Clone)"));
        player.Wait(1);
        string needs = player.Screen();
        Assert.Contains("\"Carrier Base Lv.5\"", needs);
        Assert.Contains("\"5-Minute Speed-Up 0/1\"", needs);
        Assert.Contains("\"3,000/5,000\"", needs);
        Assert.False(player.Click(page + "Bottom/Upgrade"));
        Assert.False(player.Click(page + "Bottom/Gold"));
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(1);

        // A build at once for more gold than the player has.
        Assert.True(player.Click(City + "Building7/CityOutCityPrefab(Clone)"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "BuildingListUI(Clone)/Scroll/Grid/BuildingItem0"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "BuildingRequirementUI (Clone)/Bottom/Gold"));
        player.Wait(0.5f);
        Assert.Contains("\"Not enough gold.\"", player.Screen());
        Assert.Equal(string.Empty, Label(City + "Building7/CityBuildingText(Clone)/Level"));
    }

    [Fact]
    public void TheBuildingWindowsCloseAndOpenAgain()
    {
        player = Session.EnterCity(deviceCode: "dev-city");
        string[][] windows =
        {
            new[] { "Building7/CityBuildingPrefab(Clone)", "Building_5(Clone)", "CommonUITitle(Clone)/Close", "\"Storehouse\"" },
            new[] { "Building11/CityBuildingPrefab(Clone)", "Building_7(Clone)", "Title/CloseBtn", "\"Barracks\"" },
            new[] { "Building12/CityBuildingPrefab(Clone)", "Building_8(Clone)", "CommonUITitle(Clone)/Close", "\"Marketplace\"" },
            new[] { "Building2/CityBuildingText(Clone)/State", "DockUI(Clone)", "CommonUITitle(Clone)/Close", "\"Repair\"" },
        };
        foreach (string[] w in windows)
        {
            for (int open = 0; open < 2; open++)
            {
                player.Tap(City + w[0]);
                Assert.Contains(w[3], player.Screen());
                player.Tap(Session.Center + w[1] + "/" + w[2]);
                Assert.Null(player.Find(Session.Center + w[1]));
            }
        }

        // The speed-up window gives way to the construction speed-ups, which close; it opens again.
        const string speedUp = Session.Center + "BuildingSpeedUpUI(Clone)";
        player.Tap(City + "Building7/CityBuildingPrefab(Clone)");
        for (int open = 0; open < 2; open++)
        {
            player.Tap(Session.Center + "Building_5(Clone)/UpgradePanel/BuildingUpItemList(Clone)/Bottom/SpeedUp");
            player.Tap(speedUp + "/SpeedUp");
            Assert.Null(player.Find(speedUp));
            Assert.Equal("Construction speed-ups", Label(Session.Center + "ItemCommon(Clone)/Title"));
            player.Tap(Session.Center + "ItemCommon(Clone)/CloseBtn");
        }

        // Without the demolition order, Get buys it and pulls the storehouse down.
        player.Tap(Session.Center + "Building_5(Clone)/CommonUITitle(Clone)/Remove");
        player.Tap(Session.Center + "BuildingDeconstructUI(Clone)/Item/Get", 2);
        Assert.NotNull(player.Find(City + "Building7/CityOutCityPrefab(Clone)"));
        Assert.Equal("600", Label("UIRoot/Camera/WorldUIMain/Top/TopCityUI/Gold/Value"));
    }

    [Fact]
    public void ABuildThatTakesTheLastBuilderTakesEveryUpgradeArrow()
    {
        player = Session.EnterCity();
        EndTheBuild();
        Assert.NotNull(player.Find(City + "Building4/CityBuildingText(Clone)/Upgrade"));
        player.Tap(City + "Building7/CityOutCityPrefab(Clone)");
        player.Tap(Session.Center + "BuildingListUI(Clone)/Scroll/Grid/BuildingItem0");
        player.Tap(Session.Center + "BuildingRequirementUI (Clone)/Bottom/Build");
        Assert.DoesNotContain("city_upgrade_arrow", player.Screen());
    }

    [Fact]
    public void ASecondUpgradeWithNoFreeBuilderSaysEveryBuilderIsBusy()
    {
        player = Session.EnterCity();
        EndTheBuild();
        const string upgrade = Session.Center + "BuildingRequirementList(Clone)/Header/Upgrade";
        player.Tap(City + "Building3/CityOutCityPrefab(Clone)");
        player.Tap(Session.Center + "Building_11(Clone)/CommonUITitle(Clone)/Upgrade");
        player.Tap(upgrade);
        Assert.DoesNotContain("\"Every builder is busy.\"", player.Screen());
        player.Tap(upgrade, 0.5f);
        Assert.Contains("\"Every builder is busy.\"", player.Screen());
    }
}
