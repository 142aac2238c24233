// Stand-in of the game and its script host (GTA namespace): one player in a world of entities, game
// time that the host and the scripts' waits move on, and the keys that the host holds down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public static class Game
    {
        /// <summary>Keys the host holds down; IsKeyPressed answers from them.</summary>
        public static readonly HashSet<Keys> HeldKeys = new HashSet<Keys>();

        static Game() => Reset();

        public static Player Player { get; private set; }

        /// <summary>Milliseconds of game time.</summary>
        public static int GameTime { get; set; }

        /// <summary>Seconds the last frame took.</summary>
        public static float LastFrameTime { get; set; }

        public static bool IsKeyPressed(Keys key) => HeldKeys.Contains(key);

        /// <summary>Jenkins one-at-a-time hash of the lower-cased name.</summary>
        public static int GenerateHash(string input)
        {
            uint hash = 0;
            foreach (char c in input.ToLowerInvariant())
            {
                hash += c;
                hash += hash << 10;
                hash ^= hash >> 6;
            }
            hash += hash << 3;
            hash ^= hash >> 11;
            hash += hash << 15;
            return unchecked((int)hash);
        }

        /// <summary>
        /// Host side: a fresh world that holds only the player, of the given model, standing on a
        /// street, with no calls recorded, no key held and the clock at 0.
        /// </summary>
        public static void Reset(string playerModel = "player_zero")
        {
            World.Entities.Clear();
            Function.Calls.Clear();
            HeldKeys.Clear();
            GameTime = 0;
            LastFrameTime = 0.016f;
            Player = new Player(new Ped(new Model(playerModel), new Vector3(-300f, -900f, 30f)) { Health = 200, MaxHealth = 200 });
        }
    }

    public sealed class Player
    {
        internal Player(Ped character)
        {
            Character = character;
            Handle = World.NewHandle();
        }

        public Ped Character { get; }
        public int Handle { get; }
    }

    public abstract class Script
    {
        public event EventHandler Tick;
#pragma warning disable CS0067 // the host raises no key events
        public event KeyEventHandler KeyDown;
#pragma warning restore CS0067

        public int Interval { get; set; }

        /// <summary>Blocks the script for ms of game time.</summary>
        public static void Wait(int ms) => Game.GameTime += ms;

        /// <summary>Blocks the script for one frame.</summary>
        public static void Yield() => Wait((int)System.Math.Round(Game.LastFrameTime * 1000));

        /// <summary>Host side: raises Tick, as the host does once a frame.</summary>
        public void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
    }

    public static class World
    {
        internal static readonly List<Entity> Entities = new List<Entity>();
        private static int lastHandle;

        internal static int NewHandle() => ++lastHandle;

        public static Ped[] GetAllPeds() => Entities.OfType<Ped>().ToArray();

        public static Prop[] GetAllProps() => Entities.OfType<Prop>().ToArray();

        public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround) => new Prop(model, position);

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading) => new Vehicle(model, position) { Heading = heading };
    }

    public sealed class Model
    {
        public Model(string name) : this(Game.GenerateHash(name))
        {
            Name = name;
        }

        public Model(int hash)
        {
            Hash = hash;
        }

        public int Hash { get; }
        public string Name { get; }
        public bool IsInCdImage => Hash != 0;
        public bool IsValid => Hash != 0;
        public bool IsLoaded { get; private set; }

        public void Request(int timeout) => IsLoaded = IsValid;

        public void MarkAsNoLongerNeeded() => IsLoaded = false;

        public static implicit operator int(Model model) => model.Hash;

        public override string ToString() => Name ?? Hash.ToString();
    }

    public enum AnimationFlags
    {
        UpperBodyOnly = 16,
    }
}
