using Xunit;

/// <summary>
/// Settings: the music switch of the More menu's Music panel turns the music off, and
/// the choice is still there after the program starts again; the confirm switch turns the
/// asking before gold is spent off and on, each time as the server answers.
/// </summary>
[Collection("engine")]
public class SettingsTests
{
    const string Panel = Session.Center + "MusicVolumeControlPanel(Clone)/";

    static string OpenMusicPanel(Player player)
    {
        Session.OpenMore(player, "Music");
        player.Wait(1);
        return player.Find(Panel + "BgSwitch/Track").GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void TurningTheMusicOffLastsAcrossARestart()
    {
        Player player = Session.EnterCity();
        string on = OpenMusicPanel(player);
        Assert.True(player.Click(Panel + "BgSwitch"));
        string off = player.Find(Panel + "BgSwitch/Track").GetComponent<UISprite>().spriteName;
        Assert.NotEqual(on, off);
        player.Stop();

        player = Session.EnterCity(keepData: true);
        Assert.Equal(off, OpenMusicPanel(player));
        Assert.Equal(on, player.Find(Panel + "SoundSwitch/Track").GetComponent<UISprite>().spriteName);
        player.Stop();
    }

    [Fact]
    public void TheConfirmSwitchTurnsAskingOffAndOnAsTheServerAnswers()
    {
        const string confirm = Session.Center + "ReconfirmControlPanel(Clone)/Switch";
        Player player = Session.EnterCity();
        Session.OpenMore(player, "Confirm spending");
        player.Wait(1);
        Assert.Equal("On", player.Find(confirm + "/State").GetComponent<UILabel>().text);

        Assert.True(player.Click(confirm));
        player.Wait(1);
        Assert.Equal("Off", player.Find(confirm + "/State").GetComponent<UILabel>().text);

        Assert.True(player.Click(confirm));
        player.Wait(1);
        Assert.Equal("On", player.Find(confirm + "/State").GetComponent<UILabel>().text);
        player.Stop();
    }
}
