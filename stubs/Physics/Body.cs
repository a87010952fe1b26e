// Stand-in for the physics engine the game was written against: a small replacement written
// for this project (only the members the game calls). Bodies and the fixtures that attach
// shapes to them.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics
{
    public enum BodyType { Static, Kinematic, Dynamic }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public class Fixture
    {
        private static int lastId;

        internal readonly int Id = ++lastId;
        internal readonly List<long> Cells = new List<long>(2);   // grid cells holding a static fixture
        internal Vector2 Min, Max;                                 // world bounds of a static fixture
        internal int Stamp;                                        // de-duplicates grid look-ups

        internal Fixture(Body body, Shape shape)
        {
            Body = body;
            Shape = shape;
            Restitution = shape is CircleShape ? 0.25f : 0f;
        }

        public Body Body { get; }
        public Shape Shape { get; }
        public float Friction { get; set; } = 0.2f;
        public float Restitution { get; set; }

        // World bounds; rotation is ignored.
        internal void GetBounds(out Vector2 min, out Vector2 max)
        {
            Shape.GetLocalBounds(out min, out max);
            min += Body.Position;
            max += Body.Position;
        }
    }

    public class Body
    {
        private BodyType bodyType = BodyType.Static;
        private Vector2 position;
        private float mass = 1, inertia = 1, friction = 0.2f;

        internal bool InWorld;
        internal Vector2 Force;
        internal JointEdge Joints;
        internal float MaxMove = 0.25f;                            // longest safe move in one go
        internal float Pending;                                    // time not yet integrated this step
        internal bool Active;                                      // moved or pushed in this substep
        internal Vector2 Support;                                  // sum of the terrain normals it last touched
        internal readonly List<Fixture> Near = new List<Fixture>(); // static fixtures near it this step
        internal Vector2 NearMin, NearMax;                         // the box Near was gathered for
        internal Vector2 Last;                                     // position at the last static solve

        public Body(World world)
        {
            World = world;
            world.AddBody(this);
        }

        public World World { get; }
        public List<Fixture> FixtureList { get; } = new List<Fixture>();
        public float Rotation { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public float AngularVelocity { get; set; }
        public bool FixedRotation { get; set; }
        public bool IgnoreGravity { get; set; }
        public object UserData { get; set; }
        public JointEdge JointList => Joints;

        public event OnCollisionEventHandler OnCollision;

        public BodyType BodyType
        {
            get => bodyType;
            set
            {
                if (bodyType == value) return;
                BodyType old = bodyType;
                bodyType = value;
                if (value != BodyType.Dynamic)
                {
                    LinearVelocity = Vector2.Zero;
                    AngularVelocity = 0;
                }
                if (InWorld) World.TypeChanged(this, old);
            }
        }

        public Vector2 Position
        {
            get => position;
            set
            {
                position = value;
                if (InWorld && bodyType != BodyType.Dynamic) World.Reindex(this);
            }
        }

        public float Mass
        {
            get => mass;
            set => mass = value > 0 ? value : 1;
        }

        public float Inertia
        {
            get => inertia;
            set => inertia = value > 0 ? value : 1;
        }

        // Sets the friction of every fixture (and of those created later).
        public float Friction
        {
            get => friction;
            set
            {
                friction = value;
                foreach (Fixture f in FixtureList) f.Friction = value;
            }
        }

        internal bool HasCollisionHandlers => OnCollision != null;

        // Calls every handler; false if any of them asked to ignore the contact.
        internal bool RaiseCollision(Fixture own, Fixture other, Contact contact)
        {
            bool keep = true;
            foreach (OnCollisionEventHandler handler in OnCollision.GetInvocationList())
                keep &= handler(own, other, contact);
            return keep;
        }

        // Adds the shape and recomputes mass (density x area, whatever the body type) and inertia.
        public Fixture CreateFixture(Shape shape)
        {
            var fixture = new Fixture(this, shape) { Friction = friction };
            FixtureList.Add(fixture);
            float m = 0, i = 0;
            MaxMove = 0.25f;
            foreach (Fixture f in FixtureList)
            {
                float fm = f.Shape.Density * f.Shape.Area;
                m += fm;
                i += fm * f.Shape.InertiaPerMass;
                f.Shape.GetLocalBounds(out Vector2 min, out Vector2 max);
                Vector2 size = max - min;
                if (!(f.Shape is EdgeShape))
                    MaxMove = Math.Min(MaxMove, Math.Max(0.05f, 0.375f * Math.Min(size.X, size.Y)));
            }
            Mass = m;
            Inertia = i;
            if (InWorld && bodyType != BodyType.Dynamic) World.Reindex(this);
            return fixture;
        }

        public void ApplyForce(Vector2 force)
        {
            if (bodyType == BodyType.Dynamic && IsFinite(force)) Force += force;
        }

        public void ApplyLinearImpulse(Vector2 impulse)
        {
            if (bodyType == BodyType.Dynamic && IsFinite(impulse)) LinearVelocity += impulse / mass;
        }

        internal void GetBounds(out Vector2 min, out Vector2 max)
        {
            min = max = position;
            for (int i = 0; i < FixtureList.Count; i++)
            {
                FixtureList[i].GetBounds(out Vector2 fmin, out Vector2 fmax);
                min = i == 0 ? fmin : Vector2.Min(min, fmin);
                max = i == 0 ? fmax : Vector2.Max(max, fmax);
            }
        }

        internal bool IsWeldedTo(Body other)
        {
            for (JointEdge e = Joints; e != null; e = e.Next)
                if (e.Other == other) return true;
            return false;
        }

        private static bool IsFinite(Vector2 v) => float.IsFinite(v.X) && float.IsFinite(v.Y);
    }
}
