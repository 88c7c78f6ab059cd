/*
 * Runs the script against the stub world. Each test resets the host, fixes the random draw, writes
 * a settings ini with the chosen Loot value into a fresh temporary game folder, creates the script
 * there and drives it frame by frame through Host.Frame. It then reads the world's props, blips
 * and peds in creation order to check what F10 spawned, what the first shot changed and how Loot
 * picks the stacks.
 */
using GTA;
using GTA.Native;
using System;
using System.IO;
using System.Linq;
using Xunit;
// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class ScriptTests
{
    /// <summary>
    /// A draw fixed at d, held below the end of the range asked for.
    /// </summary>
    private class Draw : Random
    {
        private int d;
        public Draw(int d)
        {
            this.d = d;
        }
        public override int Next(int minValue, int maxValue)
        {
            // The stub's native passes max + 1, so maxValue - 1 is the top of the range; for
            // Next(0, 4), a fixed d of 7 gives 3.
            return Math.Min(d, maxValue - 1);
        }
    }
    /// <summary>
    /// Creates the script as the host does, in a game folder whose settings hold loot.
    /// </summary>
    private static void start(string loot, int draw)
    {
        Host.Reset();
        Function.Random = new Draw(draw);
        // A random folder name gives each test its own game folder, so it never reads an ini left
        // by an earlier test, and File.Copy finds no alarm.wav already there.
        string game = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string folder = Path.Combine(game, "scripts", "HarvestAndTrustee");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "HarvestAndTrustee.ini"), "[Settings]\nLoot=" + loot + "\n");
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "alarm.wav"), Path.Combine(folder, "alarm.wav"));
        // The directory must change before the constructor runs, because the script opens its ini
        // by a path relative to the working directory.
        Directory.SetCurrentDirectory(game);
        new HarvestAndTrustee.HarvestAndTrustee();
    }
    private static Ped[] peds()
    {
        return World.Entities.OfType<Ped>().ToArray();
    }
    [Fact]
    public void F10StocksTheVaultAndStaffsTheBankOncePerRun()
    {
        start("Cash", 3);
        Host.Frame("F10");
        string cabinet = "ch_prop_ch_sec_cabinet_01e", cash = "h4_prop_h4_cash_stack_01a";
        Assert.Equal(new[] { cabinet, cabinet, cabinet, cash, cash, cash, cash }, World.Entities.OfType<Prop>().Select(p => p.Model.Name));
        Assert.Equal(new[] { 730, 730, 730, 272, 272, 272, 272 }, World.Blips.Select(b => (int)b.Sprite));
        Assert.Equal(new[] { "a_f_y_business_04", "a_f_y_business_04", "a_f_o_salton_01", "a_f_o_salton_01", "s_m_m_security_01", "s_m_m_security_01" }, peds().Select(p => p.Model.Name));
        // Skip(4) passes over the four staff, leaving the two guards: before any alarm, the first
        // holds an AssaultSMG and the second is unarmed.
        Assert.Equal(new[] { WeaponHash.AssaultSMG, WeaponHash.Unarmed }, peds().Skip(4).Select(p => p.Weapons.Current.Hash).ToArray());
        // A second F10 while the run is on must add nothing: 7 props plus 6 peds still make 13
        // entities, and there are still 7 blips.
        Host.Frame("F10");
        Assert.Equal(13, World.Entities.Count);
        Assert.Equal(7, World.Blips.Count);
    }
    [Fact]
    public void TheFirstShotOfARunTripsTheAlarm()
    {
        start("Cash", 3);
        Host.Frame("shoot");
        // A shot before F10 leaves the wanted level at 0, because the alarm trips only while a run
        // is on.
        Assert.Equal(0, Game.Player.WantedLevel);
        Host.Frame("F10");
        Host.Frame("shoot");
        Assert.Equal(3, Game.Player.WantedLevel);
        Assert.All(peds().Take(4), p => Assert.Equal("Cower(-1)", p.Task.Last));
        Assert.All(peds().Skip(4), p => Assert.Equal("FightAgainst(player_zero)", p.Task.Last));
        // After the alarm, the guard that was unarmed holds a Pistol.
        Assert.Equal(new[] { WeaponHash.AssaultSMG, WeaponHash.Pistol }, peds().Skip(4).Select(p => p.Weapons.Current.Hash).ToArray());
    }
    /// <summary>
    /// Under Random, draws of 6 and 7 fall on either side of the cash and gold split, and an
    /// unknown value such as Csah gives cash.
    /// </summary>
    [Theory]
    [InlineData("Cash", 3, "h4_prop_h4_cash_stack_01a", 272, "Cash")]
    [InlineData("Gold", 3, "h4_prop_h4_gold_stack_01a", 618, "Gold")]
    [InlineData("Random", 6, "h4_prop_h4_cash_stack_01a", 272, "Cash")]
    [InlineData("Random", 7, "h4_prop_h4_gold_stack_01a", 618, "Gold")]
    [InlineData("Csah", 3, "h4_prop_h4_cash_stack_01a", 272, "Cash")]
    public void TheLootStacksAndTheirBlipsFollowTheLootSetting(string loot, int draw, string model, int sprite, string label)
    {
        start(loot, draw);
        Host.Frame("F10");
        // Skip(3) passes over the three cabinets and their blips, so only the four stacks and
        // their blips are checked against the expected model, sprite and name.
        Assert.All(World.Entities.OfType<Prop>().Skip(3), p => Assert.Equal(model, p.Model.Name));
        Assert.All(World.Blips.Skip(3), b => Assert.Equal(sprite + " " + label, (int)b.Sprite + " " + b.Name));
    }
}
