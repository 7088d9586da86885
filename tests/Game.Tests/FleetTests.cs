/*
 * Drives the running client through the dock building's fleet screens and checks labels, toggles
 * and button states after server round trips. The player field enters the city when the class is
 * constructed. xUnit creates a new instance for each test, so every test starts from a fresh city,
 * and Dispose stops it. Most tests open Building2 in the city scene, pick a formation row and work
 * in DockFormationInfo, reading labels through UILabel or the whole Screen text. The "engine"
 * collection keeps these tests from running in parallel with the others in it.
 */
using System;
using Xunit;

/// <summary>
/// The fleet: the dock lists the formations with their carriers; a formation's window
/// fills its slots from the barracks (auto fill, the ship picker), changes its carrier and takes the
/// base's guard, each through the server; the window shows a carrier saved at once. The queue column names
/// each fleet, and its panel says what the fleet does.
/// </summary>
[Collection("engine")]
public class FleetTests : IDisposable
{
    const string Window = Session.Center + "DockFormationInfo(Clone)/";
    /// <summary>
    /// Set once per test instance, so every test begins already in the city.
    /// </summary>
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    /// <summary>
    /// Opens the dock and then formation 3, after checking that the dock lists a carrier with its
    /// level and a formation with no carrier.
    /// </summary>
    void OpenFormation3()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building2/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        string dock = player.Screen();
        Assert.Contains("Name \"Sea Hawk Lv.5\"", dock);
        Assert.Contains("State \"No carrier\"", dock);
        Assert.True(player.Click(Session.Center + "Building_2(Clone)/Formations/Grid/Formation3/FormationListBtn3"));
        player.Wait(2);
    }

    [Fact]
    public void AFormationTakesShipsAndAnotherCarrier()
    {
        OpenFormation3();
        // Num shows the ships in the formation over its capacity; Auto fills from the barracks up
        // to that capacity, taking 100/140 to 140/140.
        Assert.Contains("Num \"100/140\"", player.Screen());
        Assert.True(player.Click(Window + "Auto"));
        player.Wait(1);
        Assert.Contains("Num \"140/140\"", player.Screen());
        // Clicking a slot opens the ship picker, DockChooseShip, for that slot.
        Assert.True(player.Click(Window + "Slots/Slot6"));
        player.Wait(1);
        const string row = Session.Center + "DockChooseShip(Clone)/Scroll/Table/DockChooseShipList(Clone)[1]/";
        const string other = Session.Center + "DockChooseShip(Clone)/Scroll/Table/DockChooseShipList(Clone)[3]/";
        Assert.Contains("Name \"Battleship II\"", player.Screen());
        // Free shows how many ships of that row the barracks can still give.
        Assert.Equal("+300", player.Find(row + "Free").GetComponent<UILabel>().text);
        // Ships added to one row take those of another row back.
        player.Click(other + "Add");
        player.Click(row + "Add");
        player.Click(row + "Add");
        player.Click(row + "Add");
        Assert.Equal("0", player.Find(other + "Chosen").GetComponent<UILabel>().text);
        Assert.True(player.Click(row + "Ok"));
        player.Wait(1);
        // After Ok the formation total reads 3/140, the three ships added in the first row, rather
        // than the auto-filled 140 plus them.
        Assert.Contains("Num \"3/140\"", player.Screen());
        // The right arrow moves the carrier carousel to the next carrier, and Ok saves the change
        // through the server.
        Assert.True(player.Click(Window + "Arrows/Right"));
        player.Wait(1);
        Assert.True(player.Click(Window + "Ok"));
        player.Wait(1);
        string changed = player.Screen();
        // The new carrier raises capacity from 140 to 170 and keeps the 140 ships.
        Assert.Contains("Num \"140/170\"", changed);
        // The colour tag is markup inside a label's text, matched here as Screen prints it.
        Assert.Contains("/[CEE9FF]1020[-]", changed);
    }

    [Fact]
    public void AFormationWithoutACarrierTakesNoShipsAndWithOneGuardsTheBase()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building2/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "Building_2(Clone)/Formations/Grid/Formation4/FormationListBtn4"));
        player.Wait(2);
        string screen = player.Screen();
        // Screen marks a disabled button with "[disabled]"; with no carrier, clicking Auto returns
        // false.
        Assert.Contains("Auto btn_blue [disabled]", screen);
        Assert.False(player.Click(Window + "Auto"));

        // The free Storm Petrel (second in the carousel) joins it; then it takes the guard from formation 3.
        Assert.True(player.Click(Window + "Arrows/Right"));
        player.Wait(2);
        Assert.True(player.Click(Window + "Arrows/Right"));
        player.Wait(2);
        // Two right arrows reach the carousel's second carrier, whose State is checked before and
        // after saving.
        Assert.Equal("Free", player.Find(Window + "Carriers/Grid/ACList002/State").GetComponent<UILabel>().text);
        Assert.True(player.Click(Window + "Ok"));
        player.Wait(1);
        Assert.Equal("In port", player.Find(Window + "Carriers/Grid/ACList002/State").GetComponent<UILabel>().text);
        // After saving, the Ok label and Auto's enabled state show the carrier applied at once,
        // without reopening the window.
        Assert.Equal("OK", player.Find(Window + "Ok/Label").GetComponent<UILabel>().text);
        Assert.True(player.Find(Window + "Auto").GetComponent<UIButton>().isEnabled);
        Assert.True(player.Click(Window + "ChangeState"));
        player.Wait(1);
        Assert.Equal("Formation 4 guards the base", player.Find(Window + "Alert/Title").GetComponent<UILabel>().text);
        const string rows = Session.Center + "Building_2(Clone)/Formations/Grid/";
        // Taking the guard moves the Alert marker from formation 3's row to formation 4's row in
        // the dock list.
        Assert.NotNull(player.Find(rows + "Formation4/Alert"));
        Assert.Null(player.Find(rows + "Formation3/Alert"));
        // Saved, the window closes without asking and opens again.
        player.Tap(Window + "Close");
        Assert.Null(player.Find(Window + "Close"));
        player.Tap(rows + "Formation4/FormationListBtn4", 2);
        Assert.NotNull(player.Find(Window + "Close"));
    }

    [Fact]
    public void TheQueueColumnNamesEachFleetAndItsPanelSaysWhatTheFleetDoes()
    {
        const string Column = "UIRoot/Camera/WorldUIMain/Queuetime/Battle/";
        // The queue column is read straight from the city screen, without opening any building.
        Assert.Equal("Fleet 2", player.Find(Column + "Buttons/Fleet2/Name").GetComponent<UILabel>().text);
        player.Tap(Column + "Buttons/Fleet3");
        // Each Fleet button shows its own panel, and the panels' State labels differ: formation 3
        // is in port, formation 2 has no carrier.
        Assert.Equal("In port", player.Find(Column + "Panels/Panel3/State").GetComponent<UILabel>().text);
        player.Tap(Column + "Buttons/Fleet2");
        Assert.Equal("No carrier", player.Find(Column + "Panels/Panel2/State").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheAlertLayoutKeepsItsSwitchesOnTheServer()
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building2/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        Assert.True(player.Click(Session.Center + "Building_2(Clone)/Alert"));
        player.Wait(1);
        string alert = player.Screen();
        // Num in the alert layout reads 2 before any switch changes.
        Assert.Contains("Num \"2\"", alert);
        Assert.True(player.Click(Session.Center + "DockAlertLayOut(Clone)/AutoDefence"));
        player.Wait(1);
        // Turning AutoDefence on leaves GoAllOut off; the second click must turn it off again, so
        // every click goes to the server, not only the first.
        Assert.True(player.Find(Session.Center + "DockAlertLayOut(Clone)/AutoDefence/Check").GetComponent<UIToggle>().value);
        Assert.False(player.Find(Session.Center + "DockAlertLayOut(Clone)/GoAllOut/Check").GetComponent<UIToggle>().value);
        Assert.True(player.Click(Session.Center + "DockAlertLayOut(Clone)/AutoDefence"));
        player.Wait(1);
        Assert.False(player.Find(Session.Center + "DockAlertLayOut(Clone)/AutoDefence/Check").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void TheWarDockShowsItsWarsAndItsUpgrade()
    {
        // Building11's prefab opens a window named Building_3, so window paths do not follow the
        // building number.
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building11/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        string dock = player.Screen();
        Assert.Contains("Title \"Dock Artillery Lv.1\"", dock);
        // With no war, the dock shows the None label's text.
        Assert.Contains("None \"No wars right now.\"", dock);
        Assert.True(player.Click(Session.Center + "Building_3(Clone)/Tabs/Upgrade"));
        player.Wait(1);
        Assert.Contains("Label \"Carrier Base Lv.2\"", player.Screen());
    }
}
