/*
 * Moves one picked point of a single object by a TkMove and remembers where that point ends up, so
 * the same action can run again in reverse. Do dispatches on the object's type: poly bars and
 * plates move the matching contour vertex, while bars, bolt groups, lines and twins move their
 * start or end point. ActionMoveSpecialPoint creates these actions and calls Do for the first move
 * and again for each Undo and ReDo.
 */
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    class ActionMoveSinglePoint
    {
        internal TkObject objectToMove { get; private set; }
        private Point3D ptoToMove;
        private TkMove tipoMove;

        internal ActionMoveSinglePoint(TkObject objectToMove, Point3D ptoToMove)
        {
            this.objectToMove = objectToMove;
            // Cloned so later changes to the caller's point do not alter which end or vertex is
            // targeted.
            this.ptoToMove = (Point3D)ptoToMove.Clone();
        }

        internal void Do(TkMove tipoMove)
        {
            // A copy is used so that inverting the caller's TkMove afterwards does not change the
            // move applied here.
            this.tipoMove = tipoMove.GetCopy();
            TkBarraPoly poly;
            // The poly-bar test runs first, so an object matching it takes the contour path even
            // if a later case would also match; an object of none of these types is not moved.
            if ((poly = objectToMove as TkBarraPoly) != null)
                MovePoly(poly);
            else
            {
                TkBarraViga viga;
                if ((viga = objectToMove as TkBarraViga) != null)
                    MoveViga(viga);
                else
                {
                    TkContourPlate plate;
                    if ((plate = objectToMove as TkContourPlate) != null)
                        MovePlate(plate);
                    else
                    {
                        TkBoltGroup bolt;
                        if ((bolt = objectToMove as TkBoltGroup) != null)
                            MoveBolt(bolt);
                        else
                        {
                            TkLine line;
                            if ((line = objectToMove as TkLine) != null)
                                MoveLine(line);
                            else
                            {
                                TkBarraTwin twin;
                                if ((twin = objectToMove as TkBarraTwin) != null)
                                    MoveTwin(twin);
                            }
                        }
                    }
                }
            }
            // The tracked point follows the move so the next Do, run with the inverted move, finds
            // the end at its new place; otherwise it would no longer lie within 0.1 of either end.
            ptoToMove = tipoMove.MovePoint(ptoToMove);
        }

        private void MovePoly(TkBarraPoly poly)
        {
            poly.Contour.MovePoint(ptoToMove, tipoMove);
        }

        private void MoveViga(TkBarraViga viga)
        {
            // Any point farther than 0.1 from the start is treated as the end point.
            if (ptoToMove.DistanceTo(viga.Geometry.StartPoint) < 0.1)
                viga.Geometry.MoveStartPoint(tipoMove);
            else
                viga.Geometry.MoveEndPoint(tipoMove);
        }

        private void MovePlate(TkContourPlate plate)
        {
            plate.PlateGeometry.MovePoint(ptoToMove, tipoMove);
        }

        private void MoveBolt(TkBoltGroup bolt)
        {
            if (bolt.Geometry.StartPoint.DistanceTo(ptoToMove) < 0.1)
                bolt.Geometry.MoveStartPoint(tipoMove);
            else
                bolt.Geometry.MoveEndPoint(tipoMove);
        }

        private void MoveLine(TkLine line)
        {
            if (line.StartPoint.DistanceTo(ptoToMove) < 0.1)
                line.MoveStartPoint(tipoMove);
            else
                line.MoveEndPoint(tipoMove);
        }

        private void MoveTwin(TkBarraTwin twin)
        {
            if (twin.StartPoint.DistanceTo(ptoToMove) < 0.1)
                twin.Geometry.MoveStartPoint(tipoMove);
            else
                twin.Geometry.MoveEndPoint(tipoMove);
        }

    }



}
