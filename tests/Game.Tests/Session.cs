using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;
using Xunit.Sdk;

[assembly: Session.NoExceptionLogged]

/// <summary>
/// Starts the program with the server stand-in in a fresh data folder, and logs in as the world
/// file's device account dev-001 up to the city screen, by the clicks a player makes.
/// </summary>
public static class Session
{
    public const string Bar = "UIRoot/Camera/WorldUIMain/BottomUI/BottomCityPanel/";
    public const string Center = "UIRoot/Camera/WorldUIMain/AnchorCenterCity/";

    /// <summary>Fails a test in which the program logged an exception (a line of standard error that names an Exception).</summary>
    public class NoExceptionLoggedAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            Errors.Watch();
        }

        public override void After(MethodInfo methodUnderTest)
        {
            string first = Errors.FirstException;
            Assert.True(first == null, "the program logged " + first);
        }
    }

    /// <summary>Standard error as the program writes it, passed on, with the first exception kept.</summary>
    class Errors : TextWriter
    {
        static Errors watcher;
        readonly TextWriter inner = Console.Error;
        string first;

        public static string FirstException => watcher.first;

        public static void Watch()
        {
            watcher ??= new Errors();
            watcher.first = null;
            Console.SetError(TextWriter.Synchronized(watcher));
        }

        public override Encoding Encoding => inner.Encoding;

        public override void Write(char value) => inner.Write(value);

        public override void WriteLine(string value)
        {
            if (first == null && value != null && value.Contains("Exception"))
            {
                first = value;
            }
            inner.WriteLine(value);
        }
    }

    public static Player Start()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
        return Player.Start(true);
    }

    /// <summary>
    /// Logs in to the city with a device code; keepData starts again in the data folder of the run before.
    /// </summary>
    public static Player EnterCity(bool keepData = false, string deviceCode = "dev-001")
    {
        Player player = keepData ? Player.Start(true) : Start();
        LogIn(player, deviceCode);
        return player;
    }

    /// <summary>From the login screen of a new start, logs in with a device code up to the city.</summary>
    public static void LogIn(Player player, string deviceCode)
    {
        const string login = "UIRoot/Camera/LoginMain/LoginUI/";
        for (int i = 0; i < 60 && player.Find(login + "LoginDeviceTestUI/DeviceCode") == null; i++)
        {
            player.Wait(0.1f);
        }
        player.Type(login + "LoginDeviceTestUI/DeviceCode", deviceCode);
        player.Click(login + "LoginDeviceTestUI/EnterGameBtn");
        player.Wait(1);
        player.Click(login + "EnterGameByInputBtn");
        player.Wait(2);
    }

    /// <summary>Clicks the object at the path, which must take the click, and runs the seconds.</summary>
    public static void Tap(this Player player, string path, float seconds = 1)
    {
        Assert.True(player.Click(path), path);
        player.Wait(seconds);
    }

    /// <summary>Opens the More menu and clicks its tile with that label, wherever the More table puts it.</summary>
    public static void OpenMore(Player player, string tile)
    {
        player.Click(Bar + "More");
        player.Wait(1);
        bool found = false;
        foreach (UILabel desc in player.Find(Center + "MoreUI(Clone)/Scroll/Table").GetComponentsInChildren<UILabel>())
        {
            if (desc.text == tile)
            {
                found = UICamera.Click(desc.transform.parent.gameObject);
            }
        }
        Assert.True(found, tile);
        player.Frame();
    }
}
