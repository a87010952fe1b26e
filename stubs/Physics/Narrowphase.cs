// Stand-in for the physics engine the game was written against: a small replacement written
// for this project (only the members the game calls). Contact and ray tests between the
// simplified shapes: circles, axis-aligned boxes (polygon bounds) and two-sided segments.
using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Collision
{
    internal static class Narrowphase
    {
        public const float Margin = 0.01f;   // shapes closer than this count as touching

        // Contact between two fixtures: normal n points from a toward b, pen > 0 is overlap.
        public static bool Collide(World world, Fixture a, Fixture b, out Vector2 n, out float pen, out Vector2 p)
        {
            if (a.Shape is EdgeShape)
            {
                bool hit = Collide(world, b, a, out n, out pen, out p);
                n = -n;
                return hit;
            }
            Solid(a, out bool circleA, out Vector2 ca, out Vector2 ha);
            if (b.Shape is EdgeShape edge)
            {
                Vector2 e1 = b.Body.Position + edge.Vertex1, e2 = b.Body.Position + edge.Vertex2;
                return circleA
                    ? CircleEdge(world, b, ca, ha.X, e1, e2, out n, out pen, out p)
                    : BoxEdge(world, b, ca, ha, e1, e2, out n, out pen, out p);
            }
            Solid(b, out bool circleB, out Vector2 cb, out Vector2 hb);
            if (circleA && circleB) return CircleCircle(ca, ha.X, cb, hb.X, out n, out pen, out p);
            if (!circleA && !circleB) return BoxBox(ca, ha, cb, hb, out n, out pen, out p);
            bool hitMixed = circleA
                ? CircleBox(ca, ha.X, cb, hb, out n, out pen, out p)
                : CircleBox(cb, hb.X, ca, ha, out n, out pen, out p);
            if (!circleA) n = -n;
            return hitMixed;
        }

        // Centre and half-size (radius, radius for a circle) in world coordinates.
        private static void Solid(Fixture f, out bool circle, out Vector2 centre, out Vector2 half)
        {
            circle = f.Shape is CircleShape;
            f.GetBounds(out Vector2 min, out Vector2 max);
            centre = (min + max) / 2;
            half = (max - min) / 2;
        }

        private static float Cross(Vector2 a, Vector2 b) => a.X * b.Y - a.Y * b.X;

        private static Vector2 ClosestOnSegment(Vector2 c, Vector2 e1, Vector2 e2, out float t)
        {
            Vector2 d = e2 - e1;
            float len2 = d.LengthSquared();
            t = len2 > 0 ? MathHelper.Clamp(Vector2.Dot(c - e1, d) / len2, 0, 1) : 0;
            return e1 + d * t;
        }

        private static bool CircleEdge(World world, Fixture edge, Vector2 c, float r, Vector2 e1, Vector2 e2,
            out Vector2 n, out float pen, out Vector2 p)
        {
            p = ClosestOnSegment(c, e1, e2, out float t);
            Vector2 d = p - c;
            float dist = d.Length();
            n = dist > 1e-6f ? d / dist : Vector2.UnitY;
            pen = r - dist;
            if (pen < -Margin) return false;
            // Past an end that a collinear segment carries on from, collide with the face as if
            // the segment went on: no rounded corner to catch on, no gap to slip through.
            if ((t <= 0 && world.HasContinuation(edge, e1, e1 - e2)) || (t >= 1 && world.HasContinuation(edge, e2, e2 - e1)))
            {
                Vector2 dir = Vector2.Normalize(e2 - e1);
                n = new Vector2(-dir.Y, dir.X);
                float side = Vector2.Dot(e1 - c, n);
                if (side < 0) n = -n;
                pen = r - Math.Abs(side);
                p = c + n * Math.Abs(side);
            }
            return pen >= -Margin;
        }

        // Box against segment by separating axes (x, y and the segment normal). Pushing a box off
        // the end of a segment is only allowed where no collinear segment carries on, which keeps
        // boxes from catching on the seams of tiled floors and walls.
        private static bool BoxEdge(World world, Fixture edge, Vector2 c, Vector2 h, Vector2 e1, Vector2 e2,
            out Vector2 n, out float pen, out Vector2 p)
        {
            n = Vector2.UnitY;
            pen = 0;
            p = ClosestOnSegment(c, e1, e2, out _);
            p = Vector2.Clamp(p, c - h, c + h);
            Vector2 dir = e2 - e1;
            if (dir.LengthSquared() < 1e-12f) return false;
            dir.Normalize();
            var normal = new Vector2(-dir.Y, dir.X);
            if (!Axis(c, h, e1, e2, normal, out float normalDepth, out Vector2 normalPush)) return false;
            float bestDepth = float.MaxValue;
            Vector2 bestPush = Vector2.Zero;
            for (int i = 0; i < 2; i++)
            {
                Vector2 axis = i == 0 ? Vector2.UnitX : Vector2.UnitY;
                if (Math.Abs(Vector2.Dot(axis, normal)) > 0.999f) continue;
                if (!Axis(c, h, e1, e2, axis, out float depth, out Vector2 push)) return false;
                if (depth < bestDepth)
                {
                    bestDepth = depth;
                    bestPush = push;
                }
            }
            n = -normalPush;
            pen = normalDepth;
            if (bestDepth < normalDepth)
            {
                bool firstIsEnd = Vector2.Dot(e1, bestPush) > Vector2.Dot(e2, bestPush);
                Vector2 end = firstIsEnd ? e1 : e2, outward = firstIsEnd ? e1 - e2 : e2 - e1;
                if (!world.HasContinuation(edge, end, outward))
                {
                    n = -bestPush;
                    pen = bestDepth;
                }
            }
            return true;
        }

        // Smallest move of the box along the axis that clears the segment; false if already clear.
        private static bool Axis(Vector2 c, Vector2 h, Vector2 e1, Vector2 e2, Vector2 axis, out float depth, out Vector2 push)
        {
            float r = h.X * Math.Abs(axis.X) + h.Y * Math.Abs(axis.Y);
            float cp = Vector2.Dot(c, axis), s1 = Vector2.Dot(e1, axis), s2 = Vector2.Dot(e2, axis);
            float plus = Math.Max(s1, s2) - (cp - r), minus = cp + r - Math.Min(s1, s2);
            depth = Math.Min(plus, minus);
            push = plus < minus ? axis : -axis;
            return depth >= -Margin;
        }

        private static bool CircleCircle(Vector2 ca, float ra, Vector2 cb, float rb, out Vector2 n, out float pen, out Vector2 p)
        {
            Vector2 d = cb - ca;
            float dist = d.Length();
            n = dist > 1e-6f ? d / dist : Vector2.UnitY;
            pen = ra + rb - dist;
            p = ca + n * ra;
            return pen >= -Margin;
        }

        private static bool BoxBox(Vector2 ca, Vector2 ha, Vector2 cb, Vector2 hb, out Vector2 n, out float pen, out Vector2 p)
        {
            Vector2 d = cb - ca;
            float ox = ha.X + hb.X - Math.Abs(d.X), oy = ha.Y + hb.Y - Math.Abs(d.Y);
            p = (Vector2.Max(ca - ha, cb - hb) + Vector2.Min(ca + ha, cb + hb)) / 2;
            if (ox < oy)
            {
                n = new Vector2(d.X < 0 ? -1 : 1, 0);
                pen = ox;
            }
            else
            {
                n = new Vector2(0, d.Y < 0 ? -1 : 1);
                pen = oy;
            }
            return ox >= -Margin && oy >= -Margin;
        }

        // Normal from the circle toward the box.
        private static bool CircleBox(Vector2 c, float r, Vector2 cb, Vector2 hb, out Vector2 n, out float pen, out Vector2 p)
        {
            Vector2 min = cb - hb, max = cb + hb;
            p = Vector2.Clamp(c, min, max);
            Vector2 d = p - c;
            float dist = d.Length();
            if (dist > 1e-6f)
            {
                n = d / dist;
                pen = r - dist;
                return pen >= -Margin;
            }
            // Centre inside the box: leave through the nearest face.
            float left = c.X - min.X, right = max.X - c.X, top = c.Y - min.Y, bottom = max.Y - c.Y;
            float least = Math.Min(Math.Min(left, right), Math.Min(top, bottom));
            n = least == left ? Vector2.UnitX : least == right ? -Vector2.UnitX : least == top ? Vector2.UnitY : -Vector2.UnitY;
            pen = r + least;
            return true;
        }

        // First entry of the segment p1 -> p2 into the fixture; the normal faces p1.
        public static bool RayCast(Fixture f, Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            fraction = 0;
            normal = Vector2.Zero;
            Vector2 d = p2 - p1;
            if (f.Shape is EdgeShape edge)
            {
                Vector2 e1 = f.Body.Position + edge.Vertex1, e = edge.Vertex2 - edge.Vertex1;
                float denom = Cross(d, e);
                if (Math.Abs(denom) < 1e-9f) return false;
                fraction = Cross(e1 - p1, e) / denom;
                // A little slack at the ends closes the small gaps the game leaves at cell corners.
                float s = Cross(e1 - p1, d) / denom, slack = 0.011f / e.Length();
                if (fraction < 0 || fraction > 1 || s < -slack || s > 1 + slack) return false;
                normal = Vector2.Normalize(new Vector2(-e.Y, e.X));
                if (Vector2.Dot(normal, d) > 0) normal = -normal;
                return true;
            }
            Solid(f, out bool circle, out Vector2 c, out Vector2 h);
            if (circle)
            {
                Vector2 m = p1 - c;
                float a = d.LengthSquared(), b = Vector2.Dot(m, d), k = m.LengthSquared() - h.X * h.X;
                float disc = b * b - a * k;
                if (k < 0 || a < 1e-12f || disc < 0) return false;
                fraction = (-b - (float)Math.Sqrt(disc)) / a;
                if (fraction < 0 || fraction > 1) return false;
                normal = Vector2.Normalize(p1 + d * fraction - c);
                return true;
            }
            float enter = float.MinValue, exit = float.MaxValue;
            for (int i = 0; i < 2; i++)
            {
                float start = i == 0 ? p1.X : p1.Y, delta = i == 0 ? d.X : d.Y;
                float lo = i == 0 ? c.X - h.X : c.Y - h.Y, hi = i == 0 ? c.X + h.X : c.Y + h.Y;
                if (Math.Abs(delta) < 1e-9f)
                {
                    if (start < lo || start > hi) return false;
                    continue;
                }
                float t1 = (lo - start) / delta, t2 = (hi - start) / delta;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > enter)
                {
                    enter = t1;
                    normal = i == 0 ? new Vector2(delta > 0 ? -1 : 1, 0) : new Vector2(0, delta > 0 ? -1 : 1);
                }
                exit = Math.Min(exit, t2);
            }
            fraction = enter;
            return enter <= exit && enter >= 0 && enter <= 1;
        }
    }
}
