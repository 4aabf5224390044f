namespace TkClasses
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Eyeshot.Translators;
    using devDept.Geometry;
    using devDept.Graphics;
    using DorviNia;
    using static TkClasses.CreateContorno;

    /// <summary>
    /// Contour defined by a collecion of ContourPoints
    /// </summary>
    public class TkContour
    {
        /// <summary>
        /// Collection of TsContourPoint. It should never be empty.
        /// </summary>
        public TkContourPointCollection PointCollection;

        public TkContour()
        {
            this.PointCollection = new TkContourPointCollection();
        }

        public TkContour(LinearPath polyline)
        {
            this.PointCollection = new TkContourPointCollection(polyline);
        }

        public TkContour(List<TkContourPoint> listPoints)
        {
            this.PointCollection = new TkContourPointCollection(listPoints);
        }

        /// <summary>
        /// First point of the countour (if any)
        /// </summary>
        public Point3D FirstPoint
        {
            get { return this.PointCollection.FirstPoint; }
        }

        /// <summary>
        /// Last point of the countour (if any)
        /// </summary>
        public Point3D LastPoint
        {
            get { return this.PointCollection.LastPoint; }
        }

        /// <summary>
        /// The Plane which the points belongs or null if the points not belong to just one plane.
        /// </summary>
        public Plane ContourPlane
        {
            get
            {
                Plane plano;
                LinearPath linha = new LinearPath(this.PointCollection.GetListPoints());
                // Points within 0.1 of a common plane count as planar.
                if (linha.IsPlanar(0.1, out plano))
                {
                    // The in-plane X axis runs from the first point to the second. If those two
                    // coincide, the third point is used instead. The contour needs at least three
                    // points here, otherwise the index lookup fails.
                    Vector3D v1 = new Vector3D(PointCollection.Points[0], PointCollection.Points[1]);
                    if (v1.Length == 0) v1 = new Vector3D(PointCollection.Points[0], PointCollection.Points[2]);
                    // Crossing the reversed X axis with the fitted plane normal gives an in-plane
                    // axis perpendicular to X, so the returned plane keeps the fitted orientation
                    // but has its origin on the first point.
                    Vector3D v2 = Vector3D.Cross(v1 * -1, plano.AxisZ);

                    Plane p = new Plane(PointCollection.Points[0], v1, v2);
                    return p;
                }
                else return null;
            }
        }

        /// <summary>
        /// Define o <see cref="TkContourPoint.Tipo"/>, dx, dy e raio para todos os pontos do contorno informado
        /// </summary>
        /// <param name="outro">Outro contorno do qual a definição do tipo de cada um dos pontos será copiado</param>
        public void SetSameKindOfPointsTo(TkContour outro)
        {
            // The copy runs from this contour into the other one. When the point counts differ, an
            // error is reported and nothing is copied.
            if (outro.PointCollection.Points.Count == this.PointCollection.Points.Count)
            {
                for (int i = 0; i < this.PointCollection.Points.Count; i++)
                {
                    outro.PointCollection.Points[i].Tipo = this.PointCollection.Points[i].Tipo;
                    outro.PointCollection.Points[i].dx = this.PointCollection.Points[i].dx;
                    outro.PointCollection.Points[i].dy = this.PointCollection.Points[i].dy;
                    outro.PointCollection.Points[i].Raio = this.PointCollection.Points[i].Raio;
                }
            }
            else cFatalError.AddError(TkLanguages.cLanguage.GetString("ContourCopyErr"));
        }

        /// <summary>
        /// Find one Contour Point in the Contour
        /// </summary>
        /// <param name="pto">Point that will be searchd</param>
        /// <returns>One ContourPoint exactly at the same place or null if there is no point at this place</returns>
        public TkContourPoint FindContourPoint(Point3D pto)
        {
            return this.PointCollection.FindContourPoint(pto);
        }

        /// <summary>
        /// Delete a point from the countour. If this point is the only one the method do nothing.
        /// </summary>
        /// <param name="pto">Point that the contour should be deleted</param>
        public void DeletePonto(Point3D pto)
        {
            this.PointCollection.DeletePonto(pto);
        }

        /// <summary>
        /// Add a new contour point between two other existence points in the contour.
        /// </summary>
        /// <param name="pto1">First existent point at the contour</param>
        /// <param name="pto2">Second existent point at the contour.</param>
        /// <param name="novoPto">New contour point that should be add</param>
        /// <returns>True if sucesful. False if one of the two point was not found in the contour.</returns>
        public bool AddPointBetween(Point3D pto1, Point3D pto2, Point3D novoPto)
        {
            return this.PointCollection.AddPointBetween(pto1, pto2, novoPto);
        }

        /// <summary>
        /// Add a point after another existent point in the contour.
        /// </summary>
        /// <param name="pto">Existent contour point after which the new point is placed</param>
        /// <param name="novoPto">Point that should be add in the contour</param>
        /// <returns>True if sucesful. False if the <paramref name="pto"/> was not found in the contour.</returns>
        public bool AddPointAfert(Point3D pto, Point3D novoPto)
        {
            return this.PointCollection.AddPointAfter(pto, novoPto);
        }

        /// <summary>
        /// Add a new point before another exitent point in the contour
        /// </summary>
        /// <param name="pto">Existent contour point to be old the new point</param>
        /// <param name="novoPto">Point that should be add in the contour</param>
        /// <returns>True if atribuited or false if th existent point was not found</returns>
        public bool AddPointBefore(Point3D pto, Point3D novoPto)
        {
            return this.PointCollection.AddPointBefore(pto, novoPto);
        }

        private void DefineNovosPontos(double dx, double dy, Point3D ptoAtual, Point3D ptoAnt, Point3D ptoProx, out Point3D novoPto1, out Point3D novoPto2)
        {
            // Same offsets as in the chamfer resolution below: dx is measured towards the previous
            // point and dy towards the next one.
            novoPto1 = TsGeometry.MovePoint(ptoAtual, new Vector3D(ptoAtual, ptoAnt), dx);
            novoPto2 = TsGeometry.MovePoint(ptoAtual, new Vector3D(ptoAtual, ptoProx), dy);
        }

        /// <summary>
        /// Calculate the countour without chamfer line (the original countour stay the same)
        /// </summary>
        /// <returns>a copy of the contour with all the chamfers calculated. The chamfer line (TipoChamfer = eTipoChamfer.LINE) will be deleted.</returns>
        public TkContour GetContourCopyWithoutChamferLine()
        {
            // The count is taken from this contour before any insertion, so the loop visits each
            // original corner exactly once even though the copy grows.
            int max = this.PointCollection.Points.Count;
            TkContour contour = GetCopy();
            List<Point3D> pontosEliminar = new List<Point3D>();
            // Every corner is resolved against the copy. The copy's corners are removed only after
            // the loop, because each insertion locates its corner by position in the copy, and
            // that corner must still be there.
            for (int i = 0; i < max; i++)
            {
                // Neighbours always come from this contour, never from the copy, so points
                // inserted into the copy in earlier passes cannot shift which points count as
                // previous and next.
                ChangePoints(i, out TkContourPoint ptoAtual, out Point3D ptoAnt, out Point3D ptoProx);

                // novoPto1 lies dx along the edge towards the previous corner and novoPto2 lies dy
                // along the edge towards the next one. For a corner at (0,0) with neighbours
                // (100,0) and (0,100), dx 10 and dy 20 give (10,0) and (0,20).
                Point3D novoPto1 = TsGeometry.MovePoint(ptoAtual, new Vector3D(ptoAtual, ptoAnt), ptoAtual.dx);
                Point3D novoPto2 = TsGeometry.MovePoint(ptoAtual, new Vector3D(ptoAtual, ptoProx), ptoAtual.dy);

                // Corner types not listed here, such as NONE or ROUNDING, are copied through
                // unchanged.
                switch (ptoAtual.Tipo)
                {
                    case TkContourPoint.eTipoChamfer.LINE:
                        // Inserting before and after the corner leaves the copy as ... novoPto1,
                        // corner, novoPto2 ..., so deleting the corner later joins the two cut
                        // points with a straight edge.
                        contour.AddPointBefore(ptoAtual, novoPto1);
                        contour.AddPointAfert(ptoAtual, novoPto2);
                        pontosEliminar.Add(ptoAtual);
                        break;
                    case TkContourPoint.eTipoChamfer.SQUARE:
                        {
                            // If no square point is found, the corner is left exactly as it is,
                            // with its type unchanged.
                            if (FindSquarePoint(novoPto1, novoPto2, ptoAtual, false, out Point3D quarto))
                            {
                                contour.AddPointBefore(ptoAtual, novoPto1);
                                // Both inserts go before the corner, so the order becomes
                                // novoPto1, quarto, corner. The square point therefore sits
                                // between the first cut and the corner, which is later removed.
                                contour.AddPointBefore(ptoAtual, quarto);
                                contour.AddPointAfert(ptoAtual, novoPto2);
                                pontosEliminar.Add(ptoAtual);
                            }

                            break;
                        }

                    case TkContourPoint.eTipoChamfer.SQUARE_PARALLEL:
                        if (FindSquarePoint(novoPto1, novoPto2, ptoAtual, true, out Point3D q))
                        {
                            contour.AddPointBefore(ptoAtual, novoPto1);
                            contour.AddPointBefore(ptoAtual, q);
                            contour.AddPointAfert(ptoAtual, novoPto2);
                            pontosEliminar.Add(ptoAtual);
                        }

                        break;

                    case TkContourPoint.eTipoChamfer.LINE_ARC:
                        if (FindSquarePoint(novoPto1, novoPto2, ptoAtual, true, out Point3D p))
                        {
                            contour.AddPointBefore(ptoAtual, novoPto1);
                            contour.AddPointBefore(ptoAtual, p);
                            contour.AddPointAfert(ptoAtual, novoPto2);
                            pontosEliminar.Add(ptoAtual);

                            // The inner square point becomes a rounded corner whose radius is the
                            // smaller of the two chamfer lengths. For dx 20 and dy 30 the radius
                            // is 20.
                            ChangeToRound(contour, p, Math.Min(ptoAtual.dx, ptoAtual.dy));
                        }

                        break;
                }
            }

            foreach (Point3D pto in pontosEliminar)
                contour.DeletePonto(pto);

            return contour;

            // Indexing wraps around, so the first corner's previous point is the last one and the
            // last corner's next point is the first. The contour is treated as closed.
            void ChangePoints(int index, out TkContourPoint pAtual, out Point3D pAnt, out Point3D pProx)
            {
                if (index == 0) pAnt = this.PointCollection.Points[max - 1];
                else pAnt = this.PointCollection.Points[index - 1];
                if (index == max - 1) pProx = this.PointCollection.Points[0];
                else pProx = this.PointCollection.Points[index + 1];
                pAtual = this.PointCollection.Points[index];
            }
        }

        /// <summary>
        /// Change a square point to a rounding corner
        /// </summary>
        /// <param name="tkc">A contour</param>
        /// <param name="pto">Point that is the corner</param>
        /// <param name="raio">the radius that should be write in the TsContourPoint.Raio</param>
        private void ChangeToRound(TkContour tkc, Point3D pto, double raio)
        {
            // Points are matched within a distance of 1 rather than exactly, and only the first
            // point within that distance is changed.
            for (int i = 0; i < tkc.PointCollection.Points.Count; i++)
            {
                TkContourPoint cp = tkc.PointCollection.Points[i];
                if (cp.DistanceTo(pto) < 1)
                {
                    cp.Tipo = TkContourPoint.eTipoChamfer.ROUNDING;
                    cp.Raio = raio;
                    break;
                }
            }
        }

        /// <summary>
        /// Eliminates from the contour all the points that are verry close
        /// </summary>
        /// <param name="limite">The distance that is fo for considered close</param>
        /// <returns>Countour without close points. The original countour stay the same</returns>
        public TkContour EliminaPtosMuitoProximos(double limite = 1)
        {
            int max = this.PointCollection.Points.Count;
            TkContour contour = GetCopy();
            List<Point3D> pontosEliminar = new List<Point3D>();
            for (int i = 0; i < max; i++)
            {
                // The last point is compared with the first, so a close pair across the closing
                // edge is merged as well.
                ChangePoints(i, out TkContourPoint ptoAtual, out TkContourPoint ptoProx);
                double dist = ptoAtual.DistanceTo(ptoProx);
                // The limit is inclusive: with the default of 1, points exactly 1 apart are
                // merged.
                if (dist <= limite)
                {
                    // Only pairs where neither point carries a chamfer are merged, so chamfer data
                    // is never lost in the merge.
                    if (ptoAtual.Tipo == TkContourPoint.eTipoChamfer.NONE &&
                        ptoProx.Tipo == TkContourPoint.eTipoChamfer.NONE)
                    {
                        // The pair is replaced by its midpoint. For example, (0,0,0) and (0.6,0,0)
                        // become (0.3,0,0).
                        Point3D pto = new Point3D((ptoAtual.X + ptoProx.X) / 2, (ptoAtual.Y + ptoProx.Y) / 2, (ptoAtual.Z + ptoProx.Z) / 2);
                        contour.AddPointAfert(ptoAtual, pto);
                        pontosEliminar.Add(ptoAtual);
                        pontosEliminar.Add(ptoProx);
                    }
                }
            }

            // Deletions happen after the scan so that the insertions above can still find their
            // anchor points in the copy.
            foreach (Point3D pto in pontosEliminar)
                contour.DeletePonto(pto);

            return contour;

            void ChangePoints(int index, out TkContourPoint pAtual, out TkContourPoint pProx)
            {
                if (index == max - 1) pProx = this.PointCollection.Points[0];
                else pProx = this.PointCollection.Points[index + 1];
                pAtual = this.PointCollection.Points[index];
            }
        }

        /// <summary>
        /// Add one External point with no chamfer.
        /// </summary>
        /// <param name="pto">Point do add</param>
        public void AddContourPointNone(Point3D pto)
        {
            this.PointCollection.AddContourPointNone(pto);
        }

        /// <summary>
        /// Add one External point with curvo radius.
        /// </summary>
        /// <param name="pto">Point do add</param>
        /// <param name="raio">Curve radius</param>
        public void AddContourPointCurvo(Point3D pto, double raio)
        {
            this.PointCollection.AddContourPointCurvo(pto, raio);
        }

        /// <summary>
        /// Change the chamfer of a point to a straight line (“Linha Reta”)
        /// </summary>
        /// <param name="index">The index of the contour points</param>
        /// <param name="dx">X Chamfer</param>
        /// <param name="dy">Y Chamfer</param>
        public void SetContourPointReto(int index, double dx, double dy)
        {
            this.PointCollection.SetContourPointReto(index, dx, dy);
        }

        /// <summary>
        /// Change the chamfer of a point to a curve (“Raio de Concordancia”)
        /// </summary>
        /// <param name="index">The index of the contour points</param>
        /// <param name="raio">CurvedRadius</param>
        public void SetContourPointCurvo(int index, double raio)
        {
            this.PointCollection.SetContourPointCurvo(index, raio);
        }

        /// <summary>
        /// Change the chamfer of a point to a curve (“Raio de Concordancia”)
        /// </summary>
        /// <param name="index">The index of the contour points</param>
        /// <param name="raio">CurvedRadius</param>
        public void SetContourPointCurvoInterno(int index, double raio)
        {
            this.PointCollection.SetContourPointCurvoInterno(index, raio);
        }

        /// <summary>
        /// Add one External point with straight line chamfer.
        /// </summary>
        /// <param name="pto">Point to add</param>
        /// <param name="dx">X chamfer</param>
        /// <param name="dy">Y chamfer</param>
        public void AddContourPointReto(Point3D pto, double dx, double dy)
        {
            this.PointCollection.AddContourPointReto(pto, dx, dy);
        }

        /// <summary>
        /// Add one External point with Arc chamfer: TsContourPoint.eTipoChamfer.ROUNDING
        /// </summary>
        /// <param name="pto">Point to add</param>
        public void AddContourPointArco(Point3D pto)
        {
            this.PointCollection.AddContourPointArco(pto);
        }

        /// <summary>
        /// Add one External point with curvo radius.
        /// </summary>
        /// <param name="pto">Point do add</param>
        /// <param name="raio">Curve radius</param>
        public void AddContourPointCurvoInterno(Point3D pto, double raio)
        {
            this.PointCollection.AddContourPointCurvoInterno(pto, raio);
        }

        /// <summary>
        /// Mirror the contour points about a plane
        /// </summary>
        /// <param name="planoMirror">Plano que será criado o espelho do countorno</param>
        public void Mirror(Plane planoMirror)
        {
            foreach (TkContourPoint ponto in this.PointCollection.Points)
            {
                ponto.Mirror(planoMirror);
            }
        }

        /// <summary>
        /// Create a Countour copy
        /// </summary>
        /// <returns>A new TsContour with equal points from the original one</returns>
        public TkContour GetCopy()
        {
            // Each point is copied through its own GetCopy, so changing the new contour's points
            // does not touch this contour's point objects.
            TkContour novo = new TkContour();
            foreach (TkContourPoint ponto in this.PointCollection.Points)
            {
                TkContourPoint novoPto = ponto.GetCopy();
                novo.PointCollection.Points.Add(novoPto);
            }
            return novo;
        }

        /// <summary>
        /// Move the countour and all the points inside the collection
        /// </summary>
        /// <param name="vector">Move distance</param>
        public void Move(Vector3D vector)
        {
            Move(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Move the countour and all the points inside the collection
        /// </summary>
        /// <param name="dx">X distance</param>
        /// <param name="dy">Y distance</param>
        /// <param name="dz">Z distance</param>
        public void Move(double dx, double dy, double dz)
        {
            this.PointCollection.Move(dx, dy, dz);
        }

        /// <summary>
        /// Move a Contour Point inside the collection
        /// </summary>
        /// <param name="pto">One point that belongs to the collection</param>
        /// <param name="tipoMove">How the point should be moved</param>
        public void MovePoint(Point3D pto, TkMove tipoMove)
        {
            this.PointCollection.MovePoint(pto, tipoMove);
        }

        /// <summary>
        /// Move a Contour Point inside the collection
        /// </summary>
        /// <param name="pto">One point that belongs to the collection</param>
        /// <param name="dx">X distance</param>
        /// <param name="dy">Y distance</param>
        /// <param name="dz">Z distance</param>
        public void MovePoint(Point3D pto, double dx, double dy, double dz)
        {
            this.PointCollection.MovePoint(pto, dx, dy, dz);
        }

        /// <summary>
        /// Rotate the list of points.
        /// </summary>
        /// <param name="angGraus">Rotation angle in degrees.</param>
        /// <param name="vector">Rotation Axis</param>
        public void Rotate(double angGraus, Vector3D vector, Point3D Origem)
        {
            this.PointCollection.Rotate(angGraus, vector, Origem);
        }

        /// <summary>
        /// Rotate the list of points.
        /// </summary>
        /// <param name="angRad">Rotation angle in radians.</param>
        /// <param name="vector">Rotation Axis</param>
        public void RotateRad(double angRad, Vector3D vector, Point3D Origem)
        {
            this.PointCollection.RotateRad(angRad, vector, Origem);
        }

        /// <summary>
        /// Create a new List of points with the new geometry which is the centre line of the current list of points.
        /// </summary>
        /// <param name="closed">Defines whether the CompositeCurve will be created as a closed geometry.</param>
        /// <returns>A new CompositeCurve with the centre line geometry or null if the <see cref="ContourPlane"/> == null.</returns>
        public CompositeCurve GetContourEixoAtPlaneXY(bool closed)
        {
            List<TkContourPoint> listaPontos = this.PointCollection.Points;
            Plane plano = this.ContourPlane;
            // A non-planar contour yields null here instead of a curve.
            if (plano == null) return null;
            Point3D[] pontos = new Point3D[listaPontos.Count];
            for (int i = 0; i < listaPontos.Count; i++)
            {
                // Points are expressed in the contour's own plane and laid flat on Z = 0, so the
                // centre line is built in that plane's local XY coordinates.
                Point2D pto = plano.Project(listaPontos[i]);
                pontos[i] = new Point3D(pto.X, pto.Y, 0);
            }
            LinearPath linha = new LinearPath(pontos);
            // A contour built from a LinearPath only receives positions, so the chamfer data is
            // copied over afterwards. The point counts match, so that copy always runs.
            TkContour tcNovo = new TkContour(linha);
            this.SetSameKindOfPointsTo(tcNovo);

            return tcNovo.GetContourEixo(closed);
        }

        /// <summary>
        /// Create a new List of points with the new geometry which is the centre line of the current list of points.
        /// </summary>
        /// <param name="closed">Defines whether the CompositeCurve will be created as a closed geometry.</param>
        /// <returns>A new CompositeCurve with the centre line geometry or null if the list have less then 3 points</returns>
        public CompositeCurve GetContourEixo(bool closed, bool aceita2Pontos = false)
        {
            List<TkContourPoint> listaPontos = this.PointCollection.Points;
            // Fewer than three points cannot form a contour. Two points give a single straight
            // line only when aceita2Pontos is set; otherwise, and for zero or one point, the
            // result is null.
            if (listaPontos.Count < 3)
            {
                if (listaPontos.Count == 2 & aceita2Pontos) return new CompositeCurve(new Line(listaPontos[0], listaPontos[1]));
                else return null;
            }
            else return CreateContorno.Do(listaPontos, closed);
        }

        /// <summary>
        /// Projeta todos os pontos do contorno dentro do plano enviado por parametro.
        /// </summary>
        /// <param name="plano">Plano onde os pontos serão projetados</param>
        public void ProjetaNoPlano(Plane plano)
        {
            foreach (TkContourPoint ponto in this.PointCollection.Points)
            {
                // Projecting to plane coordinates and mapping back with PointAt drops each point
                // perpendicularly onto the plane. Points are changed in place, while their chamfer
                // data stays as it is.
                Point3D pto = plano.PointAt(plano.Project(ponto));
                ponto.X = pto.X;
                ponto.Y = pto.Y;
                ponto.Z = pto.Z;
            }
        }

        /// <summary>
        /// Provides a comparison of the two countours that will return true if they are equal.
        /// </summary>
        /// <param name="otherContour">Countour that this one should be compated</param>
        /// <returns>True all the points inside the countour are the same and criterias.</returns>
        public bool IsEqual(TkContour otherContour)
        {
            return this.PointCollection.IsEqual(otherContour.PointCollection);
        }
    }
}
