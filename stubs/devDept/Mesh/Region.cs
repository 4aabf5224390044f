// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
// A planar region bounded by closed curves (first = outer boundary, the others = holes). Its plane
// is taken from the curves; it is triangulated and extruded or swept into closed meshes.
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public partial class Region : Entity
    {
        private List<Point3D[]> loops = new List<Point3D[]>();

        /// <summary>Region bounded by one closed curve. The plane argument is not used: the plane comes from the curve.</summary>
        public Region(ICurve contour, Plane plane, bool simplify)
            : this(new[] { contour }, plane, simplify)
        {
        }

        /// <summary>Region from closed curves: the first is the outer boundary, the others are holes.</summary>
        public Region(ICurve[] contours, Plane plane, bool simplify)
        {
            foreach (ICurve c in contours)
            {
                Entity e = c as Entity;
                if (e == null) throw new ArgumentException("Region contours must be curve entities.");
                var pts = new List<Point3D>();
                foreach (Point3D[] pl in e.GetWire())
                    foreach (Point3D p in pl)
                        if (pts.Count == 0 || !Point3D.AreEqual(pts[pts.Count - 1], p, 1e-9))
                            pts.Add((Point3D)p.Clone());
                while (pts.Count > 1 && Point3D.AreEqual(pts[0], pts[pts.Count - 1], 1e-9))
                    pts.RemoveAt(pts.Count - 1);
                if (pts.Count < 3) throw new ArgumentException("Region contour with fewer than three points.");
                loops.Add(pts.ToArray());
            }
            if (loops.Count == 0) throw new ArgumentException("Region without contours.");
        }

        public override object Clone()
        {
            Region r = (Region)MemberwiseClone();
            r.loops = new List<Point3D[]>();
            foreach (Point3D[] l in loops)
            {
                var c = new Point3D[l.Length];
                for (int i = 0; i < l.Length; i++) c[i] = (Point3D)l[i].Clone();
                r.loops.Add(c);
            }
            return r;
        }

        public override void TransformBy(Transformation transformation)
        {
            foreach (Point3D[] l in loops)
                foreach (Point3D p in l)
                    p.TransformBy(transformation);
        }

        /// <summary>The boundary loops, each closed on its first point.</summary>
        internal override List<Point3D[]> GetWire()
        {
            var list = new List<Point3D[]>();
            foreach (Point3D[] l in loops)
            {
                var c = new Point3D[l.Length + 1];
                Array.Copy(l, c, l.Length);
                c[l.Length] = l[0];
                list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// The loops' points (one list), the loops as index lists (outer counter-clockwise about
        /// the normal, holes clockwise) and the unit normal taken from the outer loop.
        /// </summary>
        private void Prepare(out List<MkVec> pts, out List<List<int>> idx, out MkVec normal)
        {
            pts = new List<MkVec>();
            idx = new List<List<int>>();
            normal = new MkVec();
            for (int k = 0; k < loops.Count; k++)
            {
                var lp = new List<MkVec>();
                foreach (Point3D p in loops[k]) lp.Add(new MkVec(p));
                MkVec nl = MkUtil.Newell(lp);
                if (k == 0)
                {
                    if (nl.Length == 0) throw new InvalidOperationException("Degenerate region contour.");
                    normal = nl.Unit();
                }
                else if (nl.Dot(normal) > 0) lp.Reverse();
                var ids = new List<int>();
                foreach (MkVec v in lp) { ids.Add(pts.Count); pts.Add(v); }
                idx.Add(ids);
            }
        }

        /// <summary>
        /// Closed mesh of the region moved along the vector: the region, its moved copy and the
        /// side walls, all facing outward.
        /// </summary>
        public Mesh ExtrudeAsMesh(Vector3D amount, double tolerance, Mesh.natureType meshNature)
        {
            List<MkVec> pts; List<List<int>> idx; MkVec n;
            Prepare(out pts, out idx, out n);
            MkVec dir = new MkVec(amount);
            if (dir.Length == 0) throw new ArgumentException("Extrusion vector is zero.");
            var rings = new List<List<MkVec>> { pts, new List<MkVec>() };
            foreach (MkVec p in pts) rings[1].Add(p + dir);
            return Loft(rings, idx, n);
        }

        /// <summary>
        /// Closed mesh of the region swept along the rail (a chain of lines/arcs starting at the
        /// region). Joints are mitred: at each rail corner the section lies in the bisecting plane.
        /// </summary>
        public Mesh SweepAsMesh(ICurve rail, double tolerance)
        {
            Entity e = rail as Entity;
            if (e == null) throw new ArgumentException("The rail must be a curve entity.");
            var r = new List<MkVec>();
            foreach (Point3D[] pl in e.GetWire())
                foreach (Point3D p in pl)
                {
                    MkVec v = new MkVec(p);
                    if (r.Count == 0 || (r[r.Count - 1] - v).Length > 1e-9) r.Add(v);
                }
            if (r.Count < 2) throw new InvalidOperationException("The sweep rail has no length.");
            List<MkVec> pts; List<List<int>> idx; MkVec n;
            Prepare(out pts, out idx, out n);
            var d = new List<MkVec>();
            for (int k = 0; k + 1 < r.Count; k++) d.Add((r[k + 1] - r[k]).Unit());
            if (Math.Abs(n.Dot(d[0])) < 1e-9) throw new InvalidOperationException("The region is parallel to the rail.");
            var rings = new List<List<MkVec>>();
            var first = new List<MkVec>();
            foreach (MkVec p in pts) first.Add(p - d[0] * (p - r[0]).Dot(d[0]));
            rings.Add(first);
            for (int k = 1; k < r.Count; k++)
            {
                MkVec dk = d[k - 1];
                MkVec m = k < r.Count - 1 ? (dk + d[k]).Unit() : dk;
                if (m.Length == 0 || Math.Abs(dk.Dot(m)) < 1e-9) throw new InvalidOperationException("The sweep rail turns back on itself.");
                var ring = new List<MkVec>();
                foreach (MkVec q in rings[k - 1])
                    ring.Add(q + dk * ((r[k] - q).Dot(m) / dk.Dot(m)));
                rings.Add(ring);
            }
            return Loft(rings, idx, n);
        }

        /// <summary>Joins rings of the same loop layout with side walls and closes both ends with the region's triangulation.</summary>
        private static Mesh Loft(List<List<MkVec>> rings, List<List<int>> idx, MkVec n)
        {
            List<MkVec> basePts = rings[0];
            int count = basePts.Count;
            List<int[]> cap = MkUtil.Triangulate(basePts, idx, n);
            var v = new List<Point3D>();
            foreach (List<MkVec> ring in rings)
                foreach (MkVec p in ring) v.Add(p.ToPoint());
            var t = new List<int[]>();
            int last = (rings.Count - 1) * count;
            foreach (int[] c in cap)
            {
                t.Add(new[] { c[0], c[2], c[1] });
                t.Add(new[] { last + c[0], last + c[1], last + c[2] });
            }
            for (int k = 0; k + 1 < rings.Count; k++)
            {
                int o0 = k * count, o1 = (k + 1) * count;
                foreach (List<int> loop in idx)
                    for (int i = 0; i < loop.Count; i++)
                    {
                        int a = loop[i], b = loop[(i + 1) % loop.Count];
                        t.Add(new[] { o0 + a, o0 + b, o1 + b });
                        t.Add(new[] { o0 + a, o1 + b, o1 + a });
                    }
            }
            return Mesh.Build(v.ToArray(), t);
        }
    }
}
