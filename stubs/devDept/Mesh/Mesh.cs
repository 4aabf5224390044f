// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
// Triangle mesh: vertices + index triangles, primitives, merge, plane cut with capping, plane
// section, feature edges and conversion to a Solid.
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public partial class Mesh : Entity
    {
        /// <summary>How the mesh is meant to be shaded; kept as data.</summary>
        public enum natureType
        {
            Plain = 0,
            Smooth = 1
        }

        private Point3D[] vertices = new Point3D[0];
        private IndexTriangle[] triangles = new IndexTriangle[0];
        private IndexLine[] edges;
        private string materialName;
        private IndexLine[] wireEdges;
        private IndexTriangle[] wireTriangles;
        private Point3D[] wireVertices;

        /// <summary>Angle (radians) between the faces of an edge above which the edge is a feature edge.</summary>
        internal const double FeatureAngle = 2.0 * Math.PI / 180.0;

        public Mesh(List<Point3D> vertices, List<IndexTriangle> triangles)
        {
            this.vertices = vertices.ToArray();
            this.triangles = triangles.ToArray();
        }

        internal Mesh(Point3D[] vertices, IndexTriangle[] triangles)
        {
            this.vertices = vertices;
            this.triangles = triangles;
        }

        /// <summary>Copy constructor: copies the geometry (new points) and the entity properties.</summary>
        public Mesh(Mesh another)
        {
            CopyPropertiesFrom(another);
            CopyGeometryFrom(another);
        }

        private void CopyGeometryFrom(Mesh another)
        {
            vertices = new Point3D[another.vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
                vertices[i] = (Point3D)another.vertices[i].Clone();
            triangles = new IndexTriangle[another.triangles.Length];
            for (int i = 0; i < triangles.Length; i++)
            {
                IndexTriangle t = another.triangles[i];
                triangles[i] = new IndexTriangle(t.V1, t.V2, t.V3);
            }
            if (another.edges != null)
            {
                edges = new IndexLine[another.edges.Length];
                for (int i = 0; i < edges.Length; i++)
                    edges[i] = new IndexLine(another.edges[i].V1, another.edges[i].V2);
            }
            else edges = null;
            materialName = another.materialName;
        }

        public Point3D[] Vertices
        {
            get { return vertices; }
            set { vertices = value ?? new Point3D[0]; }
        }

        public IndexTriangle[] Triangles
        {
            get { return triangles; }
        }

        /// <summary>Feature edges as vertex index pairs; null until ComputeEdges is called.</summary>
        public IndexLine[] Edges
        {
            get { return edges; }
        }

        public void ApplyMaterial(string materialName)
        {
            this.materialName = materialName;
        }

        public override object Clone()
        {
            Mesh m = (Mesh)MemberwiseClone();
            m.CopyGeometryFrom(this);
            return m;
        }

        public override bool IsValid()
        {
            if (vertices == null || triangles == null || triangles.Length == 0) return false;
            foreach (Point3D p in vertices)
                if (p == null || double.IsNaN(p.X + p.Y + p.Z) || double.IsInfinity(p.X + p.Y + p.Z)) return false;
            foreach (IndexTriangle t in triangles)
                if (t.V1 < 0 || t.V2 < 0 || t.V3 < 0 || t.V1 >= vertices.Length || t.V2 >= vertices.Length || t.V3 >= vertices.Length)
                    return false;
            return true;
        }

        public override void TransformBy(Transformation transformation)
        {
            foreach (Point3D p in vertices)
                p.TransformBy(transformation);
        }

        /// <summary>Feature edges (computed on the fly when ComputeEdges was not called).</summary>
        internal override List<Point3D[]> GetWire()
        {
            var list = new List<Point3D[]>();
            IndexLine[] e = edges;
            if (e == null)
            {
                // Kept while the triangle and vertex arrays stay the same (the viewport asks on every paint).
                if (wireTriangles != triangles || wireVertices != vertices)
                {
                    wireEdges = FeatureEdges();
                    wireTriangles = triangles;
                    wireVertices = vertices;
                }
                e = wireEdges;
            }
            foreach (IndexLine l in e)
                list.Add(new[] { vertices[l.V1], vertices[l.V2] });
            return list;
        }

        public override Point3D BoxMin
        {
            get
            {
                if (vertices.Length == 0) return null;
                Point3D r = (Point3D)vertices[0].Clone();
                foreach (Point3D p in vertices) { r.X = Math.Min(r.X, p.X); r.Y = Math.Min(r.Y, p.Y); r.Z = Math.Min(r.Z, p.Z); }
                return r;
            }
        }

        public override Point3D BoxMax
        {
            get
            {
                if (vertices.Length == 0) return null;
                Point3D r = (Point3D)vertices[0].Clone();
                foreach (Point3D p in vertices) { r.X = Math.Max(r.X, p.X); r.Y = Math.Max(r.Y, p.Y); r.Z = Math.Max(r.Z, p.Z); }
                return r;
            }
        }

        /// <summary>Appends the other mesh's geometry (its points are copied).</summary>
        public void MergeWith(Mesh other, bool weldVertices, bool keepEdges)
        {
            // In this stub, weldVertices and keepEdges are ignored: the other mesh's vertices are
            // always appended without welding, and Edges is always reset to null. The library
            // welds coincident vertices when weldVertices is true.
            int off = vertices.Length;
            var v = new Point3D[off + other.vertices.Length];
            Array.Copy(vertices, v, off);
            for (int i = 0; i < other.vertices.Length; i++)
                v[off + i] = (Point3D)other.vertices[i].Clone();
            var t = new IndexTriangle[triangles.Length + other.triangles.Length];
            Array.Copy(triangles, t, triangles.Length);
            for (int i = 0; i < other.triangles.Length; i++)
            {
                IndexTriangle o = other.triangles[i];
                t[triangles.Length + i] = new IndexTriangle(o.V1 + off, o.V2 + off, o.V3 + off);
            }
            vertices = v;
            triangles = t;
            edges = null;
        }

        public void ComputeEdges()
        {
            edges = FeatureEdges();
        }

        /// <summary>
        /// Boundary edges, non-manifold edges and edges whose two faces meet at more than
        /// FeatureAngle. Coincident vertices are matched by position, so split vertices still join.
        /// </summary>
        private IndexLine[] FeatureEdges()
        {
            var pts = new List<MkVec>(vertices.Length);
            foreach (Point3D p in vertices) pts.Add(new MkVec(p));
            double tol = Math.Max(MkUtil.Extent(pts) * 1e-9, 1e-9);
            var welder = new MkWelder(tol);
            var wid = new int[vertices.Length];
            var rep = new List<int>();
            for (int i = 0; i < pts.Count; i++)
            {
                wid[i] = welder.Add(pts[i]);
                if (wid[i] == rep.Count) rep.Add(i);
            }
            var faces = new Dictionary<long, List<MkVec>>();
            var order = new List<long>();
            double cosLimit = Math.Cos(FeatureAngle);
            foreach (IndexTriangle t in triangles)
            {
                int a = wid[t.V1], b = wid[t.V2], c = wid[t.V3];
                if (a == b || b == c || a == c) continue;
                MkVec n = (pts[t.V2] - pts[t.V1]).Cross(pts[t.V3] - pts[t.V1]);
                if (n.Length <= tol * tol) continue;
                n = n.Unit();
                foreach (var e in new[] { new[] { a, b }, new[] { b, c }, new[] { c, a } })
                {
                    long key = e[0] < e[1] ? ((long)e[0] << 32) | (uint)e[1] : ((long)e[1] << 32) | (uint)e[0];
                    List<MkVec> l;
                    if (!faces.TryGetValue(key, out l)) { l = new List<MkVec>(); faces[key] = l; order.Add(key); }
                    l.Add(n);
                }
            }
            var result = new List<IndexLine>();
            foreach (long key in order)
            {
                List<MkVec> l = faces[key];
                bool feature = l.Count != 2 || l[0].Dot(l[1]) < cosLimit;
                if (feature) result.Add(new IndexLine(rep[(int)(key >> 32)], rep[(int)(key & 0xffffffff)]));
            }
            return result.ToArray();
        }

        /// <summary>A Solid made from this (closed) mesh, or null when the mesh has no triangles.</summary>
        public Solid ConvertToSolid()
        {
            if (!IsValid()) return null;
            return new Solid(new Mesh(this));
        }

        #region Plane cut and section

        /// <summary>
        /// Keeps the part of the mesh on the negative side of the plane normal (the side the normal
        /// points away from) and closes the cut with cap triangles facing along the normal.
        /// </summary>
        public void CutBy(Plane plane)
        {
            MkVec n = new MkVec(plane.AxisZ).Unit();
            if (n.Length == 0) throw new ArgumentException("Invalid cutting plane.");
            MkVec o = new MkVec(plane.Origin);
            var pts = new List<MkVec>(vertices.Length);
            foreach (Point3D p in vertices) pts.Add(new MkVec(p));
            double eps = Math.Max(MkUtil.Extent(pts) * 1e-9, 1e-9);
            var d = new double[pts.Count];
            bool anyPos = false, anyNeg = false;
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = (pts[i] - o).Dot(n);
                if (Math.Abs(d[i]) <= eps) d[i] = 0;
                if (d[i] > 0) anyPos = true;
                if (d[i] < 0) anyNeg = true;
            }
            if (!anyPos) return;
            var newTris = new List<int[]>();
            var cache = new Dictionary<long, int>();
            Func<int, int, int> cut = (i, j) =>
            {
                long key = i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i;
                int id;
                if (cache.TryGetValue(key, out id)) return id;
                double t = d[i] / (d[i] - d[j]);
                id = pts.Count;
                pts.Add(pts[i].Lerp(pts[j], t));
                cache[key] = id;
                return id;
            };
            if (anyNeg)
            {
                foreach (IndexTriangle tr in triangles)
                {
                    int[] v = { tr.V1, tr.V2, tr.V3 };
                    double d0 = d[v[0]], d1 = d[v[1]], d2 = d[v[2]];
                    if (d0 <= 0 && d1 <= 0 && d2 <= 0)
                    {
                        if (d0 == 0 && d1 == 0 && d2 == 0)
                        {
                            // A face lying in the plane stays only when it already faces along the normal.
                            MkVec fn = (pts[v[1]] - pts[v[0]]).Cross(pts[v[2]] - pts[v[0]]);
                            if (fn.Dot(n) <= 0) continue;
                        }
                        newTris.Add(v);
                        continue;
                    }
                    if (d0 >= 0 && d1 >= 0 && d2 >= 0) continue;
                    // Mixed: clip the triangle to the negative side.
                    var poly = new List<int>();
                    for (int k = 0; k < 3; k++)
                    {
                        int a = v[k], b = v[(k + 1) % 3];
                        if (d[a] <= 0) poly.Add(a);
                        if ((d[a] < 0 && d[b] > 0) || (d[a] > 0 && d[b] < 0)) poly.Add(cut(a, b));
                    }
                    for (int k = 1; k + 1 < poly.Count; k++)
                        newTris.Add(new[] { poly[0], poly[k], poly[k + 1] });
                }
                newTris.AddRange(CapOpenings(pts, d, newTris, n, eps));
            }
            // Rebuild the arrays with only the vertices still used.
            var map = new Dictionary<int, int>();
            var nv = new List<Point3D>();
            var nt = new List<IndexTriangle>();
            foreach (int[] t in newTris)
            {
                var r = new int[3];
                for (int k = 0; k < 3; k++)
                {
                    int id;
                    if (!map.TryGetValue(t[k], out id))
                    {
                        id = nv.Count;
                        nv.Add(t[k] < vertices.Length ? vertices[t[k]] : pts[t[k]].ToPoint());
                        map[t[k]] = id;
                    }
                    r[k] = id;
                }
                nt.Add(new IndexTriangle(r[0], r[1], r[2]));
            }
            vertices = nv.ToArray();
            triangles = nt.ToArray();
            edges = null;
        }

        /// <summary>
        /// Cap triangles for the openings the cut leaves: the edges lying in the plane that only one
        /// kept triangle uses (matched by position) are joined into loops, part by part.
        /// </summary>
        private List<int[]> CapOpenings(List<MkVec> pts, double[] d, List<int[]> kept, MkVec n, double eps)
        {
            int[] part = Parts();
            var welder = new MkWelder(eps * 1e-3);
            var wid = new int[pts.Count];
            for (int i = 0; i < wid.Length; i++) wid[i] = welder.Add(pts[i]);
            // Cut points belong to the part of the edge they were made on (both ends share it).
            Func<int, bool> onPlane = i => i >= d.Length || d[i] == 0;
            var edgesByPart = new Dictionary<int, Dictionary<long, List<int[]>>>();
            foreach (int[] t in kept)
            {
                int owner = -1;
                foreach (int k in t) if (k < vertices.Length) { owner = part[k]; break; }
                Dictionary<long, List<int[]>> map;
                if (!edgesByPart.TryGetValue(owner, out map)) { map = new Dictionary<long, List<int[]>>(); edgesByPart[owner] = map; }
                for (int k = 0; k < 3; k++)
                {
                    int a = t[k], b = t[(k + 1) % 3];
                    if (!onPlane(a) || !onPlane(b)) continue;
                    long key = ((long)wid[a] << 32) | (uint)wid[b];
                    List<int[]> l;
                    if (!map.TryGetValue(key, out l)) { l = new List<int[]>(); map[key] = l; }
                    l.Add(new[] { a, b });
                }
            }
            var result = new List<int[]>();
            foreach (Dictionary<long, List<int[]>> map in edgesByPart.Values)
            {
                var segs = new List<int[]>();
                foreach (KeyValuePair<long, List<int[]>> kv in map)
                {
                    long rev = ((kv.Key & 0xffffffffL) << 32) | (kv.Key >> 32);
                    List<int[]> back;
                    int nb = map.TryGetValue(rev, out back) ? back.Count : 0;
                    for (int r = nb; r < kv.Value.Count; r++) segs.Add(kv.Value[r]);
                }
                if (segs.Count >= 3) result.AddRange(CapTriangles(pts, segs, n, eps * 1e-3));
            }
            return result;
        }

        /// <summary>For each vertex, an id of the connected part (by shared vertex indices) it belongs to.</summary>
        private int[] Parts()
        {
            var parent = new int[vertices.Length];
            for (int i = 0; i < parent.Length; i++) parent[i] = i;
            Func<int, int> find = x => { while (parent[x] != x) { parent[x] = parent[parent[x]]; x = parent[x]; } return x; };
            foreach (IndexTriangle t in triangles)
            {
                parent[find(t.V2)] = find(t.V1);
                parent[find(t.V3)] = find(t.V1);
            }
            for (int i = 0; i < parent.Length; i++) parent[i] = find(i);
            return parent;
        }

        /// <summary>Triangles (wound about n) that fill the closed loops formed by the segments.</summary>
        internal static List<int[]> CapTriangles(List<MkVec> pts, List<int[]> segs, MkVec n, double eps)
        {
            var result = new List<int[]>();
            List<List<int>> loops = MkChain.Chain(pts, segs, eps * 10, true);
            if (loops.Count == 0) return result;
            MkVec u = n.AnyPerpendicular(), w = n.Cross(u);
            var areas = new double[loops.Count];
            var p2 = new List<double[][]>();
            for (int i = 0; i < loops.Count; i++)
            {
                var q = new double[loops[i].Count][];
                for (int k = 0; k < q.Length; k++) q[k] = new[] { pts[loops[i][k]].Dot(u), pts[loops[i][k]].Dot(w) };
                p2.Add(q);
                double a = 0;
                for (int k = 0; k < q.Length; k++)
                {
                    double[] s = q[k], e = q[(k + 1) % q.Length];
                    a += s[0] * e[1] - e[0] * s[1];
                }
                areas[i] = Math.Abs(a) / 2;
            }
            // Nesting depth: loops inside an even number of others are outer boundaries.
            var depth = new int[loops.Count];
            var parent = new int[loops.Count];
            for (int i = 0; i < loops.Count; i++)
            {
                parent[i] = -1;
                for (int j = 0; j < loops.Count; j++)
                {
                    if (i == j || areas[j] <= areas[i]) continue;
                    if (Inside(p2[i], p2[j]))
                    {
                        depth[i]++;
                        if (parent[i] < 0 || areas[j] < areas[parent[i]]) parent[i] = j;
                    }
                }
            }
            for (int i = 0; i < loops.Count; i++)
            {
                if (depth[i] % 2 != 0) continue;
                var group = new List<List<int>> { loops[i] };
                for (int j = 0; j < loops.Count; j++)
                    if (depth[j] % 2 == 1 && parent[j] == i) group.Add(loops[j]);
                try { result.AddRange(MkUtil.Triangulate(pts, group, n)); }
                catch (InvalidOperationException) { result.AddRange(MkUtil.Triangulate(pts, new List<List<int>> { loops[i] }, n)); }
            }
            return result;
        }

        private static bool Inside(double[][] inner, double[][] outer)
        {
            // Majority vote over the inner loop's points, so one point on the other loop does not decide.
            int ins = 0, tot = 0;
            for (int k = 0; k < inner.Length && tot < 5; k++, tot++)
            {
                double[] q = inner[k];
                bool inside = false;
                for (int i = 0, j = outer.Length - 1; i < outer.Length; j = i++)
                {
                    double[] a = outer[i], b = outer[j];
                    if ((a[1] > q[1]) != (b[1] > q[1]) && q[0] < (b[0] - a[0]) * (q[1] - a[1]) / (b[1] - a[1]) + a[0])
                        inside = !inside;
                }
                if (inside) ins++;
            }
            return ins * 2 > tot;
        }

        /// <summary>
        /// The curves where the plane cuts the mesh, as LinearPaths (closed ones end on their
        /// first point). Empty when the plane misses the mesh.
        /// </summary>
        public ICurve[] Section(Plane plane, double tolerance)
        {
            MkVec n = new MkVec(plane.AxisZ).Unit();
            MkVec o = new MkVec(plane.Origin);
            var pts = new List<MkVec>(vertices.Length);
            foreach (Point3D p in vertices) pts.Add(new MkVec(p));
            double eps = Math.Max(MkUtil.Extent(pts) * 1e-9, 1e-9);
            var d = new double[pts.Count];
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = (pts[i] - o).Dot(n);
                if (Math.Abs(d[i]) <= eps) d[i] = 0;
            }
            var segs = new List<int[]>();
            foreach (IndexTriangle tr in triangles)
            {
                int[] v = { tr.V1, tr.V2, tr.V3 };
                var on = new List<int>();
                bool pos = false, neg = false;
                foreach (int k in v) { if (d[k] > 0) pos = true; if (d[k] < 0) neg = true; }
                if (!pos && !neg) continue;
                for (int k = 0; k < 3; k++)
                {
                    int a = v[k], b = v[(k + 1) % 3];
                    if (d[a] == 0) on.Add(a);
                    else if ((d[a] < 0 && d[b] > 0) || (d[a] > 0 && d[b] < 0))
                    {
                        on.Add(pts.Count);
                        pts.Add(pts[a].Lerp(pts[b], d[a] / (d[a] - d[b])));
                    }
                }
                // An edge lying in the plane comes from the faces on both sides; the chaining keeps it once.
                if (on.Count == 2) segs.Add(on.ToArray());
            }
            var result = new List<ICurve>();
            foreach (List<int> chain in MkChain.Chain(pts, segs, Math.Max(eps * 10, tolerance * 1e-3), false))
            {
                var path = new List<Point3D>();
                foreach (int i in chain) path.Add(pts[i].ToPoint());
                if (path.Count >= 2) result.Add(new LinearPath(path.ToArray()));
            }
            return result.ToArray();
        }

        #endregion

        #region Primitives

        /// <summary>Box with one corner at the origin and the opposite corner at (x, y, z).</summary>
        public static Mesh CreateBox(double x, double y, double z)
        {
            var v = new[]
            {
                new Point3D(0, 0, 0), new Point3D(x, 0, 0), new Point3D(x, y, 0), new Point3D(0, y, 0),
                new Point3D(0, 0, z), new Point3D(x, 0, z), new Point3D(x, y, z), new Point3D(0, y, z)
            };
            int[][] t =
            {
                new[] { 0, 2, 1 }, new[] { 0, 3, 2 }, new[] { 4, 5, 6 }, new[] { 4, 6, 7 },
                new[] { 0, 1, 5 }, new[] { 0, 5, 4 }, new[] { 3, 7, 6 }, new[] { 3, 6, 2 },
                new[] { 0, 4, 7 }, new[] { 0, 7, 3 }, new[] { 1, 2, 6 }, new[] { 1, 6, 5 }
            };
            return Build(v, t);
        }

        /// <summary>Cylinder of the given radius from p1 to p2 with flat ends.</summary>
        public static Mesh CreateCylinder(double radius, Point3D p1, Point3D p2, int slices)
        {
            return CreateCone(radius, radius, p1, p2, slices);
        }

        /// <summary>Truncated cone: radius r1 at p1, r2 at p2 (0 gives an apex).</summary>
        public static Mesh CreateCone(double r1, double r2, Point3D p1, Point3D p2, int slices)
        {
            if (slices < 3) slices = 3;
            MkVec a = new MkVec(p1), b = new MkVec(p2);
            MkVec axis = (b - a).Unit();
            if (axis.Length == 0) axis = new MkVec(0, 0, 1);
            MkVec u = axis.AnyPerpendicular(), w = axis.Cross(u);
            var v = new List<Point3D>();
            var t = new List<int[]>();
            Func<MkVec, double, int[]> ring = (c, r) =>
            {
                if (r == 0) { v.Add(c.ToPoint()); return new[] { v.Count - 1 }; }
                var ids = new int[slices];
                for (int i = 0; i < slices; i++)
                {
                    double ang = 2 * Math.PI * i / slices;
                    v.Add((c + u * (r * Math.Cos(ang)) + w * (r * Math.Sin(ang))).ToPoint());
                    ids[i] = v.Count - 1;
                }
                return ids;
            };
            int[] r0 = ring(a, Math.Abs(r1)), r1i = ring(b, Math.Abs(r2));
            for (int i = 0; i < slices; i++)
            {
                int j = (i + 1) % slices;
                int a0 = r0[r0.Length == 1 ? 0 : i], a1 = r0[r0.Length == 1 ? 0 : j];
                int b0 = r1i[r1i.Length == 1 ? 0 : i], b1 = r1i[r1i.Length == 1 ? 0 : j];
                if (a0 != a1) t.Add(new[] { a0, a1, b1 });
                if (b0 != b1) t.Add(new[] { a0, b1, b0 });
            }
            for (int i = 1; i + 1 < r0.Length; i++) t.Add(new[] { r0[0], r0[i + 1], r0[i] });
            for (int i = 1; i + 1 < r1i.Length; i++) t.Add(new[] { r1i[0], r1i[i], r1i[i + 1] });
            return Build(v.ToArray(), t.ToArray());
        }

        /// <summary>Arrow from a point along a direction: a stem cylinder followed by a cone head.</summary>
        public static Mesh CreateArrow(Point3D position, Vector3D direction, double stemRadius, double stemLength, double headRadius, double headLength)
        {
            MkVec dir = new MkVec(direction).Unit();
            MkVec p = new MkVec(position);
            MkVec s = p + dir * stemLength, h = s + dir * headLength;
            Mesh m = CreateCylinder(stemRadius, position, s.ToPoint(), 16);
            m.MergeWith(CreateCone(headRadius, 0, s.ToPoint(), h.ToPoint(), 16), false, false);
            return m;
        }

        /// <summary>Builds a mesh and turns its triangles outward when they enclose a negative volume.</summary>
        internal static Mesh Build(Point3D[] v, IList<int[]> t)
        {
            var tris = new IndexTriangle[t.Count];
            for (int i = 0; i < tris.Length; i++) tris[i] = new IndexTriangle(t[i][0], t[i][1], t[i][2]);
            var m = new Mesh(v, tris);
            m.OrientOutward();
            return m;
        }

        internal void OrientOutward()
        {
            if (MkUtil.Volume(vertices, triangles) < 0)
                for (int i = 0; i < triangles.Length; i++)
                {
                    IndexTriangle x = triangles[i];
                    triangles[i] = new IndexTriangle(x.V1, x.V3, x.V2);
                }
        }

        #endregion
    }
}
