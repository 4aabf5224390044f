using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkWelds
{
    /// <summary>
    /// Classe que representa um triângulo pertencente a uma malha
    /// </summary>
    public class Triangle
    {
        public enum WeldLocationEnum
        {
            AtEdge,
            AtFace
        }

        private struct InputData
        {
            public List<Point3D> listPoints;
        }

        private Point3D p0, p1, p2;     // Os três pontos que compõe o triângulo
        private Point2D p0_2D, p1_2D, p2_2D; // Os três pontos que compõe o triângulo projetados no plano

        private Segment3D s0, s1, s2;   // Representa os segmentos do triângulo
        private Plane    plano;         // Plano conforme os três pontos do triângulo


        /// <summary>
        /// Construtor dado três pontos
        /// </summary>
        public Triangle(Point3D p0, Point3D p1, Point3D p2)
        {
            // The corners are cloned, but the segments below are built from the arguments
            // themselves, so they share those instances with the caller.
            this.p0 = (Point3D)p0.Clone();
            this.p1 = (Point3D)p1.Clone();
            this.p2 = (Point3D)p2.Clone();

            s0 = new Segment3D(p0, p1);
            s1 = new Segment3D(p1, p2);
            s2 = new Segment3D(p2, p0);

            plano = new Plane(this.p0, this.p1, this.p2);

            // The corners are projected once into plane coordinates, and IsPointInside then does
            // its barycentric test in 2D.
            p0_2D = plano.Project(p0);
            p1_2D = plano.Project(p1);
            p2_2D = plano.Project(p2);
        }

        /// <summary>
        /// Dada uma aresta, retorna uma linha que representa um dos lados do triângulo ao qual a 
        /// aresta pertence.
        /// </summary>
        /// <param name="edge">Input: a aresta cuja linha será processada</param>
        /// <remarks>
        /// A linha retornada pertence ao plano do triângulo e pode ser a própria aresta de entrada, 
        /// uma linha colinear com a aresta, ou a projeção da aresta no plano.
        /// Se a linha de entrada interceptar dois lados do triângulo ou interceptar um lado 
        /// do triângulo e se situar dentro do próprio triângulo
        /// encontra os pontos de intersecção
        /// A linha resultado pode ser maior ou menor que a aresta de entrada.
        /// </remarks>
        public Line GetLineAtTriangle(Line edge, double tolerance, WeldLocationEnum location)
        {
            Line line = CalcWeldLine(edge, tolerance);
            if (line != null)
            {
                if (location == WeldLocationEnum.AtFace)
                    return line;
                else
                {
                    Segment3D segEdge = new Segment3D(edge.StartPoint, edge.EndPoint);
                    // For AtEdge, the ends are projected back onto the edge, so the result lies
                    // along the edge instead of on the face.
                    return new Line(line.StartPoint.ProjectTo(segEdge), line.EndPoint.ProjectTo(segEdge));
                }

            }
            return null;
        }

        public Line[] GetLines()
        {
            return new Line[] { new Line(p0, p1), new Line(p1,p2), new Line(p2,p0) };
        }


        /// <summary>
        /// Calcula a linha definida pela intersecção da aresta com o triângulo
        /// </summary>
        /// <param name="edge">Aresta</param>
        public Line CalcWeldLine(Line edge, double tolerance)
        {
            // Se o triângulo não é valido
            if (!plano.IsValid())
                return null;

            // Verifica se a posição da aresta está bem próxima ao plano do triângulo,
            // senão retorna null
            if (!LineIsNearToPlane(edge, tolerance))
                return null;

            // Projeta a linha de entrada no plano do triângulo
            Point3D edgePlanoStart = plano.PointAt(plano.Project(edge.StartPoint));
            // Both ends are moved onto the triangle plane so that the later inside and
            // intersection tests run in 2D.
            Point3D edgePlanoEnd = plano.PointAt(plano.Project(edge.EndPoint));


            // Se a linha de entrada for colinear com um lado do triângulo, retorna a linha do lado
            if (IsColinearWithBorder(edgePlanoStart, edgePlanoEnd, out var result))
                return result;

            // A partir daqui, já sabemos que a linha não é colinear com nenhum lado

            bool insideStart = IsPointInside(edgePlanoStart);
            bool insideEnd = IsPointInside(edgePlanoEnd);

            // Se os dois pontos estão dentro, retorna a linha projetada
            if (insideStart && insideEnd)
                return new Line(edgePlanoStart, edgePlanoEnd);

            // Só trabalha com os lados, descarta os vértices no cálculo da intersecção

            Point3D[] intersections = GetIntersectionPoints(new Segment3D(edgePlanoStart, edgePlanoEnd), tolerance);

            // When exactly one end is inside, the other end comes from a side crossing that lies
            // more than 0.1 from the inside point.
            if (insideStart)
                return GetLine(edgePlanoStart, intersections);
            else if (insideEnd)
                return GetLine(edgePlanoEnd, intersections);
            else if(intersections.Length == 2)
                return new Line(intersections[0], intersections[1]);

            // A segment fully outside that touches only a vertex, or just one side, yields no
            // line.
            return null;
        }

        private bool IsColinearWithBorder(Point3D start, Point3D end, out Line resultLine)
        {
            Segment3D innerSeg = new Segment3D(start, end);

            if (Segment3D.AreCollinear(innerSeg, s0))
            {
                resultLine = LineSobreBorda(innerSeg, s0);
                return true;
            }
            else if (Segment3D.AreCollinear(innerSeg, s1))
            {
                resultLine = LineSobreBorda(innerSeg, s1);
                return true;
            }
            else if (Segment3D.AreCollinear(innerSeg, s2))
            {
                resultLine = LineSobreBorda(innerSeg, s2);
                return true;
            }
            resultLine = null;
            return false;
        }

        private Line GetLine(Point3D insidePoint, Point3D[] IntersectionPoints)
        {
            foreach (Point3D p in IntersectionPoints)
            {
                // The 0.1 spacing skips a crossing at the inside point itself, where a zero-length
                // line would otherwise result.
                if (p.DistanceTo(insidePoint) > 0.1)
                    return new Line(p, insidePoint);
            }
            return null;
        }

        // Retorna os pontos de intersecção da linha com o triângulo 
        private Point3D[] GetIntersectionPoints(Segment3D s, double tolerance)
        {
            InputData data;
            data.listPoints = new List<Point3D>();

            // Coloca no dataset os pontos de intersecção do segmento com o triangulo
            if (Intersect(s, s0, out Point3D p0, tolerance))
                AddPoint(p0, ref data);
            if (Intersect(s, s1, out Point3D p1, tolerance))
                AddPoint(p1, ref data);
            if (Intersect(s, s2, out Point3D p2, tolerance))
                AddPoint(p2, ref data);

            return data.listPoints.ToArray();
        }


        // Retorna line dado que a aresta é colinar a um lado do triangulo
        private Line LineSobreBorda(Segment3D edgeSeg, Segment3D triangleSeg)
        {
            // Projeta a aresta sobre o lado do triângulo
            double dist0 = triangleSeg.Project(edgeSeg.P0);
            double dist1 = triangleSeg.Project(edgeSeg.P1);

            double min = Math.Min(dist0, dist1);
            double max = Math.Max(dist0, dist1);

            // Se a linha está a esquerda do triangulo
            if (max < 0)
                return null;

            // Se a linha está a direita do triangulo
            else if (min > triangleSeg.Length)
                return null;

            // Se a linha está sobre o triangulo
            else if (min < 0) // Se o ponto projetado mais a esquerda
            {
                if (max > triangleSeg.Length) // Se o ponto projetado mais a direita
                    return new Line(triangleSeg.P0, triangleSeg.P1);
                else
                    return new Line(triangleSeg.P0, triangleSeg.PointAt(max));
            }
            else // E a linha está entre p0 e p1
            {
                if (max > triangleSeg.Length)
                    return new Line(triangleSeg.PointAt(min), triangleSeg.P1);
                else
                    return new Line(triangleSeg.PointAt(min), triangleSeg.PointAt(max));
            }
        }





        // Retorna se um ponto está dentro de um triangulo
        public bool IsPointInside(Point3D pto)
        {
            Point2D p = plano.Project(pto);

            // Lista os pontos em XX
            double x1 = p0_2D.X;
            double y1 = p0_2D.Y;
            double x2 = p1_2D.X;
            double y2 = p1_2D.Y;
            double x3 = p2_2D.X;
            double y3 = p2_2D.Y;
            double x = p.X;
            double y = p.Y;


            // If the triangle is degenerate, the shared denominator is zero and the weights become
            // infinite or NaN.
            double w1 = (((y2 - y3) * (x - x3) + (x3 - x2) * (y - y3)) / ((y2 - y3) * (x1 - x3) + (x3 - x2) * (y1 - y3)));
            double w2 = (((y3 - y1) * (x - x3) + (x1 - x3) * (y - y3)) / ((y2 - y3) * (x1 - x3) + (x3 - x2) * (y1 - y3)));
            double w3 = 1 - w1 - w2;

            // An exact zero weight puts the point on a side line and returns true early when it
            // lies between the triangle's ends.
            if ((w1 == 0 || w2 == 0) && w1 >= 0 && w2 >= 0 && w3 >= 0)
                return true;
            else if (w3 == 0 && w1 >= 0 && w2 >= 0)
                return true;
            else
            {
                if (w1 >= 0 && w1 <= 1 && w2 >= 0 && w2 <= 1 && w3 >= 0 && w3 <= 1)
                    return true;
            }
            return false;
        }

        private bool LineIsNearToPlane(Line edge, double tolerance)
        {
            double d1 = edge.StartPoint.DistanceTo(plano);
            double d2 = edge.EndPoint.DistanceTo(plano);

            return (Math.Abs(d1) <= tolerance && Math.Abs(d2) <= tolerance);
        }


        // Calcula intersecção do segmento externo com o segmento interno
        private bool Intersect(Segment3D external, Segment3D internalSeg, out Point3D pto, double tolerance)
        {
            // The crossing is accepted only when the closest points of the two segments are within
            // tolerance, which lets skew segments that nearly touch count.
            if (Segment3D.Intersection(external, internalSeg, false, out Point3D p0, out pto))
            {
                return (p0.DistanceTo(pto) <= tolerance);
            }
            return false;
        }

        private static void AddPoint(Point3D p, ref InputData data)
        {
            // Points within 0.1 count as the same, so a crossing at a shared corner is counted
            // once.
            if(!Contains(p,ref data))
                data.listPoints.Add(p);
        }

        private static bool Contains(Point3D p, ref InputData data)
        {
            foreach(Point3D p0 in data.listPoints)
            {
                if (p0.DistanceTo(p) < 0.1)
                    return true;
            }
            return false;
        }
    }
}
