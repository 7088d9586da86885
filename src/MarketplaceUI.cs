using net_pb;
using UnityEngine;

/// <summary>
/// The marketplace building's window, which also serves as the alliance's resource help page
/// (sending resources to members): each opening shows one of the two pages. The marketplace adds
/// the building title (upgrade, demolish) and its upgrade page.
/// </summary>
public class MarketplaceUI : BuildingWindow
{
    public GameObject MarketPage;
    public GameObject HelpPage;

    public void InitMarketplace(S2CBuildingInfo building)
    {
        ShowBuilding(building);
        AddTitleAndUpgradePage(building);
        MarketPage.SetActive(true);
        HelpPage.SetActive(false);
    }

    public void InitAllianceResourceHelp()
    {
        MarketPage.SetActive(false);
        HelpPage.SetActive(true);
    }
}
