using System;
using UnityEngine;
using Xunit;

public class FoundationTests
{
    [Fact]
    public void SafePlayerPrefsReadsOnlyAStoredOneAsTrueAndDefaultsMissingKeys()
    {
        TestScene.Boot();
        PlayerPrefs.SetInt("flag", 1);
        Assert.True(SafePlayerPrefs.GetBool("flag", false));
        foreach (int other in new[] { 0, 2, -1 })
        {
            PlayerPrefs.SetInt("flag", other);
            Assert.False(SafePlayerPrefs.GetBool("flag", true));
        }
        Assert.True(SafePlayerPrefs.GetBool("missing", true));
        Assert.Equal(7, SafePlayerPrefs.GetInt("missing", 7));
        Assert.Equal("none", SafePlayerPrefs.GetString("missing", "none"));
        Assert.Null(SafePlayerPrefs.SafePlayerPrefsGetDateTime("missing", null));
    }

    [Fact]
    public void SafePlayerPrefsSavedValuesSurviveANewProcess()
    {
        string dir = TestScene.Boot();
        DateTime when = new DateTime(2021, 3, 4, 17, 5, 6);
        SafePlayerPrefs.SetBool("sound", true);
        SafePlayerPrefs.SetDateTime("lastPlayed", when);

        TestScene.Boot(dir);
        Assert.True(SafePlayerPrefs.GetBool("sound", false));
        Assert.Equal(when, SafePlayerPrefs.SafePlayerPrefsGetDateTime("lastPlayed", null));
    }

    [Fact]
    public void DateTimeExtensionRoundTripsAndGivesMinValueForBadText()
    {
        TestScene.Boot();
        DateTime when = new DateTime(2020, 12, 31, 23, 59, 58);
        Assert.Equal(when, when.FormattedString().DateFromString());
        Assert.Equal(DateTime.MinValue, "not a date".DateFromString());
    }
}
