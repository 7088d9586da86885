using System;
using Xunit;

/// <summary>
/// Quests: the city shows the recommended quest and its finger; the Quests tab lists the
/// empire quests by category; a finished quest's detail collects its reward from the server once.
/// </summary>
[Collection("engine")]
public class QuestTests : IDisposable
{
    const string List = Session.Center + "QuestMainPanel(Clone)/Empire/Scroll/Grid/";
    const string Detail = Session.Center + "QuestDetail(Clone)/";

    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheQuestListADetailAndCollectingItsReward()
    {
        Assert.Contains("Text \"Read the mail from headquarters\"", player.Screen());
        Assert.True(player.Click("UIRoot/Camera/WorldUIMain/BottomUI/QuestView/Quest"));
        player.Wait(1);
        Assert.Contains("QuestFinger(Clone) finger", player.Screen());

        Assert.True(player.Click(Session.Bar + "Quest"));
        player.Wait(1);
        string list = player.Screen();
        Assert.Contains("Name \"Recommended\"", list);
        Assert.Contains("Name \"Base\"", list);
        Assert.Contains("Name \"A stronger base\"", list);
        Assert.Contains("Name \"A bigger dock\"", list);
        Assert.True(player.Click(List + "Item3001"));
        player.Wait(1);
        string detail = player.Screen();
        Assert.Contains("Label \"2/2\"", detail);
        Assert.Contains("Num \"+5,000\"", detail);
        Assert.Contains("Name \"Gold\"", detail);
        Assert.Contains("Name \"1-Hour Speed-Up\"", detail);
        Assert.True(player.Click(Detail + "Collect"));
        player.Wait(2);
        string after = player.Screen();
        Assert.Contains("Value \"69.5K\"", after);
        Assert.DoesNotContain("A stronger base", after);
        Assert.Contains("Name \"Food for the fleet\"", after);
    }

    [Fact]
    public void AnUnfinishedQuestCannotBeCollectedAndARewardComesOnce()
    {
        Assert.True(player.Click(Session.Bar + "Quest"));
        player.Wait(1);
        // The recommended quest (Mail call) is not finished: its Collect button stays disabled.
        Assert.True(player.Click(List + "Item1001"));
        player.Wait(1);
        Assert.Contains("Title \"Mail call\"", player.Screen());
        Assert.False(player.Click(Detail + "Collect"));
        // The server refuses what the buttons would not send: an unfinished quest, a second collect.
        GameSendMsg.C2SDeliverMission(1, 5001);
        GameSendMsg.C2SDeliverMission(1, 1001);
        GameSendMsg.C2SDeliverMission(1, 1001);
        player.Wait(2);
        Assert.Contains("Value \"69.5K\"", player.Screen());
        Assert.Contains(1001, Game.QuestMgr.FinishedQuestList);
        Assert.DoesNotContain(5001, Game.QuestMgr.FinishedQuestList);
    }
}
