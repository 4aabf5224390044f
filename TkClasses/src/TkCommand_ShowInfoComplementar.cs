/*
 * Shows extra pick information for one object: its special points and, depending on the view
 * settings, its planes, cut planes, boolean parts and local axis. Do creates a command and sends
 * the object to a drawing method chosen by its runtime type; the command never waits for user
 * input. Each type's method collects the points that matter for that type and passes them to
 * DrawSpecialPoints. It then calls the shared helpers that apply to that type, each of which
 * checks its own ConfigView flag before drawing.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TsDraft;

namespace TkClasses
{
    public class TkCommand_ShowInfoComplementar : TkCommand
    {
        private TkCommand_ShowInfoComplementar(TkViewPort vp) :
            base(vp)
        {
        }
        /// <summary>
        /// TkBarraPoly is tested before TkBarra because a TkBarraPoly is also passed as a TkBarra
        /// to DrawLocalAxis, so the other order would never reach it. Objects of any other type
        /// draw nothing.
        /// </summary>
        public static void Do(TkViewPort vp, TkObject TkObj)
        {
            TkCommand_ShowInfoComplementar command = new TkCommand_ShowInfoComplementar(vp);

            if (TkObj is TkBarraPoly)
                command.DrawBarraPoly((TkBarraPoly)TkObj);
            else if (TkObj is TkBarra)
                command.DrawBarra((TkBarra)TkObj);
            else if (TkObj is TkContourPlate)
                command.DrawContourPlate((TkContourPlate)TkObj);
            else if (TkObj is TkBoltGroup)
                command.DrawTkBoltGroup((TkBoltGroup)TkObj);
            else if (TkObj is TkLine)
                command.DrawTkLine((TkLine)TkObj);
            else if (TkObj is TkCircle)
                command.DrawTkCircle((TkCircle)TkObj);
        }

        private void DrawBarraPoly(TkBarraPoly poly)
        {
            List<Point3D> ListSpecialPoints = new List<Point3D>();
            // Every contour vertex of the polygonal bar becomes a special point, not just its two
            // ends.
            foreach (Point3D pts in poly.Contour.PointCollection.Points)
                ListSpecialPoints.Add(pts);

            DrawSpecialPoints(ListSpecialPoints, poly);
            DrawPlanosCorte(poly);
            DrawBooleanParts(poly);
            DrawLocalAxis(poly);
        }

        /// <summary>
        /// A straight bar shows only its start and end, then the same planes, booleans and axis as
        /// a polygonal bar.
        /// </summary>
        private void DrawBarra(TkBarra barra)
        {
            List<Point3D> ListSpecialPoints = new List<Point3D>();
            ListSpecialPoints.Add(barra.Geometry.StartPoint);
            ListSpecialPoints.Add(barra.Geometry.EndPoint);
            DrawSpecialPoints(ListSpecialPoints, barra);
            DrawPlanosCorte(barra);
            DrawBooleanParts(barra);
            DrawLocalAxis(barra);
        }

        private void DrawContourPlate(TkContourPlate plate)
        {
            DrawSpecialPoints(plate.PlateGeometry.Pontos.ToList(), plate);
            // The plate's plane is drawn only when the view setting asks for it; plates have no
            // local axis step.
            if (vp.View.ConfigView.showPlanoContourPlateAtPick)
                vp.Model.DrawAuxiliar.DrawPlaneIn3D(plate.PlateGeometry.GetPlane());
            DrawPlanosCorte(plate);
            DrawBooleanParts(plate);
        }

        private void DrawTkBoltGroup(TkBoltGroup paraf)
        {
            List<Point3D> ListSpecialPoints = new List<Point3D>();
            ListSpecialPoints.Add(paraf.Geometry.StartPoint);
            ListSpecialPoints.Add(paraf.Geometry.EndPoint);
            DrawSpecialPoints(ListSpecialPoints, paraf);
            // The bolt plane needs both the setting and a 3D viewport.
            if (vp.View.ConfigView.showPlanoParafusos && vp.Is3D)
                vp.Model.DrawAuxiliar.DrawPlaneIn3D(paraf.PlanoNormalDaPeca());
        }

        private void DrawTkLine(TkLine line)
        {
            List<Point3D> ListSpecialPoints = new List<Point3D>();
            ListSpecialPoints.Add(line.StartPoint);
            ListSpecialPoints.Add(line.EndPoint);
            DrawSpecialPoints(ListSpecialPoints, line);
        }

        private void DrawTkCircle(TkCircle circle)
        {
            List<Point3D> ListSpecialPoints = new List<Point3D>();
            ListSpecialPoints.Add(circle.Centro);
            DrawSpecialPoints(ListSpecialPoints, circle);
        }

        private void DrawBooleanParts(TkPeca peca)
        {
            // Booleans are drawn only when the setting is on and the part has a boolean list.
            if (vp.View.ConfigView.showBooleansAtPick)
            {
                if (peca.ListBooleans != null)
                {
                    foreach (TkObject pc in peca.ListBooleans)
                    {
                        TkViewPort tkvp = (TkViewPort)vp;
                        // Each boolean part is drawn as entities by TsDraw with true as its third
                        // argument.
                        TsDraw.DrawTkObjectEntities(tkvp, pc, true);
                    }
                }
            }
        }

        private void DrawLocalAxis(TkBarra barra)
        {
            if (vp.View.ConfigView.showLocalAxis)
            {
                // The local axis is drawn as the bar's plane, coloured by the bar's class and tied
                // to the bar.
                Plane plane = barra.PlanoDaPeca();
                vp.Model.DrawAuxiliar.DrawPlaneIn3D(plane, vp.Model.ColorByClasse(barra.Classe), barra);
            }
        }

        private void DrawPlanosCorte(TkPeca peca)
        {
            if (vp.View.ConfigView.showPlanosCorteAtPick)
            {
                // Each cut plane comes as a LinearPath added straight to the viewport's entities;
                // a null array adds nothing.
                LinearPath[] cutPlanes = peca.CutPlanes();
                if (cutPlanes != null)
                {
                    for (int i = 0; i < cutPlanes.Length; i++)
                        vp.Entities.Add(cutPlanes[i]);
                }
            }
        }

        /// <summary>
        /// Turns each point into a cSpecialPoint linked to the object, so it can be picked later.
        /// </summary>
        private void DrawSpecialPoints(List<Point3D> listSpecialPoint, TkObject tkObj)
        {
            if (listSpecialPoint.Count > 0)
            {
                for (int i = 0; i < listSpecialPoint.Count; i++)
                {
                    cSpecialPoint provCsp;
                    Color color = Color.White;
                    // The first point is white and the rest red; for a bar, the start shows white
                    // and the end red.
                    if (i > 0) color = Color.Red;
                    if (vp.Is3D)
                        provCsp = new cSpecialPoint(listSpecialPoint[i], color, tkObj);
                    else
                    {
                        // In 2D views the point is projected into the view plane and stored with Z
                        // set to 0.
                        Point2D point2d = vp.View.PlanoView.Project(listSpecialPoint[i]);
                        provCsp = new cSpecialPoint(new Point3D(point2d.X, point2d.Y, 0), color, tkObj);
                    }
                    vp.AddSpecialPoint(provCsp);
                }
            }
        }

    }
}
