/*
 * Checks that Read finds a key only under its own section, and that it returns an empty string for
 * a key in another section or for a missing file.
 */
using HarvestAndTrustee;
using System.IO;
using Xunit;
public class IniFileTests
{
    [Fact]
    public void ReadsOnlyTheKeyUnderItsSectionAndEmptyWhenMissing()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "[Other]\nLoot=Gold\n[Settings]\nMode=1\n");
        Assert.Equal("", new IniFile(path).Read("Loot", "Settings"));
        Assert.Equal("1", new IniFile(path).Read("Mode", "Settings"));
        Assert.Equal("", new IniFile(path + ".missing").Read("Mode", "Settings"));
    }
}
