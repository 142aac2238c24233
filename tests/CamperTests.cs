/*
 * Drives both scripts through Program.Play inside a fresh temporary working folder, then asserts
 * on the native calls recorded while the lines ran or on entity state afterwards. Each test resets
 * the shared world, so the order of tests does not matter. Recorded slices the global call list
 * from its length before an action, so only that action's calls are compared. Enter is the setup
 * most interior tests share: it drives a camper and holds H until the player stands at the
 * interior entry point. A few tests call FunctionalCampers' text and scaleform helpers directly
 * instead of playing frames.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The stand-in's world is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world and working folder, creates both scripts as the host does
/// and plays lines through the start program.
/// </summary>
public class CamperTests : IDisposable
{
    /// <summary>
    /// The exact string the hint piece formats to, since NativeCall.ToString joins arguments with
    /// ", " inside the parentheses.
    /// </summary>
    private const string Hint = "ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME(Hold ~INPUT_VEH_HEADLIGHT~ whenever you wish to go inside the camper)";
    /// <summary>
    /// Kept as a field so tests can call its helpers directly while the same instance also ticks in
    /// scripts.
    /// </summary>
    private readonly FunctionalCampers campers = new FunctionalCampers();
    private readonly Script[] scripts;
    private readonly string previousFolder = Environment.CurrentDirectory;
    /// <summary>
    /// A random temporary folder becomes the working folder, so the memory file written under
    /// scripts/Camper_Data lands here and is deleted in Dispose.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public CamperTests()
    {
        Directory.CreateDirectory(folder);
        Environment.CurrentDirectory = folder;
        // Clears entities, calls, held keys and the clock that the previous test left; the
        // assembly attribute keeps tests from sharing this global state at the same time.
        Game.Reset();
        scripts = new Script[] { campers, new CampRadarFix() };
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = previousFolder;
        // Recursive, so it also removes the written memory file and the directory that the
        // unwritable-file test creates in its place.
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Read on every use because Game.Reset replaces the player, as the theory that passes its own
    /// model does.
    /// </summary>
    private static Ped Player => Game.Player.Character;

    /// <summary>Returns the calls recorded while the action ran.</summary>
    private static List<string> Recorded(Action action)
    {
        // Calls only grows until Reset, so its count before the action marks where this action's
        // calls begin.
        int first = Function.Calls.Count;
        action();
        // Unlike Main, this keeps duplicates, so tests can count calls that repeat.
        return Function.Calls.Skip(first).Select(c => c.ToString()).ToList();
    }

    /// <summary>Plays the lines and returns the calls recorded while they lasted.</summary>
    private List<string> Play(params string[] lines) => Recorded(() =>
    {
        foreach (string line in lines)
        {
            // A line that Program.Play rejects fails the test, with the line as the message,
            // instead of silently doing nothing.
            Assert.True(Program.Play(line, scripts), line);
        }
    });

    /// <summary>Drives a camper, holds H to go inside and returns the camper.</summary>
    private Vehicle Enter()
    {
        Play("drive camper");
        Vehicle camper = Player.CurrentVehicle;
        Play("hold H 1000");
        // The interior entry point that the following interior tests start from.
        Assert.Equal("(151.38, -1007.73, -100)", Player.Position.ToString());
        return camper;
    }

    /// <summary>
    /// Only models built from a name carry one; a model built from a hash has a null Name and never
    /// matches.
    /// </summary>
    private static bool PropExists(string model) => World.GetAllProps().Any(p => p.Model.Name == model);

    [Fact]
    public void FirstTickReplacesLeftoverPropsWithTheInteriorSet()
    {
        // Health 25 next to 26 at the same spot, and a third prop 20 units further along X, show
        // that only the low-health prop nearby is removed.
        Prop leftover = new Prop(new Model("prop_ld_tooth"), new Vector3(155f, -1003f, -99f)) { Health = 25 };
        Prop healthy = new Prop(new Model("prop_chair_01"), new Vector3(155f, -1003f, -99f)) { Health = 26 };
        Prop far = new Prop(new Model("prop_bin_01"), new Vector3(175f, -1003f, -99f)) { Health = 25 };
        Play("wait 16");
        Assert.False(leftover.Exists());
        Assert.True(healthy.Exists());
        Assert.True(far.Exists());
        foreach (string model in new[] { "prop_plate_03", "v_res_tt_pizzaplate", "v_res_mvasechinese", "prop_cs_hotdog_01",
                                         "prop_cs_burger_01", "v_res_fa_radioalrm", "prop_radio_01", "prop_ld_health_pack" })
        {
            Assert.True(PropExists(model), model);
        }
        // Exactly one second hotdog must exist, and its Z is compared as an exact float.
        Assert.Equal(-101.31f, World.GetAllProps().Single(p => p.Model.Name == "prop_cs_hotdog_02").Position.Z);
    }

    [Fact]
    public void HoldingHInACamperGoesInsideOnceItIsHeldLongEnough()
    {
        Assert.Contains(Hint, Play("drive camper"));
        // Two 800 ms holds with a frame released between them must not be enough, so a release
        // restarts the hold.
        Play("hold H 800", "wait 16", "hold H 800");
        Assert.True(Player.IsInVehicle());
        Play("hold H 1000");
        Assert.False(Player.IsInVehicle());
        Assert.Equal("(151.38, -1007.73, -100)", Player.Position.ToString());
        // Entering writes the memory file, and its first line is compared exactly as it is stored.
        Assert.Equal("c8x65f3", File.ReadAllLines(Path.Combine("scripts", "Camper_Data", "camper_memory.ini"))[0]);
        // After the first entry, driving a camper again no longer shows the hint.
        Assert.DoesNotContain(Hint, Play("drive camper"));
    }

    [Fact]
    public void EnteringGoesOnWhenTheMemoryFileCannotBeWritten()
    {
        // A directory placed at the memory file's path makes writing it fail, yet the fade-in and
        // the move must still happen.
        Directory.CreateDirectory(Path.Combine("scripts", "Camper_Data", "camper_memory.ini"));
        Play("drive camper");
        Assert.Contains("DO_SCREEN_FADE_IN(450)", Play("hold H 1000"));
        Assert.Equal("(151.38, -1007.73, -100)", Player.Position.ToString());
    }

    [Fact]
    public void HoldingHInAnotherVehicleDoesNothing()
    {
        // faggio hashes to a different model than camper, so neither the hint nor the fade-out may
        // appear.
        List<string> calls = Play("drive faggio", "hold H 1000");
        Assert.DoesNotContain(Hint, calls);
        Assert.DoesNotContain("DO_SCREEN_FADE_OUT(700)", calls);
        Assert.True(Player.IsInVehicle());
    }

    [Theory]
    [InlineData("player_zero", "MICHAEL_NORMAL")]
    [InlineData("player_one", "FRANKLIN_NORMAL")]
    [InlineData("player_two", "TREVOR_NORMAL")]
    [InlineData("a_m_y_hipster_01", null)]
    public void EatingTakesBothHotdogsAndRestoresThePlayer(string model, string voice)
    {
        // The player model decides the eating voice; a model outside the three named ones must
        // produce no eat speech at all.
        Game.Reset(model);
        Vehicle camper = Enter();
        List<string> calls = Play("at 154.28 -1007.17 -99", "hold E 50");
        Assert.False(PropExists("prop_cs_hotdog_01") || PropExists("prop_cs_hotdog_02"));
        // Stamina and special ability take the Player's handle while speech takes the ped's
        // handle; both come from NewHandle, so they differ.
        Assert.Contains("RESTORE_PLAYER_STAMINA(" + Game.Player.Handle + ", 1)", calls);
        Assert.Contains("SPECIAL_ABILITY_CHARGE_ABSOLUTE(" + Game.Player.Handle + ", 100, True, 0)", calls);
        List<string> speech = calls.Where(c => c.StartsWith("PLAY_PED_AMBIENT_SPEECH_WITH_VOICE")).ToList();
        Assert.Equal(voice == null ? new string[0] : new[] { $"PLAY_PED_AMBIENT_SPEECH_WITH_VOICE({Player.Handle}, GENERIC_EAT, {voice}, SPEECH_PARAMS_FORCE_NORMAL, 0)" }, speech);

        // The door spot returns the player to the driver's seat, and holding H again must bring
        // back both hotdogs.
        Play("at 151.22 -1008.06 -99", "hold E 50", "hold H 1000");
        Assert.True(PropExists("prop_cs_hotdog_01") && PropExists("prop_cs_hotdog_02"));
    }

    [Fact]
    public void HealingFillsHealthOnceAndTheHealthPackIsGone()
    {
        Enter();
        Player.Health = 50;
        Play("at 151.05 -1001.79 -99", "hold E 50");
        Assert.Equal(200, Player.Health);
        Assert.False(PropExists("prop_ld_health_pack"));
        // A second E at the same spot leaves health at 50, which shows the pack heals only once.
        Player.Health = 50;
        Play("hold E 50");
        Assert.Equal(50, Player.Health);
    }

    [Fact]
    public void ShowerLeavesThePlayerOutsideTheStall()
    {
        Enter();
        List<string> calls = Play("at 155.2493 -1000.083 -99", "hold E 50");
        Assert.Contains("RESET_PED_VISIBLE_DAMAGE(Ped " + Player.Handle + ")", calls);
        Assert.Equal("(153.38, -1000.89, -100)", Player.Position.ToString());
        // Checked on the record because Delete never removes the player's own ped, so Exists could
        // not show it.
        Assert.DoesNotContain("Entity.Delete(Ped " + Player.Handle + ")", calls);
    }

    [Fact]
    public void CouchSitsOnEAndGetsUpOnF()
    {
        Enter();
        List<string> calls = Play("at 154.63 -1002.73 -99", "hold E 50");
        // Matched by prefix because the remaining arguments are speeds, duration, flags and rate.
        Assert.Contains(calls, c => c.StartsWith("TASK_PLAY_ANIM(Ped " + Player.Handle + ", missheistdocks2aleadinoutlsdh_2a_int, sitting_loop_wade"));
        // Sitting adds exactly one fully transparent prop_ld_tooth, and getting up with F deletes
        // it.
        Prop anchor = World.GetAllProps().Single(p => p.Model.Name == "prop_ld_tooth");
        Assert.Equal(0, anchor.Opacity);
        Assert.Contains("ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME(Press ~INPUT_ENTER~ to get up)", Play("wait 16"));
        Play("hold F 50");
        Assert.False(anchor.Exists());
        Assert.Equal("(154.25, -1002.8, -100)", Player.Position.ToString());
    }

    [Theory]
    [InlineData("154 -1005.8 -99")]
    [InlineData("152.9 -1004.5 -99")]
    public void SleepingMovesTheClockOnAndClearsOtherPeds(string bedSide)
    {
        Enter();
        // A non-player ped in the interior that sleeping must delete.
        Ped visitor = new Ped(new Model("a_m_y_hipster_01"), new Vector3(151f, -1005f, -99f));
        List<string> calls = Play("at " + bedSide, "hold E 50");
        // Exactly one clock advance per sleep, even though the E hold spans several frames.
        Assert.Equal(new[] { "ADD_TO_CLOCK_TIME(8, 2, 15)" }, calls.Where(c => c.StartsWith("ADD_TO_CLOCK_TIME")));
        Assert.Equal("(152.67, -1004.45, -100)", Player.Position.ToString());
        Assert.False(visitor.Exists());
        Assert.DoesNotContain("Entity.Delete(Ped " + Player.Handle + ")", calls);
    }

    private static IEnumerable<string> RadioCalls(List<string> calls) =>
        calls.Where(c => c.StartsWith("SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY")).Distinct();

    [Fact]
    public void RadioPlaysOnlyWhileOnAndInside()
    {
        Enter();
        List<string> calls = Play("at 150.81 -1005.19 -99", "hold E 50");
        Assert.Contains("SET_RADIO_TO_STATION_INDEX(12)", calls);
        Assert.Equal(new[] { "SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY(True)" }, RadioCalls(Play("wait 48")));
        Play("hold F 50");
        Assert.Equal(new[] { "SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY(False)" }, RadioCalls(Play("wait 48")));
        Play("hold E 50");
        // After E turns the radio on again, walking out to x 190 must disable it.
        Assert.Equal(new[] { "SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY(False)" }, RadioCalls(Play("at 190 -1005 -99", "wait 48")));
    }

    [Fact]
    public void CamperDestroyedWhileInsideKillsThePlayerOnce()
    {
        Enter();
        // wreck sets the last driven camper's health to 0, and 500 ms lets the explosions play:
        // one grenade effect and three petrol-pump effects.
        List<string> calls = Play("wreck", "wait 500");
        Assert.Equal(0, Player.Health);
        Assert.Single(calls, c => c.Contains("exp_grd_grenade_lod"));
        Assert.Equal(3, calls.Count(c => c.Contains("exp_grd_petrol_pump")));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DoorPutsThePlayerBackInTheDriversSeatWhileTheCamperIsThere(bool camperGone)
    {
        Vehicle camper = Enter();
        // With the camper deleted, the prompt still shows, but the player stays on foot and
        // gravity is not zeroed.
        if (camperGone) camper.Delete();
        List<string> calls = Play("at 151.22 -1008.06 -99", "hold E 50");
        Assert.Contains("ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME(Press ~INPUT_CONTEXT~ to get back into the driver's seat)", calls);
        Assert.Equal(camperGone ? null : camper, Player.CurrentVehicle);
        Assert.Equal(!camperGone, calls.Contains("SET_GRAVITY_LEVEL(0)"));
    }

    [Fact]
    public void WalkingFarFromTheInteriorEndsTheInsideState()
    {
        Enter();
        // At x 170, about 18.8 from the entry point, control 44 is still disabled; at x 181, about
        // 29.7 away, gravity is zeroed and the inside state ends.
        Assert.Contains("DISABLE_CONTROL_ACTION(0, 44, True)", Play("at 170 -1005.19 -99"));
        Assert.Contains("SET_GRAVITY_LEVEL(0)", Play("at 181 -1005.19 -99"));
        // Coming back to the entry point without H must not disable control 44 again.
        Assert.DoesNotContain("DISABLE_CONTROL_ACTION(0, 44, True)", Play("at 151.38 -1007.73 -100", "wait 48"));
    }

    [Theory]
    [InlineData("152.61 -1004.57 -91", "False")]
    [InlineData("152.61 -1004.57 -90", "True")]
    public void RadarIsHiddenOnlyWithinNineOfTheInterior(string position, string shown)
    {
        // That number is not named in the Hash enum, so it is recorded as 0x plus sixteen hex
        // digits; Z values one unit apart fall on either side of the limit.
        Assert.Equal("0xA0EBB943C300E693(" + shown + ")", Play("at " + position).Last(c => c.StartsWith("0x")));
    }

    [Fact]
    public void TextIsSlicedIntoPiecesOfAtMost99Bytes()
    {
        string ascii = new string('a', 150);
        // 150 ASCII bytes are cut into 99 and 51.
        Assert.Equal(new[] { 99, 51 }, FunctionalCampers.ToSlicedStrings(ascii).Select(s => s.Length));
        string wide = new string('a', 98) + "éb";
        // é takes two UTF-8 bytes, so 98 a's plus é would make 100 bytes; the cut falls before é,
        // leaving 98 a's and then "éb".
        string[] pieces = FunctionalCampers.ToSlicedStrings(wide);
        Assert.Equal(new[] { new string('a', 98), "éb" }, pieces);
        // Null and empty text both give no pieces.
        Assert.Empty(FunctionalCampers.ToSlicedStrings(null));
        Assert.Empty(FunctionalCampers.ToSlicedStrings(""));
    }

    [Fact]
    public void TextCommandsSendEveryPieceBetweenBeginAndEnd()
    {
        string text = new string('a', 150);
        string[] pieces = { "ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME(" + new string('a', 99) + ")", "ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME(" + new string('a', 51) + ")" };
        // Each command sends every piece between its begin call, labelled CELL_EMAIL_BCON, and its
        // own fixed end call.
        Assert.Equal(new[] { "BEGIN_TEXT_COMMAND_DISPLAY_HELP(CELL_EMAIL_BCON)" }.Concat(pieces).Concat(new[] { "END_TEXT_COMMAND_DISPLAY_HELP(0, False, True, -1)" }),
                     Recorded(() => campers.ShowHelpTxt(text)));
        Assert.Equal(new[] { "BEGIN_TEXT_COMMAND_PRINT(CELL_EMAIL_BCON)" }.Concat(pieces).Concat(new[] { "END_TEXT_COMMAND_PRINT(100000, True)" }),
                     Recorded(() => campers.ShowSubtitle(text)));
        Assert.Equal(new[] { "BEGIN_TEXT_COMMAND_THEFEED_POST(CELL_EMAIL_BCON)" }.Concat(pieces)
                         .Concat(new[] { "END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT(CHAR_LESTER, CHAR_LESTER, True, 2, Title, Sender)" }),
                     Recorded(() => campers.ShowLongFeedMessage(text, "Title", "Sender")));
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 6)]
    public void BigMessageShowsUntilItsDurationHasPassed(bool show, int style)
    {
        // The clock stands near 16 here, so a 100 ms message lasts to about 116: after 96 more ms
        // it is still drawn, after 48 more it transitions out, and after that nothing is recorded.
        Play("wait 16");
        List<string> calls = Recorded(() =>
        {
            // Show and StartScaleform differ only in the style argument, 6 versus 1.
            if (show) campers.Show("Rested", "Sub", 100);
            else campers.StartScaleform("Rested", "Sub", 100);
        });
        Assert.Equal(new[] { "Scaleform.RequestMovie(MP_BIG_MESSAGE_FREEMODE)",
                             $"Scaleform.CallFunction(MP_BIG_MESSAGE_FREEMODE, SHOW_SHARD_CENTERED_MP_MESSAGE, Rested, Sub, {style}, 2)" }, calls);
        calls = Play("wait 96");
        Assert.Contains("Scaleform.Render2D(MP_BIG_MESSAGE_FREEMODE)", calls);
        Assert.DoesNotContain("Scaleform.CallFunction(MP_BIG_MESSAGE_FREEMODE, TRANSITION_OUT)", calls);
        calls = Play("wait 48");
        Assert.Equal("Scaleform.CallFunction(MP_BIG_MESSAGE_FREEMODE, TRANSITION_OUT)", calls.Last(c => c.StartsWith("Scaleform")));
        Assert.DoesNotContain(Play("wait 48"), c => c.StartsWith("Scaleform"));
    }
}
