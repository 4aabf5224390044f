/*
 * Inserts a new vertex into the contour of a polygonal plate or polygonal bar, between two special
 * points the user has already selected on that part. Do builds the command and DoWork checks the
 * selection: exactly two special points, both on the same object, and that object a TkContourPlate
 * or TkBarraPoly. It then asks for a point, which the base class hands to PointDefined.
 * PointDefined projects the point onto the part's plane, asks the contour to insert it between the
 * two positions, then redraws and records an undo step. listPoints and provTkObject carry the
 * selection from DoWork to PointDefined.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;
using System.Text;
using TsDraft;
using DorviNia;

namespace TkClasses
{
    public class TkCommand_AddPointPoligono : TkCommand
    {
        /// <summary>
        /// Filled by DoWork and read by PointDefined; the two positions tell the contour which edge
        /// gets the new vertex.
        /// </summary>
        private List<cSpecialPoint> listPoints = null;
        private TkObject provTkObject = null;

        private TkCommand_AddPointPoligono(TkViewPort vp) :
            base(vp)
        {
        }
        public static void Do(TkViewPort vp)
        {
            TkCommand_AddPointPoligono command = new TkCommand_AddPointPoligono(vp);
            command.DoWork();
        }
        private void DoWork()
        {
            TkViewPort tkvp = (TkViewPort)vp;
            listPoints = tkvp.Selection.SpecialPointsSelected();
            // A null list or any count other than two stops here, so three selected points get the
            // same message as none.
            if (listPoints == null || listPoints.Count != 2)
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComSel2PtosFirst"), null);
                return;
            }

            // Compares object references, so both points must belong to the very same part
            // instance.
            if (listPoints[0].ObjectData != listPoints[1].ObjectData)
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComPtosDifParts"), null);
                return;
            }

            if (listPoints[0].ObjectData is TkContourPlate || listPoints[0].ObjectData is TkBarraPoly)
                provTkObject = listPoints[0].ObjectData as TkObject;
            else
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComPolyPltOnly"), null);
                return;
            }

            // The command now waits; PointDefined runs only once the user picks a point.
            this.AskForPoint(TkLanguages.cLanguage.GetString("ComSelNewPto"));
        }
        protected override void PointDefined(Point3D pto, out bool ClearCommands)
        {
            // The command ends after one attempt, whether the insertion succeeds or is refused.
            ClearCommands = true;
            TkViewPort tkvp = (TkViewPort)vp;
            Point3D pt = tkvp.ViewTo3D(pto);

            if (provTkObject is TkContourPlate)
            {
                TkContourPlate plate = provTkObject as TkContourPlate;
                var plane = plate.PlateGeometry.GetPlane();
                // Project gives the point's 2D coordinates in the plane and PointAt turns them
                // back into 3D, so the new vertex lies on the plate's plane with no offset along
                // its normal.
                Point3D pt1 = plane.PointAt(plane.Project(pto));
                // A false result means the contour refused the insertion; then only the message is
                // shown and no undo entry is made.
                if (plate.PlateGeometry.PlateContour.AddPointBetween(listPoints[0].Position, listPoints[1].Position, pt1))
                {
                    plate.Redraw();
                    // The undo step keeps both neighbour positions and the new point so the
                    // insertion can be reversed.
                    DorviNia.UndoManager.AddUndoComm(new UndoAddPontoPoligono(plate, listPoints[0].Position, listPoints[1].Position, pt1));
                }

                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComNotInsPoint"), null);
            }

            else if (provTkObject is TkBarraPoly)
            {
                TkBarraPoly bpoly = provTkObject as TkBarraPoly;
                Plane plane = bpoly.PlanoDaPeca();
                Point3D pt1 = plane.PointAt(plane.Project(pto));
                if (bpoly.Contour.AddPointBetween(listPoints[0].Position, listPoints[1].Position, pt1))
                {
                    bpoly.Redraw();
                    DorviNia.UndoManager.AddUndoComm(new UndoAddPontoPoligono(bpoly, listPoints[0].Position, listPoints[1].Position, pt1));
                }
                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComNotInsPoint"), null);
            }
        }

    }

}
