/*
 * Finds weld lines between two meshes and keeps them in a list of Eyeshot lines that can be
 * searched and merged using distance tolerances. LineCollection holds the lines and offers
 * parallel and collinear tests, lookup of a near-coincident line, merging of overlapping collinear
 * segments, and filters by length or parallel distance. CreateWelds builds MeshData for both
 * meshes and runs SoldarAresta on every edge of each mesh against the other mesh. It gathers the
 * returned lines in one LineCollection, joins collinear overlapping pieces, and then drops pieces
 * shorter than MinimumLength.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TkWelds
{

    /// <summary>
    /// The enumeration position is stored on the instance, and GetEnumerator returns this instance
    /// after a reset, so only one foreach over a given collection should be running at a time.
    /// </summary>
    public class LineCollection : IEnumerable, IEnumerator
    {

        private List<Line> listLines = null;
        /// <summary>
        /// -1 means the position is before the first element.
        /// </summary>
        private int position = -1;

        public LineCollection(List<Line> listLines)
        {
            // Keeps the caller's list reference, so changes made through either side are shared.
            this.listLines = listLines;
        }
        public LineCollection(Line[] listLines) :
            this(listLines.ToList())
        {
        }
        /// <summary>
        /// Shares the other collection's list rather than copying it; use GetCopy for independent
        /// clones.
        /// </summary>
        public LineCollection(LineCollection otherLineCollection) :
            this(otherLineCollection.listLines)
        {
        }
        public LineCollection()
        {
            listLines = new List<Line>();
        }

        // compara os listLines dos objetos, não os objetos em si
        public bool IsEqual(LineCollection other)
        {
            // Collections of different sizes are never equal; after that, each line here is looked
            // up separately in other with IndexLine, so the matches need not be one-to-one.
            if (other.Count != this.Count)
                return false;
            foreach (Line line in this.listLines)
            {
                if (other.IndexLine(line, 0.1) == -1)
                    return false;
            }
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            Reset();
            return this;
        }

        public bool MoveNext()
        {
            // When it runs past the end, the position goes back to -1 so a later foreach starts
            // over even without Reset.
            position++;
            if (position < listLines.Count)
                return true;
            position = -1;
            return false;
        }


        public void Reset()
        {
            position = -1;
        }

        public object Current
        {
            get
            {
                // Returns null outside the valid range instead of throwing.
                if (position > -1 && position < listLines.Count)
                    return listLines[position];
                return null;
            }
        }
        
        public int Count => listLines.Count;
        public void Add(Line newLine)
        {
            // Every Add overload ends here: null and zero-length (IsPoint) lines are dropped
            // silently, so Count may stay the same.
            if (newLine is null || newLine.IsPoint) return;
            listLines.Add(newLine);
        }
        public void Add(Segment3D seg)
        {
            Add(new Line(seg.P0, seg.P1));
        }
        public void Add(Point3D p0, Point3D p1)
        {
            Add(new Line(p0, p1));
        }
        public void AddRange(List<Line> newLinesList)
        {
            // Adds clones, so this collection never shares Line entities with the source list.
            foreach (Line line in newLinesList)
                Add((Line)line.Clone());
        }
        public void AddRange(Line[] newLineList)
        {
            AddRange(newLineList.ToList());
        }
        public void AddRange(LineCollection otherLineCollection)
        {
            foreach (Line line in otherLineCollection)
                Add((Line)line.Clone());
        }
        public void Remove(Line line)
        {
            // Removes only the first line that IndexLine matches within 0.1.
            int i = IndexLine(line, 0.1);
            if (i > -1)
                RemoveAt(i);
        }
        public void RemoveAt(int index)
        {
            listLines.RemoveAt(index);
        }
        public void Clear()
        {
            listLines.Clear();
        }

        public void AddToViewport(Model vp)
        {
            // The model receives the same Line objects, not copies, so later Move, Rotate or
            // Mirror calls change the entities it holds.
            vp.Entities.AddRange(listLines);
        }
        public Line this[int index]
        {
            get
            {
                return listLines[index];
            }
            set
            {
                listLines[index] = value;
            }
        }
        public LineCollection GetCopy()
        {
            LineCollection copy = new LineCollection();
            foreach (Line item in listLines)
            {
                copy.Add((Line)item.Clone());
            }
            return copy;
        }
        public void Move(double dx, double dy, double dz)
        {
            foreach (Line item in listLines)
            {
                item.Translate(dx, dy, dz);
            }
        }
        public void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            // Converts degrees to radians, e.g. 90 becomes π/2.
            double ang = angGraus * Math.PI / 180;
            Transformation Rot = new Rotation(ang, vector, origem);
            foreach (Line item in listLines)
            {
                // Endpoints are transformed in place; no new lines are created.
                item.StartPoint.TransformBy(Rot);
                item.EndPoint.TransformBy(Rot);
            }
        }
        public void Mirror(Plane planoMirror)
        {
            foreach (Line item in listLines)
            {
                item.StartPoint = planoMirror.Reflect(item.StartPoint);
                item.EndPoint = planoMirror.Reflect(item.EndPoint);
            }

        }
        public Line[] ToArray()
        {
            // The array is new, but its elements are the same Line objects.
            return listLines.ToArray();
        }

        public void JoinLines()
        {
            // Takes the first line and keeps extending it with any collinear line that overlaps
            // it. FindConectedLine removes each absorbed line from listLines, and the merged line
            // goes to newList when nothing more connects. For example, (0,0)-(10,0) and
            // (8,0)-(20,0) become (0,0)-(20,0).
            List<Line> newList = new List<Line>();

            while (listLines.Count > 0)
            {
                Line line = listLines[0];
                listLines.RemoveAt(0);
                // Each pass rescans all remaining lines, so a line that did not touch earlier can
                // join once the merged line has grown.
                while (FindConectedLine(line, out var current, listLines))
                {
                    line = current;
                }
                newList.Add(line);
            }

            listLines = newList;
        }

        public void RemoveDuplicates(double tolerance = 0.1)
        {
            // Treats parallel lines whose midpoint distance is at most tolerance as duplicates.
            RemoveParalelasAtDistance(tolerance, 0.1);
        }
        public void RemoveParalelasAtDistance(double dist, double tolerance = 0.1)
        {
            List<Line> ForRemoveList = new List<Line>();
            // O(n²) scan; each line i marks at most one later parallel line within dist, because
            // of the break.
            for (int i = 0; i < listLines.Count; i++)
            {
                Line line1 = listLines[i];
                for (int j = i + 1; j < listLines.Count; j++)
                {
                    Line line2 = listLines[j];
                    double dist2;
                    if (SaoParalelas(line1, line2, out dist2, 0.1) && dist2 <= dist)
                    {
                        // Lines are only collected here, so indices stay valid during the scan;
                        // the removal happens afterwards.
                        ForRemoveList.Add(line2);
                        break;
                    }
                }
            }

            // Goes backwards so that RemoveAt does not shift the indices still to be checked.
            for (int i = listLines.Count - 1; i > -1; i--)
            {
                if (ForRemoveList.Contains(listLines[i]))
                    listLines.RemoveAt(i);
            }
        }

        /// <summary>
        /// Retorna o index da linha
        /// </summary>
        public int IndexLine(Line line, double tolerance = 0.1)
        {
            // Returns the first index whose line is parallel to line with a midpoint distance
            // within tolerance, which in practice means coincident.
            for (int i = 0; i < listLines.Count; i++)
            {
                Line item = listLines[i];
                if (SaoParalelas(line, item, out var distance, tolerance) && distance <= tolerance)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Verifica se é a mesma linha olhando suas extremidades
        /// </summary>
        public static bool IsTheSame(Line l1, Line l2, double tolerance = 0.1)
        {
            // Checks both endpoint pairings, so a reversed copy of the same segment still counts
            // as the same line.
            double distPaX = l1.StartPoint.DistanceTo(l2.StartPoint);
            double distPbX = l1.EndPoint.DistanceTo(l2.EndPoint);

            if (distPaX <= tolerance && distPbX <= tolerance)
                return true;

            distPaX = l1.StartPoint.DistanceTo(l2.EndPoint);
            distPbX = l1.EndPoint.DistanceTo(l2.StartPoint);

            if (distPaX <= tolerance && distPbX <= tolerance)
                return true;
            return false;
        }
        /// <summary>
        /// Retorna uma Listas de linhas que são colineares a linha passada
        /// </summary>
        public LineCollection Colineares(Line l1, double tolerance = 0.1)
        {
            LineCollection listLinesColineares = new LineCollection();
            foreach (Line l2 in listLines)
            {
                // Skips lines that coincide with l1, so the result holds only other lines on the
                // same axis, as clones.
                if (IsTheSame(l1, l2, 0.1))
                    continue;
                if (AreCollinear(l1, l2, 0.1))
                    listLinesColineares.Add((Line)l2.Clone());
            }
            return listLinesColineares;
        }
        public static bool AreCollinear(Line l1, Line l2, double tolerance = 0.1)
        {
            double pa, pb;
            // Both endpoints of l2 must project onto l1 and lie within tolerance of their
            // projections, e.g. l1 (0,0)-(10,0), l2 (2,0.05)-(5,0.05): both gaps are 0.05, so the
            // result is true.
            bool I = l1.Project(l2.StartPoint, out pa);
            bool II = l1.Project(l2.EndPoint, out pb);
            if (!(I && II))
                return false;
            return l1.PointAt(pa).DistanceTo(l2.StartPoint) <= tolerance &&
                   l1.PointAt(pb).DistanceTo(l2.EndPoint) <= tolerance;
        }
        /// <summary>
        /// Retorna uma Listas de linhas que são paralelas a linha passada
        /// </summary>
        public LineCollection ClosestParallelsLines(Line line, out double dist, double tolerance = 0.1)
        {
            LineCollection listLinesMaisProximas = new LineCollection();
            // If no candidate qualifies, dist stays at double.MaxValue and the result is empty.
            dist = double.MaxValue;
            foreach (Line l in listLines)
            {
                if (SaoParalelas(line, l, out double distance, 0.1))
                {
                    // Parallel lines within tolerance are coincident with line and are excluded.
                    if (distance > tolerance)
                    {
                        // reseta a lista
                        if (distance < dist - tolerance)
                        {
                            // A strictly nearer line (by more than tolerance) restarts the set.
                            // With tolerance 0.1 and distances 5, 5.05, 3, the set goes {5}, then
                            // {5, 5.05}, then {3}.
                            listLinesMaisProximas.Clear();
                            listLinesMaisProximas.Add((Line)l.Clone());
                            dist = distance;
                        }
                        // procura linhas com a mesma distancia, para adicionar
                        else if (Math.Abs(distance - dist) < tolerance)
                            listLinesMaisProximas.Add((Line)l.Clone());
                    }
                }
            }

            return listLinesMaisProximas;
        }
        /// <summary>
        /// Compara se uma linha é paralela a outra
        /// </summary>
        public static bool SaoParalelas(Line l1, Line l2, out double distance, double tolerance = 0.1)
        {
            // determina o progresso da projeção
            double pa, pb, pm;
            // Projects the start, end and midpoint of l2 onto l1; if any projection fails, the
            // lines are reported as not parallel with distance 0.
            bool I = l1.Project(l2.StartPoint, out pa);
            bool II = l1.Project(l2.EndPoint, out pb);
            bool III = l1.Project(l2.MidPoint, out pm);
            if (!(I && II && III))
            {
                distance = 0;
                return false;
            }
            double dist2StartPointX = l1.PointAt(pa).DistanceTo(l2.StartPoint);
            double dist2EndPointX = l1.PointAt(pb).DistanceTo(l2.EndPoint);
            double dist2MidPointX = l1.PointAt(pm).DistanceTo(l2.MidPoint);
            // The reported distance is the perpendicular gap at l2's midpoint, e.g. (0,0)-(10,0)
            // and (0,3)-(10,3) give 3.
            distance = dist2MidPointX;
            // Parallel means the three perpendicular gaps agree within tolerance.
            return Math.Abs(dist2StartPointX - dist2EndPointX) < tolerance
                && Math.Abs(dist2StartPointX - dist2MidPointX) < tolerance;
        }

        public bool ContainsLine(Line line, double tolerance = 0.1)
        {
            return IndexLine(line, tolerance) > -1;
        }

        private static bool FindConectedLine(Line current, out Line conected, List<Line> listLines)
        {
            double tolerance = 0.1;
            conected = null;
            foreach (Line l in listLines)
            {
                if (AreCollinear(current, l, 0.1))
                {
                    current.Project(l.StartPoint, out double pa);
                    current.Project(l.EndPoint, out double pb);

                    double minPoint = Math.Min(pa, pb);
                    double maxPoint = Math.Max(pa, pb);
                    // The projected span of l must overlap current's parameter range [0, Length]
                    // with 0.1 slack on both ends, so segments that only touch end to end also
                    // merge.
                    if (maxPoint >= -tolerance && minPoint <= (current.Length() + tolerance))
                    {
                        // The union of both spans gives the merged line: current of length 10 and
                        // l projecting to 8..20 give PointAt(0) to PointAt(20).
                        minPoint = Math.Min(minPoint, 0);
                        maxPoint = Math.Max(maxPoint, current.Length());
                        conected = new Line(current.PointAt(minPoint), current.PointAt(maxPoint));
                        // Removing inside the foreach only works because the method returns right
                        // after it.
                        listLines.Remove(l);
                        return true;
                    }
                }
            }
            return false;
        }

        public void RemoveLengthMinorThan(double minLength)
        {
            // Iterates backwards so that RemoveAt does not skip elements.
            for (int i = this.listLines.Count - 1; i > -1; i--)
            {
                Line line = this.listLines[i];
                if (line.Length() < minLength)
                    listLines.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// All work is done in the constructor, so Welds is ready as soon as the object exists.
    /// </summary>
    public class CreateWelds
    {
        private Mesh mesh1;
        private Mesh mesh2;
        private LineCollection weldLines;

        /// <summary>
        /// Static values are shared by every instance and read during construction, so changing
        /// them affects only instances built afterwards.
        /// </summary>
        public static double Tolerance { get; set; } = 2.0;
        public static double MinimumLength { get; set; } = 25.0;

        public CreateWelds(Mesh mesh1, Mesh mesh2)
        {
            this.mesh1 = mesh1;
            this.mesh2 = mesh2;

            FindWelds();
        }
        public LineCollection Welds => weldLines;


        private void FindWelds()
        {
            LineCollection welds = new LineCollection();
            MeshData mshData1 = new MeshData(mesh1);
            MeshData mshData2 = new MeshData(mesh2);
            var listEdgeA = mshData1.Edges;
            var listEdgeB = mshData2.Edges;

            // linhas da primeira mesh
            foreach (Line edge in listEdgeA)
            {
                // Edges of the first mesh are welded against the second mesh using the AtFace
                // location.
                var lineSoldas = mshData2.SoldarAresta(edge, Tolerance, Triangle.WeldLocationEnum.AtFace);
                if (lineSoldas.Length != 0)
                    welds.AddRange(lineSoldas);
            }

            // linhas da segunda mesh
            foreach (Line edge in listEdgeB)
            {
                // Edges of the second mesh are welded against the first mesh using AtEdge.
                var lineSoldas = mshData1.SoldarAresta(edge, Tolerance, Triangle.WeldLocationEnum.AtEdge);
                if (lineSoldas.Length != 0)
                    welds.AddRange(lineSoldas);
            }

            // Joining must come before the length filter, so short pieces that form a long weld
            // together are not discarded.
            welds.JoinLines();
            welds.RemoveLengthMinorThan(MinimumLength);

            weldLines = welds;
        }


    }
}
