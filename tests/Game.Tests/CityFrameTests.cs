using System;
using Xunit;

/// <summary>
/// The common window frame: the close button of a window's title frame closes the window,
/// and the bottom bar's tab opens it again.
/// </summary>
[Collection("engine")]
public class CityFrameTests : IDisposable
{
    Player player = Session.EnterCity();

    public void Dispose()
    {
        player.Stop();
    }

    [Fact]
    public void TheFramesCloseButtonClosesTheWindow()
    {
        const string quests = Session.Center + "QuestMainPanel(Clone)";
        Assert.True(player.Click(Session.Bar + "Quest"));
        player.Wait(1);
        Assert.NotNull(player.Find(quests));
        Assert.True(player.Click(quests + "/Title/CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(quests));

        Assert.True(player.Click(Session.Bar + "More"));
        player.Wait(1);
        Assert.True(player.Click(Session.Center + "MoreUI(Clone)/Title/CloseBtn"));
        player.Wait(1);
        Assert.Null(player.Find(Session.Center + "MoreUI(Clone)"));

        Assert.True(player.Click(Session.Bar + "Quest"));
        player.Wait(1);
        Assert.NotNull(player.Find(quests));
    }
}
