// Stand-in for the physics engine the game was written against: a small replacement written
// for this project (only the members the game calls). Vertex lists, a two-slot array and the
// polygon helpers.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public class Vertices : List<Vector2>
    {
        public Vertices() { }

        public Vertices(IEnumerable<Vector2> vertices) : base(vertices) { }
    }

    public struct FixedArray2<T>
    {
        public T Value0;
        public T Value1;

        public T this[int index]
        {
            get => index == 0 ? Value0 : index == 1 ? Value1 : throw new IndexOutOfRangeException();
            set
            {
                if (index == 0) Value0 = value;
                else if (index == 1) Value1 = value;
                else throw new IndexOutOfRangeException();
            }
        }
    }

    public static class PolygonTools
    {
        // A box with half-extents hx, hy centred on the origin.
        public static Vertices CreateRectangle(float hx, float hy)
        {
            return new Vertices { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) };
        }

        // A box of full width x height centred on the origin whose corners are elliptic arcs of
        // segments + 1 pieces (0 segments: each corner is cut by one straight line).
        public static Vertices CreateRoundedRectangle(float width, float height, float xRadius, float yRadius, int segments)
        {
            float hx = width / 2, hy = height / 2;
            float rx = MathHelper.Clamp(xRadius, 0, hx), ry = MathHelper.Clamp(yRadius, 0, hy);
            int pieces = Math.Max(segments, 0) + 1;
            var result = new Vertices();
            for (int corner = 0; corner < 4; corner++)
            {
                float sx = corner == 0 || corner == 3 ? 1 : -1;
                float sy = corner < 2 ? 1 : -1;
                var centre = new Vector2(sx * (hx - rx), sy * (hy - ry));
                for (int i = 0; i <= pieces; i++)
                {
                    float angle = (corner + (float)i / pieces) * MathHelper.PiOver2;
                    result.Add(centre + new Vector2((float)Math.Cos(angle) * rx, (float)Math.Sin(angle) * ry));
                }
            }
            return result;
        }
    }
}

namespace FarseerPhysics.Common.PolygonManipulation
{
    // Area and bounds of a polygon; the polygon shape uses these for its mass and its box.
    public static class PolygonGeometry
    {
        public static float Area(IList<Vector2> vertices)
        {
            float twice = 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                Vector2 a = vertices[i], b = vertices[(i + 1) % vertices.Count];
                twice += a.X * b.Y - b.X * a.Y;
            }
            return Math.Abs(twice) / 2;
        }

        public static void Bounds(IList<Vector2> vertices, out Vector2 min, out Vector2 max)
        {
            min = vertices.Count > 0 ? vertices[0] : Vector2.Zero;
            max = min;
            foreach (Vector2 v in vertices)
            {
                min = Vector2.Min(min, v);
                max = Vector2.Max(max, v);
            }
        }
    }
}
