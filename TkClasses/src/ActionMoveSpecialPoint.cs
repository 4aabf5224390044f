/*
 * Moves individual picked points (special points) of bars, twins, poly bars, plates, lines and
 * bolt groups, and can reverse that move. DoWork copies the TkMove, sorts the points' owners into
 * per-type lists, turns each picked end or vertex into an ActionMoveSinglePoint, and runs them all
 * in MoveAll. Owners and the fathers of boolean parts are collected in ToBeRedrawn. Undo and ReDo
 * invert the stored copy of the move and run the same single-point actions again, each tracking
 * where its point went.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    class ActionMoveSpecialPoint : UndoManager.IUndoAction
    {
        /// <summary>
        /// Built once by the Find methods and reused unchanged by Undo and ReDo.
        /// </summary>
        List<ActionMoveSinglePoint> PointsToMove = new List<ActionMoveSinglePoint>();
        /// <summary>
        /// Held by reference as received; it is read again by DoWork, Undo and ReDo.
        /// </summary>
        List<cSpecialPoint> listSpecialPoints;
        TkMove tipoMove;
        
        List<TkObject> ToBeRedrawn = new List<TkObject>();

        List<TkBarraTwin> listTwins;
        List<TkBarraViga> listBarras;
        List<TkBarraPoly> listPolyBarras;
        List<TkContourPlate> listPlates;
        List<TkLine> listLines;
        List<TkBoltGroup> listBolts;

        internal ActionMoveSpecialPoint(List<cSpecialPoint> listSpecialPoints)
        {
            this.listSpecialPoints = listSpecialPoints;
        }

        internal void DoWork(TkMove tipoMove)
        {
            // With no points nothing is set up and tipoMove stays unset; Undo and ReDo test the
            // same condition before touching it.
            if (listSpecialPoints.Count == 0)
                return;
            // A private copy, so the caller inverting its own TkMove later does not flip this one.
            this.tipoMove = tipoMove.GetCopy();
            GetListas();
            FindTwinPoints();
            FindBarrasPoints();
            FindPolyBarrasPoints();
            FindPlatesPoints();
            FindLinesPoints();
            FindBoltsPoints();
            MoveAll();
        }

        private void MoveAll()
        {
            var pecasAtualizar = new List<TkPeca>();
            foreach (var act in PointsToMove)
            {
                TkPeca pecaAtualizar;
                // Only owners that are TkPeca have their components refreshed; other owners are
                // only redrawn.
                if ((pecaAtualizar = act.objectToMove as TkPeca) != null)
                    pecasAtualizar.Add(pecaAtualizar);
                // The actions run in list order, each copying the same move; for a twin, both bars
                // move before the twin itself.
                act.Do(tipoMove);
            }
            TkModel.Current.TkObjects.AtualizaComponentes(pecasAtualizar);
            TkModel.Current.TkObjects.Redraw(ToBeRedrawn);
        }

        public void Undo()
        {
            if (listSpecialPoints.Count == 0)
                return;
            // InvertMove changes the stored copy in place and ReDo inverts it again, so the two
            // calls alternate direction.
            tipoMove.InvertMove();
            MoveAll();
        }

        public void ReDo()
        {
            if (listSpecialPoints.Count == 0)
                return;
            tipoMove.InvertMove();
            MoveAll();
        }

        private void GetListas()
        {
            listTwins = new List<TkBarraTwin>();
            listBarras = new List<TkBarraViga>();
            listPolyBarras = new List<TkBarraPoly>();
            listPlates = new List<TkContourPlate>();
            listLines = new List<TkLine>();
            listBolts = new List<TkBoltGroup>();
            // Each owner is listed once even when several of its points were picked.
            foreach(var pto in listSpecialPoints)
            {
                TkBarraViga viga;
                if ((viga = pto.ObjectData as TkBarraViga) != null)
                {
                    // A bar that belongs to a twin goes to listTwins instead of the bar lists, so
                    // the pair and the twin move together.
                    TkBarraTwin twin = viga.TwinBarra;
                    if (twin != null)
                    {
                        if (!listTwins.Contains(twin))
                            listTwins.Add(twin);
                    }
                    else
                    {
                        TkBarraPoly poly;
                        // Poly bars are kept apart from straight bars because they move by contour
                        // vertex rather than by start or end.
                        if ((poly = viga as TkBarraPoly) != null)
                        {
                            if (!listPolyBarras.Contains(poly))
                                listPolyBarras.Add(poly);
                        }
                        else if (!listBarras.Contains(viga))
                            listBarras.Add(viga);
                    }
                    // The boolean check applies to bars and plates only.
                    CheckIfBoolean(viga);
                }
                else
                {
                    TkContourPlate plate;
                    if ((plate = pto.ObjectData as TkContourPlate) != null)
                    {
                        if (!listPlates.Contains(plate))
                            listPlates.Add(plate);
                        CheckIfBoolean(plate);
                    }
                    else
                    {
                        TkLine line;
                        if ((line = pto.ObjectData as TkLine) != null)
                        {
                            if (!listLines.Contains(line))
                                listLines.Add(line);
                        }
                        else
                        {
                            TkBoltGroup bolt;
                            if ((bolt = pto.ObjectData as TkBoltGroup) != null)
                            {
                                if (!listBolts.Contains(bolt))
                                    listBolts.Add(bolt);
                            }
                        }
                    }
                }
            }
        }

        private void CheckIfBoolean(TkObject tk)
        {
            // A boolean part also queues its father for redraw; one without a father adds nothing.
            if (tk.Status.IsBooleanPart)
            {
                var father = tk.TkFather;
                if (father != null)
                    ToBeRedrawn.Add(father);
            }
        }

        private cSpecialPoint[] FindPontos(object obj)
        {
            var listPontos = new List<cSpecialPoint>();
            foreach (var pto in listSpecialPoints)
            {
                // With ObjectData typed as object, == compares references, so only points owned by
                // this very instance match.
                if (pto.ObjectData == obj)
                    listPontos.Add(pto);
            }
            return listPontos.ToArray();
        }

        private void WhatPointsMove(TkBarraViga viga, out bool moveStartPoint, out bool moveEndPoint)
        {
            var ptos = FindPontos(viga);
            WhatPointsMove(ptos, viga.Geometry.StartPoint, viga.Geometry.EndPoint, out moveStartPoint, out moveEndPoint);
        }

        private void WhatPointsMove(TkLine line, out bool moveStartPoint, out bool moveEndPoint)
        {
            var ptos = FindPontos(line);
            WhatPointsMove(ptos, line.StartPoint, line.EndPoint, out moveStartPoint, out moveEndPoint);
        }

        private void WhatPointsMove(TkBoltGroup bolt, out bool moveStartPoint, out bool moveEndPoint)
        {
            var ptos = FindPontos(bolt);
            WhatPointsMove(ptos, bolt.Geometry.StartPoint, bolt.Geometry.EndPoint, out moveStartPoint, out moveEndPoint);
        }

        /// <summary>
        /// Each point is tested against both ends within 0.1: points at both ends set both flags, a
        /// point near neither sets none, and a point within 0.1 of both ends sets both.
        /// </summary>
        private void WhatPointsMove(cSpecialPoint[] ptos, Point3D StartPoint, Point3D EndPoint,  out bool moveStartPoint, out bool moveEndPoint)
        {
            moveStartPoint = false;
            moveEndPoint = false;
            foreach (var ptoSelecionado in ptos)
            {
                if (ptoSelecionado.Position.DistanceTo(StartPoint) < 0.1)
                    moveStartPoint = true;
                if (ptoSelecionado.Position.DistanceTo(EndPoint) < 0.1)
                    moveEndPoint = true;
            }
        }

        /// <summary>
        /// Moving one end of a paired bar moves the same end of both bars and of the twin. Points
        /// picked on either bar count; they are matched against the first bar's ends, which the
        /// second bar and the twin are assumed to share within 0.1. Twins missing a bar are skipped.
        /// </summary>
        private void FindTwinPoints()
        {
            foreach (var twin in listTwins)
            {
                TkBarraViga viga1 = twin.CantCollection.GetViga(0);
                TkBarraViga viga2 = twin.CantCollection.GetViga(1);
                if (viga1 != null && viga2 != null)
                {
                    // All three are redrawn even when no picked point lies on viga1's ends.
                    ToBeRedrawn.Add(twin);
                    ToBeRedrawn.Add(viga1);
                    ToBeRedrawn.Add(viga2);

                    
                    bool StartToMove;
                    bool EndToMove;
                    WhatPointsMove(FindPontos(viga1).Concat(FindPontos(viga2)).ToArray(), viga1.Geometry.StartPoint, viga1.Geometry.EndPoint, out StartToMove, out EndToMove);
                    if (StartToMove)
                    {
                        // The same viga1 point is passed three times; each action clones it, so
                        // each tracks its own copy.
                        PointsToMove.Add(new ActionMoveSinglePoint(viga1, viga1.Geometry.StartPoint));
                        PointsToMove.Add(new ActionMoveSinglePoint(viga2, viga1.Geometry.StartPoint));
                        PointsToMove.Add(new ActionMoveSinglePoint(twin, viga1.Geometry.StartPoint));
                    }
                    if (EndToMove)
                    {
                        PointsToMove.Add(new ActionMoveSinglePoint(viga1, viga1.Geometry.EndPoint));
                        PointsToMove.Add(new ActionMoveSinglePoint(viga2, viga1.Geometry.EndPoint));
                        PointsToMove.Add(new ActionMoveSinglePoint(twin, viga1.Geometry.EndPoint));
                    }
                }                
            }
        }

        private void FindBarrasPoints()
        {
            foreach (var barra in listBarras)
            {
                ToBeRedrawn.Add(barra);
                bool StartToMove;
                bool EndToMove;
                WhatPointsMove(barra, out StartToMove, out EndToMove);
                if (StartToMove)
                    PointsToMove.Add(new ActionMoveSinglePoint(barra, barra.Geometry.StartPoint));
                if (EndToMove)
                    PointsToMove.Add(new ActionMoveSinglePoint(barra, barra.Geometry.EndPoint));
            }
        }

        private void FindPolyBarrasPoints()
        {
            foreach (var poly in listPolyBarras)
            {
                ToBeRedrawn.Add(poly);
                var pontos = FindPontos(poly);
                // Each picked point becomes its own action holding the picked position, since poly
                // bars move by contour vertex; repeated positions are not merged.
                foreach (var pto in pontos)
                    PointsToMove.Add(new ActionMoveSinglePoint(poly, pto.Position));
            }
        }

        private void FindPlatesPoints()
        {
            foreach (var plate in listPlates)
            {
                ToBeRedrawn.Add(plate);
                var pontos = FindPontos(plate);
                // Same per-point scheme as poly bars: two picked vertices of one plate give two
                // actions.
                foreach (var pto in pontos)
                    PointsToMove.Add(new ActionMoveSinglePoint(plate, pto.Position));
            }
        }

        private void FindLinesPoints()
        {
            foreach (var line in listLines)
            {
                ToBeRedrawn.Add(line);
                bool StartToMove;
                bool EndToMove;
                WhatPointsMove(line, out StartToMove, out EndToMove);
                if (StartToMove)
                    PointsToMove.Add(new ActionMoveSinglePoint(line, line.StartPoint));
                if (EndToMove)
                    PointsToMove.Add(new ActionMoveSinglePoint(line, line.EndPoint));
            }
        }

        private void FindBoltsPoints()
        {
            foreach (var bolt in listBolts)
            {
                // Bolt groups follow the bar scheme: at most one action per end, each holding the
                // group's current end point.
                ToBeRedrawn.Add(bolt);
                bool StartToMove;
                bool EndToMove;
                WhatPointsMove(bolt, out StartToMove, out EndToMove);
                if (StartToMove)
                    PointsToMove.Add(new ActionMoveSinglePoint(bolt, bolt.Geometry.StartPoint));
                if (EndToMove)
                    PointsToMove.Add(new ActionMoveSinglePoint(bolt, bolt.Geometry.EndPoint));
            }
        }

    }

}
