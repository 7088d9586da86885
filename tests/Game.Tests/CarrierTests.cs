using System;
using Xunit;

/// <summary>
/// Carriers: touching the carrier base lists Captain Reed's carriers and shows the centred
/// one; a damaged carrier is repaired for the gold its missing health costs, and a free carrier is
/// sold for its price and leaves the list. The skill tree, a plane deployed on the deck, a carrier
/// made from its pieces (with the get-success card, and a notice of it), one claimed once and one
/// bought for gold (a new carrier with the skill table's skills at level 0), and the research lab's researches show what the server holds; a carrier shows
/// only its own deck; a skill reset buys its item for gold and gives the points back; experience
/// items raise a carrier's level (a request no click sends: ItemCommon.InitExpProduceId has no
/// caller). A repair beyond the player's gold, the sale of a carrier in a formation (the sell box
/// closes and opens again) and a carrier asked for without enough pieces are refused.
/// </summary>
[Collection("engine")]
public class CarrierTests : IDisposable
{
    const string Base = Session.Center + "Building_1(Clone)/";
    const string Top = "UIRoot/Camera/WorldUIMain/Top/TopCityUI/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    void OpenBase(int rights)
    {
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building1/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        for (int i = 0; i < rights; i++)
        {
            Assert.True(player.Click(Base + "Base/Right"));
            player.Wait(2);
        }
    }

    /// <summary>The box closes, the base's button opens it again, and it closes again.</summary>
    void CloseAndOpenAgain(string box, string button)
    {
        Assert.True(player.Click(Session.Center + box + "/CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Session.Center + box));
        Assert.True(player.Click(Base + "Base/Info/" + button));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + box + "/CloseBtn"));
    }

