/*
 * Moves the current selection of model objects by one TkMove and records the move for undo. Do
 * builds the action and, when the selection yields objects, DoWork does four things in turn. It
 * drops twins whose two bars are not both selected, and special points whose owner already moves
 * whole. It then moves every object group through the same TkMove, moves the remaining special
 * points, and registers itself with UndoManager. Undo and ReDo invert the shared TkMove, rerun
 * MoveAll, and restore or remove again the welds and twins that the move excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    class ActionMoveEntities : ActionBase, UndoManager.IUndoAction
    {
        /// <summary>
        /// Objects collected by the Move steps and redrawn together at the end of MoveAll; cut
        /// planes and boolean parts add their owning part here rather than themselves.
        /// </summary>
        private List<TkObject> ToBeRedrawn = new List<TkObject>();
        /// <summary>
        /// Shared by every Move step and by Undo/ReDo, which invert it in place, so each inversion
        /// flips the direction of every later move.
        /// </summary>
        private TkMove tipoMove;
        /// <summary>
        /// Welds removed from the model because one of their two parts did not move; Undo adds them
        /// back.
        /// </summary>
        private List<TkSolda> SoldasExcluidas = new List<TkSolda>();
        /// <summary>
        /// Twins taken out of the selection and deleted from the model because their two bars were
        /// not both selected; Undo adds them back.
        /// </summary>
        private List<TkBarraTwin> TwinsExcluidos = new List<TkBarraTwin>();
        /// <summary>
        /// Created in AnalisaSpecialPoints, so it stays null until DoWork runs; Undo and ReDo call
        /// it without a check.
        /// </summary>
        private ActionMoveSpecialPoint MoveSpecialPoints = null;

        private ActionMoveEntities(devDept.Eyeshot.Model vp, TkMove tipoMove) : base(vp)
        {
            this.tipoMove = tipoMove;
        }

        public static void Do(devDept.Eyeshot.Model vp, TkMove tipoMove)
        {
            ActionMoveEntities action = new ActionMoveEntities(vp, tipoMove);
            // GetSelectedTkObjects fills the selection lists every step reads; when it returns
            // false nothing moves and nothing is added to undo.
            if (action.GetSelectedTkObjects())
                action.DoWork();
            else
                TsShowDialog.Message("There no valid objects selected", null);
        }

        private void DoWork()
        {
            // Order matters: twins and special points are pruned before MoveAll, or dropped twins
            // would still move and points of wholly moved objects would be moved a second time.
            AnalisaTwins();
            AnalisaSpecialPoints();
            MoveAll();
            MoveSelectedPoints();
            UndoManager.AddUndoComm(this);
        }

        private void AnalisaTwins()
        {
            // Walks backwards so RemoveAt does not shift entries still to be checked.
            for (int i = listSelectedTwins.Count - 1; i > -1; i--)
            {
                var twin = listSelectedTwins[i];
                if (!twinValido(twin))
                {
                    listSelectedTwins.RemoveAt(i);
                    TwinsExcluidos.Add(twin);
                }
            }
            // The excluded twins are deleted from the model, not only deselected; Undo re-adds
            // them from TwinsExcluidos.
            TkModel.Current.TkObjects.Delete(TwinsExcluidos);
        }

        private void AnalisaSpecialPoints()
        {
            for (int i = listSelectedSpecialPoints.Count - 1; i > -1; i--)
            {
                var pto = listSelectedSpecialPoints[i];
                var part = pto.ObjectData as TkPeca;
                // A point whose owner part, bolt or line is already in a whole-object list is
                // dropped, because moving the owner already carries the point.
                if(part != null && listSelectedPecas.Contains(part))
                    listSelectedSpecialPoints.RemoveAt(i);
                var bolt = pto.ObjectData as TkBoltGroup;
                if (bolt != null && listSelectedBolts.Contains(bolt))
                    listSelectedSpecialPoints.RemoveAt(i);
                var line = pto.ObjectData as TkLine;
                if (line != null && listSelectedOthers.Contains(line))
                    listSelectedSpecialPoints.RemoveAt(i);
            }
            // Receives the pruned list itself, which it keeps and reads again in DoWork, Undo and
            // ReDo.
            MoveSpecialPoints = new ActionMoveSpecialPoint(listSelectedSpecialPoints);
        }

        private void MoveAll()
        {
            MovePlanosCorte();
            MoveBooleanParts();
            MoveMacros();
            MoveGrids();
            MovePecas();
            MoveTkBolts();
            MoveWelds();
            MoveTwinBarras();
            MoveAssemblies();
            MoveOthers();
            // Components are refreshed for the selected parts before the collected objects are
            // redrawn.
            TkModel.Current.TkObjects.AtualizaComponentes(listSelectedPecas);
            TkModel.Current.TkObjects.Redraw(ToBeRedrawn);
        }

        public void Undo()
        {
            // Undo relies on InvertMove reversing tipoMove, so that MoveAll carries every object
            // back.
            tipoMove.InvertMove();
            MoveAll();
            // Re-adding the excluded welds must come after MoveAll, because MoveWelds removes and
            // erases everything in SoldasExcluidas on each run.
            TkModel.Current.Welds.Add(SoldasExcluidas);
            TkModel.Current.Welds.Draw(SoldasExcluidas);
            TkModel.Current.TkObjects.Add(TwinsExcluidos);
            MoveSpecialPoints.Undo();
        }

        public void ReDo()
        {
            // A second inversion restores the original direction, so ReDo repeats the first move.
            tipoMove.InvertMove();
            MoveAll();
            TkModel.Current.Welds.Remove(SoldasExcluidas);
            TkModel.Current.Welds.Erase(SoldasExcluidas);
            TkModel.Current.TkObjects.Delete(TwinsExcluidos);
            MoveSpecialPoints.ReDo();
        }

        private void MovePlanosCorte()
        {
            foreach (TkPlanoCorte plano in listSelectedPlanosCorte)
            {
                TkPeca peca = plano.peca;
                // Cut planes with no owning part are not moved; for the others the owning part is
                // queued for redraw instead of the plane.
                if (peca != null)
                {
                    tipoMove.MoveTkObject(plano);
                    ToBeRedrawn.Add(peca);
                }
            }
        }

        private void MoveBooleanParts()
        {
            foreach (var obj in listSelectedBooleanParts)
            {
                var peca = obj.TkFather;
                TkPeca part;
                // Only boolean parts whose father is a TkPeca are moved; RegenNecessario is set on
                // the moved part and its father is queued for redraw.
                if (peca != null && (part = peca as TkPeca) != null)
                {
                    tipoMove.MoveTkObject(obj);
                    obj.Status.RegenNecessario = true;
                    ToBeRedrawn.Add(part);
                }
            }
        }

        private void MoveMacros()
        {

        }

        private void MoveGrids()
        {
            foreach (TkGrid gridSoftimport in listSelectedTkGrids)
            {
                tipoMove.MoveTkObject(gridSoftimport);
                ToBeRedrawn.Add(gridSoftimport);
            }
        }

        private void MovePecas()
        {
            foreach (TkPeca peca in listSelectedPecas)
            {
                // Welds attached to each moved part join listSelectedSoldas without duplicates,
                // which is why MovePecas runs before MoveWelds.
                var weldsToBeMove = TkModel.Current.Welds.WeldsFromPart(peca);
                foreach (var w in weldsToBeMove)
                {
                    if (!listSelectedSoldas.Contains(w))
                        listSelectedSoldas.Add(w);
                }
                tipoMove.MoveTkObject(peca);
                ToBeRedrawn.Add(peca);
            }
        }

        private void MoveWelds()
        {
            var listSoldasDesenhadas = new List<TkSolda>();
            foreach (var solda in listSelectedSoldas)
            {
                // A weld moves only when both its parts move; a weld joining a selected beam to an
                // unselected column is instead removed and erased, and kept in SoldasExcluidas for
                // Undo.
                if (SoldaValida(solda))
                {
                    tipoMove.MoveTkObject(solda);
                    listSoldasDesenhadas.Add(solda);
                }
                else if (!SoldasExcluidas.Contains(solda))
                    SoldasExcluidas.Add(solda);
            }
            TkModel.Current.Welds.Redraw(listSoldasDesenhadas);
            TkModel.Current.Welds.Remove(SoldasExcluidas);
            TkModel.Current.Welds.Erase(SoldasExcluidas);
        }

        private void MoveOthers()
        {
            foreach (TkObject obj in listSelectedOthers)
            {
                tipoMove.MoveTkObject(obj);
                ToBeRedrawn.Add(obj);
            }
        }

        private void MoveTkBolts()
        {
            // Search tolerance; the call below passes half of it, 75.
            double tol = 150;
            foreach (TkBoltGroup bolt in listSelectedBolts)
            {
                tipoMove.MoveTkObject(bolt);
                ToBeRedrawn.Add(bolt);

                // A bolt group whose parts are not all selected is still moved, then has its part
                // list rebuilt by ProcuraPecasParaParafusar.
                if(!BoltValido(bolt))
                {
                    var partstoBoltedList = bolt.ProcuraPecasParaParafusar(tol / 2);
                    bolt.Parts = partstoBoltedList;
                }
            }

        }

        private void MoveTwinBarras()
        {
            foreach (TkBarraTwin twin in listSelectedTwins)
            {
                tipoMove.MoveTkObject(twin);
                ToBeRedrawn.Add(twin);
            }

        }

        private void MoveAssemblies()
        {

        }

        private void MoveSelectedPoints()
        {
            MoveSpecialPoints.DoWork(tipoMove);
        }

        private bool twinValido(TkBarraTwin twin)
        {
            // A twin is kept only when both bars exist and both are among the selected parts.
            var viga1 = twin.CantCollection.GetViga(0);
            var viga2 = twin.CantCollection.GetViga(1);
            if (viga1 == null || viga2 == null)
                return false;
            else if (!listSelectedPecas.Contains(viga1))
                return false;
            else if (!listSelectedPecas.Contains(viga2))
                return false;
            else
                return true;
        }

        private bool SoldaValida(TkSolda solda)
        {
            // Both parts are looked up by ID; if either is not in the selected parts list, the
            // weld is invalid.
            var part1 = TkObject.FindID(solda.WeldMainPart);
            var part2 = TkObject.FindID(solda.WeldSecnPart);
            if (!listSelectedPecas.Contains(part1))
                return false;
            else if (!listSelectedPecas.Contains(part2))
                return false;
            return true;
        }

        private bool BoltValido(TkBoltGroup bolt)
        {
            // An empty part list counts as valid, so such a bolt group is never re-searched.
            var parts = bolt.Parts;
            foreach (TkPeca p in parts)
            {
                if (!listSelectedPecas.Contains(p))
                    return false;
            }
            return true;
        }




    }

}
