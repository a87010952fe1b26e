// Stand-in for the physics engine the game was written against: a small replacement written
// for this project (only the members the game calls). The world: a uniform grid of static
// fixtures, substepped integration and a sequential position/velocity contact solver.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics
{
    public delegate float RayCastCallback(Fixture fixture, Vector2 point, Vector2 normal, float fraction);

    public class World
    {
        private const int MaxSubSteps = 40;
        private const int Iterations = 4;
        private const float MaxSpeed = 120f;
        private const float MaxPush = 0.1f;
        private const float BounceSpeed = 3f;   // slower impacts do not bounce

        private class ContactState
        {
            public Fixture A, B;
            public bool Enabled = true;
            public int Touched;
        }

        private readonly List<Body> dynamics = new List<Body>();
        private readonly List<Body> work = new List<Body>();
        private readonly Dictionary<long, List<Fixture>> grid = new Dictionary<long, List<Fixture>>();
        private readonly Dictionary<long, ContactState> contacts = new Dictionary<long, ContactState>();
        private readonly List<long> ended = new List<long>();
        private readonly List<Joint> joints = new List<Joint>();
        private Vector2[] bounds = new Vector2[64];
        private int stamp, stepId;

        public World(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public Vector2 Gravity { get; set; }

        internal void AddBody(Body body) => body.InWorld = true;

        // Takes the body out of the grid, the body list, its contacts and its joints at once.
        public void RemoveBody(Body body)
        {
            if (body == null || body.World != this || !body.InWorld) return;
            if (body.BodyType == BodyType.Dynamic) dynamics.Remove(body);
            else Unindex(body);
            body.InWorld = false;
            ended.Clear();
            foreach (KeyValuePair<long, ContactState> pair in contacts)
                if (pair.Value.A.Body == body || pair.Value.B.Body == body) ended.Add(pair.Key);
            foreach (long key in ended) contacts.Remove(key);
            while (body.Joints != null) RemoveJoint(body.Joints.Joint);
        }

        public void AddJoint(Joint joint)
        {
            Body a = joint.BodyA, b = joint.BodyB;
            if (!a.InWorld || !b.InWorld || a == b || joints.Contains(joint)) return;
            joints.Add(joint);
            a.Joints = new JointEdge { Joint = joint, Other = b, Next = a.Joints };
            b.Joints = new JointEdge { Joint = joint, Other = a, Next = b.Joints };
        }

        public void RemoveJoint(Joint joint)
        {
            if (!joints.Remove(joint)) return;
            joint.BodyA.Joints = Unlink(joint.BodyA.Joints, joint);
            joint.BodyB.Joints = Unlink(joint.BodyB.Joints, joint);
        }

        private static JointEdge Unlink(JointEdge list, Joint joint)
        {
            if (list == null) return null;
            if (list.Joint == joint) return list.Next;
            list.Next = Unlink(list.Next, joint);
            return list;
        }

        // ---- grid of static (and kinematic) fixtures, cells of 1 x 1 unit ----

        private static long Key(int x, int y) => ((long)x << 32) | (uint)y;

        private static int Cell(float v) => (int)Math.Floor(v);

        internal void TypeChanged(Body body, BodyType old)
        {
            if (old == BodyType.Dynamic)
            {
                dynamics.Remove(body);
                Index(body);
            }
            else if (body.BodyType == BodyType.Dynamic)
            {
                Unindex(body);
                dynamics.Add(body);
            }
        }

        internal void Reindex(Body body)
        {
            Unindex(body);
            Index(body);
        }

        private void Index(Body body)
        {
            foreach (Fixture f in body.FixtureList)
            {
                f.GetBounds(out Vector2 min, out Vector2 max);
                f.Min = min;
                f.Max = max;
                for (int x = Cell(min.X); x <= Cell(max.X); x++)
                {
                    for (int y = Cell(min.Y); y <= Cell(max.Y); y++)
                    {
                        long key = Key(x, y);
                        if (!grid.TryGetValue(key, out List<Fixture> list)) grid[key] = list = new List<Fixture>(4);
                        list.Add(f);
                        f.Cells.Add(key);
                    }
                }
            }
        }

        private void Unindex(Body body)
        {
            foreach (Fixture f in body.FixtureList)
            {
                foreach (long key in f.Cells) grid[key].Remove(f);
                f.Cells.Clear();
            }
        }

        // Adds each static fixture from the cells overlapping the box once.
        private void GatherStatic(Vector2 min, Vector2 max, List<Fixture> result)
        {
            stamp++;
            for (int x = Cell(min.X); x <= Cell(max.X); x++)
            {
                for (int y = Cell(min.Y); y <= Cell(max.Y); y++)
                {
                    if (!grid.TryGetValue(Key(x, y), out List<Fixture> list)) continue;
                    foreach (Fixture f in list)
                    {
                        if (f.Stamp == stamp) continue;
                        f.Stamp = stamp;
                        result.Add(f);
                    }
                }
            }
        }

        // True if another static segment lies on the same line and carries on past the end point.
        internal bool HasContinuation(Fixture edge, Vector2 end, Vector2 outward)
        {
            outward.Normalize();
            for (int x = Cell(end.X - 0.1f); x <= Cell(end.X + 0.1f); x++)
            {
                for (int y = Cell(end.Y - 0.1f); y <= Cell(end.Y + 0.1f); y++)
                {
                    if (!grid.TryGetValue(Key(x, y), out List<Fixture> list)) continue;
                    foreach (Fixture f in list)
                    {
                        if (f == edge || !(f.Shape is EdgeShape e)) continue;
                        Vector2 a = f.Body.Position + e.Vertex1 - end, b = f.Body.Position + e.Vertex2 - end;
                        if (Math.Abs(a.X * outward.Y - a.Y * outward.X) > 0.01f) continue;
                        if (Math.Abs(b.X * outward.Y - b.Y * outward.X) > 0.01f) continue;
                        float da = Vector2.Dot(a, outward), db = Vector2.Dot(b, outward);
                        if (Math.Min(da, db) < 0.06f && Math.Max(da, db) > 0.1f) return true;
                    }
                }
            }
            return false;
        }

        // ---- stepping ----

        public void Step(float dt)
        {
            // A zero, negative or NaN step changes nothing here. Farseer, like Box2D, still
            // updates its contacts for such a step and skips only the solve.
            if (!(dt > 0)) return;
            stepId++;
            int steps = 1;
            work.Clear();
            work.AddRange(dynamics);
            foreach (Body b in work)
            {
                // Like the original engine, no body moves more than 2 units per 1/60 s, and none
                // faster than the substeps can follow without tunnelling.
                float limit = Math.Min(MaxSpeed, b.MaxMove * MaxSubSteps / dt), speed = b.LinearVelocity.Length();
                if (speed > limit) b.LinearVelocity *= limit / speed;
                Vector2 accel = (b.IgnoreGravity ? Vector2.Zero : Gravity) + b.Force / b.Mass;
                float move = (Math.Min(speed, limit) + accel.Length() * dt) * dt;
                steps = Math.Max(steps, (int)Math.Ceiling(move / b.MaxMove));
                b.Pending = 0;
                b.Last = b.Position;
                Gather(b, move + 0.1f);
            }
            steps = Math.Min(steps, MaxSubSteps);
            for (int i = 0; i < steps; i++) SubStep(dt / steps, i == steps - 1);

            ended.Clear();
            foreach (KeyValuePair<long, ContactState> pair in contacts)
                if (pair.Value.Touched != stepId) ended.Add(pair.Key);
            foreach (long key in ended) contacts.Remove(key);
            // Forces are cleared after every step, with no option to keep them. Farseer clears
            // them only while its automatic clearing is on, which it is by default.
            foreach (Body b in dynamics) b.Force = Vector2.Zero;
        }

        // Collects the static fixtures around the body, reach units beyond its bounds.
        private void Gather(Body b, float reach)
        {
            b.GetBounds(out Vector2 min, out Vector2 max);
            b.NearMin = min - new Vector2(reach);
            b.NearMax = max + new Vector2(reach);
            b.Near.Clear();
            GatherStatic(b.NearMin, b.NearMax, b.Near);
        }

        // A body moves only once it has to (before it would travel more than MaxMove in one go,
        // or at the last substep), so only fast bodies pay for fine steps. Contacts are then
        // solved for the bodies that moved or were pushed, a few times over while bodies push
        // each other.
        private void SubStep(float h, bool last)
        {
            foreach (Body b in work)
            {
                b.Active = false;
                if (!b.InWorld || b.BodyType != BodyType.Dynamic) continue;
                b.Pending += h;
                if (!last && (b.Pending + h) * b.LinearVelocity.Length() <= b.MaxMove) continue;
                b.Active = true;
                Vector2 accel = (b.IgnoreGravity ? Vector2.Zero : Gravity) + b.Force / b.Mass;
                b.LinearVelocity += accel * b.Pending;
                Vector2 move = b.LinearVelocity * b.Pending;
                float length = move.Length();
                b.Position += length > b.MaxMove ? move * (b.MaxMove / length) : move;
                if (!b.FixedRotation) b.Rotation += b.AngularVelocity * b.Pending;
                b.Pending = 0;
            }
            for (int iteration = 0; iteration < Iterations; iteration++)
            {
                bool pushed = SolveDynamicPairs();
                for (int i = 0; i < joints.Count; i++)
                {
                    joints[i].Solve();
                    joints[i].BodyA.Active = joints[i].BodyB.Active = true;
                }
                SolveStatic();
                if (!pushed) break;
            }
        }

        private bool SolveDynamicPairs()
        {
            bool any = false;
            if (bounds.Length < work.Count * 2) bounds = new Vector2[work.Count * 4];
            for (int i = 0; i < work.Count; i++) work[i].GetBounds(out bounds[2 * i], out bounds[2 * i + 1]);
            const float m = Narrowphase.Margin;
            for (int i = 0; i < work.Count; i++)
            {
                Vector2 minA = bounds[2 * i], maxA = bounds[2 * i + 1];
                for (int j = i + 1; j < work.Count; j++)
                {
                    Vector2 minB = bounds[2 * j], maxB = bounds[2 * j + 1];
                    if (minA.X > maxB.X + m || minB.X > maxA.X + m || minA.Y > maxB.Y + m || minB.Y > maxA.Y + m) continue;
                    Body a = work[i], b = work[j];
                    if (!a.InWorld || a.BodyType != BodyType.Dynamic) break;
                    if (!b.InWorld || b.BodyType != BodyType.Dynamic || a.IsWeldedTo(b)) continue;
                    for (int fa = 0; fa < a.FixtureList.Count; fa++)
                    {
                        for (int fb = 0; fb < b.FixtureList.Count; fb++)
                        {
                            Fixture x = a.FixtureList[fa], y = b.FixtureList[fb];
                            if (!Narrowphase.Collide(this, x, y, out Vector2 n, out float pen, out Vector2 p)) continue;
                            if (Touch(x, y, n, p) && ResolvePair(x, y, n, pen)) any = a.Active = b.Active = true;
                        }
                    }
                }
            }
            return any;
        }

        private void SolveStatic()
        {
            const float m = Narrowphase.Margin;
            foreach (Body b in work)
            {
                if (!b.Active || !b.InWorld || b.BodyType != BodyType.Dynamic) continue;
                b.GetBounds(out Vector2 min, out Vector2 max);
                if (min.X < b.NearMin.X || min.Y < b.NearMin.Y || max.X > b.NearMax.X || max.Y > b.NearMax.Y) Gather(b, 0.5f);
                // A body moved or pushed across an edge since its last solve goes back to the side it came from.
                foreach (Fixture s in b.Near)
                    if (s.Body.InWorld && Narrowphase.RayCast(s, b.Last, b.Position, out float t, out Vector2 side))
                        b.Position = b.Last + (b.Position - b.Last) * t + side * m;
                b.GetBounds(out min, out max);
                b.Support = Vector2.Zero;
                for (int i = 0; i < b.FixtureList.Count && b.InWorld && b.BodyType == BodyType.Dynamic; i++)
                {
                    Fixture f = b.FixtureList[i];
                    foreach (Fixture s in b.Near)
                    {
                        if (s.Min.X > max.X + m || s.Max.X < min.X - m || s.Min.Y > max.Y + m || s.Max.Y < min.Y - m) continue;
                        if (!s.Body.InWorld || s.Body.BodyType == BodyType.Dynamic) continue;
                        if (!Narrowphase.Collide(this, f, s, out Vector2 n, out float pen, out Vector2 p)) continue;
                        if (!Touch(f, s, n, p)) continue;
                        if (!b.InWorld || b.BodyType != BodyType.Dynamic) break;
                        b.Support += n;
                        ResolveStatic(b, n, pen, (float)Math.Sqrt(f.Friction * s.Friction), Math.Max(f.Restitution, s.Restitution));
                        b.GetBounds(out min, out max);
                    }
                }
                b.Last = b.Position;
            }
        }

        // Records that two fixtures touch; on the first touch raises OnCollision on both bodies.
        // Returns whether the contact should get a collision response.
        private bool Touch(Fixture a, Fixture b, Vector2 n, Vector2 p)
        {
            long key = a.Id < b.Id ? ((long)a.Id << 32) | (uint)b.Id : ((long)b.Id << 32) | (uint)a.Id;
            if (contacts.TryGetValue(key, out ContactState state))
            {
                state.Touched = stepId;
                return state.Enabled;
            }
            state = new ContactState { A = a, B = b, Touched = stepId };
            contacts[key] = state;
            Body ba = a.Body, bb = b.Body;
            if (ba.HasCollisionHandlers && !ba.RaiseCollision(a, b, new Contact(a, b, n, p))) state.Enabled = false;
            if (ba.InWorld && bb.InWorld && bb.HasCollisionHandlers && !bb.RaiseCollision(b, a, new Contact(b, a, -n, p)))
                state.Enabled = false;
            return state.Enabled && ba.InWorld && bb.InWorld;
        }

        // Pushes the dynamic body out along -n and removes its velocity into the surface, with
        // Coulomb friction along it.
        private static void ResolveStatic(Body b, Vector2 n, float pen, float friction, float restitution)
        {
            if (pen > 0) b.Position -= n * pen;
            Vector2 v = b.LinearVelocity;
            float vn = Vector2.Dot(v, n);
            if (vn <= 0) return;
            Vector2 tangent = v - n * vn;
            v -= n * vn * (vn > BounceSpeed ? 1 + restitution : 1);
            float speed = tangent.Length();
            if (speed > 0) v -= tangent * (Math.Min(speed, friction * vn) / speed);
            b.LinearVelocity = v;
        }

        // Splits the overlap by inverse mass and removes the approaching relative velocity.
        // Returns whether anything changed.
        private static bool ResolvePair(Fixture fa, Fixture fb, Vector2 n, float pen)
        {
            Body a = fa.Body, b = fb.Body;
            if (!a.InWorld || !b.InWorld || a.BodyType != BodyType.Dynamic || b.BodyType != BodyType.Dynamic) return false;
            // A body held by the terrain on the side it would be pushed to does not give way.
            float ia = Vector2.Dot(a.Support, n) > -0.5f ? 1 / a.Mass : 0;
            float ib = Vector2.Dot(b.Support, n) < 0.5f ? 1 / b.Mass : 0;
            if (ia == 0 && ib == 0)
            {
                ia = 1 / a.Mass;
                ib = 1 / b.Mass;
            }
            float sum = ia + ib;
            if (pen > 0)
            {
                // A deep overlap is undone over several passes so that the terrain, solved in
                // between, never lets a body be pushed through a thin edge.
                pen = Math.Min(pen, Math.Min(MaxPush, Math.Min(a.MaxMove, b.MaxMove)));
                a.Position -= n * (pen * ia / sum);
                b.Position += n * (pen * ib / sum);
            }
            Vector2 rel = b.LinearVelocity - a.LinearVelocity;
            float vn = Vector2.Dot(rel, n);
            if (vn >= 0) return pen > 0;
            float restitution = -vn > BounceSpeed ? Math.Max(fa.Restitution, fb.Restitution) : 0;
            Vector2 impulse = n * (-(1 + restitution) * vn / sum);
            Vector2 tangent = rel - n * vn;
            float speed = tangent.Length();
            if (speed > 0)
            {
                float friction = (float)Math.Sqrt(fa.Friction * fb.Friction);
                impulse += tangent * (Math.Min(speed / sum, friction * -vn / sum) / speed);
            }
            a.LinearVelocity -= impulse * ia;
            b.LinearVelocity += impulse * ib;
            return true;
        }

        // ---- queries ----

        public void RayCast(RayCastCallback callback, Vector2 point1, Vector2 point2)
        {
            Vector2 min = Vector2.Min(point1, point2) - new Vector2(0.01f), max = Vector2.Max(point1, point2) + new Vector2(0.01f);
            var candidates = new List<Fixture>();
            GatherStatic(min, max, candidates);
            AddDynamic(min, max, candidates);
            var hits = new List<(Fixture fixture, float fraction, Vector2 normal)>();
            foreach (Fixture f in candidates)
                if (Narrowphase.RayCast(f, point1, point2, out float fraction, out Vector2 normal))
                    hits.Add((f, fraction, normal));
            // Hits reach the callback nearest first here. Farseer reports them in broad-phase
            // order, which need not follow distance along the ray.
            hits.Sort((x, y) => x.fraction.CompareTo(y.fraction));
            float limit = 1;
            foreach (var hit in hits)
            {
                if (hit.fraction > limit) break;
                if (!hit.fixture.Body.InWorld) continue;
                float answer = callback(hit.fixture, point1 + (point2 - point1) * hit.fraction, hit.normal, hit.fraction);
                if (answer == 0) return;
                if (answer > 0) limit = Math.Min(limit, answer);
            }
        }

        public void QueryAABB(Func<Fixture, bool> callback, ref AABB aabb)
        {
            var candidates = new List<Fixture>();
            AddDynamic(aabb.LowerBound, aabb.UpperBound, candidates);
            GatherStatic(aabb.LowerBound, aabb.UpperBound, candidates);
            foreach (Fixture f in candidates)
            {
                f.GetBounds(out Vector2 fmin, out Vector2 fmax);
                // Only fixtures whose own bounds overlap the box reach the callback here. Farseer
                // reports each fixture whose enlarged broad-phase box overlaps, so it can report
                // fixtures just outside.
                if (f.Body.InWorld && aabb.Overlaps(fmin, fmax) && !callback(f)) return;
            }
        }

        private void AddDynamic(Vector2 min, Vector2 max, List<Fixture> result)
        {
            var box = new AABB(min, max);
            foreach (Body b in dynamics)
            {
                foreach (Fixture f in b.FixtureList)
                {
                    f.GetBounds(out Vector2 fmin, out Vector2 fmax);
                    if (box.Overlaps(fmin, fmax)) result.Add(f);
                }
            }
        }
    }
}
