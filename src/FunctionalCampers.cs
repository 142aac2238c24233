/*
 * Turns any vehicle of the "camper" model into an enterable room at fixed coordinates below the
 * map, with food, a health pack, a shower, a couch, a bed and a radio. OnTick drives everything:
 * it renders any pending shard, runs Cleanup on the first tick to spawn the furniture, then, while
 * inCamper is set, checks the player's position against hardcoded points and boxes and starts the
 * matching sequence. Outside, holding H in a camper for 0.9 s teleports the player in and stores
 * that vehicle in lastCamper so the door prompt can warp them back. Sequences block the script
 * with Wait, so the rest of OnTick waits for them.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GTA.UI;
using System.IO;
using System.Linq;
using System.Media;

/// <summary>
/// All state lives in fields of this instance, so a new instance starts with inCamper false; a
/// player already standing in the room gets no prompts until they enter again from a camper,
/// because the outside branch of OnTick returns whenever they are not in a vehicle.
/// </summary>
public class FunctionalCampers : Script
{
    /// <summary>
    /// Invisible (opacity 0) prop the player is attached to while sitting; spawned on each sit and
    /// deleted on getting up.
    /// </summary>
    private Prop couchAnchor;
    /// <summary>
    /// Furniture props spawned by Cleanup. Every prop this script creates gets health 25, the value
    /// Cleanup later uses to find and delete leftovers near the room.
    /// </summary>
    private Prop plate;
    private Prop pizzaPlate;
    private Prop vase;
    private Prop hotdog;
    private Prop burger;
    private Prop clockRadio;
    private Prop radio;
    /// <summary>
    /// Spawned only by Cleanup and deleted after one use; room entry does not respawn it, so
    /// healing works once per script start.
    /// </summary>
    private Prop healthPack;
    /// <summary>
    /// Invisible anchor for SleepSequence, spawned at its start and deleted before the player is
    /// moved off the bed.
    /// </summary>
    private Prop bedAnchor;
    /// <summary>
    /// Spawned two units below hotdog, out of sight, until StartEatingSequence attaches it to the
    /// hand for the second bite.
    /// </summary>
    private Prop secondHotdog;
    private Ped p1;
    private Ped p2;
    private Ped p3;
    private Ped p4;
    private Ped p5;
    private Ped p6;
    private Ped p7;
    private Ped p8;
    private Ped p9;
    private Ped p10;
    private Ped p11;
    private Ped p12;
    private Ped p13;
    private Ped p14;
    private Ped p15;
    private Ped p16;
    private Ped p17;
    private Ped p18;
    private Ped p19;
    private Ped p20;
    /// <summary>
    /// Both in Game.GameTime milliseconds; Update ends the shard once their difference is exceeded.
    /// </summary>
    private int displayDuration;
    private int displayStart;
    /// <summary>
    /// Non-null only while a big-message shard is showing; Update renders it and then drops it when
    /// its time is up.
    /// </summary>
    private Scaleform scaleform;
    private int cutscene1 = -1;
    private int cutscene2 = -1;
    private int cutscene3 = -1;
    private int cutscene4 = -1;
    private int cutscene5 = -1;
    private int cutscene6 = -1;
    private float holdTimer = 0f;        // Accumulates hold time for H
    private const float HoldDuration = 0.9f;      // Required hold time in seconds 
    /// <summary>
    /// Camper the player entered from. Marked persistent on entry; the door prompt warps the player
    /// back into it, and if it is destroyed while the player is inside, the player is killed.
    /// </summary>
    private Vehicle lastCamper;
    /// <summary>
    /// True only while the player is in the room; gates every interaction and the door prompt.
    /// Cleared by the door or by moving more than 30 units from the room.
    /// </summary>
    private bool inCamper = false;
    private readonly Vector3 camperInterior = new Vector3(151.38f, -1007.73f, -100f);
    private readonly Vector3 camperDoor = new Vector3(151.22f, -1008.06f, -99f);
    private bool onCouch = false;
    /// <summary>
    /// Set by the radio prompt; OnTick re-applies the mobile-radio setting from it on every tick
    /// inside the room.
    /// </summary>
    private bool radioActive = false;
    /// <summary>
    /// Makes OnTick run Cleanup only on its first tick.
    /// </summary>
    private bool cleanedUp = false;
    /// <summary>
    /// Camera handles created and destroyed within SleepSequence and ShowerSequence.
    /// </summary>
    private int sleepCam;
    private int showerCam;
    /// <summary>
    /// Ticks are requested every 5 ms. Keys are read by polling Game.IsKeyPressed inside OnTick,
    /// not through the KeyDown handler.
    /// </summary>
    public FunctionalCampers()
{
    this.Tick += OnTick;
        this.KeyDown += OnKeyDown;
        this.Interval = 5;
}
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
    }

    /// <summary>
    /// Called at the start of every tick. Example: displayStart 10000 and displayDuration 5500 keep
    /// the shard drawn until GameTime passes 15500; the next tick sends TRANSITION_OUT and nulls
    /// scaleform, so rendering stops.
    /// </summary>
    public void Update()
    {
        if (scaleform != null)
        {
            scaleform.Render2D();
            if (Game.GameTime - displayStart > displayDuration)
            {
                scaleform.CallFunction("TRANSITION_OUT");
                scaleform = null;
            }
        }
    }
    /// <summary>
    /// Requests the movie, yields once, then stamps the start time so Update measures duration from
    /// after the yield; differs from Show only in the third argument passed to the shard call.
    /// </summary>
    public void StartScaleform(string message, string subMessage = "", int duration = 5500)
    {
        scaleform = Scaleform.RequestMovie("MP_BIG_MESSAGE_FREEMODE");
        Script.Yield();
        displayStart = Game.GameTime;
        displayDuration = duration;
        scaleform.CallFunction("SHOW_SHARD_CENTERED_MP_MESSAGE", message, subMessage, 1, 2);
    }
    /// <summary>
    /// Order per tick: shard rendering, one-time Cleanup, the room-radius exit check, the inside
    /// interactions, reading the ini, then either the entry logic (outside) or the door prompt
    /// (inside).
    /// </summary>
    void OnTick(object sender, EventArgs e)
    {
        Update();
        if (!cleanedUp)
        {
            Cleanup();
            cleanedUp = true;
        }
        Ped playerPed = Game.Player.Character;
        // The radio point doubles as the room's centre; being more than 30 units from it, for
        // example after being moved elsewhere without using the door, counts as having left the
        // room.
        if (Game.Player.Character.Position.DistanceTo(new Vector3(150.81f, -1005.19f, -99f)) > 30f)
        {
            // Level 0 is the game's normal gravity, taken back from the interior's level 3.
            if (inCamper) Function.Call(Hash.SET_GRAVITY_LEVEL, 0);
            inCamper = false;
        }
        // Mobile radio is forced off outside the room and follows radioActive inside, re-applied
        // on every tick.
        if (!inCamper)
        {
            Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, false);
        }
        if (inCamper)
        {
            if (radioActive)
            {
                Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, true);
            }
            if (!radioActive)
            {
                Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, false);
            }
            // Both hotdogs must exist. Eating deletes both, so the prompt disappears until the
            // next entry respawns them.
            if (hotdog != null && hotdog.Exists() && secondHotdog != null && secondHotdog.Exists())
            {
                if (Game.Player.Character.Position.DistanceTo(new Vector3(154.28f, -1007.17f, -99f)) < 0.95f)
                {
                    ShowHelpTxt("Press ~INPUT_CONTEXT~ to eat a hotdog");
                    // IsKeyPressed reports the key's current state rather than a press event;
                    // holding E past the end of the eating sequence cannot restart it because both
                    // hotdogs are gone by then.
                    if (Game.IsKeyPressed(Keys.E))
                    {
                        StartEatingSequence();
                    }
                }
            }
            if (healthPack != null && healthPack.Exists())
            {
                if (Game.Player.Character.Position.DistanceTo(new Vector3(151.05f, -1001.79f, -99f)) < 0.95f)
                {
                    ShowHelpTxt("Press ~INPUT_CONTEXT~ to heal yourself");
                    if (Game.IsKeyPressed(Keys.E))
                    {
                        // Heals to MaxHealth, then deletes the pack so the prompt above no longer
                        // appears.
                        Game.Player.Character.Health = Game.Player.Character.MaxHealth;
                        string soundFile = @"scripts\Camper_Data\heal_sfx.wav";
                        if (File.Exists(soundFile))
                        {
                            // SoundPlayer.Play plays asynchronously; any failure, such as a file
                            // that is not a valid wav, is swallowed so the tick continues.
                            try { new SoundPlayer(soundFile).Play(); } catch { }
                        }
                        healthPack.Delete();
                    }
                }
            }
            // No state flag guards the shower. ShowerSequence ends by moving the player to
            // (153.38, -1000.89, -100), about 2.3 units from this point, outside the 1.35 radius,
            // so the prompt does not fire again at once.
            if (Game.Player.Character.Position.DistanceTo(new Vector3(155.2493f, -1000.083f, -99f)) < 1.35f)
            {
                ShowHelpTxt("Press ~INPUT_CONTEXT~ to take a shower");
                if (Game.IsKeyPressed(Keys.E))
                {
                    ShowerSequence();
                }
            }
            if (!onCouch)
            {
                if (Game.Player.Character.Position.DistanceTo(new Vector3(154.63f, -1002.73f, -99f)) < 1.2f)
                {
                    ShowHelpTxt("Press ~INPUT_CONTEXT~ to sit on the couch");
                    if (Game.IsKeyPressed(Keys.E))
                    {
                        // Health 25 lets Cleanup delete the anchor if it is left behind, for
                        // example when the script restarts while seated.
                        couchAnchor = SpawnProp("prop_ld_tooth", new Vector3(154.65f, -1002.62f, -98.98f),
                                                 new Vector3(11.00f, 10.00f, 123.82f),
                                                 dynamic: false, freeze: true, opacity: 0, health: 25);
                        // Attaching with zero offsets pins the player to the anchor's position and
                        // rotation, which is what places them on the couch.
                        Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, Game.Player.Character.Handle, couchAnchor.Handle, 0, 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 2, true);
                        // Waits for the dictionary with no timeout; TASK_PLAY_ANIM's 88800000 ms
                        // duration keeps the sitting loop going until the player gets up.
                        Function.Call(Hash.REQUEST_ANIM_DICT, "missheistdocks2aleadinoutlsdh_2a_int");
                        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "missheistdocks2aleadinoutlsdh_2a_int")) Wait(0);
                        Function.Call(Hash.TASK_PLAY_ANIM, Game.Player.Character, "missheistdocks2aleadinoutlsdh_2a_int", "sitting_loop_wade",
                                      2f, -8f, 88800000, 1, 1, false, false, false);
                        onCouch = true;
                    }
                }
            }
            // Runs only while health is at least 100; setting it to 0 right away stops the block
            // from running again on later ticks, so the effects play once per destruction.
            if (lastCamper != null && lastCamper.Exists() && lastCamper.IsDead && Game.Player.Character.Health >= 100)
            {
                Game.Player.Character.Health = 0;
                Vector3 pos = playerPed.Position;
                Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
                int t0 = Game.GameTime;
                // t0 is taken once, so the 5000 ms budget covers all four asset checks plus the
                // 200, 300 and 400 ms pauses between them. A timeout returns from OnTick, skipping
                // the rest of this tick.
                while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
                {
                    if (Game.GameTime - t0 > 5000) return;
                    Script.Wait(0);
                }
                // The asset selection applies to the next particle call only, so it is repeated
                // before each START_PARTICLE_FX call.
                Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
                Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "exp_grd_grenade_lod", pos.X, pos.Y, pos.Z, 0f, 0f, 0f, 4.0f, false, false, false);
                Script.Wait(200);
                Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
                while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
                {
                    if (Game.GameTime - t0 > 5000) return;
                    Script.Wait(0);
                }
                Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
                Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "exp_grd_petrol_pump", pos.X, pos.Y, pos.Z, 0f, 0f, 0f, 3.0f, false, false, false);
                Script.Wait(300);
                Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
                while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
                {
                    if (Game.GameTime - t0 > 5000) return;
                    Script.Wait(0);
                }
                Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
                Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "exp_grd_petrol_pump", pos.X, pos.Y, pos.Z, 0f, 0f, 0f, 3.0f, false, false, false);
                Script.Wait(400);
                Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
                while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
                {
                    if (Game.GameTime - t0 > 5000) return;
                    Script.Wait(0);
                }
                Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
                Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "exp_grd_petrol_pump", pos.X, pos.Y, pos.Z, 0f, 0f, 0f, 3.0f, false, false, false);
            }
            if (onCouch)
            {
                ShowHelpTxt("Press ~INPUT_ENTER~ to get up");
                if (Game.IsKeyPressed(Keys.F))
                {
                    // couchAnchor is set only when sitting down, so onCouch being true implies the
                    // anchor was spawned.
                    couchAnchor.Delete();
                    // Deleting the anchor releases the attachment; the player is then placed in
                    // front of the couch, facing away from it.
                    Game.Player.Character.Position = new Vector3(154.25f, -1002.8f, -100);
                    Game.Player.Character.Heading = 117.6f;
                    onCouch = false;
                }
            }
            // First of two axis-aligned boxes that offer sleep: X 153.2083 to 155.2204, Y
            // -1005.999 to -1005.699 (a strip 0.3 units deep), Z below -97.
            if (Game.Player.Character.Position.X >= 153.2083f)
            {
                if (Game.Player.Character.Position.X <= 155.2204f)
                {
                    if (Game.Player.Character.Position.Y >= -1005.999f)
                    {
                        if (Game.Player.Character.Position.Y <= -1005.699f)
                        {
                            if (Game.Player.Character.Position.Z < -97f)
                            {
                                ShowHelpTxt("Press ~INPUT_CONTEXT~ to sleep");
                                if (Game.IsKeyPressed(Keys.E))
                                {
                                    SleepSequence();
                                }
                            }
                        }
                    }
                }
            }
            // Second sleep box: X 152.6869 to 153.104, Y -1005.804 to -1003.645. SleepSequence
            // ends with the player at X 152.6684, just outside this box, so the prompt does not
            // reappear immediately.
            if (Game.Player.Character.Position.X >= 152.6869f)
            {
                if (Game.Player.Character.Position.X <= 153.104f)
                {
                    if (Game.Player.Character.Position.Y <= -1003.645f)
                    {
                        if (Game.Player.Character.Position.Y >= -1005.804f)
                        {
                            if (Game.Player.Character.Position.Z < -97f)
                            {
                                ShowHelpTxt("Press ~INPUT_CONTEXT~ to sleep");
                                if (Game.IsKeyPressed(Keys.E))
                                {
                                    SleepSequence();
                                }
                            }
                        }
                    }
                }
            }
            // On and off are separate branches. Turning on with E sets radioActive, so the off
            // branch runs in the same tick, but it waits for F, so the radio is not switched
            // straight back off.
            if (!radioActive)
            {
                if (Game.Player.Character.Position.DistanceTo(new Vector3(150.81f, -1005.19f, -99f)) < 0.8f)
                {
                    ShowHelpTxt("Press ~INPUT_CONTEXT~ to turn on the radio");
                    if (Game.IsKeyPressed(Keys.E))
                    {
                        radioActive = true;
                        string soundFile = @"scripts\Camper_Data\radio_on.wav";
                        if (File.Exists(soundFile))
                        {
                            try { new SoundPlayer(soundFile).Play(); } catch { }
                        }
                        Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, true);
                        Function.Call(Hash.SET_RADIO_TO_STATION_INDEX, 12);
                    }
                }
            }
            if (radioActive)
            {
                if (Game.Player.Character.Position.DistanceTo(new Vector3(150.81f, -1005.19f, -99f)) < 0.8f)
                {
                    ShowHelpTxt("Hold ~INPUT_COVER~ to cycle through the stations ~n~Press ~INPUT_ENTER~ to turn off the radio");
                    if (Game.IsKeyPressed(Keys.F))
                    {
                        // Only the flag changes here; the radio check at the top of OnTick
                        // disables the mobile radio on the next tick.
                        radioActive = false;
                        string soundFile = @"scripts\Camper_Data\radio_off.wav";
                        if (File.Exists(soundFile))
                        {
                            try { new SoundPlayer(soundFile).Play(); } catch { }
                        }
                    }
                }
            }
        }
        // The ini is read on every tick. A missing file is created holding "INIT"; a failed read
        // also falls back to "INIT". The first line is later overwritten with a marker on entry,
        // which stops the entry hint from showing again.
        string iniPath = Path.Combine("scripts", "Camper_Data", "camper_memory.ini");
        string[] lines;
        if (!File.Exists(iniPath))
        {
            lines = new[] { "INIT" };
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(iniPath));
                File.WriteAllLines(iniPath, lines);
            }
            catch { }
        }
        else
        {
            try { lines = File.ReadAllLines(iniPath); }
            catch { lines = new[] { "INIT" }; }
        }
        // Outside the room, anything other than sitting in a vehicle of the "camper" model resets
        // the hold timer and ends the tick.
        if (!inCamper)
        {
            if (!playerPed.IsInVehicle())
            {
                holdTimer = 0f;
                return;
            }

            Vehicle veh = playerPed.CurrentVehicle;
            if (!veh.Exists() ||
                            veh.Model.Hash != Game.GenerateHash("camper"))
            {
                holdTimer = 0f;
                return;
            }
            // The hint is shown until the marker written on first entry is found in the file; if
            // the file could not be created it is never shown.
            if ((veh.Exists() ||
                            veh.Model.Hash == Game.GenerateHash("camper")) &&
                        File.Exists(iniPath))
            {
                if (!lines.Contains("c8x65f3"))
                {
                    ShowHelpTxt("Hold ~INPUT_VEH_HEADLIGHT~ whenever you wish to go inside the camper");
                }
            }
            // holdTimer sums LastFrameTime, in seconds, while H stays down and drops to 0 as soon
            // as it is released, so entry needs an unbroken 0.9 s hold.
            if (Game.IsKeyPressed(Keys.H))
            {
                holdTimer += Game.LastFrameTime;

                if (holdTimer >= HoldDuration)
                {
                    lastCamper = veh;

                    // Marking the camper persistent keeps it from being removed by the game while
                    // the player is away in the room, so the door can warp back into it.
                    lastCamper.IsPersistent = true;

                    Function.Call(Hash.DO_SCREEN_FADE_OUT, 700);
                    // Peds within 10 units of the room are deleted before teleporting; the player
                    // is still in the camper at this point, away from the room.
                    foreach (Ped ped in World.GetAllPeds())
                    {
                        if (ped.Position.DistanceTo(new Vector3(150.81f, -1005.19f, -99f)) < 10f)
                        {
                            ped.Delete();
                        }
                    }
                    string soundFile = @"scripts\Camper_Data\enter_sfx.wav";
                    if (File.Exists(soundFile))
                    {
                        try { new SoundPlayer(soundFile).Play(); } catch { }
                    }
                    // The 700 ms wait matches the fade-out, so the teleport happens on a black
                    // screen.
                    Wait(700);

                    // Puts the player about 1.07 units from camperDoor, outside its 0.8 prompt
                    // radius, so arriving does not show the return prompt.
                    playerPed.Position = camperInterior;
                    playerPed.Heading = 352.4f;

                    // Writes the marker over the first line and saves; write failures are ignored
                    // and only cost the marker.
                    lines[0] = "c8x65f3";
                    try { File.WriteAllLines(iniPath, lines); }
                    catch { }

                    // Entry sets gravity level 3 and tilts the gameplay camera down 15 degrees;
                    // leaving through the door or the 30-unit check restores level 0.
                    Function.Call(Hash.SET_GRAVITY_LEVEL, 3f);
                    Function.Call(Hash.SET_GAMEPLAY_CAM_RELATIVE_PITCH, -15f, 1f);
                    Function.Call(Hash.DO_SCREEN_FADE_IN, 450);

                    inCamper = true;
                    holdTimer = 0f;

                    // Hotdogs deleted by eating are respawned on each entry; the health pack is
                    // not.
                    if (hotdog == null || hotdog.Exists() == false)
                    {
                        hotdog = SpawnProp("prop_cs_hotdog_01", new Vector3(154.28f, -1007.17f, -99.31f),
                                                 new Vector3(0.00f, 0.00f, -150.63f),
                                                 dynamic: false, freeze: true, opacity: 255, health: 25);
                    }
                    if (secondHotdog == null || secondHotdog.Exists() == false)
                    {
                        secondHotdog = SpawnProp("prop_cs_hotdog_02", new Vector3(154.28f, -1007.17f, -101.31f),
                                                 new Vector3(0.00f, 0.00f, -150.63f),
                                                 dynamic: false, freeze: true, opacity: 255, health: 25);
                    }
                }
            }
            else
            {
                holdTimer = 0f;
            }
        }
        if (inCamper)
        {
            // Control action 44 is disabled on every tick while in the room, since the disable
            // only lasts for the current frame.
            Function.Call(Hash.DISABLE_CONTROL_ACTION, 0, 44, true);
            if (playerPed.Position.DistanceTo(camperDoor) < 0.8f)
            {
                ShowHelpTxt("Press ~INPUT_CONTEXT~ to get back into the driver's seat");
                // E is ignored if the stored camper no longer exists, leaving the player in the
                // room.
                if (Game.IsKeyPressed(Keys.E) && lastCamper != null && lastCamper.Exists())
                {
                    // Fade out and play enter sound
                    Function.Call(Hash.DO_SCREEN_FADE_OUT, 700);
                    string soundFile = @"scripts\Camper_Data\enter_sfx.wav";
                    if (File.Exists(soundFile))
                    {
                        try { new SoundPlayer(soundFile).Play(); } catch { }
                    }
                    Wait(700);

                    // Seat index -1 is the driver's seat, matching the prompt.
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, playerPed, lastCamper, -1);
                    Function.Call(Hash.SET_GRAVITY_LEVEL, 0);
                    Function.Call(Hash.DO_SCREEN_FADE_IN, 450);

                    inCamper = false;
                }
            }
        }
    }
    /// <summary>
    /// Same as StartScaleform except for the third argument of the shard call.
    /// </summary>
    public void Show(string message, string subMessage = "", int duration = 5500)
    {
        scaleform = Scaleform.RequestMovie("MP_BIG_MESSAGE_FREEMODE");
        Script.Yield();
        displayStart = Game.GameTime;
        displayDuration = duration;
        scaleform.CallFunction("SHOW_SHARD_CENTERED_MP_MESSAGE", message, subMessage, 6, 2);
    }
    /// <summary>
    /// Blocking sequence of roughly 9.2 s of waits (4000 + 900 + 1300 + 600 + 2420 ms) plus
    /// animation loads: get into bed, sleep, fade, advance the clock, clear peds, wake up and
    /// stretch.
    /// </summary>
    private void SleepSequence()
    {
        sleepCam = Function.Call<int>(Hash.CREATE_CAM, "DEFAULT_SPLINE_CAMERA", true);
        Function.Call(Hash.SET_CAM_ACTIVE, cutscene1, true);
        // Both spline nodes share one position and duration, so the camera holds still while
        // POINT_CAM_AT_COORD sets what it looks at.
        Function.Call(Hash.ADD_CAM_SPLINE_NODE, sleepCam, 154.37, -1005.53, -98.83, 0f, 0f, 0f, 8000, 0, 2);
        Function.Call(Hash.SET_CAM_FOV, sleepCam, 50f);
        Function.Call(Hash.POINT_CAM_AT_COORD, sleepCam, 155.58, -1005.31, -98.66);
        Function.Call(Hash.ADD_CAM_SPLINE_NODE, sleepCam, 154.37, -1005.53, -98.83, 0f, 0f, 0f, 8000, 0, 2);
        Function.Call(Hash.POINT_CAM_AT_COORD, sleepCam, 155.56, -1004.51, -98.93);
        Function.Call(Hash.SET_CAM_FOV, sleepCam, 50f);
        Function.Call(Hash.SET_CAM_SPLINE_SMOOTHING_STYLE, sleepCam, 0f);
        Function.Call(Hash.SET_CAM_ACTIVE, sleepCam, true);
        // Rendering switches to the script camera at once; it is switched back and the camera
        // destroyed only after the fade-out.
        Function.Call(Hash.RENDER_SCRIPT_CAMS, true, false, 0, true, false, 0);
        bedAnchor = SpawnProp("prop_ld_tooth", new Vector3(154.39f, -1004.66f, -98.98f),
                                new Vector3(3.00f, 0.00f, 77.79f),
                                dynamic: false, freeze: true, opacity: 0, health: 25);
        // The invisible anchor fixes the player on the bed, the same way the couch anchor does.
        Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, Game.Player.Character.Handle, bedAnchor.Handle, 0, 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 2, true);
        Function.Call(Hash.REQUEST_ANIM_DICT, "savem_default@");
        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "savem_default@"))
        {
            Script.Wait(0);
        }
        Function.Call(Hash.TASK_PLAY_ANIM, Game.Player.Character, "savem_default@", "m_getin_r",
                      8.0f, -8f, 88800000, 1, 1, false, false, false);
        // Gives the get-in animation 4 s before the sleep loop replaces it.
        Wait(4000);
        Function.Call(Hash.REQUEST_ANIM_DICT, "savem_default@");
        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "savem_default@"))
        {
            Script.Wait(0);
        }
        Function.Call(Hash.TASK_PLAY_ANIM, Game.Player.Character, "savem_default@", "m_sleep_r_loop",
                              8.0f, -8f, 88800000, 1, 1, false, false, false);
        Wait(900);
        Function.Call(Hash.DO_SCREEN_FADE_OUT, 1200);
        Wait(1300);
        // Advances the in-game clock by 8 hours, 2 minutes and 15 seconds while the screen is
        // black.
        Function.Call(Hash.ADD_TO_CLOCK_TIME, 8, 2, 15);
        // The anchor is deleted before moving the player so the attachment does not hold them on
        // the bed.
        bedAnchor.Delete();
        Game.Player.Character.Position = new Vector3(152.6684f, -1004.453f, -100);
        Game.Player.Character.Heading = 80.2f;
        Wait(600);
        foreach (Ped ped in World.GetAllPeds())
        {
            // Unlike the entry sweep, this one skips the player, who is inside the
            // 10-unit radius at this point.
            if (ped.Position.DistanceTo(new Vector3(150.81f, -1005.19f, -99f)) < 10f && ped != Game.Player.Character)
            {
                ped.Delete();
            }
        }
        string soundFile = @"scripts\Camper_Data\wake_up.wav";
        if (File.Exists(soundFile))
        {
            try { new SoundPlayer(soundFile).Play(); } catch { }
        }
        Function.Call(Hash.RENDER_SCRIPT_CAMS, false, false, 0, true, false, 0);
        Function.Call(Hash.DESTROY_CAM, sleepCam, false);
        Function.Call(Hash.SET_GAMEPLAY_CAM_MAX_MOTION_BLUR_STRENGTH_THIS_UPDATE, true);
        Function.Call(Hash.REQUEST_ANIM_DICT, "switch@franklin@bed");
        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "switch@franklin@bed"))
        {
            Script.Wait(0);
        }
        // After the stretch plays for 2420 ms, CLEAR_PED_TASKS ends it, since its duration would
        // otherwise keep it running.
        Function.Call(Hash.TASK_PLAY_ANIM, Game.Player.Character, "switch@franklin@bed", "stretch_short",
                                   8.0f, -8f, 88800000, 1, 1, false, false, false);
        Function.Call(Hash.DO_SCREEN_FADE_IN, 1200);
        Wait(2420);
        Function.Call(Hash.CLEAR_PED_TASKS, Game.Player.Character.Handle);
    }
    /// <summary>
    /// Eats in two bites: the visible hotdog goes to the hand bone for 1050 ms, is deleted, then
    /// the hidden second prop is attached with a different offset and rotation for 1500 ms. Both
    /// fields end up deleted, which removes the eat prompt until the next entry.
    /// </summary>
    private void StartEatingSequence()
    {
        Function.Call(Hash.REQUEST_ANIM_DICT, "mp_player_inteat@burger");
        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "mp_player_inteat@burger"))
        {
            Script.Wait(0);
        }
        Game.Player.Character.Task.PlayAnimation("mp_player_inteat@burger", "mp_player_int_eat_burger", 8f, -8, -1, AnimationFlags.UpperBodyOnly, 0);
        // Bone 18905 is looked up once and reused for both attachments.
        int handBoneIndex = Function.Call<int>(Hash.GET_PED_BONE_INDEX, Game.Player.Character.Handle, 18905);
        Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, hotdog, Game.Player.Character, handBoneIndex, 0.113f, 0.031f, 0.027f, -18f, 131f, -30f, false, false, false, false, 2, true);
        string soundFile = @"scripts\Camper_Data\eat_sfx.wav";
        if (File.Exists(soundFile))
        {
            try { new SoundPlayer(soundFile).Play(); } catch { }
        }
        Script.Wait(1050);
        hotdog.Delete();
        Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, secondHotdog, Game.Player.Character, handBoneIndex, 0.110f, 0.031f, 0.040f, 150f, 59f, -8.25f, false, false, false, false, 2, true);
        Game.Player.Character.Task.PlayAnimation("mp_player_inteat@burger", "mp_player_int_eat_burger_fp", 8f, -8, -1, AnimationFlags.UpperBodyOnly, 0);
        Script.Wait(1500);
        secondHotdog.Delete();
        Game.Player.Character.Task.ClearAll();
        // After eating, stamina is restored, the special ability is charged, tasks are cleared and
        // player control is turned back on.
        Function.Call(Hash.RESTORE_PLAYER_STAMINA, Game.Player.Handle, 1f);
        Function.Call(Hash.SPECIAL_ABILITY_CHARGE_ABSOLUTE, Game.Player.Handle, 100, true, 0);
        Function.Call(Hash.CLEAR_PED_TASKS, Game.Player.Character.Handle);
        Function.Call(Hash.SET_PLAYER_CONTROL, Game.Player.Handle, true, 0);
        Function.Call(Hash.RESET_PED_RAGDOLL_TIMER, Game.Player.Character.Handle, 0f);
        // Each check compares the player model's hash and picks the voice named in the call; any
        // other model plays no eating line.
        if (Game.Player.Character.Model == 225514697)
        {
            Function.Call(Hash.PLAY_PED_AMBIENT_SPEECH_WITH_VOICE, Game.Player.Character.Handle, "GENERIC_EAT", "MICHAEL_NORMAL", "SPEECH_PARAMS_FORCE_NORMAL", 0);
        }
        if (Game.Player.Character.Model == -1686040670)
        {
            Function.Call(Hash.PLAY_PED_AMBIENT_SPEECH_WITH_VOICE, Game.Player.Character.Handle, "GENERIC_EAT", "TREVOR_NORMAL", "SPEECH_PARAMS_FORCE_NORMAL", 0);
        }
        if (Game.Player.Character.Model == -1692214353)
        {
            Function.Call(Hash.PLAY_PED_AMBIENT_SPEECH_WITH_VOICE, Game.Player.Character.Handle, "GENERIC_EAT", "FRANKLIN_NORMAL", "SPEECH_PARAMS_FORCE_NORMAL", 0);
        }
    }
    /// <summary>
    /// Fades to black, moves the player into the stall, clears visible damage, starts the shower
    /// loop, then fires six water bursts about a second apart under a still camera before fading
    /// out and restoring the normal view, gravity and camera pitch.
    /// </summary>
    private void ShowerSequence()
    {
        Function.Call(Hash.DO_SCREEN_FADE_OUT, 950);
        Wait(1000);
        Game.Player.Character.Position = new Vector3(155.2493f, -1000.083f, -100);
        Game.Player.Character.Heading = 87.2166f;
        Function.Call(Hash.RESET_PED_VISIBLE_DAMAGE, Game.Player.Character);
        Function.Call(Hash.REQUEST_ANIM_DICT, "mp_safehouseshower@female@");
        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "mp_safehouseshower@female@"))
        {
            Script.Wait(0);
        }
        Function.Call(Hash.TASK_PLAY_ANIM, Game.Player.Character, "mp_safehouseshower@female@", "shower_idle_a",
                      8.0f, -8f, 88800000, 1, 1, false, false, false);
        Function.Call(Hash.DO_SCREEN_FADE_IN, 750);
        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
        // t1 is taken once for every asset check below; an early return only happens if the asset
        // is not loaded at a check and more than 5000 ms have passed since t1.
        int t1 = Game.GameTime;
        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
        {
            if (Game.GameTime - t1 > 5000) return;
            Script.Wait(0);
        }
        Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "ent_sht_water_tower", 155.07f, -1000.22f, -98.27f, 180f, 0f, 0f, 5f, false, false, false);
        // As in SleepSequence, two nodes at one position give a fixed shot; HAND_SHAKE adds slight
        // movement.
        showerCam = Function.Call<int>(Hash.CREATE_CAM, "DEFAULT_SPLINE_CAMERA", true);
        Function.Call(Hash.SET_CAM_ACTIVE, cutscene2, true);
        Function.Call(Hash.ADD_CAM_SPLINE_NODE, showerCam, 154.21, -1000.78, -98.15, 0f, 0f, 0f, 8000, 0, 2);
        Function.Call(Hash.SET_CAM_FOV, showerCam, 50f);
        Function.Call(Hash.POINT_CAM_AT_COORD, showerCam, 155.12, -1000.21, -98.25);
        Function.Call(Hash.ADD_CAM_SPLINE_NODE, showerCam, 154.21, -1000.78, -98.15, 0f, 0f, 0f, 8000, 0, 2);
        Function.Call(Hash.POINT_CAM_AT_COORD, showerCam, 155.12, -1000.21, -98.25);
        Function.Call(Hash.SET_CAM_FOV, showerCam, 50f);
        Function.Call(Hash.SET_CAM_SPLINE_SMOOTHING_STYLE, showerCam, 0f);
        Function.Call(Hash.SET_CAM_ACTIVE, showerCam, true);
        Function.Call(Hash.RENDER_SCRIPT_CAMS, true, false, 0, true, false, 0);
        Function.Call(Hash.SHAKE_CAM, showerCam, "HAND_SHAKE", 0.5f);
        Wait(1000);
        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
        {
            if (Game.GameTime - t1 > 5000) return;
            Script.Wait(0);
        }
        Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "ent_sht_water_tower", 155.07f, -1000.22f, -98.27f, 180f, 0f, 0f, 5f, false, false, false);
        Wait(1000);
        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
        {
            if (Game.GameTime - t1 > 5000) return;
            Script.Wait(0);
        }
        Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "ent_sht_water_tower", 155.07f, -1000.22f, -98.27f, 180f, 0f, 0f, 5f, false, false, false);
        Wait(1000);
        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
        {
            if (Game.GameTime - t1 > 5000) return;
            Script.Wait(0);
        }
        Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "ent_sht_water_tower", 155.07f, -1000.22f, -98.27f, 180f, 0f, 0f, 5f, false, false, false);
        Wait(1000);
        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
        {
            if (Game.GameTime - t1 > 5000) return;
            Script.Wait(0);
        }
        Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "ent_sht_water_tower", 155.07f, -1000.22f, -98.27f, 180f, 0f, 0f, 5f, false, false, false);
        Wait(1000);
        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "core");
        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "core"))
        {
            if (Game.GameTime - t1 > 5000) return;
            Script.Wait(0);
        }
        Function.Call(Hash._USE_PARTICLE_FX_ASSET_NEXT_CALL, "core");
        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, "ent_sht_water_tower", 155.07f, -1000.22f, -98.27f, 180f, 0f, 0f, 5f, false, false, false);
        Wait(1200);
        Function.Call(Hash.DO_SCREEN_FADE_OUT, 1000);
        // Waits past the 1000 ms fade-out before switching back to the gameplay camera, so the cut
        // is hidden.
        Wait(1720);
        Function.Call(Hash.RENDER_SCRIPT_CAMS, false, false, 0, true, false, 0);
        Function.Call(Hash.DESTROY_CAM, showerCam, false);
        Function.Call(Hash.SET_GAMEPLAY_CAM_MAX_MOTION_BLUR_STRENGTH_THIS_UPDATE, true);
        Function.Call(Hash.DO_SCREEN_FADE_IN, 1000);
        // As in the sleep sweep, the player, still in the stall within 10 units, is skipped.
        foreach (Ped ped in World.GetAllPeds())
        {
            if (ped.Position.DistanceTo(new Vector3(150.81f, -1005.19f, -99f)) < 10f && ped != Game.Player.Character)
            {
                ped.Delete();
            }
        }
        Function.Call(Hash.CLEAR_PED_TASKS, Game.Player.Character.Handle);
        Game.Player.Character.Position = new Vector3(153.38f, -1000.89f, -100);
        Game.Player.Character.Heading = 89.166f;
        // Re-applies the room's gravity and camera pitch, as done on entry.
        Function.Call(Hash.SET_GRAVITY_LEVEL, 3f);
        Function.Call(Hash.SET_GAMEPLAY_CAM_RELATIVE_PITCH, -15f, 1f);
    }
    /// <summary>
    /// Returns null if the model is not in the game files, is invalid, or the ped fails to spawn.
    /// Request(500) is followed by an untimed wait for loading, then health, weapon, combat
    /// settings and an optional relationship group are applied.
    /// </summary>
    private Ped SpawnPed(string modelName, Vector3 position, float heading, int maxHealth = 100, bool bulletProofHead = false, int weapon = 1593441988, int combatMovement = 1, string relationshipGroup = null, int accuracy = 0, string firePattern = "FIRING_PATTERN_FULL_AUTO", int fireRate = 0)
    {
        Model model = new Model(modelName);
        if (!model.IsInCdImage || !model.IsValid)
        {
            return null;
        }
        model.Request(500);
        while (!model.IsLoaded)
            Wait(0);
        // The two false arguments create the ped as neither networked nor script-host owned.
        Ped ped = Function.Call<Ped>(Hash.CREATE_PED, 0, model.Hash, position.X, position.Y, position.Z, heading, false, false);
        if (ped == null || !ped.Exists())
        {
            return null;
        }
        ped.MaxHealth = maxHealth;
        ped.Health = maxHealth;
        if (bulletProofHead)
        {
            Function.Call(Hash.SET_PED_SUFFERS_CRITICAL_HITS, ped, false);
        }
        Function.Call(Hash.GIVE_WEAPON_TO_PED, ped, weapon, false, true);
        Function.Call(Hash.SET_PED_COMBAT_MOVEMENT, ped, combatMovement);
        Function.Call(Hash.SET_PED_ACCURACY, ped, accuracy);
        Function.Call(Hash.SET_PED_FIRING_PATTERN, ped, firePattern);
        Function.Call(Hash.SET_PED_SHOOT_RATE, ped, fireRate);
        // The group name is hashed with GET_HASH_KEY; a null or empty name leaves the ped's
        // default group.
        if (!string.IsNullOrEmpty(relationshipGroup))
        {
            int groupHash = Function.Call<int>(Hash.GET_HASH_KEY, relationshipGroup);
            Function.Call(Hash.SET_PED_RELATIONSHIP_GROUP_HASH, ped, groupHash);
        }
        // The model can be released once the ped exists; the ped keeps it.
        model.MarkAsNoLongerNeeded();
        return ped;
    }
    /// <summary>
    /// Same model checks and untimed load wait as SpawnPed; on success sets both colours, plate
    /// text and the mod in slot 48 to livery, which needs the mod kit set first.
    /// </summary>
    private Vehicle SpawnVehicle(string modelName, Vector3 position, float heading, int col1type, int col1, int prl, int col2type, int col2, int livery, string license = "FMP")
    {
        Model model = new Model(modelName);
        if (!model.IsInCdImage || !model.IsValid)
        {
            return null;
        }
        model.Request(500);
        while (!model.IsLoaded)
            Wait(0);
        Vehicle vehicle = World.CreateVehicle(model, position, heading);
        if (vehicle == null || !vehicle.Exists())
        {
            return null;
        }
        Function.Call(Hash.SET_VEHICLE_MOD_COLOR_1, vehicle, col1type, col1, prl);
        Function.Call(Hash.SET_VEHICLE_MOD_COLOR_2, vehicle, col2type, col2);
        Function.Call(Hash.SET_VEHICLE_MOD_KIT, vehicle, 0);
        Function.Call(Hash.SET_VEHICLE_MOD, vehicle, 48, livery, false);
        Function.Call(Hash.SET_VEHICLE_NUMBER_PLATE_TEXT, vehicle, license);
        vehicle.IsPersistent = true;
        vehicle.Heading = heading;
        model.MarkAsNoLongerNeeded();
        return vehicle;
    }
    /// <summary>
    /// Returns null on an unknown model or failed creation. The prop is repositioned without offset
    /// so it sits exactly at position, made a mission entity and persistent so the game keeps it,
    /// given a very large LOD distance, frozen as requested, and given the health that Cleanup
    /// checks.
    /// </summary>
    private Prop SpawnProp(string modelName, Vector3 position, Vector3 rotation, bool dynamic = false, bool freeze = true, int opacity = 0, int health = 1000)
    {
        Model model = new Model(modelName);
        if (!model.IsInCdImage || !model.IsValid)
        {
            return null;
        }
        model.Request(500);
        while (!model.IsLoaded) Wait(0);
        Prop prop = World.CreateProp(model, position, dynamic, false);
        if (prop == null || !prop.Exists())
        {
            return null;
        }
        Function.Call(Hash.SET_ENTITY_COORDS_NO_OFFSET, prop.Handle, position.X, position.Y, position.Z, false, false, false);
        Function.Call(Hash.SET_ENTITY_AS_MISSION_ENTITY, prop.Handle, true, true);
        Function.Call(Hash.SET_ENTITY_LOD_DIST, prop.Handle, 999999);
        Function.Call(Hash.SET_ENTITY_DYNAMIC, prop.Handle, dynamic);
        // Alpha is set here through the native and again through the Opacity property below;
        // opacity 0 makes anchor props invisible.
        Function.Call(Hash.SET_ENTITY_ALPHA, prop.Handle, opacity, false);
        prop.Rotation = rotation;
        prop.IsPersistent = true;
        prop.IsPositionFrozen = freeze;
        prop.Opacity = opacity;
        prop.Health = health;
        model.MarkAsNoLongerNeeded();
        return prop;
    }
    /// <summary>
    /// Posts a feed message: the text is cut into chunks of at most 99 UTF-8 bytes, each added as a
    /// separate component, with the contact picture and title named in the final call.
    /// </summary>
    public void ShowLongFeedMessage(string message, string title, string sender)
    {
        string[] slicedStrings = ToSlicedStrings(message);
        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "CELL_EMAIL_BCON");
        foreach (string s in slicedStrings)
        {
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, s);
        }
        Function.Call<int>(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT, "CHAR_LESTER", "CHAR_LESTER", true, 2, title, sender);
    }
    /// <summary>
    /// Grows a window one character at a time and closes it once its UTF-8 size would exceed the
    /// limit. Example with 250 ASCII characters and limit 99: at i = 100 the window is 100 bytes,
    /// so 99 characters are emitted and read becomes 99; at i = 199 another 99 are emitted; the
    /// remaining 52 are added after the loop. Null or empty input yields an empty array.
    /// </summary>
    public static string[] ToSlicedStrings(string input, int maxByteLengthPerString = 99)
    {
        if (string.IsNullOrEmpty(input))
        {
            return Array.Empty<string>();
        }
        System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        List<string> output = new List<string>();
        int read = 0;
        for (int i = 1; i <= input.Length; i++)
        {
            // The window ending at i is one character too long, so the chunk taken stops one
            // character before i and the next window starts there.
            if (encoding.GetByteCount(input.Substring(read, i - read)) > maxByteLengthPerString)
            {
                output.Add(input.Substring(read, i - read - 1));
                read = i - 1;
            }
        }
        // Adds the trailing chunk that never reached the limit.
        if (read < input.Length)
        {
            output.Add(input.Substring(read));
        }
        return output.ToArray();
    }
    /// <summary>
    /// Same chunking as the feed message, printed as a subtitle for 100000 ms.
    /// </summary>
    public void ShowSubtitle(string message)
    {
        string[] slicedStrings = ToSlicedStrings(message);
        Function.Call(Hash.BEGIN_TEXT_COMMAND_PRINT, "CELL_EMAIL_BCON");
        foreach (string s in slicedStrings)
        {
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, s);
        }
        Function.Call(Hash.END_TEXT_COMMAND_PRINT, 100000, true);
    }
    /// <summary>
    /// Same chunking, shown as a help prompt; OnTick calls this on every tick while the player
    /// stands in a zone.
    /// </summary>
    public void ShowHelpTxt(string message)
    {
        string[] slicedStrings = ToSlicedStrings(message);
        Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "CELL_EMAIL_BCON");
        foreach (string s in slicedStrings)
        {
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, s);
        }
        Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, false, true, -1);
    }
    /// <summary>
    /// Deletes props with health below 26 within 15 units of the clock radio's spot, which includes
    /// those this script left behind on an earlier run, then spawns a fresh set with health 25 so
    /// the next run can find them in turn.
    /// </summary>
    private void Cleanup()
    {
        // The 15-unit radius covers the furniture; for example the radio at (150.81, -1005.19) is
        // about 4.9 units away.
        foreach (Prop prop in World.GetAllProps())
        {
            if (prop.Position.DistanceTo(new Vector3(155.37f, -1003.41f, -99.31f)) < 15f && prop.Health < 26)
            {
                prop.Delete();
            }
        }
        plate = SpawnProp("prop_plate_03", new Vector3(154.70f, -1007.08f, -99.33f),
                                         new Vector3(0.00f, 0.00f, -108.98f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
        pizzaPlate = SpawnProp("v_res_tt_pizzaplate", new Vector3(154.57f, -1007.82f, -99.32f),
                                             new Vector3(0.00f, 0.00f, -61.48f),
                                             dynamic: false, freeze: true, opacity: 255, health: 25);
        vase = SpawnProp("v_res_mvasechinese", new Vector3(154.96f, -1007.69f, -99.34f),
                                             new Vector3(0.00f, 0.00f, 41.37f),
                                             dynamic: false, freeze: true, opacity: 255, health: 25);
        hotdog = SpawnProp("prop_cs_hotdog_01", new Vector3(154.28f, -1007.17f, -99.31f),
                                         new Vector3(0.00f, 0.00f, -150.63f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
        burger = SpawnProp("prop_cs_burger_01", new Vector3(154.21f, -1007.39f, -99.29f),
                                         new Vector3(0.00f, 0.00f, -118.14f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
        clockRadio = SpawnProp("v_res_fa_radioalrm", new Vector3(155.37f, -1003.41f, -99.31f),
                                         new Vector3(0.00f, 0.00f, -63.63f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
        radio = SpawnProp("prop_radio_01", new Vector3(150.81f, -1005.19f, -99.21f),
                                         new Vector3(0.00f, 0.00f, 79.84f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
        healthPack = SpawnProp("prop_ld_health_pack", new Vector3(151.05f, -1001.79f, -99.26f),
                                         new Vector3(0.00f, 0.00f, 71.58f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
        secondHotdog = SpawnProp("prop_cs_hotdog_02", new Vector3(154.28f, -1007.17f, -101.31f),
                                         new Vector3(0.00f, 0.00f, -150.63f),
                                         dynamic: false, freeze: true, opacity: 255, health: 25);
    }
}
