using System;
using Xunit;

/// <summary>
/// The wonder: the world map's Wonder button brings the view to the wonder in the middle of the map; a
/// click on its tile opens the wonder's window, filled from the server's tile change (its holder, its buttons),
/// whose Bookmark opens the bookmark window at its place, whose Rewards button opens the reward tiers with the player's score, and whose Titles button the honorary titles.
/// </summary>
[Collection("engine")]
public class WonderTests : IDisposable
{
    const string Wonder = "UIRoot/Camera/WorldUIMain/WorldScene/WorldMiralceUIPlace/WorldMiralceUI(Clone)/";
    const string Center = "UIRoot/Camera/WorldUIMain/AnchorCenterCity/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    void OpenWonder()
    {
        Assert.True(player.Click(Session.Bar + "MainBtn"));
        player.Wait(2);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/Top/TopWorldUI/GotoWonder"));
        player.Wait(2);
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/WorldScene/Lands/Land_600_600"));
        player.Wait(2);
    }

    [Fact]
    public void TheWonderShowsItsHolderAndItsRewardsFollowTheScore()
    {
        OpenWonder();
        string wonder = player.Screen();
        Assert.Contains("Pos \"(600,600)\"", wonder);
        Assert.Contains("Alliance \"(RFS)Reef Sentinels\"", wonder);
        Assert.Contains("Player \"Captain Ibarra\"", wonder);
        Assert.Contains("Name \"Attack\"", wonder);
        // Bookmark opens the bookmark window at the wonder's place once the wonder window's tween ends.
        Assert.True(player.Click(Wonder + "Info/Bookmark"));
        player.Wait(2);
        Assert.Contains("Position \"X:601 Y:601\"", player.Screen());
        Assert.True(player.Click(Center + "WorldCollectEditUI(Clone)/CloseBtn"));
        player.Wait(1);
        Assert.True(player.Click(Wonder + "Bt5/Slot2/MiracleBtInfo(Clone)"));
        player.Wait(2);
        string reward = player.Screen();
        Assert.Contains("Value \"1000\"", reward);
        // 1000 points lie between the 800 and 1500 tiers: (1000 - 800) / (1500 - 800) / 5 + 0.4
        Assert.Equal(0.457f, player.Find(Center + "MiracleRewardUI(Clone)/Track/Slider").GetComponent<UISlider>().value, 3);
        Assert.Contains("Name \"Champion reward\"", reward);
        Assert.Contains("Title \"Defeat a pirate fleet\"", reward);
    }

    [Fact]
    public void TheTitlesListTheHonoraryTitlesAndTheAttackNeedsACommandCenter()
    {
        OpenWonder();
        Assert.True(player.Click(Wonder + "Bt5/Slot3/MiracleBtInfo(Clone)"));
        player.Wait(1);
        Assert.Contains("Your command center is not high enough to fight at the wonder.", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/WorldScene/Lands/Land_600_600"));
        player.Wait(2);
        Assert.True(player.Click(Wonder + "Bt5/Slot5/MiracleBtInfo(Clone)"));
        player.Wait(2);
        Assert.True(player.Click(Center + "MiracleDesNameUI(Clone)/Titles/Title1"));
        player.Wait(1);
        string titles = player.Screen();
        Assert.Contains("Name \"Captain\"", titles);
        Assert.Contains("TitleInfo \"March speed +10%\"", titles);
    }
}
