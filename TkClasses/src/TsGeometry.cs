using System;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    public static class TsGeometry
    {
        public static double AngRadianos(double angGraus)
        {
            // Example: 90 degrees gives π/2, about 1.5708.
            double ret = angGraus * Math.PI / 180.0;
            return ret;
        }

        public static double AngGraus(double angRadianos)
        {
            double ret = angRadianos * 180.0 / Math.PI;
            return ret;
        }

        /// <summary>
        /// Obtem o plano plano espelhado
        /// </summary>
        /// <param name="plano"></param>
        /// <param name="planoMirror"></param>
        /// <returns></returns>
        public static Plane PlaneMirror(Plane plano, Plane planoMirror)
        {
            // Only X, Y and the origin are reflected; the new plane is rebuilt from those.
            var axis = new Vector3D();
            axis = planoMirror.Reflect(plano.AxisX);

            var axis2 = planoMirror.Reflect(plano.AxisY);
            Point3D origin = planoMirror.Reflect(plano.Origin);

            Plane plnRetorno = new Plane(origin, axis, axis2);

            return plnRetorno;
        }

        /// <summary>
        /// Indica se os planos são paralelos. Ordem não é relevante
        /// </summary>
        /// <param name="plano1"></param>
        /// <param name="plano2"></param>
        /// <returns></returns>
        public static bool IsPlanosParalelos(Plane plano1, 
            Plane plano2, double precisao = 0.01)
        {
            // Pontos em planos Paralelos possuem distâncias Similares
            Point3D p1 = plano1.Origin;
            // Sample points 1000 units along plano1's own X and Y. On a parallel plane, all three
            // points are the same distance from plano2.
            Point3D p2 = plano1.PointAt(new Point2D(1000, 0));
            Point3D p3 = plano1.PointAt(new Point2D(0, 1000));

            // Distances are rounded to two decimals before comparing. With precisao 0.01, a tilt
            // that changes the distance by 0.01 over 1000 units (about 0.0006 degrees) already
            // fails.
            double dist1 = Math.Round(plano2.DistanceTo(p1),2);
            double dist2 = Math.Round(plano2.DistanceTo(p2),2);
            double dist3 = Math.Round(plano2.DistanceTo(p3),2);

            bool ck(double d1, double d2)
            {
                double dif = Math.Abs(d1 - d2);
                return (dif < precisao);
            }

            bool ret;
            ret = ck(dist1, dist2) && ck(dist1, dist3);
            return ret;
        }

        /// <summary>
        /// Verifica se os planos são coincidentes
        /// </summary>
        /// <param name="plano1"></param>
        /// <param name="plano2"></param>
        /// <returns></returns>
        public static bool PlanosCoincidentes(Plane plano1, 
            Plane plano2, double tol = 0.1)
        {
            // Parallelism uses the default precision, not tol. tol only bounds the distance from
            // plano1's origin to plano2.
            bool ret = IsPlanosParalelos(plano1, plano2) &&
                Math.Abs(plano1.Origin.DistanceTo(plano2)) < tol;

            return ret;
        }

        /// <summary>
        /// Obtém um plano paralelo em relação a um plano base
        /// </summary>
        /// <param name="planoBase">Plano usado como base</param>
        /// <param name="dist">Distância em que o plano será movido do plano base</param>
        /// <returns></returns>
        public static Plane GetPlanoParalelo(Plane planoBase, double dist)
        {
            // Work on a clone so planoBase is left unchanged.
            Plane plnRet = (Plane) planoBase.Clone();

            var axisZ = plnRet.AxisZ;
            // Normalizing makes dist a true distance. A negative dist moves against AxisZ.
            axisZ.Normalize();
            plnRet.Translate(axisZ * dist);

            return plnRet;
        }

        /// <summary>
        /// Indica que o ponto está dentro da linha
        /// Criado para simplificar a leitura do código
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="pto"></param>
        /// <param name="tolerancia"></param>
        /// <returns></returns>
        public static bool IsPointInsideLine(Line linha, 
            Point3D pto, double tolerancia = 0.1)
        {
            // On the segment, the two distances add up to its length. Any point off it, even on
            // its extension, gives a larger sum: for a line from 0 to 10, a point at 12 gives 14.
            // The tolerance applies to this sum: a point 1 unit off the midpoint gives about
            // 10.198, so it fails at 0.1.
            double dif = pto.DistanceTo(linha.StartPoint) +
                pto.DistanceTo(linha.EndPoint);

            return (Math.Abs(dif - linha.Length()) <= tolerancia);
        }

        public static Point3D RotatePoint(Point3D pto, double angRad, 
            Vector3D vector, Point3D pOrigem)
        {
            // The point is rotated as the end of a line pivoted at pOrigem. angRad is in radians.
            Line linha = new Line(pOrigem.X, pOrigem.Y, pOrigem.Z,
                                    pto.X, pto.Y, pto.Z);

            linha.Rotate(angRad, vector, pOrigem);

            return linha.EndPoint;
        }

        public static Point3D MovePoint(Point3D ptoInicial, 
            Vector3D direcao, double dist)
        {
            // Clone so the caller's direction is not normalized. dist is then the distance
            // travelled.
            Vector3D vtor = (Vector3D) direcao.Clone();
            vtor.Normalize();

            Point3D ret = new Point3D(
                ptoInicial.X + vtor.X * dist,
                ptoInicial.Y + vtor.Y * dist,
                ptoInicial.Z + vtor.Z * dist
                );

            return ret;
        }

        public static Point3D MovePoint(Point3D pto,
            double dx, double dy, double dz)
        {
            Point3D ret = new Point3D(pto.X + dx, pto.Y + dy, pto.Z + dz);
            return ret;
        }

        public static Point2D FromPoint3D(Point3D p)
        {
            Point2D pto = new Point2D(p.X,p.Y);
            return pto;
        }

        /// <summary>
        /// Retorna um plano perpendicular a um plano base
        /// </summary>
        /// <param name="plano">Plano Base</param>
        /// <param name="p1">Ponto 1 no plano que será girado</param>
        /// <param name="p2">Ponto 2 no plano que será girado</param>
        /// <returns></returns>
        public static Plane GetPlanoPerpendicular(Plane plano, Point3D p1, Point3D p2)
        {
            // p1 and p2 are read as X,Y coordinates in plano, and Z is ignored.
            Point3D pt1 = new Point3D(p1.X, p1.Y, p1.Z);
            Point3D pt2 = new Point3D(p2.X, p2.Y, p2.Z);

            Point3D orig = plano.PointAt(FromPoint3D(pt1));
            Point3D lin = plano.PointAt(FromPoint3D(pt2));

            Line ln = new Line(pt1, pt2);
            ln.Rotate(-Math.PI / 2.0, Vector3D.AxisZ, pt1);

            var z = plano.PointAt(FromPoint3D(ln.EndPoint));
            // All three points lie on plano, so this plane coincides with it. The quarter turn
            // about orig-lin below stands it perpendicular to plano, still containing that line.
            Plane planoRetorno = new Plane(orig, z, lin);

            Vector3D axis = new Vector3D(orig, lin);
            planoRetorno.Rotate(Math.PI/2.0, axis, orig);

            return planoRetorno;
        }

        public static Point3D GetIntersecPlano(Point3D pto, 
            Vector3D orientacao, Plane plano)
        {
            // Only intersections within 1000 units of pto are found.
            Point3D end = MovePoint(pto, orientacao, 1000
                                );
            Segment3D seg = new Segment3D(pto, end);

            Point3D pInt;
            if (seg.IntersectWith(plano,true, out pInt))
            {
                Vector3D v = new Vector3D(pto, pInt);
                v.Normalize();
                // This normalizes the caller's orientacao in place.
                orientacao.Normalize();
                // Accept the hit only if it lies ahead of pto along orientacao. Otherwise the
                // result is null.
                if (Vector3D.AreCoincident(v, orientacao))
                    return pInt;
            }

            return null;
        }

        public static Point3D ProjetaPtoPlano(Point3D pto, Plane plano)
        {
            // Going to plane coordinates and back puts the result on plano.
            var xy = plano.Project(pto);
            var pretorno = plano.PointAt(xy);
            return pretorno;
        }
    }
}
