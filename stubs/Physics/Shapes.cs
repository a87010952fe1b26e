// Stand-in for the physics engine the game was written against: a small replacement written
// for this project (only the members the game calls). Boxes and shapes; rotation is ignored,
// so a polygon collides as its axis-aligned bounds.
using Microsoft.Xna.Framework;
using FarseerPhysics.Common;
using FarseerPhysics.Common.PolygonManipulation;

namespace FarseerPhysics.Collision
{
    public struct AABB
    {
        public Vector2 LowerBound;
        public Vector2 UpperBound;

        public AABB(Vector2 min, Vector2 max)
        {
            LowerBound = min;
            UpperBound = max;
        }

        public AABB(Vector2 center, float width, float height)
            : this(center - new Vector2(width / 2, height / 2), center + new Vector2(width / 2, height / 2))
        {
        }

        public bool Overlaps(Vector2 min, Vector2 max)
        {
            return min.X <= UpperBound.X && max.X >= LowerBound.X && min.Y <= UpperBound.Y && max.Y >= LowerBound.Y;
        }
    }
}

namespace FarseerPhysics.Collision.Shapes
{
    public abstract class Shape
    {
        public float Density { get; set; }

        internal abstract float Area { get; }

        // Moment of inertia per unit mass about the body origin.
        internal abstract float InertiaPerMass { get; }

        // Bounds in body coordinates.
        internal abstract void GetLocalBounds(out Vector2 min, out Vector2 max);
    }

    public class PolygonShape : Shape
    {
        private readonly Vector2 min, max;
        private readonly float area;

        public PolygonShape(Vertices vertices, float density)
        {
            Vertices = new Vertices(vertices);
            Density = density;
            PolygonGeometry.Bounds(Vertices, out min, out max);
            area = PolygonGeometry.Area(Vertices);
        }

        public Vertices Vertices { get; }

        internal override float Area => area;
        internal override float InertiaPerMass => (max - min).LengthSquared() / 12 + ((min + max) / 2).LengthSquared();

        internal override void GetLocalBounds(out Vector2 min, out Vector2 max)
        {
            min = this.min;
            max = this.max;
        }
    }

    public class CircleShape : Shape
    {
        public CircleShape(float radius, float density)
        {
            Radius = radius;
            Density = density;
        }

        public float Radius { get; }
        public Vector2 Position { get; set; }   // centre in body coordinates

        internal override float Area => MathHelper.Pi * Radius * Radius;
        internal override float InertiaPerMass => Radius * Radius / 2 + Position.LengthSquared();

        internal override void GetLocalBounds(out Vector2 min, out Vector2 max)
        {
            min = Position - new Vector2(Radius);
            max = Position + new Vector2(Radius);
        }
    }

    // A two-sided segment; only used on static bodies.
    public class EdgeShape : Shape
    {
        public EdgeShape(Vector2 start, Vector2 end)
        {
            Vertex1 = start;
            Vertex2 = end;
        }

        public Vector2 Vertex1 { get; }
        public Vector2 Vertex2 { get; }

        internal override float Area => 0;
        internal override float InertiaPerMass => 0;

        internal override void GetLocalBounds(out Vector2 min, out Vector2 max)
        {
            min = Vector2.Min(Vertex1, Vertex2);
            max = Vector2.Max(Vertex1, Vertex2);
        }
    }
}
