// Stand-in of the game's entities: an entity is in the world from its creation until Delete.
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public abstract class Entity
    {
        protected Entity(Model model, Vector3 position)
        {
            Handle = World.NewHandle();
            Model = model;
            Position = position;
            World.Entities.Add(this);
        }

        public int Handle { get; }
        public Model Model { get; }
        public virtual Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public float Heading { get; set; }
        public int Health { get; set; } = 1000;
        public int MaxHealth { get; set; } = 1000;
        public bool IsDead => Health <= 0;
        public bool IsPersistent { get; set; }
        public bool IsPositionFrozen { get; set; }
        public int Opacity { get; set; } = 255;

        public bool Exists() => World.Entities.Contains(this);

        /// <summary>Records the request and takes the entity out of the world; the player's own ped stays.</summary>
        public void Delete()
        {
            Function.Record("Entity.Delete", this);
            if (this != Game.Player.Character) World.Entities.Remove(this);
        }

        public override string ToString() => GetType().Name + " " + Handle;
    }

    public sealed class Ped : Entity
    {
        public Ped(Model model, Vector3 position) : base(model, position)
        {
            Task = new TaskInvoker(this);
        }

        private Vehicle currentVehicle;

        public TaskInvoker Task { get; }

        /// <summary>The vehicle the ped sits in, or null; seating the ped puts it where the vehicle is.</summary>
        public Vehicle CurrentVehicle
        {
            get => currentVehicle;
            set
            {
                currentVehicle = value;
                if (value != null) base.Position = value.Position;
            }
        }

        /// <summary>Moving a seated ped takes it out of its vehicle.</summary>
        public override Vector3 Position
        {
            get => base.Position;
            set
            {
                currentVehicle = null;
                base.Position = value;
            }
        }

        public bool IsInVehicle() => CurrentVehicle != null;
    }

    public sealed class Prop : Entity
    {
        public Prop(Model model, Vector3 position) : base(model, position)
        {
        }
    }

    public sealed class Vehicle : Entity
    {
        public Vehicle(Model model, Vector3 position) : base(model, position)
        {
        }
    }

    /// <summary>A ped's tasks, recorded like native calls.</summary>
    public sealed class TaskInvoker
    {
        private readonly Ped ped;

        internal TaskInvoker(Ped ped)
        {
            this.ped = ped;
        }

        public void PlayAnimation(string animDict, string animName, float blendInSpeed, float blendOutSpeed, int duration, AnimationFlags flags, float playbackRate) =>
            Function.Record("Task.PlayAnimation", ped, animDict, animName, blendInSpeed, blendOutSpeed, duration, flags, playbackRate);

        public void ClearAll() => Function.Record("Task.ClearAll", ped);
    }
}
