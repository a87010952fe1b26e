// Stand-in for the physics engine the game was written against: a small replacement written
// for this project (only the members the game calls). Weld joints, the contact handed to
// collision handlers, and the factories.
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics.Joints
{
    // One entry of a body's list of joints.
    public class JointEdge
    {
        public Joint Joint { get; internal set; }
        public Body Other { get; internal set; }
        public JointEdge Next { get; internal set; }
    }

    public abstract class Joint
    {
        protected Joint(Body bodyA, Body bodyB)
        {
            BodyA = bodyA;
            BodyB = bodyB;
        }

        public Body BodyA { get; }
        public Body BodyB { get; }

        internal abstract void Solve();
    }

    // Holds BodyB at the offset from BodyA it had when the joint was made (rotation ignored;
    // the anchors are not needed for that).
    public class WeldJoint : Joint
    {
        private readonly Vector2 offset;

        public WeldJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates)
            : base(bodyA, bodyB)
        {
            offset = bodyB.Position - bodyA.Position;
        }

        internal override void Solve()
        {
            Body a = BodyA, b = BodyB;
            bool dynA = a.BodyType == BodyType.Dynamic, dynB = b.BodyType == BodyType.Dynamic;
            if (dynA && dynB)
            {
                // Move as one: common momentum-weighted velocity, offset error split by inverse mass.
                float ia = 1 / a.Mass, ib = 1 / b.Mass;
                a.LinearVelocity = b.LinearVelocity = (a.LinearVelocity * a.Mass + b.LinearVelocity * b.Mass) / (a.Mass + b.Mass);
                Vector2 error = b.Position - a.Position - offset;
                a.Position += error * (ia / (ia + ib));
                b.Position -= error * (ib / (ia + ib));
                a.AngularVelocity = b.AngularVelocity = a.FixedRotation || b.FixedRotation
                    ? 0 : (a.AngularVelocity * a.Inertia + b.AngularVelocity * b.Inertia) / (a.Inertia + b.Inertia);
            }
            else if (dynA || dynB)
            {
                Body moving = dynA ? a : b;
                moving.Position = dynA ? b.Position - offset : a.Position + offset;
                moving.LinearVelocity = Vector2.Zero;
                moving.AngularVelocity = 0;
            }
        }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        private readonly Vector2 normal, point;

        internal Contact(Fixture fixtureA, Fixture fixtureB, Vector2 normal, Vector2 point)
        {
            FixtureA = fixtureA;
            FixtureB = fixtureB;
            this.normal = normal;
            this.point = point;
        }

        public Fixture FixtureA { get; }
        public Fixture FixtureB { get; }

        // Normal from FixtureA toward FixtureB; both points are the single contact point.
        public void GetWorldManifold(out Vector2 normal, out FixedArray2<Vector2> points)
        {
            normal = this.normal;
            points = new FixedArray2<Vector2> { Value0 = point, Value1 = point };
        }
    }
}

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        public static Body CreateEdge(World world, Vector2 start, Vector2 end)
        {
            var body = new Body(world);
            body.CreateFixture(new EdgeShape(start, end));
            return body;
        }
    }

    public static class JointFactory
    {
        public static WeldJoint CreateWeldJoint(World world, Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB,
            bool useWorldCoordinates)
        {
            var joint = new WeldJoint(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates);
            world.AddJoint(joint);
            return joint;
        }
    }
}
