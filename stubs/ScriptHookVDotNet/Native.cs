// Stand-in of the script host's GTA.Native: native calls are recorded in order, not sent to a game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GTA.Native
{
    /// <summary>
    /// The natives the scripts call by name. A raw number cast to Hash stays unnamed.
    /// </summary>
    public enum Hash : ulong
    {
        ADD_CAM_SPLINE_NODE, ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, ADD_TO_CLOCK_TIME, ATTACH_ENTITY_TO_ENTITY,
        BEGIN_TEXT_COMMAND_DISPLAY_HELP, BEGIN_TEXT_COMMAND_PRINT, BEGIN_TEXT_COMMAND_THEFEED_POST, CLEAR_PED_TASKS,
        CREATE_CAM, CREATE_PED, DESTROY_CAM, DISABLE_CONTROL_ACTION, DO_SCREEN_FADE_IN, DO_SCREEN_FADE_OUT,
        END_TEXT_COMMAND_DISPLAY_HELP, END_TEXT_COMMAND_PRINT, END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT, GET_HASH_KEY,
        GET_PED_BONE_INDEX, GIVE_WEAPON_TO_PED, HAS_ANIM_DICT_LOADED, HAS_NAMED_PTFX_ASSET_LOADED,
        PLAY_PED_AMBIENT_SPEECH_WITH_VOICE, POINT_CAM_AT_COORD, RENDER_SCRIPT_CAMS, REQUEST_ANIM_DICT,
        REQUEST_NAMED_PTFX_ASSET, RESET_PED_RAGDOLL_TIMER, RESET_PED_VISIBLE_DAMAGE, RESTORE_PLAYER_STAMINA,
        SET_CAM_ACTIVE, SET_CAM_FOV, SET_CAM_SPLINE_SMOOTHING_STYLE, SET_ENTITY_ALPHA, SET_ENTITY_AS_MISSION_ENTITY,
        SET_ENTITY_COORDS_NO_OFFSET, SET_ENTITY_DYNAMIC, SET_ENTITY_LOD_DIST, SET_GAMEPLAY_CAM_MAX_MOTION_BLUR_STRENGTH_THIS_UPDATE,
        SET_GAMEPLAY_CAM_RELATIVE_PITCH, SET_GRAVITY_LEVEL, SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, SET_PED_ACCURACY,
        SET_PED_COMBAT_MOVEMENT, SET_PED_FIRING_PATTERN, SET_PED_RELATIONSHIP_GROUP_HASH, SET_PED_SHOOT_RATE,
        SET_PED_SUFFERS_CRITICAL_HITS, SET_PLAYER_CONTROL, SET_RADIO_TO_STATION_INDEX, SET_VEHICLE_MOD,
        SET_VEHICLE_MOD_COLOR_1, SET_VEHICLE_MOD_COLOR_2, SET_VEHICLE_MOD_KIT, SET_VEHICLE_NUMBER_PLATE_TEXT, SHAKE_CAM,
        SPECIAL_ABILITY_CHARGE_ABSOLUTE, START_PARTICLE_FX_NON_LOOPED_AT_COORD, TASK_PLAY_ANIM,
        TASK_WARP_PED_INTO_VEHICLE, _USE_PARTICLE_FX_ASSET_NEXT_CALL,
    }

    /// <summary>
    /// One recorded call: a native's name (or its raw number), a task, a scaleform or a delete call, with its arguments.
    /// </summary>
    public sealed class NativeCall
    {
        public NativeCall(string name, object[] arguments)
        {
            Name = name;
            Arguments = arguments;
        }

        public string Name { get; }
        public object[] Arguments { get; }

        public override string ToString() =>
            Name + "(" + string.Join(", ", Arguments.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
    }

    public static class Function
    {
        /// <summary>
        /// Every call the scripts made, in order; the host reads and the world's reset clears it.
        /// </summary>
        public static readonly List<NativeCall> Calls = new List<NativeCall>();

        public static void Call(Hash hash, params object[] arguments) => Call<object>(hash, arguments);

        /// <summary>
        /// Answers true for a bool (every anim dict and particle asset is loaded at once), a new handle
        /// for an int, and the default otherwise.
        /// </summary>
        public static T Call<T>(Hash hash, params object[] arguments)
        {
            Record(Enum.IsDefined(typeof(Hash), hash) ? hash.ToString() : "0x" + ((ulong)hash).ToString("X16"), arguments);
            if (hash == Hash.TASK_WARP_PED_INTO_VEHICLE) ((Ped)arguments[0]).CurrentVehicle = (Vehicle)arguments[1];
            if (typeof(T) == typeof(bool)) return (T)(object)true;
            if (typeof(T) == typeof(int)) return (T)(object)World.NewHandle();
            return default(T);
        }

        internal static void Record(string name, params object[] arguments) => Calls.Add(new NativeCall(name, arguments));
    }
}
