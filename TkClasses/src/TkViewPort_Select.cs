using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using TsDraft;

namespace TkClasses
{
    /// <summary>
    /// Turns the selected entities of one viewport into the objects behind them (through
    /// EntityData): TkObjects, welds and special points, each listed once, in the order met.
    /// </summary>
    public class TkViewPort_Select
    {
        private TkViewPort vp;

        public TkViewPort_Select(TkViewPort vp)
        {
            this.vp = vp;
        }

        /// <summary>
        /// Selected TkObjects; with a filter, only objects of one of the given types (or derived
        /// from one).
        /// </summary>
        public List<TkObject> GetSelecionados(Type[] filter = null)
        {
            List<TkObject> list = new List<TkObject>();
            foreach (Entity ent in vp.Entities)
            {
                if (!ent.Selected || !(ent.EntityData is TkObject))
                    continue;

                TkObject tk = (TkObject)ent.EntityData;
                if (list.Contains(tk) || !PassaFiltro(tk, filter))
                    continue;

                list.Add(tk);
            }
            return list;
        }

        private static bool PassaFiltro(TkObject tk, Type[] filter)
        {
            if (filter == null)
                return true;
            foreach (Type t in filter)
            {
                if (t.IsInstanceOfType(tk))
                    return true;
            }
            return false;
        }

        public void GetSelecionadosParaCopyMove(out List<TkObject> listObjects, out List<cSpecialPoint> listPoints, out List<TkSolda> listSoldas)
        {
            listObjects = GetSelecionados();
            listPoints = SpecialPointsSelected();
            listSoldas = new List<TkSolda>();
            foreach (Entity ent in vp.Entities)
            {
                if (ent.Selected && ent.EntityData is TkSolda)
                {
                    TkSolda solda = (TkSolda)ent.EntityData;
                    if (!listSoldas.Contains(solda))
                        listSoldas.Add(solda);
                }
            }
        }

        public List<cSpecialPoint> SpecialPointsSelected()
        {
            List<cSpecialPoint> list = new List<cSpecialPoint>();
            foreach (Entity ent in vp.Entities)
            {
                if (ent.Selected && ent is cSpecialPoint && !list.Contains((cSpecialPoint)ent))
                    list.Add((cSpecialPoint)ent);
            }
            return list;
        }
    }
}
