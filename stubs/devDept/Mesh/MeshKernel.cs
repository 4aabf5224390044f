// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
// Internal maths shared by Mesh, Region and Solid: a small vector type, vertex welding, planar
// polygon-with-holes triangulation (hole bridging + ear clipping) and closed-mesh volume.
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    internal struct MkVec
    {
        public double X, Y, Z;
        public MkVec(double x, double y, double z) { X = x; Y = y; Z = z; }
        public MkVec(Point3D p) { X = p.X; Y = p.Y; Z = p.Z; }
        public static MkVec operator +(MkVec a, MkVec b) { return new MkVec(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static MkVec operator -(MkVec a, MkVec b) { return new MkVec(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static MkVec operator -(MkVec a) { return new MkVec(-a.X, -a.Y, -a.Z); }
        public static MkVec operator *(MkVec a, double s) { return new MkVec(a.X * s, a.Y * s, a.Z * s); }
        public double Dot(MkVec b) { return X * b.X + Y * b.Y + Z * b.Z; }
        public MkVec Cross(MkVec b) { return new MkVec(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X); }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
        public MkVec Unit()
        {
            double l = Length;
            return l > 0 ? new MkVec(X / l, Y / l, Z / l) : new MkVec(0, 0, 0);
        }
        public MkVec Lerp(MkVec b, double t) { return new MkVec(X + (b.X - X) * t, Y + (b.Y - Y) * t, Z + (b.Z - Z) * t); }
        public Point3D ToPoint() { return new Point3D(X, Y, Z); }

        /// <summary>Any unit vector perpendicular to this (unit) vector.</summary>
        public MkVec AnyPerpendicular()
        {
            MkVec a = Math.Abs(X) < 0.9 ? new MkVec(1, 0, 0) : new MkVec(0, 1, 0);
            return Cross(a).Unit();
        }
    }

    /// <summary>Maps positions closer than a tolerance to one id (grid hashing with neighbour cells).</summary>
    internal class MkWelder
    {
        private readonly double tol;
        private readonly Dictionary<long, List<int>> cells = new Dictionary<long, List<int>>();
        public readonly List<MkVec> Points = new List<MkVec>();

        public MkWelder(double tolerance) { tol = tolerance > 0 ? tolerance : 1e-9; }

        private long Key(long i, long j, long k) { return (i * 73856093L) ^ (j * 19349663L) ^ (k * 83492791L); }

        public int Add(MkVec p)
        {
            long ci = (long)Math.Floor(p.X / tol), cj = (long)Math.Floor(p.Y / tol), ck = (long)Math.Floor(p.Z / tol);
            for (long i = ci - 1; i <= ci + 1; i++)
                for (long j = cj - 1; j <= cj + 1; j++)
                    for (long k = ck - 1; k <= ck + 1; k++)
                    {
                        List<int> list;
                        if (!cells.TryGetValue(Key(i, j, k), out list)) continue;
                        foreach (int id in list)
                        {
                            MkVec q = Points[id];
                            if (Math.Abs(q.X - p.X) <= tol && Math.Abs(q.Y - p.Y) <= tol && Math.Abs(q.Z - p.Z) <= tol)
                                return id;
                        }
                    }
            int nid = Points.Count;
            Points.Add(p);
            long key = Key(ci, cj, ck);
            List<int> l;
            if (!cells.TryGetValue(key, out l)) { l = new List<int>(); cells[key] = l; }
            l.Add(nid);
            return nid;
        }
    }

    internal static class MkUtil
    {
        /// <summary>Newell normal (not normalised) of a closed polygon given without repeated end point.</summary>
        public static MkVec Newell(IList<MkVec> pts)
        {
            MkVec n = new MkVec();
            for (int i = 0; i < pts.Count; i++)
            {
                MkVec a = pts[i], b = pts[(i + 1) % pts.Count];
                n.X += (a.Y - b.Y) * (a.Z + b.Z);
                n.Y += (a.Z - b.Z) * (a.X + b.X);
                n.Z += (a.X - b.X) * (a.Y + b.Y);
            }
            return n;
        }

        /// <summary>Signed volume of a triangle mesh (positive when the triangles wind outward).</summary>
        public static double Volume(Point3D[] v, IndexTriangle[] t)
        {
            double vol = 0;
            foreach (IndexTriangle tr in t)
            {
                MkVec a = new MkVec(v[tr.V1]), b = new MkVec(v[tr.V2]), c = new MkVec(v[tr.V3]);
                vol += a.Dot(b.Cross(c));
            }
            return vol / 6.0;
        }

        /// <summary>Size of the box around the points, used to scale tolerances.</summary>
        public static double Extent(IEnumerable<MkVec> pts)
        {
            double minx = double.MaxValue, miny = double.MaxValue, minz = double.MaxValue;
            double maxx = double.MinValue, maxy = double.MinValue, maxz = double.MinValue;
            bool any = false;
            foreach (MkVec p in pts)
            {
                any = true;
                minx = Math.Min(minx, p.X); miny = Math.Min(miny, p.Y); minz = Math.Min(minz, p.Z);
                maxx = Math.Max(maxx, p.X); maxy = Math.Max(maxy, p.Y); maxz = Math.Max(maxz, p.Z);
            }
            if (!any) return 0;
            return Math.Max(maxx - minx, Math.Max(maxy - miny, maxz - minz));
        }

        /// <summary>
        /// Triangulates planar loops (first = outer boundary, others = holes) lying in a plane of
        /// normal n. Each loop holds indices into pts. Returns triangles (index triples) wound
        /// counter-clockwise about n.
        /// </summary>
        public static List<int[]> Triangulate(IList<MkVec> pts, List<List<int>> loops, MkVec n)
        {
            n = n.Unit();
            MkVec u = n.AnyPerpendicular();
            MkVec v = n.Cross(u);
            var p2 = new Dictionary<int, double[]>();
            foreach (var loop in loops)
                foreach (int i in loop)
                    if (!p2.ContainsKey(i)) p2[i] = new[] { pts[i].Dot(u), pts[i].Dot(v) };
            return Triangulate2D(p2, loops);
        }

        private static double Area2(Dictionary<int, double[]> p, List<int> loop)
        {
            double a = 0;
            for (int i = 0; i < loop.Count; i++)
            {
                double[] s = p[loop[i]], e = p[loop[(i + 1) % loop.Count]];
                a += s[0] * e[1] - e[0] * s[1];
            }
            return a;
        }

        private static double Cross(double[] o, double[] a, double[] b)
        {
            return (a[0] - o[0]) * (b[1] - o[1]) - (a[1] - o[1]) * (b[0] - o[0]);
        }

        private static bool Same(double[] a, double[] b, double eps)
        {
            return Math.Abs(a[0] - b[0]) <= eps && Math.Abs(a[1] - b[1]) <= eps;
        }

        /// <summary>Proper crossing of segments ab and cd (touching at end points does not count).</summary>
        private static bool Crosses(double[] a, double[] b, double[] c, double[] d, double eps)
        {
            double d1 = Cross(a, b, c), d2 = Cross(a, b, d), d3 = Cross(c, d, a), d4 = Cross(c, d, b);
            return ((d1 > eps && d2 < -eps) || (d1 < -eps && d2 > eps)) &&
                   ((d3 > eps && d4 < -eps) || (d3 < -eps && d4 > eps));
        }

        private static bool PointInLoop(double[] q, Dictionary<int, double[]> p, List<int> loop)
        {
            bool inside = false;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
            {
                double[] a = p[loop[i]], b = p[loop[j]];
                if ((a[1] > q[1]) != (b[1] > q[1]) &&
                    q[0] < (b[0] - a[0]) * (q[1] - a[1]) / (b[1] - a[1]) + a[0])
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>Whether direction v->m lies inside the interior wedge (prev, v, next) of a CCW polygon.</summary>
        private static bool InWedge(double[] prev, double[] v, double[] next, double[] m)
        {
            double a1 = Math.Atan2(next[1] - v[1], next[0] - v[0]);
            double a2 = Math.Atan2(prev[1] - v[1], prev[0] - v[0]);
            double am = Math.Atan2(m[1] - v[1], m[0] - v[0]);
            double span = a2 - a1; while (span <= 0) span += 2 * Math.PI;
            double rel = am - a1; while (rel < 0) rel += 2 * Math.PI;
            return rel <= span;
        }

        private static List<int[]> Triangulate2D(Dictionary<int, double[]> p, List<List<int>> loopsIn)
        {
            var result = new List<int[]>();
            var loops = new List<List<int>>();
            foreach (var l in loopsIn)
            {
                var c = new List<int>();
                foreach (int i in l)
                    if (c.Count == 0 || !Same(p[c[c.Count - 1]], p[i], 0)) c.Add(i);
                while (c.Count > 1 && Same(p[c[0]], p[c[c.Count - 1]], 0)) c.RemoveAt(c.Count - 1);
                if (c.Count >= 3) loops.Add(c);
                else if (loops.Count == 0) return result;
            }
            if (loops.Count == 0) return result;

            double minx = double.MaxValue, maxx = double.MinValue, miny = double.MaxValue, maxy = double.MinValue;
            foreach (var q in p.Values) { minx = Math.Min(minx, q[0]); maxx = Math.Max(maxx, q[0]); miny = Math.Min(miny, q[1]); maxy = Math.Max(maxy, q[1]); }
            double size = Math.Max(maxx - minx, maxy - miny);
            double eps = size * 1e-10;
            double areaEps = size * size * 1e-12;

            // Outer counter-clockwise, holes clockwise.
            if (Area2(p, loops[0]) < 0) loops[0].Reverse();
            var holes = new List<List<int>>();
            for (int h = 1; h < loops.Count; h++)
            {
                if (Area2(p, loops[h]) > 0) loops[h].Reverse();
                holes.Add(loops[h]);
            }
            // Holes in order of decreasing right-most x.
            holes.Sort((a, b) =>
            {
                double ma = double.MinValue, mb = double.MinValue;
                foreach (int i in a) ma = Math.Max(ma, p[i][0]);
                foreach (int i in b) mb = Math.Max(mb, p[i][0]);
                return mb.CompareTo(ma);
            });

            var poly = new List<int>(loops[0]);
            for (int h = 0; h < holes.Count; h++)
            {
                var hole = holes[h];
                int mi = 0;
                for (int i = 1; i < hole.Count; i++) if (p[hole[i]][0] > p[hole[mi]][0]) mi = i;
                double[] m = p[hole[mi]];
                int best = -1; double bestD = double.MaxValue;
                for (int k = 0; k < poly.Count; k++)
                {
                    double[] v = p[poly[k]];
                    double d = (v[0] - m[0]) * (v[0] - m[0]) + (v[1] - m[1]) * (v[1] - m[1]);
                    if (d >= bestD) continue;
                    double[] prev = p[poly[(k - 1 + poly.Count) % poly.Count]], next = p[poly[(k + 1) % poly.Count]];
                    if (!InWedge(prev, v, next, m)) continue;
                    if (!Visible(p, poly, holes, h, v, m, areaEps)) continue;
                    best = k; bestD = d;
                }
                if (best < 0) throw new InvalidOperationException("Region hole could not be bridged to its boundary.");
                var merged = new List<int>(poly.Count + hole.Count + 2);
                for (int k = 0; k <= best; k++) merged.Add(poly[k]);
                for (int i = 0; i <= hole.Count; i++) merged.Add(hole[(mi + i) % hole.Count]);
                for (int k = best; k < poly.Count; k++) merged.Add(poly[k]);
                poly = merged;
            }

            // Ear clipping.
            var idx = new List<int>(poly);
            int guard = 0, start = 0;
            while (idx.Count > 3 && guard++ < 100000)
            {
                int n = idx.Count;
                bool clipped = false;
                for (int s = 0; s < n && !clipped; s++)
                {
                    int i = (start + s) % n;
                    int ia = idx[(i - 1 + n) % n], ib = idx[i], ic = idx[(i + 1) % n];
                    double[] a = p[ia], b = p[ib], c = p[ic];
                    if (Cross(a, b, c) <= areaEps) continue;
                    bool empty = true;
                    for (int k = 0; k < n && empty; k++)
                    {
                        if (k == i || k == (i - 1 + n) % n || k == (i + 1) % n) continue;
                        double[] q = p[idx[k]];
                        if (Same(q, a, eps) || Same(q, b, eps) || Same(q, c, eps)) continue;
                        if (Cross(a, b, q) >= -areaEps && Cross(b, c, q) >= -areaEps && Cross(c, a, q) >= -areaEps)
                            empty = false;
                    }
                    if (!empty) continue;
                    result.Add(new[] { ia, ib, ic });
                    idx.RemoveAt(i);
                    start = i > 0 ? i - 1 : 0;
                    clipped = true;
                }
                if (clipped) continue;
                // No ear: drop a flat (collinear or doubled-back) vertex, else force the most convex one.
                int flat = -1, conv = 0; double bestC = double.MinValue;
                for (int i = 0; i < n; i++)
                {
                    double cr = Cross(p[idx[(i - 1 + n) % n]], p[idx[i]], p[idx[(i + 1) % n]]);
                    if (Math.Abs(cr) <= areaEps) { flat = i; break; }
                    if (cr > bestC) { bestC = cr; conv = i; }
                }
                if (flat >= 0) { idx.RemoveAt(flat); continue; }
                result.Add(new[] { idx[(conv - 1 + n) % n], idx[conv], idx[(conv + 1) % n] });
                idx.RemoveAt(conv);
            }
            if (idx.Count == 3 && Cross(p[idx[0]], p[idx[1]], p[idx[2]]) > areaEps)
                result.Add(new[] { idx[0], idx[1], idx[2] });
            return result;
        }

        private static bool Visible(Dictionary<int, double[]> p, List<int> poly, List<List<int>> holes, int h,
                                    double[] v, double[] m, double areaEps)
        {
            for (int k = 0; k < poly.Count; k++)
                if (Crosses(v, m, p[poly[k]], p[poly[(k + 1) % poly.Count]], areaEps)) return false;
            for (int j = h; j < holes.Count; j++)
            {
                var hl = holes[j];
                for (int k = 0; k < hl.Count; k++)
                    if (Crosses(v, m, p[hl[k]], p[hl[(k + 1) % hl.Count]], areaEps)) return false;
            }
            // Nor pass through another vertex (it would run along an edge).
            double len2 = (m[0] - v[0]) * (m[0] - v[0]) + (m[1] - v[1]) * (m[1] - v[1]);
            Func<double[], bool> onBridge = q =>
            {
                double t = ((q[0] - v[0]) * (m[0] - v[0]) + (q[1] - v[1]) * (m[1] - v[1])) / len2;
                return t > 1e-9 && t < 1 - 1e-9 && Math.Abs(Cross(v, m, q)) <= areaEps * 1e3;
            };
            foreach (int k in poly) if (onBridge(p[k])) return false;
            for (int j = h; j < holes.Count; j++)
                foreach (int k in holes[j]) if (onBridge(p[k])) return false;
            // The bridge must not run through a not yet merged hole (midpoint test).
            double[] mid = { (v[0] + m[0]) / 2, (v[1] + m[1]) / 2 };
            for (int j = h + 1; j < holes.Count; j++)
                if (PointInLoop(mid, p, holes[j])) return false;
            return true;
        }
    }
    /// <summary>Joins segments (index pairs into pts) whose ends coincide into chains.</summary>
    internal static class MkChain
    {
        /// <summary>
        /// closedOnly: only closed loops, without the repeated first index. Otherwise every chain;
        /// closed ones end on their first index.
        /// </summary>
        public static List<List<int>> Chain(List<MkVec> pts, List<int[]> segs, double tol, bool closedOnly)
        {
            var welder = new MkWelder(tol);
            var rep = new List<int>();
            var edges = new List<int[]>();
            var seen = new HashSet<long>();
            foreach (int[] s in segs)
            {
                int a = welder.Add(pts[s[0]]); if (a == rep.Count) rep.Add(s[0]);
                int b = welder.Add(pts[s[1]]); if (b == rep.Count) rep.Add(s[1]);
                if (a == b) continue;
                long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
                if (!seen.Add(key)) continue;
                edges.Add(new[] { a, b });
            }
            var adj = new List<int>[rep.Count];
            for (int i = 0; i < adj.Length; i++) adj[i] = new List<int>();
            for (int e = 0; e < edges.Count; e++) { adj[edges[e][0]].Add(e); adj[edges[e][1]].Add(e); }
            var used = new bool[edges.Count];
            var result = new List<List<int>>();
            var starts = new List<int>();
            for (int i = 0; i < adj.Length; i++) if (adj[i].Count % 2 == 1) starts.Add(i);
            for (int e = 0; e < edges.Count; e++) starts.Add(edges[e][0]);
            foreach (int s in starts)
            {
                while (true)
                {
                    int cur = s;
                    var chain = new List<int> { cur };
                    while (true)
                    {
                        int next = -1;
                        foreach (int e in adj[cur])
                            if (!used[e]) { used[e] = true; next = edges[e][0] == cur ? edges[e][1] : edges[e][0]; break; }
                        if (next < 0) break;
                        chain.Add(next);
                        cur = next;
                        if (cur == s) break;
                    }
                    if (chain.Count < 2) break;
                    bool closed = chain[chain.Count - 1] == s && chain.Count > 3;
                    var ids = new List<int>();
                    foreach (int nd in chain) ids.Add(rep[nd]);
                    if (closedOnly)
                    {
                        if (closed) { ids.RemoveAt(ids.Count - 1); result.Add(ids); }
                    }
                    else result.Add(ids);
                }
            }
            return result;
        }
    }
}
