// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
// A Solid wraps a closed triangle mesh. Difference clips the faces of the first solid near the
// second one with the second one's BSP tree (the classic constructive solid geometry method) and
// keeps the faces of the second one that lie inside the first (split along the first one's faces,
// tested by ray crossings). IntersectionLoops intersects the two surfaces triangle by triangle.
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public partial class Solid : Entity
    {
        private Mesh mesh;

        internal Solid(Mesh closedMesh)
        {
            mesh = closedMesh;
            CopyPropertiesFrom(closedMesh);
        }

        /// <summary>The solid's boundary as a new triangle mesh.</summary>
        public Mesh ConvertToMesh(bool weldVertices)
        {
            // This stub ignores weldVertices and returns a copy of the stored triangles with their
            // vertices left as they are, whereas in the library the flag decides whether
            // coincident vertices are merged.
            Mesh m = new Mesh(mesh);
            m.CopyPropertiesFromSolid(this);
            return m;
        }

        public override object Clone()
        {
            Solid s = (Solid)MemberwiseClone();
            s.mesh = new Mesh(mesh);
            return s;
        }

        public override bool IsValid()
        {
            return mesh != null && mesh.IsValid();
        }

        public override void TransformBy(Transformation transformation)
        {
            mesh.TransformBy(transformation);
        }

        internal override List<Point3D[]> GetWire()
        {
            return mesh.GetWire();
        }

        public override Point3D BoxMin { get { return mesh.BoxMin; } }

        public override Point3D BoxMax { get { return mesh.BoxMax; } }

        /// <summary>
        /// a minus b. Each separate piece of the result is one Solid, largest volume first; an
        /// empty array when nothing of a remains.
        /// </summary>
        public static Solid[] Difference(Solid a, Solid b, double tolerance)
        {
            // This stub never reads the tolerance argument and works with fixed epsilons instead
            // (CsgPolygon.Eps and the 0.01 box margin), whereas the library takes it as the
            // tolerance of the boolean operation.
            if (a == null || b == null) throw new ArgumentNullException(a == null ? "a" : "b");
            List<CsgPolygon> pa = CsgPolygon.FromMesh(a.mesh), pb = CsgPolygon.FromMesh(b.mesh);
            // Only the faces of a near b take part; the rest of a cannot touch b and stays as it is.
            MkVec min, max;
            CsgPolygon.Box(pb, out min, out max);
            double margin = 0.01;
            var boxPlanes = new[]
            {
                new CsgPolygon(null, new MkVec(1, 0, 0), max.X + margin), new CsgPolygon(null, new MkVec(-1, 0, 0), -(min.X - margin)),
                new CsgPolygon(null, new MkVec(0, 1, 0), max.Y + margin), new CsgPolygon(null, new MkVec(0, -1, 0), -(min.Y - margin)),
                new CsgPolygon(null, new MkVec(0, 0, 1), max.Z + margin), new CsgPolygon(null, new MkVec(0, 0, -1), -(min.Z - margin))
            };
            var far = new List<CsgPolygon>();
            var near = new List<CsgPolygon>();
            foreach (CsgPolygon p in pa)
            {
                var inside = new List<CsgPolygon> { p };
                foreach (CsgPolygon bp in boxPlanes)
                {
                    var next = new List<CsgPolygon>();
                    foreach (CsgPolygon q in inside) bp.Split(q, far, far, far, next);
                    inside = next;
                }
                near.AddRange(inside);
            }
            var result = new List<CsgPolygon>(far);
            // Faces of a outside b (the inverted-face clipping keeps faces flush with b's faces out).
            var nearInv = new List<CsgPolygon>();
            foreach (CsgPolygon p in near) { CsgPolygon c = p.Copy(); c.Flip(); nearInv.Add(c); }
            List<CsgPolygon> keptA = new CsgNode(pb.ConvertAll(x => x.Copy())).ClipPolygons(nearInv);
            foreach (CsgPolygon p in keptA) { p.Flip(); result.Add(p); }
            // Faces of b inside a, split along a's faces and turned inward.
            var pieces = new List<CsgPolygon>();
            if (near.Count > 0) new CsgNode(near.ConvertAll(x => x.Copy())).SplitThrough(pb, pieces);
            else pieces.AddRange(pb);
            Point3D[] av = a.mesh.Vertices;
            IndexTriangle[] at = a.mesh.Triangles;
            foreach (CsgPolygon p in pieces)
            {
                MkVec c = p.Centroid();
                double d = CsgPolygon.Eps * 10;
                if (CsgPolygon.InsideMesh(c - p.N * d, av, at) && CsgPolygon.InsideMesh(c + p.N * d, av, at))
                {
                    p.Flip();
                    result.Add(p);
                }
            }
            List<Mesh> meshes = CsgPolygon.ToMeshes(result);
            var solids = new Solid[meshes.Count];
            for (int i = 0; i < meshes.Count; i++)
            {
                meshes[i].CopyPropertiesFromSolid(a);
                solids[i] = new Solid(meshes[i]);
            }
            return solids;
        }

        public static T[] Difference<T>(T a, T b, double tolerance) where T : Solid
        {
            Solid[] r = Difference((Solid)a, (Solid)b, tolerance);
            var result = new T[r.Length];
            for (int i = 0; i < r.Length; i++) result[i] = (T)(object)r[i];
            return result;
        }

        /// <summary>The segments where the boundaries of the two solids cross each other.</summary>
        public static Segment3D[] IntersectionLoops(Solid a, Solid b, double tolerance)
        {
            // This stub does not read tolerance either: hits are found with the fixed 1e-9 and
            // 1e-12 thresholds, whereas the library uses the given tolerance.
            var result = new List<Segment3D>();
            Point3D[] va = a.mesh.Vertices, vb = b.mesh.Vertices;
            foreach (IndexTriangle ta in a.mesh.Triangles)
            {
                MkVec[] A = { new MkVec(va[ta.V1]), new MkVec(va[ta.V2]), new MkVec(va[ta.V3]) };
                foreach (IndexTriangle tb in b.mesh.Triangles)
                {
                    MkVec[] B = { new MkVec(vb[tb.V1]), new MkVec(vb[tb.V2]), new MkVec(vb[tb.V3]) };
                    if (!BoxesOverlap(A, B)) continue;
                    var hits = new List<MkVec>();
                    for (int k = 0; k < 3; k++)
                    {
                        MkVec h;
                        if (EdgeHitsTriangle(A[k], A[(k + 1) % 3], B, out h)) hits.Add(h);
                        if (EdgeHitsTriangle(B[k], B[(k + 1) % 3], A, out h)) hits.Add(h);
                    }
                    // The two hits farthest apart bound the crossing segment.
                    double best = 1e-9; MkVec p0 = new MkVec(), p1 = new MkVec(); bool found = false;
                    for (int i = 0; i < hits.Count; i++)
                        for (int j = i + 1; j < hits.Count; j++)
                        {
                            double dd = (hits[i] - hits[j]).Length;
                            if (dd > best) { best = dd; p0 = hits[i]; p1 = hits[j]; found = true; }
                        }
                    if (found) result.Add(new Segment3D(p0.ToPoint(), p1.ToPoint()));
                }
            }
            return result.ToArray();
        }

        private static bool BoxesOverlap(MkVec[] a, MkVec[] b)
        {
            double e = 1e-9;
            return Math.Min(a[0].X, Math.Min(a[1].X, a[2].X)) <= Math.Max(b[0].X, Math.Max(b[1].X, b[2].X)) + e &&
                   Math.Min(b[0].X, Math.Min(b[1].X, b[2].X)) <= Math.Max(a[0].X, Math.Max(a[1].X, a[2].X)) + e &&
                   Math.Min(a[0].Y, Math.Min(a[1].Y, a[2].Y)) <= Math.Max(b[0].Y, Math.Max(b[1].Y, b[2].Y)) + e &&
                   Math.Min(b[0].Y, Math.Min(b[1].Y, b[2].Y)) <= Math.Max(a[0].Y, Math.Max(a[1].Y, a[2].Y)) + e &&
                   Math.Min(a[0].Z, Math.Min(a[1].Z, a[2].Z)) <= Math.Max(b[0].Z, Math.Max(b[1].Z, b[2].Z)) + e &&
                   Math.Min(b[0].Z, Math.Min(b[1].Z, b[2].Z)) <= Math.Max(a[0].Z, Math.Max(a[1].Z, a[2].Z)) + e;
        }

        /// <summary>Segment p-q against a triangle (parallel segments do not hit).</summary>
        private static bool EdgeHitsTriangle(MkVec p, MkVec q, MkVec[] t, out MkVec hit)
        {
            hit = new MkVec();
            MkVec dir = q - p, e1 = t[1] - t[0], e2 = t[2] - t[0];
            MkVec h = dir.Cross(e2);
            double det = e1.Dot(h);
            if (Math.Abs(det) < 1e-12 * Math.Max(1, e1.Length * e2.Length * dir.Length)) return false;
            double f = 1 / det;
            MkVec s = p - t[0];
            double u = f * s.Dot(h);
            if (u < -1e-9 || u > 1 + 1e-9) return false;
            MkVec qq = s.Cross(e1);
            double v = f * dir.Dot(qq);
            if (v < -1e-9 || u + v > 1 + 1e-9) return false;
            double tt = f * e2.Dot(qq);
            if (tt < -1e-9 || tt > 1 + 1e-9) return false;
            hit = p + dir * tt;
            return true;
        }
    }

    public partial class Mesh
    {
        internal void CopyPropertiesFromSolid(Entity other)
        {
            CopyPropertiesFrom(other);
        }
    }

    /// <summary>Convex planar polygon used by the BSP boolean.</summary>
    internal class CsgPolygon
    {
        internal const double Eps = 1e-5;
        public List<MkVec> V;
        public MkVec N;
        public double W;
        /// <summary>A face taken unchanged from the input mesh.</summary>
        public bool Original;

        public CsgPolygon(List<MkVec> v, MkVec n, double w) { V = v; N = n; W = w; }

        public static List<CsgPolygon> FromMesh(Mesh m)
        {
            var list = new List<CsgPolygon>();
            Point3D[] v = m.Vertices;
            foreach (IndexTriangle t in m.Triangles)
            {
                MkVec a = new MkVec(v[t.V1]), b = new MkVec(v[t.V2]), c = new MkVec(v[t.V3]);
                MkVec n = (b - a).Cross(c - a);
                if (n.Length < 1e-12) continue;
                n = n.Unit();
                list.Add(new CsgPolygon(new List<MkVec> { a, b, c }, n, n.Dot(a)) { Original = true });
            }
            return list;
        }

        public static void Box(List<CsgPolygon> polys, out MkVec min, out MkVec max)
        {
            min = new MkVec(double.MaxValue, double.MaxValue, double.MaxValue);
            max = new MkVec(double.MinValue, double.MinValue, double.MinValue);
            foreach (CsgPolygon p in polys)
                foreach (MkVec v in p.V)
                {
                    min = new MkVec(Math.Min(min.X, v.X), Math.Min(min.Y, v.Y), Math.Min(min.Z, v.Z));
                    max = new MkVec(Math.Max(max.X, v.X), Math.Max(max.Y, v.Y), Math.Max(max.Z, v.Z));
                }
        }

        public MkVec Centroid()
        {
            MkVec c = new MkVec();
            foreach (MkVec v in V) c = c + v;
            return c * (1.0 / V.Count);
        }

        /// <summary>Whether the point is inside the closed mesh (crossings of a ray).</summary>
        public static bool InsideMesh(MkVec p, Point3D[] v, IndexTriangle[] t)
        {
            MkVec dir = new MkVec(0.5773, 0.5774, 0.5776).Unit();
            int hits = 0;
            foreach (IndexTriangle tr in t)
            {
                MkVec a = new MkVec(v[tr.V1]), b = new MkVec(v[tr.V2]), c = new MkVec(v[tr.V3]);
                MkVec e1 = b - a, e2 = c - a, h = dir.Cross(e2);
                double det = e1.Dot(h);
                if (Math.Abs(det) < 1e-15) continue;
                double f = 1 / det;
                MkVec s = p - a;
                double u = f * s.Dot(h);
                if (u < 0 || u > 1) continue;
                MkVec q = s.Cross(e1);
                double w = f * dir.Dot(q);
                if (w < 0 || u + w > 1) continue;
                if (f * e2.Dot(q) > 0) hits++;
            }
            return hits % 2 == 1;
        }

        public void Flip()
        {
            V.Reverse();
            N = -N;
            W = -W;
        }

        public CsgPolygon Copy() { return new CsgPolygon(new List<MkVec>(V), N, W); }

        /// <summary>Splits poly by this polygon's plane into the four lists.</summary>
        public void Split(CsgPolygon poly, List<CsgPolygon> coFront, List<CsgPolygon> coBack, List<CsgPolygon> front, List<CsgPolygon> back)
        {
            const int COPLANAR = 0, FRONT = 1, BACK = 2, SPANNING = 3;
            int type = 0;
            var types = new int[poly.V.Count];
            for (int i = 0; i < poly.V.Count; i++)
            {
                double t = N.Dot(poly.V[i]) - W;
                int ty = t < -Eps ? BACK : t > Eps ? FRONT : COPLANAR;
                type |= ty;
                types[i] = ty;
            }
            switch (type)
            {
                case COPLANAR:
                    (N.Dot(poly.N) > 0 ? coFront : coBack).Add(poly);
                    break;
                case FRONT: front.Add(poly); break;
                case BACK: back.Add(poly); break;
                default:
                    var f = new List<MkVec>();
                    var b = new List<MkVec>();
                    for (int i = 0; i < poly.V.Count; i++)
                    {
                        int j = (i + 1) % poly.V.Count;
                        int ti = types[i], tj = types[j];
                        MkVec vi = poly.V[i], vj = poly.V[j];
                        if (ti != BACK) f.Add(vi);
                        if (ti != FRONT) b.Add(vi);
                        if ((ti | tj) == SPANNING)
                        {
                            double t = (W - N.Dot(vi)) / N.Dot(vj - vi);
                            MkVec x = vi.Lerp(vj, t);
                            f.Add(x);
                            b.Add(x);
                        }
                    }
                    if (f.Count >= 3) front.Add(new CsgPolygon(f, poly.N, poly.W));
                    if (b.Count >= 3) back.Add(new CsgPolygon(b, poly.N, poly.W));
                    break;
            }
        }

        /// <summary>
        /// Welds the polygons' corners, splits their edges at corners of neighbours (no T-junctions),
        /// triangulates them and returns one mesh per connected piece, largest volume first.
        /// Pieces enclosing a negative volume (voids) go with the largest piece.
        /// </summary>
        public static List<Mesh> ToMeshes(List<CsgPolygon> polys)
        {
            var welder = new MkWelder(Eps * 10);
            var loops = new List<List<int>>();
            foreach (CsgPolygon p in polys)
            {
                var ids = new List<int>();
                foreach (MkVec v in p.V)
                {
                    int id = welder.Add(v);
                    if (ids.Count == 0 || ids[ids.Count - 1] != id) ids.Add(id);
                }
                while (ids.Count > 1 && ids[0] == ids[ids.Count - 1]) ids.RemoveAt(ids.Count - 1);
                loops.Add(ids);
            }
            List<MkVec> pts = welder.Points;
            // Corners that can split another face's edge: those of faces made by this operation.
            var fresh = new HashSet<int>();
            for (int k = 0; k < polys.Count; k++)
                if (!polys[k].Original) fresh.UnionWith(loops[k]);
            var candidates = new List<int>(fresh);
            // Polygons grouped by plane; each group's outline is triangulated again as one region,
            // which undoes the fragmentation the BSP splits leave behind.
            var planes = new List<List<int>>();
            var groupOf = new int[polys.Count];
            for (int k = 0; k < polys.Count; k++)
            {
                groupOf[k] = -1;
                for (int g = 0; g < planes.Count && groupOf[k] < 0; g++)
                {
                    CsgPolygon q = polys[planes[g][0]];
                    if (q.N.Dot(polys[k].N) > 1 - 1e-9 && Math.Abs(q.W - polys[k].W) < Eps) groupOf[k] = g;
                }
                if (groupOf[k] < 0) { groupOf[k] = planes.Count; planes.Add(new List<int>()); }
                planes[groupOf[k]].Add(k);
            }
            var tris = new List<int[]>();
            foreach (List<int> group in planes)
            {
                MkVec n = polys[group[0]].N;
                var own = new List<int[]>();
                var directed = new Dictionary<long, int>();
                var fulls = new List<List<int>>();
                foreach (int k in group)
                {
                    List<int> ids = loops[k];
                    if (ids.Count < 3) continue;
                    var full = new List<int>();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        int a = ids[i], b = ids[(i + 1) % ids.Count];
                        full.Add(a);
                        full.AddRange(PointsOnEdge(pts, candidates, a, b));
                    }
                    fulls.Add(full);
                    if (full.Count == 3) own.Add(full.ToArray());
                    else own.AddRange(MkUtil.Triangulate(pts, new List<List<int>> { full }, n));
                    for (int i = 0; i < full.Count; i++)
                    {
                        long key = ((long)full[i] << 32) | (uint)full[(i + 1) % full.Count];
                        int c; directed.TryGetValue(key, out c); directed[key] = c + 1;
                    }
                }
                List<int[]> merged = null;
                if (fulls.Count > 1 && !group.TrueForAll(k => polys[k].Original))
                {
                    var segs = new List<int[]>();
                    foreach (var kv in directed)
                    {
                        int a = (int)(kv.Key >> 32), b = (int)(kv.Key & 0xffffffff);
                        int back; directed.TryGetValue(((long)b << 32) | (uint)a, out back);
                        for (int r = back; r < kv.Value; r++) segs.Add(new[] { a, b });
                    }
                    try
                    {
                        merged = Mesh.CapTriangles(pts, segs, n, Eps / 10);
                        if (Math.Abs(Area(pts, merged) - Area(pts, own)) > 1e-6 * Math.Max(1, Area(pts, own))) merged = null;
                    }
                    catch (InvalidOperationException) { merged = null; }
                }
                tris.AddRange(merged ?? own);
            }
            // Connected pieces by shared vertices.
            var parent = new int[pts.Count];
            for (int i = 0; i < parent.Length; i++) parent[i] = i;
            Func<int, int> find = null;
            find = x => { while (parent[x] != x) { parent[x] = parent[parent[x]]; x = parent[x]; } return x; };
            foreach (int[] t in tris) { parent[find(t[1])] = find(t[0]); parent[find(t[2])] = find(t[0]); }
            var groups = new Dictionary<int, List<int[]>>();
            var order = new List<int>();
            foreach (int[] t in tris)
            {
                int r = find(t[0]);
                List<int[]> g;
                if (!groups.TryGetValue(r, out g)) { g = new List<int[]>(); groups[r] = g; order.Add(r); }
                g.Add(t);
            }
            var meshes = new List<Mesh>();
            var voids = new List<Mesh>();
            foreach (int r in order)
            {
                var map = new Dictionary<int, int>();
                var v = new List<Point3D>();
                var it = new List<IndexTriangle>();
                foreach (int[] t in groups[r])
                {
                    var q = new int[3];
                    for (int k = 0; k < 3; k++)
                    {
                        if (!map.TryGetValue(t[k], out q[k])) { q[k] = v.Count; map[t[k]] = q[k]; v.Add(pts[t[k]].ToPoint()); }
                    }
                    it.Add(new IndexTriangle(q[0], q[1], q[2]));
                }
                if (it.Count == 0) continue;
                var m = new Mesh(v.ToArray(), it.ToArray());
                if (MkUtil.Volume(m.Vertices, m.Triangles) < 0) voids.Add(m); else meshes.Add(m);
            }
            meshes.Sort((x, y) => MkUtil.Volume(y.Vertices, y.Triangles).CompareTo(MkUtil.Volume(x.Vertices, x.Triangles)));
            if (meshes.Count > 0)
                foreach (Mesh vm in voids) meshes[0].MergeWith(vm, false, false);
            return meshes;
        }

        private static double Area(List<MkVec> pts, List<int[]> tris)
        {
            double a = 0;
            foreach (int[] t in tris) a += (pts[t[1]] - pts[t[0]]).Cross(pts[t[2]] - pts[t[0]]).Length / 2;
            return a;
        }

        private static List<int> PointsOnEdge(List<MkVec> pts, List<int> candidates, int a, int b)
        {
            var found = new List<KeyValuePair<double, int>>();
            MkVec pa = pts[a], d = pts[b] - pts[a];
            double len2 = d.Dot(d);
            if (len2 <= 0) return new List<int>();
            double minx = Math.Min(pa.X, pts[b].X) - Eps, maxx = Math.Max(pa.X, pts[b].X) + Eps;
            double miny = Math.Min(pa.Y, pts[b].Y) - Eps, maxy = Math.Max(pa.Y, pts[b].Y) + Eps;
            double minz = Math.Min(pa.Z, pts[b].Z) - Eps, maxz = Math.Max(pa.Z, pts[b].Z) + Eps;
            foreach (int i in candidates)
            {
                if (i == a || i == b) continue;
                MkVec p = pts[i];
                if (p.X < minx || p.X > maxx || p.Y < miny || p.Y > maxy || p.Z < minz || p.Z > maxz) continue;
                double t = (p - pa).Dot(d) / len2;
                if (t <= 0 || t >= 1) continue;
                if ((pa + d * t - p).Length > Eps) continue;
                found.Add(new KeyValuePair<double, int>(t, i));
            }
            found.Sort((x, y) => x.Key.CompareTo(y.Key));
            var r = new List<int>();
            foreach (var kv in found) r.Add(kv.Value);
            return r;
        }
    }

    /// <summary>Node of the BSP tree used by the boolean.</summary>
    internal class CsgNode
    {
        private CsgPolygon plane;
        private CsgNode front, back;
        private List<CsgPolygon> polygons = new List<CsgPolygon>();

        public CsgNode(List<CsgPolygon> polys)
        {
            Build(polys);
        }

        private CsgNode() { }

        public List<CsgPolygon> ClipPolygons(List<CsgPolygon> polys)
        {
            if (plane == null) return new List<CsgPolygon>(polys);
            var f = new List<CsgPolygon>();
            var b = new List<CsgPolygon>();
            foreach (CsgPolygon p in polys) plane.Split(p, f, b, f, b);
            if (front != null) f = front.ClipPolygons(f);
            if (back != null) b = back.ClipPolygons(b);
            else b.Clear();
            f.AddRange(b);
            return f;
        }

        /// <summary>Splits the polygons along every plane on their way down the tree, discarding nothing.</summary>
        public void SplitThrough(List<CsgPolygon> polys, List<CsgPolygon> output)
        {
            if (plane == null) { output.AddRange(polys); return; }
            var f = new List<CsgPolygon>();
            var b = new List<CsgPolygon>();
            foreach (CsgPolygon p in polys) plane.Split(p, f, b, f, b);
            if (f.Count > 0) { if (front != null) front.SplitThrough(f, output); else output.AddRange(f); }
            if (b.Count > 0) { if (back != null) back.SplitThrough(b, output); else output.AddRange(b); }
        }

        public void Build(List<CsgPolygon> polys)
        {
            if (polys.Count == 0) return;
            if (plane == null) plane = new CsgPolygon(new List<MkVec>(), polys[0].N, polys[0].W);
            var f = new List<CsgPolygon>();
            var b = new List<CsgPolygon>();
            foreach (CsgPolygon p in polys) plane.Split(p, polygons, polygons, f, b);
            if (f.Count > 0) { if (front == null) front = new CsgNode(); front.Build(f); }
            if (b.Count > 0) { if (back == null) back = new CsgNode(); back.Build(b); }
        }
    }
}
