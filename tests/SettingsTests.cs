/*
 * Checks that Settings.Load returns defaults when nothing is saved, returns what Save wrote, and
 * falls back to defaults when the saved JSON is broken.
 */
using System;
using System.IO;
using Xunit;

namespace HronosTrack;

public class SettingsTests
{
    [Fact]
    public void DefaultsThenKeepsWhatWasSavedAndSurvivesABrokenFile()
    {
        // A fresh config folder, so the user's own settings are never read or written.
        var home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(home);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);

        Assert.Null(Settings.Load().LastFile);
        new Settings { LastFile = "a.hrtrack", SheetsUrl = "http://localhost/s" }.Save();
        var s = Settings.Load();
        Assert.Equal(("a.hrtrack", "http://localhost/s"), (s.LastFile, s.SheetsUrl));

        // A truncated JSON file here must make Load return defaults instead of throwing.
        File.WriteAllText(Path.Combine(home, "HronosTrack", "settings.json"), "{");
        Assert.Null(Settings.Load().LastFile);
    }
}