    [Fact]
    public void TheBaseListsTheCarriersRepairsADamagedOneAndSellsIt()
    {
        OpenBase(3);
        string list = player.Screen();
        Assert.Contains("Name \"Sea Hawk\"", list);
        Assert.Contains("Name \"Storm Petrel\"", list);
        Assert.Contains("Level \"Lv.1\"", list);
        Assert.Equal("Free", player.Find(Base + "Base/CVPanel/Table/CVList[2]/State").GetComponent<UILabel>().text);
        Assert.Contains("Hp \"Repaired in 1m 40s\"", list);
        Assert.True(player.Click(Base + "Base/Info/RepairBtn"));
        player.Wait(1);
        Assert.Contains("Cost \"100\"", player.Screen());
        Assert.True(player.Click(Session.Center + "CVCureBox(Clone)/OkBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(2);
        string repaired = player.Screen();
        Assert.Contains("Hp \"Health: 1,400 / 1,400\"", repaired);
        Assert.Contains("State \"Free\"", repaired);
        Assert.Equal("720", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);

        Assert.True(player.Click(Base + "Base/Info/SellBtn"));
        player.Wait(1);
        Assert.Contains("Gold \"+3,000\"", player.Screen());
        Assert.True(player.Click(Session.Center + "CVSellMsgBox(Clone)/OK/OkBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "CVSellMsgBox(Clone)/Again/OkBtn"));
        player.Wait(1);
        Assert.Contains("Carrier sold.", player.Screen());
        // The gold counts up to its new amount over about five seconds.
        player.Wait(6);
        string sold = player.Screen();
        Assert.DoesNotContain("Black Gull", sold);
        Assert.Contains("Name \"Iron Albatross\"", sold);
        Assert.Equal("3,720", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
    }

    [Fact]
    public void SkillsPlanesResearchAndTheLab()
    {
        OpenBase(0);
        Assert.True(player.Click(Base + "Base/Info/StrengthenBtn"));
        player.Wait(1);
        string skills = player.Screen();
        Assert.Contains("Points \"6\"", skills);
        Assert.Contains("Name \"Deck Crew Drill\"", skills);
        Assert.Contains("Level \"3/5\"", skills);
        Assert.True(player.Click(Session.Center + "CVSkillPanel(Clone)/Close"));
        player.Wait(1);

        Assert.True(player.Click(Base + "Base/Info/Plane1"));
        player.Wait(1.5f);
        string hangar = player.Screen();
        Assert.Contains("Name \"Hellcat\"", hangar);
        Assert.Contains("Level \"Lv.1\"", hangar);
        Assert.True(player.Click(Session.Center + "CVAirDeployPanel(Clone)/OkBtn"));
        player.Wait(2);
        Assert.Contains("Lv \"Lv.1\"", player.Screen());
        // Storm Petrel's deck is empty: the server sends every slot.
        Assert.True(player.Click(Base + "Base/Right"));
        player.Wait(2);
        Assert.NotNull(player.Find(Base + "Base/Info/Plane1/Null"));

        Assert.True(player.Click(Base + "Tabs/ResearchTab"));
        player.Wait(1);
        Assert.Contains("Label \"12 / 10\"", player.Screen());
        Assert.True(player.Click(Base + "Research/Scroll/Table/CVResearchList30001"));
        player.Wait(1.5f);
        string got = player.Screen();
        Assert.Contains("Title \"New carrier!\"", got);
        Assert.Contains("Name \"Sea Hawk\"", got);
        Assert.Contains("Text \"A new carrier has joined your fleet.\"", got);

        // Sea Hawk's one claim (base level 5) and its gold buy each bring one more carrier.
        const string SeaHawk = Base + "Research/Scroll/Table/CVResearchList30001/GetBuy/";
        OpenBase(0);
        player.Tap(Base + "Tabs/ResearchTab");
        player.Tap(SeaHawk + "GetBtn", 2);
        OpenBase(0);
        player.Tap(Base + "Tabs/ResearchTab");
        Assert.False(player.Find(SeaHawk + "GetBtn").GetComponent<UIButton>().isEnabled);
        player.Tap(SeaHawk + "BuyBtn");
        Assert.Contains("Text \"Spend 500 gold?\"", player.Screen());
        player.Tap(Session.Center + "MessageCase(Clone)/OkBtn", 2);
        Assert.Equal("320", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
        OpenBase(0);
        Assert.NotNull(player.Find(Base + "Base/CVPanel/Table/CVList[7]"));
        Assert.Null(player.Find(Base + "Base/CVPanel/Table/CVList[8]"));
        // A new carrier has the skill table's skills at level 0.
        for (int i = 0; i < 4; i++)
        {
            player.Tap(Base + "Base/Right", 2);
        }
        player.Tap(Base + "Base/Info/StrengthenBtn");
        skills = player.Screen();
        Assert.Contains("Points \"2\"", skills);
        Assert.Contains("Name \"Deck Crew Drill\"\n                Level \"0/5\"", skills);
        player.Tap(Session.Center + "CVSkillPanel(Clone)/Close");
        Assert.True(player.Click(Base + "CommonUITitle(Clone)/Close"));

        // The research lab is built on the free lot 12 (for 1 gold), then opened.
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building12/CityOutCityPrefab(Clone)"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "BuildingListUI(Clone)/Scroll/Grid/BuildingItem1"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "BuildingRequirementUI (Clone)/Bottom/Gold"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(2);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/CityScene/Building12/CityBuildingPrefab(Clone)"));
        player.Wait(2);
        string lab = player.Screen();
        Assert.Contains("Title \"Research Lab Lv.1\"", lab);
        Assert.Contains("Name \"Ship Armor\"", lab);
        Assert.Contains("Level \"2\"", lab);
    }

    [Fact]
    public void ASkillResetBuysItsItemAndGivesThePointsBackOnlyWhileTheGoldLasts()
    {
        const string Item = Session.Center + "ItemSingle(Clone)/";
        OpenBase(0);
        Assert.True(player.Click(Base + "Base/Info/StrengthenBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "CVSkillPanel(Clone)/ResetBtn"));
        player.Wait(1);
        Assert.Contains("Cost \"500\"", player.Screen());
        Assert.True(player.Click(Item + "UseBtn"));
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(2);
        string reset = player.Screen();
        Assert.Contains("Points \"10\"", reset);
        Assert.Contains("Level \"0/5\"", reset);
        Assert.DoesNotContain("Level \"3/5\"", reset);
        Assert.Contains("Value \"320\"", reset);

        Assert.True(player.Click(Item + "UseBtn"));
        Assert.True(player.Click(Session.Center + "MessageCase(Clone)/OkBtn"));
        player.Wait(1);
        string refused = player.Screen();
        Assert.Contains("Text \"Not enough gold.\"", refused);
        Assert.Contains("Value \"320\"", refused);
    }

    [Fact]
    public void ARepairBeyondTheGoldTheSaleOfACarrierInAFormationAndACarrierWithoutItsPiecesAreRefused()
    {
        OpenBase(0);
        Assert.True(player.Click(Base + "Base/Info/SellBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "CVSellMsgBox(Clone)/OK/OkBtn"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "CVSellMsgBox(Clone)/Again/OkBtn"));
        player.Wait(0.5f);
        Assert.Contains("Only a carrier outside any formation and not under repair can be sold.", player.Screen());
        Assert.True(player.Click(Session.Center + "CVSellMsgBox(Clone)/Again/CancelBtn"));
        CloseAndOpenAgain("CVSellMsgBox(Clone)", "SellBtn");
        player.Wait(1);

        Assert.True(player.Click(Base + "Base/Right"));
        player.Wait(2);
        Assert.True(player.Click(Base + "Base/Right"));
        player.Wait(2);
        Assert.True(player.Click(Base + "Base/Info/RepairBtn"));
        player.Wait(1);
        Assert.Contains("Cost \"1,050\"", player.Screen());
        Assert.True(player.Click(Session.Center + "CVCureBox(Clone)/OkBtn"));
        player.Wait(0.5f);
        string refused = player.Screen();
        Assert.Contains("Not enough gold.", refused);
        Assert.Contains("Hp \"Repaired in 20m 10s\"", refused);
        Assert.Equal("820", player.Find(Top + "Gold/Value").GetComponent<UILabel>().text);
        CloseAndOpenAgain("CVCureBox(Clone)", "RepairBtn");
        // A notice stays 2.5 s; the next one waits for it.
        player.Wait(2.5f);

        Assert.True(player.Click(Base + "Tabs/ResearchTab"));
        player.Wait(1);
        Assert.True(player.Click(Base + "Research/Scroll/Table/CVResearchList30002"));
        player.Wait(0.5f);
        Assert.Contains("Not enough pieces to build this carrier.", player.Screen());
    }

    [Fact]
    public void ExperienceItemsRaiseACarriersLevelWhileTheyLast()
    {
        OpenBase(0);
        GameSendMsg.C2SExpItemUSe(1, 60001, 2);
        player.Wait(1);
        Assert.Equal("Lv.6", player.Find(Base + "Base/Info/Level").GetComponent<UILabel>().text);
        Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(60001));
        GameSendMsg.C2SExpItemUSe(1, 60001, 2);
        player.Wait(1);
        Assert.Contains("You do not have that many of this item.", player.Screen());
        Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(60001));
    }
}
